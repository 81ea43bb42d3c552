/*
 * Runs the stored procedures for Parcela records and turns their result sets into Parcela objects.
 * Each public method builds an object array of arguments and calls
 * AcessoTabelasIXTEREN.ObterRegistros or ExecutarRequisicao. Reads that share a column layout hand
 * the DataSet to PreencherDataSetParcelas, which uses PreencherDataSetParcela for each row.
 * Procedures that return other columns are mapped inline. Every method that maps rows returns
 * null, not an empty Parcelas, when the first table is missing or empty. ConsultarParcelasNrTit is
 * the only method that uses the overload with explicit names, types and directions.
 */
using System;
using System.Data;
using IXTEREN.Back.DML;
using IXTEREN.Util.DAL;
using IXTEREN.Padrao.DAL;

namespace IXTEREN.Back.DAL
{
   internal class DispatcherParcelas : DispatcherBaseJD
   {
        public DispatcherParcelas()
        {
            
        }
      
        private const string PROC_PARCELAS_INCLUIR = "JD_SP_PARCELAS_INCLUIR";
        private const string PROC_PARCELAS_CONSULTA = "JD_SP_PARCELAS_CONSULTA_V7";
        private const string PROC_PARCELAS_CONSULTA_PRORROGACAO = "JD_SP_PARCELAS_CONSULTA_PRORROGACAO_V3";
        private const string PROC_PARCELAS_ALTVCTO = "JD_SP_PARCELAS_ALTVCTO";
        private const string PROC_PARCELAS_CONSULTA_ESTORNO = "JD_SP_PARCELAS_CONSULTA_ESTORNO";
        private const string PROC_PARCELAS_CONSULTA_EXMOV = "JD_SP_PARCELAS_CONSULTA_EXMOV";
        private const string PROC_PARCELAS_CONSULTA_ABERTAS_CPF = "JD_SP_PARCELAS_CONSULTA_ABERTAS_CPF";
        private const string PROC_PARCELAS_CONSULTA_ABERTAS_MATRICULA = "JD_SP_PARCELAS_CONSULTA_ABERTAS_MATRICULA";
        private const string PROC_PARCELAS_LIQUIDADAS_PERIODO = "JD_SP_PARCELAS_CONSULTA_LIQ_PERIODO";
        private const string PROC_PARCELAS_LIQUIDACAO_CNAB240 = "JD_SP_PARCELAS_LIQUIDACAO_CNAB240";
        private const string PROC_PARCELAS_LIQUIDADAS_OPERACAO = "JD_SP_PARCELAS_CONSULTA_LIQ_OPERACAO";
        private const string PROC_PARCELAS_ATUALIZAR_NRTIT = "JD_SP_PARCELAS_ATUALIZAR_NRTIT";
        private const string PROC_PARCELAS_CONSULTAR_NRTIT = "IXTEREN_SP_PARCELAS_CONSULTAR_NRTIT_V2";

        public void IncluirParcela(Parcela pParcela)
        {
            // The array carries no parameter names, so its element order is what lines each value
            // up with the insert procedure. The two trailing zeros are sent as fixed values after
            // CodigoUsuario.
            object[] parametros = new object[]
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
            // A return of 1 is treated as a NumeroParcela that already exists in NumeroOperacao
            // and is raised as an exception. Any other return value is accepted without a check.
            if (AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_PARCELAS_INCLUIR, ref parametros) == 1)
            {
                throw new Exception(String.Format("Número da Parcela {0} já existe na Operação {1}!", pParcela.NumeroParcela, pParcela.NumeroOperacao));
            }
        }

