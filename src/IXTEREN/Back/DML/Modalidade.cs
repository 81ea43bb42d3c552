/*
 * Describes a credit modality with its interest, fine and product settings, and maps its CIP code
 * to one of four report types. Modalidade holds CodigoModalidadeCIP, and GetTipoReporte, an
 * extension on that enum, decides whether the modality is reported as installment, consortium,
 * credit card or revolving. The grouping mirrors the suffix in parentheses of each code's
 * Description. Every named code is covered, so the exception at the end is reached only by an
 * integer cast that matches no member. Modalidades is a named list of Modalidade.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// The list constructor copies the elements of pList into a new list; passing null throws
    /// ArgumentNullException from List&lt;T&gt;.
    /// </summary>
    [Serializable]
    public class Modalidades : List<IXTEREN.Back.DML.Modalidade>
    {
        public Modalidades()
            : base()
        {
        }

        public Modalidades(List<IXTEREN.Back.DML.Modalidade> pList)
            : base(pList)
        {
        }
    }

    public class Modalidade
    {
        public int CodigoModalidade { get; set; }

        public string DescricaoModalidade { get; set; }

        public int Mora_TipoDeCalculo { get; set; }

        public int Mora_CodigoIndexador { get; set; }

        public double Mora_TaxaDeJuros { get; set; }

        public string Mora_TipoSC { get; set; }

        public string Multa_TipoDeCalculo { get; set; }

        public double Multa_TaxaDeJuros { get; set; }

        public int Multa_Prazo { get; set; }

        public int Multa_CodigoIndexador { get; set; }

        public string IOC_Vencido { get; set; }

        public int TipoDeProduto { get; set; }

        public string TipoDeTaxaDeApropriacaoSC { get; set; }

        public bool PermiteCessao { get; set; }

        public string TipoTaxaDesagio { get; set; }

        /// <summary>
        /// An unset value reads as PadraoLanlaLor, the member numbered 0.
        /// </summary>
        public TipoCalcSaldoDev TipoCalcSaldoDevedor { get; set; }

        public bool Aquisicao { get; set; }

        public bool Contabiliza { get; set; }

        /// <summary>
        /// Determina a que grupo esta modalidade sera mapeada
        /// para envio de reporte para a CIP.
        /// </summary>
        public CdMdldCIP CodigoModalidadeCIP { get; set; }

        public string ContasCOSIF { get; set; }

        public double BaseCalculoJuros { get; set; }

        /// <summary>
        /// Members have no explicit numbers, so they run from Consignado = 0 to TitulosDescontados
        /// = 18 in declaration order. Inserting a member shifts every later value, and an unset
        /// CodigoModalidadeCIP reads as Consignado. DefaultValue holds each code string and
        /// Description its label; both are attribute metadata, readable only through reflection.
        /// The parenthesised suffix names the group GetTipoReporte must return.
        /// </summary>
        public enum CdMdldCIP
        {
            [System.ComponentModel.DefaultValue("A01"), System.ComponentModel.Description("Consignado (Parcelados)")]
            Consignado,
            [System.ComponentModel.DefaultValue("A02"), System.ComponentModel.Description("Capital de giro (Parcelados)")]
            CapitalGiro,
            [System.ComponentModel.DefaultValue("A04"), System.ComponentModel.Description("Crédito Pessoal (Parcelados)")]
            CreditoPessoal,
            [System.ComponentModel.DefaultValue("A05"), System.ComponentModel.Description("Micro crédito (Parcelados)")]
            Microcredito,
            [System.ComponentModel.DefaultValue("A99"), System.ComponentModel.Description("Outros empréstimos (Parcelados)")]
            OutrosEmprestimos,
            [System.ComponentModel.DefaultValue("B01"), System.ComponentModel.Description("Rurais e agroindustriais (Parcelados)")]
            RuraisAgroindustriais,
            [System.ComponentModel.DefaultValue("B02"), System.ComponentModel.Description("Importação e exportação (Parcelados)")]
            ImportacaoExportacao,
            [System.ComponentModel.DefaultValue("B03"), System.ComponentModel.Description("Imobiliários SFH (Parcelados)")]
            ImobiliariosSFH,
            /// <summary>
            /// Microcredito2 shares its Description with Microcredito but carries code B04 instead
            /// of A05, so the label alone does not identify a member.
            /// </summary>
            [System.ComponentModel.DefaultValue("B04"), System.ComponentModel.Description("Micro crédito (Parcelados)")]
            Microcredito2,
            [System.ComponentModel.DefaultValue("B05"), System.ComponentModel.Description("Aquisição de bens - Veículos (Parcelados)")]
            AquisicaoBens_Veiculos,
            [System.ComponentModel.DefaultValue("B06"), System.ComponentModel.Description("Imobiliário (outros) (Parcelados)")]
            Imobiliario_Outros,
            [System.ComponentModel.DefaultValue("B07"), System.ComponentModel.Description("Arrendamento (Parcelados)")]
            Arrendamento,
            [System.ComponentModel.DefaultValue("B99"), System.ComponentModel.Description("Outros financiamento (Parcelados)")]
            OutrosFinanciamentos,
            [System.ComponentModel.DefaultValue("C01"), System.ComponentModel.Description("Consórcio (Consórcio)")]
            Consorcio,
            [System.ComponentModel.DefaultValue("D01"), System.ComponentModel.Description("Cartão de crédito (Cartão de crédito)")]
            CartaoCredito,
            [System.ComponentModel.DefaultValue("E01"), System.ComponentModel.Description("Cheque especial e conta garantida (Rotativos)")]
            ChequeEspecial_ContaGarantida,
            [System.ComponentModel.DefaultValue("E02"), System.ComponentModel.Description("Adiantamento a Depositante (Rotativos)")]
            AdiantamentoDepositante,
            [System.ComponentModel.DefaultValue("F01"), System.ComponentModel.Description("Avais e Fianças (Parcelados)")]
            AvaisFiancas,
            [System.ComponentModel.DefaultValue("G01"), System.ComponentModel.Description("Títulos Descontados (Parcelados)")]
            TitulosDescontados
        }

        /// <summary>
        /// De acordo com o documento do layout da CIP,
        /// existem códigos de modalidades que mapeiam
        /// tipos de reportes específicos.
        /// 
        /// Neste apendice ficam as regras que identificam
        /// quais modalidades representam cada um.
        /// </summary>
        public enum TipoReporte
        {
            /// <summary>
            /// Parcelados is 0, so an unset TipoReporte also reads as Parcelados.
            /// </summary>
            Parcelados,
            Consorcios,
            CartaoCredito,
            Rotativos
        }

        /// <summary>
        /// Values are fixed explicitly at 0, 1 and 2, so reordering these members keeps their
        /// numbers.
        /// </summary>
        public enum TipoCalcSaldoDev
        {
            PadraoLanlaLor = 0,
            DesagioVlrFaceTxAM = 1,
            DesagioVlrFaceTxAD = 2
        }
    }

    /// <summary>
    /// Hosts the extension that turns a CIP code into its report type, called as
    /// modalidade.CodigoModalidadeCIP.GetTipoReporte(). The tests run in order: consortium,
    /// revolving, credit card, then installment. For example, AdiantamentoDepositante (E02) fails
    /// the Consorcio test, matches the revolving test and returns Rotativos. An unset code reads as
    /// Consignado, passes over the first three tests and returns Parcelados. A new enum member
    /// needs both a branch in this method and a matching Description suffix.
    /// </summary>
    public static class ModalidadeCIPExtensoes
    {
        /// <summary>
        /// Retorna o tipo de reporte da modalidade.
        /// </summary>
        public static Modalidade.TipoReporte GetTipoReporte(this Modalidade.CdMdldCIP codigoModalidadeCIP)
        {
            // CONSÓRCIOS
            if (codigoModalidadeCIP == Modalidade.CdMdldCIP.Consorcio)
                return Modalidade.TipoReporte.Consorcios;

            // ROTATIVOS
            if
            (
                codigoModalidadeCIP == Modalidade.CdMdldCIP.ChequeEspecial_ContaGarantida ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.AdiantamentoDepositante
            )
                return Modalidade.TipoReporte.Rotativos;

            // CARTÃO DE CRÉDITO
            if (codigoModalidadeCIP == Modalidade.CdMdldCIP.CartaoCredito)
                return Modalidade.TipoReporte.CartaoCredito;

            // PARCELADOS
            if
            (
                codigoModalidadeCIP == Modalidade.CdMdldCIP.Consignado ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.CapitalGiro ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.CreditoPessoal ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.Microcredito ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.OutrosEmprestimos ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.RuraisAgroindustriais ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.ImportacaoExportacao ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.ImobiliariosSFH ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.Microcredito2 ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.AquisicaoBens_Veiculos ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.Imobiliario_Outros ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.Arrendamento ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.OutrosFinanciamentos ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.AvaisFiancas ||
                codigoModalidadeCIP == Modalidade.CdMdldCIP.TitulosDescontados
            )
                return Modalidade.TipoReporte.Parcelados;

            // Reached only when the value is not one of the 19 named members, for example
            // (Modalidade.CdMdldCIP)42, or when a member is added to the enum without a branch
            // above.
            throw new System.NotImplementedException();
        }
    }
}
