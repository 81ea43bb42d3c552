/*
 * Maintains modality records through versioned stored procedures: a short list of code and
 * description, a full record lookup, a description-only lookup read from an output slot, and
 * insert and update. Insert and update each send 20 positional values in the same order. Update
 * has the code at the front where insert has a trailing output slot, whose written-back value
 * insert returns. PreencherDataSetModalidade turns a full row into a Modalidade and converts the
 * cession flag, the CIP code and the balance calculation type back from the forms in which they
 * are written.
 */
using System;
using System.Data;

using TELVOVIO.BPOBack.DML;
using IXTEREN.Dados;
using IXTEREN.Util;
using IXTEREN.Util.Tipos;
using IXTEREN.Back;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.DAL;

namespace TELVOVIO.BPOBack.DAL
{
  internal class DispatcherModalidade : DispatcherBaseJD
    {
      private const string PROC_MODALIDADE_CONSULTA_LISTA = "JD_SP_MODALIDADE_CONSULTA_LISTA_V2";
      private const string PROC_MODALIDADE_CONSULTA = "JD_SP_MODALIDADE_CONSULTA_V7";
      private const string PROC_MODALIDADE_CONSULTA_DESCRICAO = "JD_SP_MODALIDADE_CONSULTA_DESCRICAO_V2";
      private const string PROC_MODALIDADE_INCLUIR = "JD_SP_MODALIDADE_INCLUIR_V7";
      private const string PROC_MODALIDADE_ALTERAR = "JD_SP_MODALIDADE_ALTERAR_V7";

      public DispatcherModalidade()
        { }

      public Modalidades ConsultarModalidadeLista()
      {
          // Stays null when nothing comes back; list rows carry only code and description, so
          // every other Modalidade field keeps the value a new instance starts with.
          Modalidades oListaModalidades = null;
          object[] vParams = new object[] { };
          DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_MODALIDADE_CONSULTA_LISTA, ref vParams);
          
            if (dsResultado.Tables.Count > 0 && dsResultado.Tables[0].Rows.Count > 0)
            {
                oListaModalidades = new Modalidades();
                foreach (DataRow dr in dsResultado.Tables[0].Rows)
                {
                    oListaModalidades.Add(new Modalidade()
                    {
                        CodigoModalidade = Convert.ToInt32(dr["MOCODMD"]),
                        DescricaoModalidade = Convert.ToString(dr["MODESCRICAO"])
                    }
                    );
                }
            }
            return oListaModalidades;
        }

        public Modalidade ConsultarModalidade(Int32 pCodigoModalidade)
        {
            // Returns null when there is no table or no row; only the first row is mapped.
            Modalidade oModalidade = null;
            object[] vParams = new object[] { pCodigoModalidade };
            DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_MODALIDADE_CONSULTA, ref vParams);
            
