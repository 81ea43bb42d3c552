/*
 * Reads outstanding balances per installment as of a given date. One method covers a single
 * contract over an installment-number range; the other covers a CPF under one employer. Both run
 * their procedure and turn every row of the first result table into a SaldoParcela through the
 * shared mapper PreencherDataSetSaldoParcela, so both results have the same shape. When no rows
 * come back, the result is an empty SaldoParcelas, not null.
 */
using IXTEREN.Back.DML;
using IXTEREN.Util;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherSaldo : DispatcherBaseJD
    {
        #region Declaracao

        private const string PROC_SALDO_OPERACAO = "JD_SP_SALDO_OPER_V14";
        private const string PROC_SALDO_CPF = "JD_SP_SALDO_CPF_V15";
        #endregion

        public DispatcherSaldo()
        {
        }

        public SaldoParcelas ConsultarSaldoOperacao(string pNumeroContrato, DateTime pDataSaldo, int pNumeroParcelaInicial, int pNumeroParcelaFinal)
        {
            var lSaldoParcelas = new SaldoParcelas();
            object[] inputValues = { pNumeroContrato, pDataSaldo, pNumeroParcelaInicial, pNumeroParcelaFinal };
            var ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_SALDO_OPERACAO, ref inputValues);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lSaldoParcelas.Add(PreencherDataSetSaldoParcela(dr));
                }
            }
            
            return lSaldoParcelas;
        }

        public SaldoParcelas ConsultarSaldoCPF(string pCPF, DateTime pDataSaldo, int pCodigoEmpregador)
        {
            var lSaldoParcelas = new SaldoParcelas();
            object[] inputValues = { pCPF, pDataSaldo, pCodigoEmpregador };
            var ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_SALDO_CPF, ref inputValues);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lSaldoParcelas.Add(PreencherDataSetSaldoParcela(dr));
                }
            }

            return lSaldoParcelas;
        }
        /// <summary>
        /// Builds one SaldoParcela from a row by column name. Every column except CPSLD3516 is read
        /// with System.Convert. For the numeric and date fields, that throws InvalidCastException
        /// on DBNull, while a DBNull CPNROPER or PANRTIT becomes an empty string. CPSLD3516 alone
        /// goes through Converter.NullToDouble. A missing column makes the row indexer throw
        /// ArgumentException.
        /// </summary>
        private SaldoParcela PreencherDataSetSaldoParcela(DataRow dr)
        {
            return new SaldoParcela()
            {
                NumeroOperacao = System.Convert.ToString(dr["CPNROPER"]),
                NumeroParcela = System.Convert.ToInt32(dr["CPNRPARC"]),
                Controle = System.Convert.ToInt32(dr["CPCNTRL"]),
                DataDeVencimento = System.Convert.ToDateTime(dr["CPDTVCTO"]),
                SaldoPR = System.Convert.ToDouble(dr["CPSLDGPR"]),
                SaldoJR = System.Convert.ToDouble(dr["CPSLDGJR"]),
                SaldoRAP = System.Convert.ToDouble(dr["CPSLDGRAP"]),
                SaldoIOC = System.Convert.ToDouble(dr["CPSLDGIOC"]),
                SaldoMR = System.Convert.ToDouble(dr["CPSLDGMR"]),
                SaldoMLT = System.Convert.ToDouble(dr["CPSLDGMLT"]),
                SaldoDSP = System.Convert.ToDouble(dr["CPSLDGDSP"]),
                SaldoTAR = System.Convert.ToDouble(dr["CPSLDGTAR"]),
                Saldo3516 = Converter.NullToDouble(dr["CPSLD3516"]),
                SaldoCurva = System.Convert.ToDouble(dr["CPSLDCURVA"]),
                TaxaDesagio = System.Convert.ToDouble(dr["CPTXDESAG"]),
                DiasAtraso = System.Convert.ToInt32(dr["CPDIASATRASOPARC"]),
                NumeroTitulo = System.Convert.ToString(dr["PANRTIT"]),
                TipoCalculoSaldoDevedor = TiposBack.ConverterTipoCalcSaldoDev(System.Convert.ToInt32(dr["MOTPCALCSALDODEV"])),
            };
        }
    }
}
