/*
 * Records and looks up source queries by forwarding every argument unchanged to a new
 * DispatcherConsultaFonte per call. A query is described by promoter, store, query type, method
 * and up to three key strings, and the three keys are passed by position in the same order in
 * every method.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.BLL
{
    public class BoConsultaFonte
    {
        /// <summary>
        /// Insertion also takes the user, plan code, sequence number and plan validity, the last
        /// one kept as a string rather than a DateTime.
        /// </summary>
        public void IncluirConsulta(int pCodigoPromotora, int pCodigoLoja, string pUsuario,int pCodigoPlano, int pSequencial, string pValidadePlano, TipoConsultaFonte pTipoConsultaFonte, MetodoConsultaFonte pMetodo, string pChave1, string pChave2, string pChave3)
        {
            DispatcherConsultaFonte lDispatcherConsulta = new DispatcherConsultaFonte();
            lDispatcherConsulta.IncluirConsulta(pCodigoPromotora,pCodigoLoja,pUsuario,pCodigoPlano,pSequencial,pValidadePlano,pTipoConsultaFonte,pMetodo,pChave1,pChave2,pChave3);
        }

        /// <summary>
        /// Lookup receives none of the user, plan, sequence or validity values that IncluirConsulta
        /// passes alongside these fields.
        /// </summary>
        public ConsultaFonte ConsultarBase(int pCodigoPromotora, int pCodigoLoja, TipoConsultaFonte pTipoConsultaFonte, MetodoConsultaFonte pMetodo, string pChave1, string pChave2, string pChave3)
        {
            DispatcherConsultaFonte lDispatcherConsulta = new DispatcherConsultaFonte();
            return lDispatcherConsulta.ConsultarBase(pCodigoPromotora,pCodigoLoja,pTipoConsultaFonte,pMetodo,pChave1,pChave2,pChave3);
        }

        public ConsultaFonte ConsultarID(int pIDConsulta)
        {
            DispatcherConsultaFonte lDispatcherConsulta = new DispatcherConsultaFonte();
            return lDispatcherConsulta.ConsultarID(pIDConsulta);
        }

        /// <summary>
        /// Takes both a login and a separate user string, plus promoter, method and keys, but no
        /// store or query type.
        /// </summary>
        public ConsultasFonte ConsultarListaDeConsultas(string pLoginUsuario, int pCodigoPromotora, string pUsuario, MetodoConsultaFonte pMetodo, string pChave1, string pChave2, string pChave3)
        {
            DispatcherConsultaFonte lDispatcherConsulta = new DispatcherConsultaFonte();
            return lDispatcherConsulta.ConsultarListaDeConsultas(pLoginUsuario, pCodigoPromotora,pUsuario,pMetodo,pChave1,pChave2,pChave3);
        }


    }
}
