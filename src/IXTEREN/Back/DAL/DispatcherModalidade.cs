/*
 * Reads and writes Modalidade records through stored procedures. Each call hands
 * AcessoTabelasIXTEREN a procedure name and a positional object array passed by ref. The
 * single-record query maps every column with PreencherDataSetModalidade, while the list query
 * fills only code and description. The description lookup and the insert reserve a last array
 * slot, which is read back after the call as the procedure's output.
 */
using System;
using System.Data;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Each method builds its parameter array in the order the procedure takes its parameters, so
    /// adding or moving one element shifts every value after it.
    /// </summary>
    internal class DispatcherModalidade : DispatcherBaseJD
    {
        private const string PROC_MODALIDADE_CONSULTA_LISTA = "JD_SP_MODALIDADE_CONSULTA_LISTA_V2";

        private const string PROC_MODALIDADE_CONSULTA = "JD_SP_MODALIDADE_CONSULTA_V7";

        private const string PROC_MODALIDADE_CONSULTA_DESCRICAO = "JD_SP_MODALIDADE_CONSULTA_DESCRICAO_V2";

        private const string PROC_MODALIDADE_INCLUIR = "JD_SP_MODALIDADE_INCLUIR_V8";

        private const string PROC_MODALIDADE_ALTERAR = "JD_SP_MODALIDADE_ALTERAR_V7";

        /// <summary>
        /// Returns null, not an empty Modalidades, when there is no table or no row, so callers
        /// must check for null before iterating. Only MOCODMD and MODESCRICAO are read, and the
        /// other properties of each item keep their defaults.
        /// </summary>
        public Back.DML.Modalidades ConsultarModalidadeLista()
        {
            Back.DML.Modalidades listaModalidades = null;

            object[] aParams = new object[0];
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_MODALIDADE_CONSULTA_LISTA, ref aParams);

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                listaModalidades = new Back.DML.Modalidades();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    listaModalidades.Add(new Back.DML.Modalidade
                    {
                        CodigoModalidade = Convert.ToInt32(dr["MOCODMD"]),
                        DescricaoModalidade = Convert.ToString(dr["MODESCRICAO"])
                    });
                }
            }

            return listaModalidades;
        }


        /// <summary>
        /// Looks up one Modalidade by code. Only the first row is mapped, and null comes back when
        /// nothing matches.
        /// </summary>
        public Back.DML.Modalidade ConsultarModalidade(int pCodigoModalidade)
        {
            Back.DML.Modalidade aModalidade = null;

            object[] aParams = new object[] { pCodigoModalidade };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_MODALIDADE_CONSULTA, ref aParams);

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                aModalidade = PreencherDataSetModalidade(ds.Tables[0].Rows[0]);
            }

            return aModalidade;
        }

        public string ConsultarDescricaoModalidade(int pCodigoModalidade)
        {
            // The 80-space string fills the last slot, and the description is read back from that
            // slot after ObterRegistros returns. The result is whatever the procedure leaves
            // there, passed through Convert.ToString.
            object[] aParams = new object[]
                {
                    pCodigoModalidade,
                    string.Empty.PadLeft(80, ' ')
                };
            AcessoTabelasIXTEREN.ObterRegistros(PROC_MODALIDADE_CONSULTA_DESCRICAO, ref aParams);
            return Convert.ToString(aParams[aParams.Length - 1]);
        }

        /// <summary>
        /// The array has no CodigoModalidade, unlike AlterarModalidade, because the new code comes
        /// back from the procedure. The trailing 0 only reserves the last slot, and the method
        /// returns that slot's value after ExecutarRequisicao runs.
        /// </summary>
        public int IncluirModalidade(Back.DML.Modalidade pModalidade)
        {
            // PermiteCessao is sent as "S" or "N" to match the == "S" test used when reading.
            // CodigoModalidadeCIP goes out through ToDefaultValue, and when read it is parsed back
            // with GetEnumValueFromDefaultValue.
            object[] aParams = new object[]
            {
                pModalidade.DescricaoModalidade,
                pModalidade.Mora_TipoDeCalculo,
                pModalidade.Mora_CodigoIndexador,
                pModalidade.Mora_TaxaDeJuros,
                pModalidade.Mora_TipoSC,
                pModalidade.Multa_TipoDeCalculo,
                pModalidade.Multa_TaxaDeJuros,
                pModalidade.Multa_Prazo,
                pModalidade.Multa_CodigoIndexador,
                pModalidade.IOC_Vencido,
                pModalidade.TipoDeProduto,
                pModalidade.TipoDeTaxaDeApropriacaoSC,
                pModalidade.PermiteCessao ? "S" : "N",
                pModalidade.TipoTaxaDesagio,
                pModalidade.Aquisicao,
                pModalidade.Contabiliza,
                pModalidade.CodigoModalidadeCIP.ToDefaultValue(),
                pModalidade.ContasCOSIF,
                pModalidade.TipoCalcSaldoDevedor,
                0
            };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_MODALIDADE_INCLUIR, ref aParams);
            return Convert.ToInt32(aParams[aParams.Length - 1]);
        }

        /// <summary>
        /// Uses the same field order as IncluirModalidade, but with CodigoModalidade first to
        /// identify the record. There is no trailing output slot, so nothing is read back.
        /// </summary>
        public void AlterarModalidade(Back.DML.Modalidade pModalidade)
        {
            object[] aParams = new object[]
			{
				pModalidade.CodigoModalidade,
				pModalidade.DescricaoModalidade,
				
				pModalidade.Mora_TipoDeCalculo,
				pModalidade.Mora_CodigoIndexador,
				pModalidade.Mora_TaxaDeJuros,
                pModalidade.Mora_TipoSC,
				
				pModalidade.Multa_TipoDeCalculo,
				pModalidade.Multa_TaxaDeJuros,
				pModalidade.Multa_Prazo,
				pModalidade.Multa_CodigoIndexador,
				
                pModalidade.IOC_Vencido,
				pModalidade.TipoDeProduto,
                pModalidade.TipoDeTaxaDeApropriacaoSC,
                pModalidade.PermiteCessao ? "S" : "N",
                pModalidade.TipoTaxaDesagio,
                pModalidade.Aquisicao,
                pModalidade.Contabiliza,
                pModalidade.CodigoModalidadeCIP.ToDefaultValue(),
                pModalidade.ContasCOSIF,
                pModalidade.TipoCalcSaldoDevedor
			};
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_MODALIDADE_ALTERAR, ref aParams);
        }

        private Back.DML.Modalidade PreencherDataSetModalidade(DataRow dr)
        {
            Back.DML.Modalidade aModalidade = new Back.DML.Modalidade();
            aModalidade.CodigoModalidade = Convert.ToInt32(dr["MOCODMD"]);
            aModalidade.DescricaoModalidade = Convert.ToString(dr["MODESCRICAO"]);
            aModalidade.Mora_TipoDeCalculo = Convert.ToInt32(dr["MOTPMORA"]);
            aModalidade.Mora_CodigoIndexador = Convert.ToInt32(dr["MOCODMDMR"]);
            aModalidade.Mora_TaxaDeJuros = Convert.ToDouble(dr["MOTXJRMR"]);
            aModalidade.Mora_TipoSC = Convert.ToString(dr["MOTXJRMRSC"]);
            aModalidade.Multa_TipoDeCalculo = Convert.ToString(dr["MOTPMLT"]);
            aModalidade.Multa_TaxaDeJuros = Convert.ToDouble(dr["MOTXMLT"]);
            aModalidade.Multa_Prazo = Convert.ToInt32(dr["MOPRZMLT"]);
            aModalidade.Multa_CodigoIndexador = Convert.ToInt32(dr["MOCODMDMLT"]);
            aModalidade.IOC_Vencido = Convert.ToString(dr["MOIOCVCDO"]);
            aModalidade.TipoDeProduto = Convert.ToInt32(dr["MOTPPROD"]);
            aModalidade.TipoDeTaxaDeApropriacaoSC = Convert.ToString(dr["MOTPTXJRAPSC"]);
            // Any stored value other than exactly "S", including "s", a blank or null, gives
            // false.
            aModalidade.PermiteCessao = Convert.ToString(dr["MOCESSAO"]) == "S";
            aModalidade.TipoTaxaDesagio = Convert.ToString(dr["MOTPTXDESAG"]);
            aModalidade.TipoCalcSaldoDevedor = Back.DML.TiposBack.ConverterTipoCalcSaldoDev(Convert.ToInt32(dr["MOTPCALCSALDODEV"]));

            aModalidade.Aquisicao = Convert.ToBoolean(dr["MOAQUISICAO"]);
            aModalidade.Contabiliza = Convert.ToBoolean(dr["MOCONTABILIZA"]);

            // CodigoModalidadeCIP is set only for a non-null, non-blank value. Otherwise the
            // property keeps the value a new Modalidade starts with.
            if (dr["MOCODMDCIP"] != DBNull.Value && !String.IsNullOrWhiteSpace(Convert.ToString(dr["MOCODMDCIP"])))
            {
                aModalidade.CodigoModalidadeCIP = Convert.ToString(dr["MOCODMDCIP"]).GetEnumValueFromDefaultValue<Back.DML.Modalidade.CdMdldCIP>();
            }

            aModalidade.ContasCOSIF = Convert.ToString(dr["MOCONTASCOSIF"]);

            // A null MOBASECLC falls back to 360, so BaseCalculoJuros is always set. A stored 365,
            // for example, stays 365.0.
            if (dr["MOBASECLC"] != DBNull.Value)
            {
                aModalidade.BaseCalculoJuros = Convert.ToDouble(dr["MOBASECLC"]);
            }
            else
            {
                aModalidade.BaseCalculoJuros = 360;
            }

            return aModalidade;
        }

    }
}
