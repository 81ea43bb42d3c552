/*
 * Fetches installment balances either for one contract within an installment-number range or for a
 * CPF under one employer, at a given balance date. Both queries run a stored procedure and pass
 * every row of the first result table through one shared row mapper. They return a SaldoParcelas
 * collection that is empty, not null, when no rows come back.
 */
using IXTEREN.Dados;
using IXTEREN.Util;
using TELVOVIO.BPOBack.DML;
using System;
using System.Data;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherSaldo : DispatcherBaseJD
    {
        #region Constantes/Campos

        private const string PROC_SALDO_OPERACAO = "JD_SP_SALDO_OPER_V10";
        private const string PROC_SALDO_CPF = "JD_SP_SALDO_CPF_V11";
        
        #endregion Constantes/Campos

        #region Construtores

        public DispatcherSaldo() { }

        #endregion Construtores

        #region Métodos

        /// <summary>
        /// The installment range bounds are passed as given, in initial-then-final order, after the
        /// contract number and balance date.
        /// </summary>
        public SaldoParcelas ConsultarSaldoOperacao(string pNumeroContrato, DateTime pDataSaldo, int pNumeroParcelaInicial, int pNumeroParcelaFinal)
        {
            SaldoParcelas lSPS = new SaldoParcelas();

            object[] lParametros = new object[] { pNumeroContrato, pDataSaldo, pNumeroParcelaInicial, pNumeroParcelaFinal };
            DataSet lDataSetRetorno = AcessoTabelasJD.ObterRegistros(PROC_SALDO_OPERACAO, ref lParametros);

            // Skips mapping when there is no table or no rows, so the caller receives the empty
            // collection created above.
            if (lDataSetRetorno.Tables.Count > 0 &&
                lDataSetRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow lSaldoDataRow in lDataSetRetorno.Tables[0].Rows)
                {
                    lSPS.Add(PreencherDataSetSaldoParcela(lSaldoDataRow));
                }
            }

            return lSPS;
        }

        /// <summary>
        /// Filters by CPF and employer code instead of contract and installment range, and shares
        /// the same row mapper.
        /// </summary>
        public SaldoParcelas ConsultarSaldoCPF(string pCPF, DateTime pDataSaldo, int pCodigoEmpregador)
        {
            SaldoParcelas lSPS = new SaldoParcelas();

            object[] lParametros = new object[] { pCPF, pDataSaldo, pCodigoEmpregador };
            DataSet lDataSetRetorno = AcessoTabelasJD.ObterRegistros(PROC_SALDO_CPF, ref lParametros);

            if (lDataSetRetorno.Tables.Count > 0 &&
                lDataSetRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow lSaldoDataRow in lDataSetRetorno.Tables[0].Rows)
                {
                    lSPS.Add(PreencherDataSetSaldoParcela(lSaldoDataRow));
                }
            }

            return lSPS;
        }

        /// <summary>
        /// Both queries depend on this mapping, so any column renamed by either procedure must be
        /// changed here for both.
        /// </summary>
        private SaldoParcela PreencherDataSetSaldoParcela(DataRow dr)
        {
            // Every field except Saldo3516 uses Convert, which throws on DBNull. Saldo3516 is read
            // through Converter.NullToDouble instead.
            return new SaldoParcela()
            {
                NumeroOperacao = Convert.ToString(dr["CPNROPER"]),
                NumeroParcela = Convert.ToInt32(dr["CPNRPARC"]),
                Controle = Convert.ToInt32(dr["CPCNTRL"]),
                DataDeVencimento = Convert.ToDateTime(dr["CPDTVCTO"]),
                SaldoPR = Convert.ToDouble(dr["CPSLDGPR"]),
                SaldoJR = Convert.ToDouble(dr["CPSLDGJR"]),
                SaldoRAP = Convert.ToDouble(dr["CPSLDGRAP"]),
                SaldoIOC = Convert.ToDouble(dr["CPSLDGIOC"]),
                SaldoMR = Convert.ToDouble(dr["CPSLDGMR"]),
                SaldoMLT = Convert.ToDouble(dr["CPSLDGMLT"]),
                SaldoDSP = Convert.ToDouble(dr["CPSLDGDSP"]),
                SaldoTAR = Convert.ToDouble(dr["CPSLDGTAR"]),
                Saldo3516 = Converter.NullToDouble(dr["CPSLD3516"]),
                SaldoCurva = Convert.ToDouble(dr["CPSLDCURVA"]),
                TaxaDesagio = Convert.ToDouble(dr["CPTXDESAG"]),
                DiasAtraso = Convert.ToInt32(dr["CPDIASATRASOPARC"]),
                NumeroTitulo = Convert.ToString(dr["PANRTIT"])
            };
        }
        #endregion Métodos
    }
}