            if (dsResultado.Tables.Count > 0 && dsResultado.Tables[0].Rows.Count > 0)
            {
                oModalidade = this.PreencherDataSetModalidade(dsResultado.Tables[0].Rows[0]);
            }
            return oModalidade;
        }

        public String ConsultarDescricaoModalidade(Int32 pCodigoModalidade)
        {
            // The second slot is pre-filled with 80 spaces and read back as the result after the
            // ref call; if it is not overwritten, the method returns those 80 spaces.
            // ObterRegistros is called here only for that written-back value, and its DataSet is
            // ignored.
            object[] vParams = new object[] { pCodigoModalidade, String.Empty.PadLeft(80, ' ') };
            AcessoTabelasJD.ObterRegistros(PROC_MODALIDADE_CONSULTA_DESCRICAO, ref vParams);

            return Convert.ToString(vParams[vParams.Length - 1]);
        }

        public Int32 IncluirModalidade(Modalidade pModalidade)
        {
            // Twenty values by position: description, the four mora fields, the four multa fields,
            // IOC_Vencido, product type, appropriation rate type, PermiteCessao as "S"/"N",
            // discount rate type, Aquisicao, Contabiliza, the CIP code as its default value,
            // ContasCOSIF, the balance calculation type, and a final 0 whose written-back value is
            // returned.
            object[] vParams = new object[] {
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
                (pModalidade.PermiteCessao ? "S" : "N"),
                pModalidade.TipoTaxaDesagio,
                pModalidade.Aquisicao,
                pModalidade.Contabiliza,

                pModalidade.CodigoModalidadeCIP.ToDefaultValue(),
                pModalidade.ContasCOSIF,
                pModalidade.TipoCalcSaldoDevedor,
                0
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MODALIDADE_INCLUIR, ref vParams);

            return Convert.ToInt32(vParams[vParams.Length - 1]);
        }

        public void AlterarModalidade(Modalidade pModalidade)
        {
            // Same order as the insert, but led by CodigoModalidade and with no trailing output
            // slot, so any change to one array must be mirrored in the other and in both
            // procedures.
            object[] vParams = new object[] {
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
                (pModalidade.PermiteCessao ? "S" : "N"),
                pModalidade.TipoTaxaDesagio,
                pModalidade.Aquisicao,
                pModalidade.Contabiliza,

                pModalidade.CodigoModalidadeCIP.ToDefaultValue(),
                pModalidade.ContasCOSIF,
                pModalidade.TipoCalcSaldoDevedor
};
            AcessoTabelasJD.ExecutarRequisicao(PROC_MODALIDADE_ALTERAR, ref vParams);
        }

        private Modalidade PreencherDataSetModalidade(DataRow dr)
        {
            // Integer, double and boolean columns throw on DBNull through Convert, while text
            // columns become empty strings; a new nullable column needs its own DBNull check, like
            // the CIP code below.
            Modalidade oModalidade = new Modalidade();
            oModalidade.CodigoModalidade = Convert.ToInt32(dr["MOCODMD"]);
            oModalidade.DescricaoModalidade = Convert.ToString(dr["MODESCRICAO"]);
            oModalidade.Mora_TipoDeCalculo = Convert.ToInt32(dr["MOTPMORA"]);
            oModalidade.Mora_CodigoIndexador = Convert.ToInt32(dr["MOCODMDMR"]);
            oModalidade.Mora_TaxaDeJuros = Convert.ToDouble(dr["MOTXJRMR"]);
            oModalidade.Mora_TipoSC = Convert.ToString(dr["MOTXJRMRSC"]);
            oModalidade.Multa_TipoDeCalculo = Convert.ToString(dr["MOTPMLT"]);
            oModalidade.Multa_TaxaDeJuros = Convert.ToDouble(dr["MOTXMLT"]);
            oModalidade.Multa_Prazo = Convert.ToInt32(dr["MOPRZMLT"]);
            oModalidade.Multa_CodigoIndexador = Convert.ToInt32(dr["MOCODMDMLT"]);
            oModalidade.IOC_Vencido = Convert.ToString(dr["MOIOCVCDO"]);
            oModalidade.TipoDeProduto = Convert.ToInt32(dr["MOTPPROD"]);
            oModalidade.TipoDeTaxaDeApropriacaoSC = Convert.ToString(dr["MOTPTXJRAPSC"]);
            // Only the exact text "S" sets PermiteCessao; "s", "N" or an empty string all give
            // false, matching how insert and update write the flag.
            oModalidade.PermiteCessao = Convert.ToString(dr["MOCESSAO"]) == "S";
            oModalidade.TipoTaxaDesagio = Convert.ToString(dr["MOTPTXDESAG"]);
            // Read as an integer and converted to the enum through TiposBack, while insert and
            // update pass the property as it stands.
            oModalidade.TipoCalcSaldoDevedor = TiposBack.ConverterTipoCalcSaldoDev(Convert.ToInt32(dr["MOTPCALCSALDODEV"]));
            oModalidade.Aquisicao = Convert.ToBoolean(dr["MOAQUISICAO"]);
            oModalidade.Contabiliza = Convert.ToBoolean(dr["MOCONTABILIZA"]);

            // Skips both DBNull and blank text, leaving CodigoModalidadeCIP at the value a new
            // Modalidade starts with. Otherwise the text is mapped back to the CdMdldCIP member
            // whose default value matches, the reverse of ToDefaultValue on writes.
            if (dr["MOCODMDCIP"] != DBNull.Value
                && !String.IsNullOrWhiteSpace(Convert.ToString(dr["MOCODMDCIP"]))
            ) {
                oModalidade.CodigoModalidadeCIP = Convert.ToString(dr["MOCODMDCIP"]).GetEnumValueFromDefaultValue<Modalidade.CdMdldCIP>();
            }

            oModalidade.ContasCOSIF = Convert.ToString(dr["MOCONTASCOSIF"]);

            return oModalidade;
        }


    }
}