        public Parcelas ConsultarParcelas(string pNumeroContrato, int pNumeroParcela, TiposBack.TipoSituacaoParcela pTipoSituacaoParcela, bool pConsultaHistorico)
        {
            // pConsultaHistorico is sent as the text "S" when true and "N" when false. The
            // situation enum is converted by TiposBack.ConverterTipoSituacaoParcela before the
            // call.
            object[] parametros = new object[] { pNumeroContrato, 
                                                 pNumeroParcela, 
                                                 TiposBack.ConverterTipoSituacaoParcela(pTipoSituacaoParcela),
                                                 pConsultaHistorico ? "S" : "N" };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_PARCELAS_CONSULTA, ref parametros);
            return PreencherDataSetParcelas(ds);
        }

        /// <summary>
        /// The open-parcel lookups, the vencimento-prorrogation lookup and both liquidated lookups
        /// all share PreencherDataSetParcelas. Their procedures must therefore return every column
        /// that PreencherDataSetParcela reads unconditionally.
        /// </summary>
        public Parcelas ConsultarParcelasAbertoCPF(string pCPF)
        {
            object[] parametros = new object[] { pCPF };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_PARCELAS_CONSULTA_ABERTAS_CPF, ref parametros);
            return PreencherDataSetParcelas(ds);
        }

        public Parcelas ConsultarParcelasAbertoMatricula(int pCodigoEmpregador, string pCPF, string pMatricula)
        {
            // Sent in the order employer code, CPF, matricula, with no names attached.
            object[] parametros = new object[] { pCodigoEmpregador, pCPF, pMatricula };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_PARCELAS_CONSULTA_ABERTAS_MATRICULA, ref parametros);
            return PreencherDataSetParcelas(ds);
        }

        public Parcelas ConsultarParcelasProrrogacaoVcto(string pNumeroContrato)
        {
            object[] parametros = new object[] { pNumeroContrato };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_PARCELAS_CONSULTA_PRORROGACAO, ref parametros);
            return PreencherDataSetParcelas(ds);
        }

        /// <summary>
        /// Maps rows inline because the estorno procedure returns a narrower column set plus two
        /// history pairs. CODMOVBX and HFBX fill HistoricoFinanceiroBaixa, and CODMOVEST and HFEST
        /// fill HistoricoFinanceiroEstorno. Fields not listed, such as the values and balances,
        /// keep their Parcela defaults.
        /// </summary>
        public Parcelas ConsultarParcelasEstorno(string pNumeroContrato)
        {
            // Stays null unless at least one row arrives, so an empty result reaches the caller as
            // null.
            Parcelas parcelas = null;
            object[] parametros = new object[] { pNumeroContrato };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_PARCELAS_CONSULTA_ESTORNO, ref parametros);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                parcelas = new Parcelas();
                foreach (DataRow linhaDataSet in ds.Tables[0].Rows)
                {
                    parcelas.Add(new Parcela()
                    {
                        NumeroOperacao = Convert.ToString(linhaDataSet["PANROPER"]),
                        NumeroParcela = Convert.ToInt32(linhaDataSet["PANRPARC"]),
                        Controle = Convert.ToInt32(linhaDataSet["PACNTRL"]),
                        DataDeMovimento = Convert.ToDateTime(linhaDataSet["PADTMOV"]),
                        ValorMovimento = Convert.ToDouble(linhaDataSet["PAVLRMOV"]),
                        HistoricoFinanceiroBaixa = new HistoricoFinanceiro()
                        {
                            Codigo = Convert.ToInt32(linhaDataSet["CODMOVBX"]),
                            Descricao = Convert.ToString(linhaDataSet["HFBX"]),
                        },
                        HistoricoFinanceiroEstorno = new HistoricoFinanceiro()
                        {
                            Codigo = Convert.ToInt32(linhaDataSet["CODMOVEST"]),
                            Descricao = Convert.ToString(linhaDataSet["HFEST"]),
                        }
                    }
                    );
                }
            }
            return parcelas;
        }

        /// <summary>
        /// Returns null when no movements are found for the contract on the reference date.
        /// </summary>
        public Parcelas ConsultarParcelasCancelamentoMovimentacao(string pNumeroContrato, DateTime pDataReferencia)
        {
            Parcelas parcelas = null;
            // The reference date follows the contract number in the argument array.
            object[] parametros = new object[] { pNumeroContrato, pDataReferencia };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_PARCELAS_CONSULTA_EXMOV, ref parametros);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                parcelas = new Parcelas();
                foreach (DataRow linhaDataSet in ds.Tables[0].Rows)
                {
                    // Unlike the estorno mapping, this one fills TipoMovimento from PACODMOV
                    // through TiposBack.ConverterTipoMovimentoParcela. It also takes a single
                    // history pair, HFCODMOV and HFDESCMOV, into HistoricoFinanceiroBaixa.
                    parcelas.Add(new Parcela()
                    {
                        NumeroOperacao = Convert.ToString(linhaDataSet["PANROPER"]),
                        NumeroParcela = Convert.ToInt32(linhaDataSet["PANRPARC"]),
                        Controle = Convert.ToInt32(linhaDataSet["PACNTRL"]),
                        TipoMovimento = TiposBack.ConverterTipoMovimentoParcela(Convert.ToInt32(linhaDataSet["PACODMOV"])),
                        DataDeMovimento = Convert.ToDateTime(linhaDataSet["PADTMOV"]),
                        ValorMovimento = Convert.ToDouble(linhaDataSet["PAVLRMOV"]),
                        HistoricoFinanceiroBaixa = new HistoricoFinanceiro()
                        {
                            Codigo = Convert.ToInt32(linhaDataSet["HFCODMOV"]),
                            Descricao = Convert.ToString(linhaDataSet["HFDESCMOV"]),
                        }
                    }
                    );
                }
            }
            return parcelas;
        }

        public Parcelas ConsultarParcelasLiquidadas(DateTime pDataInicio, DateTime pDataFim)
        {
            // The start date is passed before the end date. The overload below filters by
            // operation number with a different procedure but the same mapper.
            object[] parametros = new object[] { pDataInicio, pDataFim };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_PARCELAS_LIQUIDADAS_PERIODO, ref parametros);
            return PreencherDataSetParcelas(ds);
        }

        public Parcelas ConsultarParcelasLiquidadas(string pOperacao)
        {
            object[] parametros = new object[] { pOperacao };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_PARCELAS_LIQUIDADAS_OPERACAO, ref parametros);
            return PreencherDataSetParcelas(ds);
        }

        /// <summary>
        /// Records a change of vencimento as a movement. The caller supplies both the current and
        /// the new control number. The movement type is always AlteracaoDeVencimento, and the
        /// balances and Data1JR are sent exactly as given, with no recalculation here.
        /// </summary>
        public void AlterarVencimentoParcela(string pNumeroContrato, int pNumeroParcela, int pNumeroControle, int pNumeroControleNovo, DateTime pDataMovimento, int pNumeroBoleto, int pCodigoUsuario, DateTime pNovaDataVencimento, double pSaldoPR, double pSaldoJR, double pSaldoRAP, double pSaldoMR, double pSaldoMLT, double pSaldoIOC, DateTime pData1JR)
        {
            object[] parametros = new object[] { pNumeroContrato,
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
                                                 pData1JR };
            // The procedure's return value is discarded, so this method gives the caller no sign
            // of the outcome.
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_PARCELAS_ALTVCTO, ref parametros);
        }

        public DataSet ConsultarParcelasLiquidacaoCNAB240(DateTime pDataInicio, DateTime pDataFim)
        {
            object[] parametros = new object[] { pDataInicio, pDataFim };
            // Returns the procedure's DataSet unmapped, leaving column handling to the caller. No
            // conversion to null happens here, unlike the mapped reads.
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_PARCELAS_LIQUIDACAO_CNAB240, ref parametros);
        }

        /// <summary>
        /// Preenche Objeto Parcelas a partir do DataSet retornado pela Procedure
        /// </summary>
        /// <param name="ds">DataSet contendo os dados retornados pela Procedure</param>
        /// <returns>Objeto Parcelas preenchido</returns>
        private Parcelas PreencherDataSetParcelas(DataSet ds)
        {
            Parcelas parcelas = null;
            // Checks for a table before reading Tables[0], so a DataSet with no tables returns
            // null instead of throwing.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                parcelas = new Parcelas();
                foreach (DataRow linhaDataSet in ds.Tables[0].Rows)
                {
                    // Every row goes through the same mapper, so a missing required column throws
                    // on the first row and no partial list is returned.
                    parcelas.Add(PreencherDataSetParcela(linhaDataSet));
                }
            }
            return parcelas;
        }
        /// <summary>
        /// Preenche o Objeto Parcela a partir de um DataRow
        /// </summary>
        /// <param name="dr">Linha do DataSet</param>
        /// <returns>Parcela preenchida</returns>
        private Parcela PreencherDataSetParcela(DataRow dr)
        {
            Parcela parcela = new Parcela();
            parcela.NumeroOperacao = Convert.ToString(dr["PANROPER"]);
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
            // DT_PAGAMENTO is optional in two ways: an absent column and a DBNull value both give
            // an empty string. Otherwise the date becomes dd/MM/yyyy text, so DataPagamento is a
            // string, not a DateTime.
            if (dr.ExisteCampo("DT_PAGAMENTO"))
                parcela.DataPagamento = 
                    dr["DT_PAGAMENTO"] == DBNull.Value ? 
                    string.Empty : Convert.ToDateTime(dr["DT_PAGAMENTO"]).ToString("dd/MM/yyyy");
            else
                parcela.DataPagamento = string.Empty;

            // Só será preenchido para a consulta da procedure de liquidações de título do QI
            if (dr.Table.Columns.Contains("HFCODMOV") && dr.Table.Columns.Contains("HFDESCMOV"))
            {
                // Both history columns must be present. If either is missing,
                // HistoricoFinanceiroBaixa keeps the value Parcela gives it by default.
                parcela.HistoricoFinanceiroBaixa = new HistoricoFinanceiro()
                {
                    Codigo = Convert.ToInt32(dr["HFCODMOV"]),
                    Descricao = Convert.ToString(dr["HFDESCMOV"]),
                };
            }
            return parcela;
        }
        public void AtualizarParcelasNrTit(Parcelas pParcelas)
        {
            // Makes one update call per Parcela, keyed by NumeroOperacao and NumeroParcela, to
            // store its NumeroTitulo. An empty collection makes no calls, and return values are
            // not checked.
            foreach (Parcela item in pParcelas)
            {
                object[] parametros = new object[]
                { 
                    item.NumeroOperacao,
                    item.NumeroParcela,
                    item.NumeroTitulo
                };
                AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_PARCELAS_ATUALIZAR_NRTIT, ref parametros);
          
            }
            
        }

        /// <summary>
        /// Fills only NumeroOperacao, NumeroParcela and Controle on each Parcela, and the other
        /// fields keep their defaults. Returns null when nothing matches.
        /// </summary>
        public Parcelas ConsultarParcelasNrTit(string pNumeroTitulo, TiposBack.TipoSituacaoParcela pTipoSituacaoParcela)
        {
            Parcelas parcelasTit = null;
            // paramNames, paramValues, paramDbTypes and paramDirection are parallel arrays: index
            // 0 describes @NRTIT and index 1 describes @SITPARC. Adding a parameter means
            // extending all four arrays at the same index.
            string[] paramNames = new string[]
            {
                 "@NRTIT"
                ,"@SITPARC"
            };

            object[] paramValues = new object[]
            {
                pNumeroTitulo
                , TiposBack.ConverterTipoSituacaoParcela(pTipoSituacaoParcela)
            };

            DbType[] paramDbTypes = new DbType[]
            {
                DbType.String
                , DbType.String
            };

            // Both parameters are input only, so nothing is expected back in paramValues after the
            // call.
            ParameterDirection[] paramDirection = new ParameterDirection[]
            {
                ParameterDirection.Input
                , ParameterDirection.Input
            };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_PARCELAS_CONSULTAR_NRTIT, paramNames, ref paramValues, paramDbTypes, paramDirection);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                parcelasTit = new Parcelas();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    parcelasTit.Add(new Parcela()
                    {
                        NumeroOperacao = Convert.ToString(dr["PANROPER"])
                        , NumeroParcela = Convert.ToInt32(dr["PANRPARC"])
                        , Controle = Convert.ToInt32(dr["PACNTRL"])
                    });
                }
            }
            return parcelasTit;
        }
   }
}
