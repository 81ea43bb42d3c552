/*
 * Business-layer access to IOF rate records. Every method builds a fresh DispatcherAliquotaIOF and
 * forwards its arguments, so no state or transaction is shared between calls. Lookups use one
 * dispatcher query keyed by ID. Inserts and updates pass the person and company rate triples, the
 * reduced rate and its limit, and the user login straight through.
 */
using System;
using System.Linq;

using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.Exceptions;


namespace TELVOVIO.BPOBack.BLL
{
    public class BoAliquotaIOF
    {
        public AliquotaIOF ConsultarAliquitaIOF(int pID)
        {
            AliquotasIOF liIOF = new DispatcherAliquotaIOF().ConsultarAliquitaIOF(pID);

            // The dispatcher returns a collection even for one ID. A null or empty result becomes
            // null here; otherwise only the first element is kept.
            if (liIOF != null && liIOF.Any())
            {
                return liIOF[0];
            }

            return null;
        }

        public AliquotasIOF ConsultarAliquitasIOF()
        {
            // Runs the same ID-keyed query with 0 and returns its collection as it comes, without
            // the first-element reduction above.
            return new DispatcherAliquotaIOF().ConsultarAliquitaIOF(0);
        }

        public void IncluirAliquotaIOF(DateTime pDataInicial, DateTime pDataFinal, double pFisicaTxFlat, double pFisicaTxDia, double pFisicaTxAno,
            double pJuridicaTxFlat, double pJuridicaTxDia, double pJuridicaTxAno, double pTxReduzida, double pValorLimiteOperReduzida, string pLoginUsuario)
        {
            new DispatcherAliquotaIOF().IncluirAliquotaIOF(pDataInicial, pDataFinal, pFisicaTxFlat, pFisicaTxDia, pFisicaTxAno,
            pJuridicaTxFlat, pJuridicaTxDia, pJuridicaTxAno, pTxReduzida, pValorLimiteOperReduzida, pLoginUsuario);
        }

        public void AlterarAliquotaIOF(int pID, DateTime pDataInicial, DateTime pDataFinal, double pFisicaTxFlat, double pFisicaTxDia, double pFisicaTxAno,
            double pJuridicaTxFlat, double pJuridicaTxDia, double pJuridicaTxAno, double pTxReduzida, double pValorLimiteOperReduzida, string pLoginUsuario)
        {
            new DispatcherAliquotaIOF().AlterarAliquotaIOF(pID, pDataInicial, pDataFinal, pFisicaTxFlat, pFisicaTxDia, pFisicaTxAno,
            pJuridicaTxFlat, pJuridicaTxDia, pJuridicaTxAno, pTxReduzida, pValorLimiteOperReduzida, pLoginUsuario);
        }
    }
}
