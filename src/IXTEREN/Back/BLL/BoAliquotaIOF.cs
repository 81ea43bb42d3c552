/*
 * Business-layer wrapper over DispatcherAliquotaIOF. Each method creates a fresh dispatcher,
 * forwards its arguments unchanged and returns whatever comes back. Both lookups go through the
 * same dispatcher query, ConsultarAliquitaIOF: the plural method passes 0 and returns the
 * collection as is, while the single lookup keeps only the first element. No state is kept between
 * calls, and no transaction spans them.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using System;
using System.Linq;

namespace IXTEREN.Back.BLL
{
    public class BoAliquotaIOF
    {
        /// <summary>
        /// Returns element 0 of what the dispatcher yields for pID. It returns null when that
        /// result is null or empty, and any further elements are ignored.
        /// </summary>
        public AliquotaIOF ConsultarAliquitaIOF(int pID)
        {
            AliquotasIOF ListaAliquota = new DispatcherAliquotaIOF().ConsultarAliquitaIOF(pID);
            if (ListaAliquota != null && ListaAliquota.Any())
            {
                return ListaAliquota[0];
            }

            return null;
        }

        /// <summary>
        /// Reuses the single-ID dispatcher query with 0 as the ID and returns the whole collection
        /// instead of picking element 0. The result is null whenever the dispatcher returns null.
        /// </summary>
        public AliquotasIOF ConsultarAliquitasIOF()
        {
           return new DispatcherAliquotaIOF().ConsultarAliquitaIOF(0);
        }

        /// <summary>
        /// The eleven values are passed to the dispatcher in the same order. No check on date order
        /// or rate ranges happens here, so a pDataInicial later than pDataFinal, or a negative
        /// rate, reaches the data layer unchanged.
        /// </summary>
        public void IncluirAliquotaIOF(DateTime pDataInicial, DateTime pDataFinal, 
                                       double pFisicaTxFlat, double pFisicaTxDia, double pFisicaTxAno,
                                       double pJuridicaTxFlat, double pJuridicaTxDia, double pJuridicaTxAno,
                                       double pTxReduzida, double pValorLimiteOperReduzida, string pLoginUsuario)
        {
           new DispatcherAliquotaIOF().IncluirAliquotaIOF(pDataInicial, 
                                                          pDataFinal, 
                                                          pFisicaTxFlat, 
                                                          pFisicaTxDia, 
                                                          pFisicaTxAno,
                                                          pJuridicaTxFlat, 
                                                          pJuridicaTxDia, 
                                                          pJuridicaTxAno,
                                                          pTxReduzida, 
                                                          pValorLimiteOperReduzida,
                                                          pLoginUsuario);           
        }

        /// <summary>
        /// Forwards like IncluirAliquotaIOF, with pID added in front. Nothing here confirms that
        /// the ID exists before the dispatcher is called.
        /// </summary>
        public void AlterarAliquotaIOF(int pID, DateTime pDataInicial, DateTime pDataFinal,
                                       double pFisicaTxFlat, double pFisicaTxDia, double pFisicaTxAno,
                                       double pJuridicaTxFlat, double pJuridicaTxDia, double pJuridicaTxAno,
                                       double pTxReduzida, double pValorLimiteOperReduzida, string pLoginUsuario)
        {
           new DispatcherAliquotaIOF().AlterarAliquotaIOF(pID, pDataInicial,
                                                          pDataFinal,
                                                          pFisicaTxFlat,
                                                          pFisicaTxDia,
                                                          pFisicaTxAno,
                                                          pJuridicaTxFlat,
                                                          pJuridicaTxDia,
                                                          pJuridicaTxAno,
                                                          pTxReduzida,
                                                          pValorLimiteOperReduzida, pLoginUsuario);            
        }

    }
}
