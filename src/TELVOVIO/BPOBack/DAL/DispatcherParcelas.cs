using System;
using System.Data;
using IXTEREN.Util;
using IXTEREN.Util.DAL;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    /// <summary>
    /// Representa o dispatcher de parcelas
    /// </summary>
    internal class DispatcherParcelas : DispatcherBaseJD
    {
        // Estoque de Procedures
        private const string PROC_PARCELAS_INCLUIR = "JD_SP_PARCELAS_INCLUIR";
        /// <summary>
        /// Used by ConsultarParcelas; the filled list needs every column read by
        /// PreencherDataSetParcela.
        /// </summary>
        private const string PROC_PARCELAS_CONSULTA = "JD_SP_PARCELAS_CONSULTA_V7";
        
        /// <summary>
        /// Realiza a consulta das parcelas para prorrogação de vencimento.
        /// </summary>
        private const string PROC_PARCELAS_CONSULTA_PRORROGACAO = "JD_SP_PARCELAS_CONSULTA_PRORROGACAO_V3";
        
        /// <summary>
        /// Realiza a consulta das parcelas abertas por Cpf de Clente.
        /// </summary>
        private const string PROC_PARCELAS_CONSULTA_ABERTAS_CPF = "JD_SP_PARCELAS_CONSULTA_ABERTAS_CPF";

        /// <summary>
        /// Realiza a consulta das parcelas abertas por Matricula.
        /// </summary>
        private const string PROC_PARCELAS_CONSULTA_ABERTAS_MATRICULA = "JD_SP_PARCELAS_CONSULTA_ABERTAS_MATRICULA";

        private const string PROC_PARCELAS_ALTVCTO = "JD_SP_PARCELAS_ALTVCTO";
        private const string PROC_PARCELAS_CONSULTA_ESTORNO = "JD_SP_PARCELAS_CONSULTA_ESTORNO";
        private const string PROC_PARCELAS_CONSULTA_EXMOV = "JD_SP_PARCELAS_CONSULTA_EXMOV";
        private const string PROC_PARCELAS_LIQUIDADAS_PERIODO = "JD_SP_PARCELAS_CONSULTA_LIQ_PERIODO";
        private const string PROC_PARCELAS_LIQUIDADAS_OPERACAO = "JD_SP_PARCELAS_CONSULTA_LIQ_OPERACAO";

        /// <summary>
        /// Atualiza o numero do Titulo da parcela.
        /// </summary>
        private const string PROC_PARCELAS_ATUALIZAR_NRTIT = "JD_SP_PARCELAS_ATUALIZAR_NRTIT";
        
        /// <summary>
        /// Consulta parcelas pelo numero do titulo.
        /// </summary>
        private const string PROC_PARCELAS_CONSULTAR_NRTIT = "JD_SP_PARCELAS_CONSULTAR_NRTIT";

        // +----------------+
        // |  CONSTRUTORES  |
        // +----------------+
        #region Construtores

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public DispatcherParcelas()
        {
        }
        #endregion

        // +-----------+
        // |  MÉTODOS  |
        // +-----------+
        #region Métodos
        /// <summary>
        /// Realiza a inclusão de uma parcela
        /// </summary>
        /// <param name="pParcela">Parcela a incluir</param>
        public void IncluirParcela(Parcela pParcela) 
        {
            // Parameters are positional and must match the procedure's order; the last two are
            // always sent as zero.
            object[] lstParametros = new object[]
            {
                pParcela.NumeroOperacao,
                pParcela.NumeroParcela,
                pParcela.Controle,
                pParcela.ValorPR,
                pParcela.ValorJR,
                pParcela.ValorIOC,
                pParcela.DataDeVencimento,
                pParcela.DataDeValidadeInicio,
                pParcela.Data1JR,
                pParcela.Data2JR,
                pParcela.SaldoPR,
                pParcela.SaldoJR,
                pParcela.SaldoRAP,
                pParcela.SaldoMR,
                pParcela.SaldoMLT,
                pParcela.SaldoIOC,
                pParcela.CodigoUsuario,
                0,
                0
            };

            //Inclui parcela
            if (AcessoTabelasJD.ExecutarRequisicao(PROC_PARCELAS_INCLUIR, ref lstParametros) == 1)
                throw new Exception(string.Format("Número da Parcela {0} já existe na Operação {1}!", pParcela.NumeroParcela, pParcela.NumeroOperacao));
        }

        /// <summary>
        /// Realiza a consulta da(s) parcela(s) com base no número do contrato, número da parcela 
        /// e na situação da(s) parcela(s) usando a procedure JD_SP_PARCELAS_CONSULTA_V7
        /// </summary>
        /// <param name="pNumeroContrato">Número do contrato para consulta</param>
        /// <param name="pNumeroParcela">Número da parcela para consulta</param>
        /// <param name="pTipoSituacaoParcela">Situação da(s) parcela(s) para consulta</param>
        /// <param name="pConsultaHistorico">Indica se a consulta inclui o histórico</param>
        /// <returns>A lista das parcelas que atendam os filtros</returns>
        public Parcelas ConsultarParcelas(string pNumeroContrato, int pNumeroParcela, TiposBack.TipoSituacaoParcela pTipoSituacaoParcela, Boolean pConsultaHistorico)
        {
            // The situation is turned into the procedure's code, and the history flag is sent as
            // "S" or "N".
            object[] lstParametros = new object[]
            {
                pNumeroContrato,
                pNumeroParcela,
                TiposBack.ConverterTipoSituacaoParcela(pTipoSituacaoParcela),
                (pConsultaHistorico == true ? "S" : "N")
            };
            // An empty result makes this method return null, not an empty list.
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_PARCELAS_CONSULTA, ref lstParametros);

            return this.PreencherDataSetParcelas(ds);
        }

        /// <summary>
        /// Realiza a consulta da(s) parcela(s) em aberto com base no CPF do cliente
        /// usando a procedure JD_SP_PARCELAS_CONSULTA_ABERTAS_CPF
        /// </summary>
        /// <param name="pCPF">CPF do cliente para consulta</param>
        /// <returns>A lista das parcelas que atendam os filtros</returns>
        public Parcelas ConsultarParcelasAbertoCPF(string pCPF)
        {
            // Returns null when no open instalment is found for the CPF.
            object[] lstParametros = new object[]
            {
                pCPF,
            };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_PARCELAS_CONSULTA_ABERTAS_CPF, ref lstParametros);
            
            return this.PreencherDataSetParcelas(ds);
        }

        /// <summary>
        /// Realiza a consulta da(s) parcela(s) com base no numero da matricula
        /// usando a procedure JD_SP_PARCELAS_CONSULTA_ABERTAS_MATRICULA
        /// </summary>
        /// <param name="pCodigoEmpregador">Código do empregador</param>
        /// <param name="pCPF">CPF do cliente</param>
        /// <param name="pMatricula">Matrícula para consulta</param>
        /// <returns>A lista das parcelas que atendam os filtros</returns>
        public Parcelas ConsultarParcelasAbertoMatricula(int pCodigoEmpregador, string pCPF, string pMatricula)
        {
            // Order must be employer code, CPF, then enrolment number, as the procedure expects.
            object[] lstParametros = new object[]
            {
                pCodigoEmpregador,
                pCPF,
                pMatricula
            };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_PARCELAS_CONSULTA_ABERTAS_MATRICULA, ref lstParametros);

            return this.PreencherDataSetParcelas(ds);
        }

        /// <summary>
        /// Realiza a consulta das parcelas com base no número do contrato 
        /// usando a procedure JD_SP_PARCELAS_CONSULTA_PRORROGACAO_V3
        /// </summary>
        /// <param name="pNumeroContrato">Número do contrato para consulta</param>
        /// <returns>A lista das parcelas que atendam os filtros</returns>
        public Parcelas ConsultarParcelasProrrogacaoVcto(string pNumeroContrato)
        {
            object[] lstParametros = new object[]
            {
                pNumeroContrato
            };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_PARCELAS_CONSULTA_PRORROGACAO, ref lstParametros);

            return this.PreencherDataSetParcelas(ds);
        }

        /// <summary>
        /// Realiza a consulta das informações de parcelas para possíveis estornos.
        /// </summary>
        /// <param name="pNumeroContrato">Número da operação</param>
        /// <returns>Retorna a lista de PARCELAS.</returns>
        public Parcelas ConsultarParcelasEstorno(string pNumeroContrato)
        {
            // Stays null when nothing comes back, so callers must check for null before looping.
            Parcelas parcelas = null;

            object[] lstParametros = new Object[]
            { pNumeroContrato };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_PARCELAS_CONSULTA_ESTORNO, ref lstParametros);

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                parcelas = new Parcelas();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // This procedure has its own column set, with write-off and reversal history
                    // codes, so the shared row reader is not used.
                    parcelas.Add(new Parcela()
                    {
                        NumeroOperacao = Convert.ToString(dr["PANROPER"]),
                        NumeroParcela = Convert.ToInt32(dr["PANRPARC"]),
                        Controle = Convert.ToInt32(dr["PACNTRL"]),
                        DataDeMovimento = Convert.ToDateTime(dr["PADTMOV"]),
                        ValorMovimento = Convert.ToDouble(dr["PAVLRMOV"]),
                        HistoricoFinanceiroBaixa = new HistoricoFinanceiro()
                        {
                            Codigo = Convert.ToInt32(dr["CODMOVBX"]),
                            Descricao = Convert.ToString(dr["HFBX"])
                        },
                        HistoricoFinanceiroEstorno = new HistoricoFinanceiro()
                        {
                            Codigo = Convert.ToInt32(dr["CODMOVEST"]),
                            Descricao = Convert.ToString(dr["HFEST"])
                        }
                    });
                }
            }
            return parcelas;
        }
        
        /// <summary>
        /// Realiza a consulta das alterações de parcelas pendentes de processamento 
        /// </summary>
        /// <returns>Retorna a lista de PARCELAS.</returns>
        public Parcelas ConsultarParcelasCancelamentoMovimentacao(string pNumeroContrato, DateTime pDataReferencia)
        {
            // Null is returned when there are no pending movements for the contract and date.
            Parcelas parcelas = null;

            object[] lstParametros = new Object[]
            { 
                pNumeroContrato, 
                pDataReferencia
            };
            
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_PARCELAS_CONSULTA_EXMOV, ref lstParametros);

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                parcelas = new Parcelas();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // The write-off history is read from HFCODMOV/HFDESCMOV here, which are
                    // different columns from the ones in the reversal query.
                    parcelas.Add(new Parcela()
                    {
                        NumeroOperacao = Convert.ToString(dr["PANROPER"]),
                        NumeroParcela = Convert.ToInt32(dr["PANRPARC"]),
                        Controle = Convert.ToInt32(dr["PACNTRL"]),
                        TipoMovimento = TiposBack.ConverterTipoMovimentoParcela(Convert.ToInt32(dr["PACODMOV"])),
                        DataDeMovimento = Convert.ToDateTime(dr["PADTMOV"]),
                        ValorMovimento = Convert.ToDouble(dr["PAVLRMOV"]),
                        HistoricoFinanceiroBaixa = new HistoricoFinanceiro()
                        {
                            Codigo = Convert.ToInt32(dr["HFCODMOV"]),
                            Descricao = Convert.ToString(dr["HFDESCMOV"])
                        }
                    });

                }
            }
            return parcelas;
        }

        /// <summary>
        /// Consulta parcelas liquidadas dentro de um período usando a procedure JD_SP_PARCELAS_CONSULTA_LIQ_PERIODO
        /// </summary>
        /// <param name="pDataInicio">Data inicial do intervalo</param>
        /// <param name="pDataFim">Data final do intervalo</param>
        /// <returns>A lista das parcelas liquidadas no período</returns>
        public Parcelas ConsultarParcelasLiquidadas(DateTime pDataInicio, DateTime pDataFim)
        {
            // Both dates are passed as given; whether the range includes its ends is decided by
            // the procedure.
            object[] lstParametros = new object[]
            {
                pDataInicio,
                pDataFim
            };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_PARCELAS_LIQUIDADAS_PERIODO, ref lstParametros);

            return this.PreencherDataSetParcelas(ds);
        }

        /// <summary>
        /// Consulta parcelas liquidadas com base no número da operação usando a procedure JD_SP_PARCELAS_CONSULTA_LIQ_OPERACAO
        /// </summary>
        /// <param name="pOperacao">Número da operação com as parcelas para consulta</param>
        /// <returns>A lista das parcelas liquidadas da operação</returns>
        public Parcelas ConsultarParcelasLiquidadas(string pOperacao)
        {
            object[] lstParametros = new object[]
            {
                pOperacao
            };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_PARCELAS_LIQUIDADAS_OPERACAO, ref lstParametros);

            return this.PreencherDataSetParcelas(ds);
        }

        public void AlterarVencimentoParcela(string pNumeroContrato, int pNumeroParcela, int pNumeroControle, int pNumeroControleNovo, 
                                             DateTime pDataMovimento, int pNumeroBoleto, int pCodigoUsuario, DateTime pNovaDataVencimento, 
                                             double pSaldoPR, double pSaldoJR, double pSaldoRAP, double pSaldoMR, double pSaldoMLT, double pSaldoIOC, 
                                             DateTime pData1JR)
        {
            // The movement type is always set to the due-date change code; the caller supplies the
            // old and new control numbers.
            object[] lstParametros = new object[]
            {
                pNumeroContrato,
                pNumeroParcela,
                pNumeroControle,
                pNumeroControleNovo,
                pDataMovimento,
                TiposBack.ConverterTipoMovimentoParcela(TiposBack.TipoMovimentoParcela.AlteracaoDeVencimento),
                pNumeroBoleto,
                pCodigoUsuario,
                pNovaDataVencimento,
                pSaldoPR,
                pSaldoJR,
                pSaldoRAP,
                pSaldoMR,
                pSaldoMLT,
                pSaldoIOC,
                pData1JR
            };
            // The return code is ignored, so a rejected change raises no error here.
            AcessoTabelasJD.ExecutarRequisicao(PROC_PARCELAS_ALTVCTO, ref lstParametros);
        }
        #endregion

        #region Métodos Privados

        /// <summary>
        /// Carrega a lista de parcelas com base no registro passado.
        /// </summary>
        /// <param name="ds">DataSet que contém as informações para carregar a lista de parcelas.</param>
        /// <returns>Lista de Parcelas</returns>
        private Parcelas PreencherDataSetParcelas(DataSet ds)
        {
            // Null, not an empty list, signals no rows; every query that calls this shares that
            // contract.
            Parcelas parcelas = null;

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                parcelas = new Parcelas();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    parcelas.Add(this.PreencherDataSetParcela(dr));
                }
            }
            return parcelas;
        }

        /// <summary>
        /// Carrega a parcela com base no registro passado.
        /// </summary>
        /// <param name="dr">DataRow que contém as informações para carregar a parcela.</param>
        /// <returns>parcela</returns>
        private Parcela PreencherDataSetParcela(DataRow dr)
        {
            Parcela parcela = new Parcela();

            parcela.NumeroOperacao = Convert.ToString(dr["PANROPER"]);
            // DataColumnCollection lookups ignore case, so the lowercase name still finds the
            // column.
            parcela.NumeroParcela = Convert.ToInt32(dr["panrparc"]);
            parcela.Controle = Convert.ToInt32(dr["PACNTRL"]);
            parcela.ValorPR = Convert.ToDouble(dr["PAVLRPR"]);
            parcela.ValorJR = Convert.ToDouble(dr["PAVLRJR"]);
            parcela.ValorIOC = Convert.ToDouble(dr["PAVLRIOC"]);
            parcela.DataDeVencimento = Convert.ToDateTime(dr["PADTVCTO"]);
            parcela.DataDeValidadeInicio = Convert.ToDateTime(dr["PADTVAL"]);
            parcela.DataDeMovimento = Convert.ToDateTime(dr["PADTMOV"]);
            parcela.TipoMovimento = TiposBack.ConverterTipoMovimentoParcela(Convert.ToInt32(dr["PACODMOV"]));
            parcela.ValorMovimento = Convert.ToDouble(dr["PAVLRMOV"]);
            parcela.ValorTotalPago = Convert.ToDouble(dr["VALOR_PAGO"]);
            // Convert.ToDateTime throws on DBNull, so each date column read without a check must
            // never be null in the result.
            parcela.DataLiquidacao = Convert.ToDateTime(dr["PADTLIQ"]);
            parcela.Data1JR = Convert.ToDateTime(dr["PADT1JR"]);
            parcela.Data2JR = Convert.ToDateTime(dr["PADT2JR"]);
            parcela.SaldoPR = Convert.ToDouble(dr["PASLDXPR"]);
            parcela.SaldoJR = Convert.ToDouble(dr["PASLDXJR"]);
            parcela.SaldoRAP = Convert.ToDouble(dr["PASLDXRAP"]);
            parcela.SaldoMR = Convert.ToDouble(dr["PASLDXMR"]);
            parcela.SaldoMLT = Convert.ToDouble(dr["PASLDXMLT"]);
            parcela.SaldoIOC = Convert.ToDouble(dr["PASLDXIOC"]);
            parcela.ValorDesconto = Convert.ToDouble(dr["PAVLRDESC"]);
            parcela.CodigoUsuario = Convert.ToInt32(dr["PACODUSU"]);
            parcela.LoginUsuario = Convert.ToString(dr["USLOGIN"]);
            parcela.NumeroTitulo = Convert.ToString(dr["PANRTIT"]);
            // This column is only in some result sets; when missing or null, the payment date
            // becomes an empty string, otherwise it is formatted as dd/MM/yyyy.
            if (dr.ExisteCampo("DT_PAGAMENTO"))
                parcela.DataPagamento = (dr["DT_PAGAMENTO"] == DBNull.Value ? String.Empty : Convert.ToDateTime(dr["DT_PAGAMENTO"]).ToString("dd/MM/yyyy"));
            else
                parcela.DataPagamento = String.Empty;
            // The history is set only when both columns exist; otherwise it keeps whatever Parcela
            // sets by default.
            if ((dr.Table.Columns.Contains("HFCODMOV"))
                && (dr.Table.Columns.Contains("HFDESCMOV")))
            {
                parcela.HistoricoFinanceiroBaixa = new HistoricoFinanceiro()
                {
                    Codigo = Convert.ToInt32(dr["HFCODMOV"]),
                    Descricao = Convert.ToString(dr["HFDESCMOV"])
                };
            }
            return parcela;
        }
        /// <summary>
        /// Realiza a atualização das parcelas com o numero do titulo informado.
        /// </summary>
        /// <param name="pParcelas">Parcelas com as informações para a atualização.</param>
        public void AtualizarParcelasNrTit(Parcelas pParcelas)
        {
            // Each instalment is updated in its own call with no transaction, so an error partway
            // leaves earlier ones already updated.
            foreach (Parcela pParcela in pParcelas)
            {
                object[] lstParametros = new object[]
                {
                    pParcela.NumeroOperacao,
                    pParcela.NumeroParcela,
                    pParcela.NumeroTitulo
                };
                AcessoTabelasJD.ExecutarRequisicao(PROC_PARCELAS_ATUALIZAR_NRTIT, ref lstParametros);
            }
        }

        /// <summary>
        /// Consulta parcelas pelo numero do titulo usando a procedure JD_SP_PARCELAS_CONSULTAR_NRTIT
        /// </summary>
        /// <param name="pNumeroTitulo">Numero do titulo para a consulta.</param>
        public Parcelas ConsultarParcelasNrTit(string pNumeroTitulo)
        {
            Parcelas parcelas = null;

            // This query uses named and typed parameters, unlike the positional calls above; the
            // four arrays must line up index by index.
            string[] parametrosString = new string[] { "@NRTIT" };
            object[] parametrosObject = new object[] { pNumeroTitulo };
            DbType[] parametrosDbType = new DbType[] { DbType.String };
            ParameterDirection[] parametrosDirection = new ParameterDirection[] { ParameterDirection.Input };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_PARCELAS_CONSULTAR_NRTIT, parametrosString, ref parametrosObject, parametrosDbType, parametrosDirection);

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                parcelas = new Parcelas();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Only operation, instalment and control are filled; every other field keeps
                    // its default value.
                    parcelas.Add(new Parcela()
                    {
                        NumeroOperacao = Convert.ToString(dr["PANROPER"]),
                        NumeroParcela = Convert.ToInt32(dr["PANRPARC"]),
                        Controle = Convert.ToInt32(dr["PACNTRL"])
                    });
                }
            }
            return parcelas;
        }
        #endregion
    }
}
