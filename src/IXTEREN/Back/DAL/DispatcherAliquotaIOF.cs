/*
 * Reads and writes IOF rate records through three stored procedures. Each call passes a positional
 * object array to AcessoTabelasIXTEREN, and result rows are mapped back into AliquotaIOF objects.
 * The query method sends each row of the first result table through the private mapper. The insert
 * and update methods add DateTime.Now as the last argument, so the stored timestamp comes from the
 * application's clock rather than from the caller.
 */
using IXTEREN.Back.DML;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    class DispatcherAliquotaIOF : DispatcherBaseJD
    {
        #region Constantes
        /// <summary>
        /// Values reach these procedures by position, so each procedure's parameter order must
        /// match the object arrays built in the methods below.
        /// </summary>
        private const string PROC_ALIQIOF_CONSULTA = "JD_SP_ALIQIOF_CONSULTA";
        private const string PROC_ALIQIOF_INCLUIR = "JD_SP_ALIQIOF_INCLUIR";
        private const string PROC_ALIQIOF_ALTERAR = "JD_SP_ALIQIOF_ALTERAR";
        #endregion

        #region metodos publicos
        /// <summary>
        /// Método que consulta a Aliquota do IOF
        /// </summary>
        public AliquotasIOF ConsultarAliquitaIOF(int pID)
        {
            #region codigo

            object[] parameters = { pID };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_ALIQIOF_CONSULTA, ref parameters);

            AliquotasIOF result = new AliquotasIOF();

            // Only the first table of the returned DataSet is read; a query that returns no rows
            // gives an empty collection, not null.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                result.Add(PreencherDataSetAliquotaIOF(dr));
            }

            return result;

            #endregion
        }

        /// <summary>
        /// Método que inclui uma novo Aliquota IOF
        /// </summary>
        public void IncluirAliquotaIOF(DateTime pDataInicial, DateTime pDataFinal, double pFisicaTxFlat, double pFisicaTxDia, double pFisicaTxAno, double pJuridicaTxFlat, double pJuridicaTxDia, double pJuridicaTxAno, double pTxReduzida, double pValorLimiteOperReduzida, string pLoginUsuario)
        {
            #region codigo

            // The array holds twelve values by position: the eleven arguments in declaration
            // order, then DateTime.Now. Swapping two of the double arguments here would store
            // rates in the wrong columns without any error.
            object[] parameters = { pDataInicial, pDataFinal, pFisicaTxFlat, pFisicaTxDia, pFisicaTxAno, pJuridicaTxFlat, pJuridicaTxDia, pJuridicaTxAno, pTxReduzida, pValorLimiteOperReduzida, pLoginUsuario, DateTime.Now };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ALIQIOF_INCLUIR, ref parameters);

            #endregion
        }


        /// <summary>
        /// Método que altera uma Aliquota IOF
        /// </summary>
        public void AlterarAliquotaIOF(int pID, DateTime pDataInicial, DateTime pDataFinal, double pFisicaTxFlat, double pFisicaTxDia, double pFisicaTxAno, double pJuridicaTxFlat, double pJuridicaTxDia, double pJuridicaTxAno, double pTxReduzida, double pValorLimiteOperReduzida, string pLoginUsuario)
        {
            #region codigo

            // Same layout as the insert, with pID prepended, for thirteen values in all.
            object[] parameters = { pID, pDataInicial, pDataFinal, pFisicaTxFlat, pFisicaTxDia, pFisicaTxAno, pJuridicaTxFlat, pJuridicaTxDia, pJuridicaTxAno, pTxReduzida, pValorLimiteOperReduzida, pLoginUsuario, DateTime.Now };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ALIQIOF_ALTERAR, ref parameters);

            #endregion
        }

        #endregion

        #region Metodos privados
        /// <summary>
        /// Every column is converted without a DBNull check, so a null in a number or date column,
        /// the change date included, makes Convert throw; a null user column comes back as "".
        /// </summary>
        private AliquotaIOF PreencherDataSetAliquotaIOF(DataRow dr)
        {
            // Reads fifteen named columns; a column renamed or dropped from the procedure's result
            // makes the DataRow indexer throw before any conversion runs.
            return new AliquotaIOF
            {
                ID = Convert.ToInt32(dr["IOCID"]),
                DataInicial = Convert.ToDateTime(dr["IOCDTINI"]),
                DataFinal = Convert.ToDateTime(dr["IOCDTFIM"]),
                FisicaTxFlat = Convert.ToDouble(dr["IOCFISFLAT"]),
                FisicaTxDia = Convert.ToDouble(dr["IOCFISDIA"]),
                FisicaTxAno = Convert.ToDouble(dr["IOCFISANO"]),
                JuridicaTxFlat = Convert.ToDouble(dr["IOCJURFLAT"]),
                JuridicaTxDia = Convert.ToDouble(dr["IOCJURDIA"]),
                JuridicaTxAno = Convert.ToDouble(dr["IOCJURANO"]),
                TxReduzida = Convert.ToDouble(dr["IOCALQIOCRD"]),
                ValorLimiteReduzida = Convert.ToDouble(dr["IOCLMTRED"]),
                DataDeCadastro = Convert.ToDateTime(dr["IOCDTCAD"]),
                DataDeAlteracao = Convert.ToDateTime(dr["IOCDTALT"]),
                UsuarioCadastro = Convert.ToString(dr["IOCUSUCAD"]),
                UsuarioAlteracao = Convert.ToString(dr["IOCUSUALT"])
            };
        }
        #endregion
    }
}
