using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    /// <summary>
    /// Business entry point for CIP agreements. Each call creates a fresh DispatcherCIP, so no
    /// state is kept between calls.
    /// </summary>
    public class BoCip
    {


        /// <summary>
        /// Realiza a consulta do(s) Convênio(s) CIP DO EMPREGADOR.
        /// </summary>
        /// <param name="pCodigoEmpregador">Código do Empregador</param>
        /// <returns>Retorna o(s) Convênio(s) CIP DO EMPREGADOR.</returns>
        public CipConvenio ConsultarCipEmpregador(int pCodigoEmpregador)
        {
            DispatcherCIP dspCip = new DispatcherCIP();
            return dspCip.ConsultarConvenioCIPEmpregador(pCodigoEmpregador);
        }



        /// <summary>
        /// Retorna a lista de Convênios da Tabela CIP Padrão IF.
        /// </summary>
        /// <param name="pStartRow">A linha na qual a paginação começa.</param>
        /// <param name="pMaxRows">O número máximo de linhas na página.</param>
        public CipPadraoIFs ConsutarCipPadraoIf(int pStartRow, int pMaxRows)
        {
            DispatcherCIP dspCip = new DispatcherCIP();
            return dspCip.ConsutarCipPadraoIf(pStartRow, pMaxRows);
        }



        /// <summary>
        /// Retorna a lista de Convênios da Tabela CIP
        /// </summary>
        /// <param name="pStartRow">A linha na qual a paginação começa.</param>
        /// <param name="pMaxRows">O número máximo de linhas na página.</param> 
        public CipConvenios ConsultarCip_ListaPaginada(int pStartRow, int pMaxRows)
        {
            DispatcherCIP dspCip = new DispatcherCIP();
            return dspCip.ConsultarCip_ListaPaginada(pStartRow, pMaxRows);
        }


        /// <summary>
        /// Carregar Convênio CIP Padrão IF.
        /// </summary>
        /// <param name="pIdConvCipIf">Id do Convênio CIP Padrão IF.</param>
        public CipPadraoIF CarregarCipPadraoIf(int pIdConvCipIf)
        {
            DispatcherCIP dspCip = new DispatcherCIP();
            return dspCip.CarregarCipPadraoIf(pIdConvCipIf);
        }




        /// <summary>
        /// Consultar Convênios CIP
        /// </summary>
        /// <param name="pIdConvCip">Id do Convênio CIP</param>
        public CipConvenio ConsultarConvenioCIP(int pIdConvCip)
        {
            DispatcherCIP dspCip = new DispatcherCIP();
            return dspCip.ConsultarConvenioCIP(pIdConvCip);
        }



        /// <summary>
        /// Alterar Convênio CIP Padrão IF.
        /// </summary>
        /// <param name="cipPadraoIf">Convênio CIP Padrão IF a ser Atualizado.</param>
        public void AlterarConvenioCipIf(CipPadraoIF cipPadraoIf)
        {
            DispatcherCIP dspCip = new DispatcherCIP();
            dspCip.AlterarConvenioCipIf(cipPadraoIf);
        }



        /// <summary>
        /// Alterar Convênio CIP
        /// </summary>
        public void AlterarConvenioCIP(CipConvenio cipConvenio)
        {
            DispatcherCIP dspCip = new DispatcherCIP();
            dspCip.AlterarConvenioCIP(cipConvenio);
        }



        /// <summary>
        /// Incluir Convênio CIP Padrão IF
        /// </summary>
        public void IncluirConvenioCipIf(CipPadraoIF cipPadraoIf)
        {
            DispatcherCIP dspCip = new DispatcherCIP();
            dspCip.IncluirConvenioCipIf(cipPadraoIf);
        }



        /// <summary>
        /// Incluir Convenio Cip
        /// </summary>
        public void IncluirConvenioCIP(CipConvenio cipConvenio)
        {
            DispatcherCIP dspCip = new DispatcherCIP();
            dspCip.IncluirConvenioCIP(cipConvenio);
        }



        /// <summary>
        /// Excluir Convenio CIP        
        /// </summary>
        public void ExcluirConvenioCIP(int idTabCip)
        {
            DispatcherCIP dspCip = new DispatcherCIP();
            dspCip.ExcluirConvenioCIP(idTabCip);
        }


    }


}
