/*
 * Maps each back-office routine to a short code and one or more app-relative page paths, all
 * carried by the RotaRotina attribute on each enum member. Each member holds only the attribute
 * data and its implicit integer value. Matching a member to its code or pages means reading the
 * attribute through reflection. No member depends on another, but every member has a fixed
 * position that sets its number.
 */
using IXTEREN.Util.Atributos;

namespace IXTEREN.Back.DML.RotasRotina
{
    /// <summary>
    /// Members have no explicit values, so C# numbers them from zero in declaration order.
    /// ContratoConsulta is 0, ProrrogacaoVencimentos is 1, and Logout, the 65th member, is 64.
    /// Inserting, removing or reordering a member shifts the number of every member after it. Any
    /// stored or compared integer would then name a different routine. Add new routines at the end,
    /// or give them explicit values.
    /// </summary>
    public enum RotasRotina
    {
        /// <summary>
        /// The first attribute argument is the routine code; the rest are page paths. Here two
        /// pages share one code, the consultation page followed by its details page, so both belong
        /// to the same routine.
        /// </summary>
        [RotaRotina("BKCNSCTO", "~/Pages/Contrato/ICContratoConsulta", "~/Pages/Contrato/ICContratoDetalhes")]
        ContratoConsulta,

        /// <summary>
        /// The single-page form: one code tied to exactly one page. Most members in this enum use
        /// this form.
        /// </summary>
        [RotaRotina("BKALTVCTOMN", "~/Pages/Contrato/ICProrrogacaoVencimentos")]
        ProrrogacaoVencimentos,

        [RotaRotina("BKALTVCTOLT", "~/Pages/Contrato/ICProrrogacaoVencimentosLote")]
        ProrrogacaoVencimentosLote,

        [RotaRotina("BKLANCOCOLOT", "~/Pages/Ocorrencia/ICOcorCapturaLancamentos")]
        LancamentoDeOcorrencias,

        [RotaRotina("BKALTMODAMN", "~/Pages/Contrato/ICAlteracaoModalidade")]
        AlteracaoModalidade,

        [RotaRotina("BKALTMODALOTE", "~/Pages/Contrato/ICAlteracaoModalidadeLote")]
        AlteracaoModalidadeLote,

        [RotaRotina("BKCALCSALDODEV", "~/Pages/Contrato/ICContratoSaldoDevedor")]
        ContratoSaldoDevedor,

        [RotaRotina("BKRENEG", "~/Pages/Renegociacao/ICRenegociacao")]
        Renegociacao,

        [RotaRotina("BKRENEGCONS", "~/Pages/Renegociacao/ICRenegociacaoConsulta")]
        RenegociacaoConsulta,

        [RotaRotina("BKBXPARCMN", "~/Pages/Parcela/ICParcelaBaixa")]
        ParcelaBaixa,

        /// <summary>
        /// The member name ParcelaBaixalote is the identifier code must use. The code string and
        /// path follow the same pattern as ParcelaBaixa above, with LT in place of MN and a Lote
        /// suffix on the page.
        /// </summary>
        [RotaRotina("BKBXPARCLT", "~/Pages/Parcela/ICParcelaBaixaLote")]
        ParcelaBaixalote,

        [RotaRotina("BKESTPARC", "~/Pages/Parcela/ICParcelaEstorno")]
        ParcelaEstorno,

        [RotaRotina("BKCANSEGUR", "~/Pages/Seguro/ICCancelamentodeSeguro")]
        CancelamentoSeguro,

        [RotaRotina("BKCANCMOV", "~/Pages/Parcela/ICParcelaCancelamento")]
        ParcelaCancelamento,

        [RotaRotina("BKESTOPER", "~/Pages/Contrato/ICContratoEstorno")]
        ContratoEstorno,

        [RotaRotina("BKCREDDEV", "~/Pages/CreditosDevolver/ICCreditosDevolver")]
        CreditosDevolver,

        /// <summary>
        /// From here through DadosConsignacao the codes start with EMPR rather than BK. Each code
        /// is still a plain string, and no check in this file keeps codes unique. They are
        /// currently all distinct, so a new entry must not reuse an existing code.
        /// </summary>
        [RotaRotina("EMPRCAPPGTO", "~/Pages/Empregador/ICEmprCapturaPagamentos")]
        CapturaPagamentos,

        [RotaRotina("EMPRRLCAPPGTO", "~/Pages/Empregador/ICEmprRelatorioCapturaPagamentos")]
        RelatorioCapturaPagamentos,

        [RotaRotina("EMPRPARCEMPR", "~/Pages/Empregador/ICEmprBaixaParcelas")]
        BaixaParcelas,

        [RotaRotina("EMPRCANCCAPPGTO", "~/Pages/Empregador/ICEmprCancelamentoCaptura")]
        CancelamentoCaptura,

        [RotaRotina("EMPRGLOSA", "~/Pages/Empregador/ICEmprCapturaGlosa")]
        CapturaGlosa,

        [RotaRotina("EMPRREMCONS", "~/Pages/Empregador/ICEmprRemessaConsignacao")]
        RemessaConsignacao,

        /// <summary>
        /// The code belongs to the EMPR group, yet the page lives under the Contrato folder. The
        /// code prefix and the folder are independent, so moving a page only means changing the
        /// path string here.
        /// </summary>
        [RotaRotina("EMPRRDADOSCONS", "~/Pages/Contrato/ICDadosConsignacao")]
        DadosConsignacao,

        [RotaRotina("BKCADFIDC", "~/Pages/Cessao/ICFIDCConsulta", "~/Pages/Cessao/ICFIDCCadastro")]
        FidcConsulta,

        [RotaRotina("BKCADCES", "~/Pages/Cessao/ICCessaoConsulta", "~/Pages/Cessao/ICCessaoCadastro")]
        ConsultaCessao,

        /// <summary>
        /// The codes for this block start with CES while their pages sit under the Cessao folder,
        /// continuing from the two BKCAD cessao entries just above.
        /// </summary>
        [RotaRotina("CESLNCARQ", "~/Pages/Cessao/ICLancamentoCessao")]
        LancamentoCessao,

        [RotaRotina("CESLNCMN", "~/Pages/Cessao/ICLancamentoCessaoManual")]
        LancamentoCessaoManual,

        [RotaRotina("CESRECPRARQ", "~/Pages/Cessao/ICRecompraCessao")]
        RecompraCessao,

        [RotaRotina("CESRECPRMN", "~/Pages/Cessao/ICRecompraCessaoManual")]
        RecompraCessaoManual,

        [RotaRotina("CESRMCESSAO", "~/Pages/Cessao/ICCessaoRemessa")]
        CessaoRemessa,

        [RotaRotina("CESRMLIQUID", "~/Pages/Cessao/ICCessaoLiquidacao")]
        CessaoLiquidacao,

        [RotaRotina("BKLNCAQUISIC", "~/Pages/Aquisicao/ICLancamentoAquisicao")]
        LancamentoAquisicao,

        [RotaRotina("BKEFETAQUISIC", "~/Pages/Aquisicao/ICAquisicaoEfetivar")]
        EfetivarAquisicao,

        /// <summary>
        /// The report routines through RelatorioCobranca all point at single pages under the
        /// Relatorios folder, with codes beginning BKRL.
        /// </summary>
        [RotaRotina("BKRLOPER", "~/Pages/Relatorios/ICRLOperacoesRealizadas")]
        RelatorioOperacoesRealizadas,

        [RotaRotina("BKRLOPERST", "~/Pages/Relatorios/ICRLOperacoesRealizadasSintetico")]
        RelatorioOperacoesRealizadasSintetico,

        [RotaRotina("BKRLOPERAS", "~/Pages/Relatorios/ICRLOperacoesRealizadasAntecipacao")]
        RelatorioOperacoesRealizadasAntecipacao,

        [RotaRotina("BKRLOPERL", "~/Pages/Relatorios/ICRLOperacoesLiquidadas")]
        RelatorioOperacoesLiquidadas,

        [RotaRotina("BKRLVCTO", "~/Pages/Relatorios/ICRLVencimentos")]
        RelatorioVencimentos,

        [RotaRotina("BKRLVCTOAS", "~/Pages/Relatorios/ICRLVencimentosAntecipacao")]
        RelatorioVencimentosAntecipacao,

        [RotaRotina("BKRLVCTOST", "~/Pages/Relatorios/ICRLVencimentosSintetico")]
        RelatorioVencimentosSintetico,

        [RotaRotina("BKRLMOVFIN", "~/Pages/Relatorios/ICRLMovimentacaoFinanceira")]
        RelatorioMovimentacaoFinanceira,

        [RotaRotina("BKRLCTOCES", "~/Pages/Relatorios/ICRLContratosCedidos")]
        RelatorioContratosCedidos,

        [RotaRotina("BKRLCMPDIV", "~/Pages/Relatorios/ICRLCompraDivida")]
        RelatorioCompraDivida,

        [RotaRotina("BKRLPARCCES", "~/Pages/Relatorios/ICRLParcelasCedidas")]
        RelatorioParcelasCedidas,

        [RotaRotina("BKRLCESSVORTX", "~/Pages/Relatorios/ICRLCessaoVortX")]
        RelatorioCessaoVortX,

        [RotaRotina("BKRLCESSMCC", "~/Pages/Relatorios/ICRLCessaoMCC")]
        RelatorioCessaoMcc,

        [RotaRotina("BKRLPSCARTEMPR", "~/Pages/Relatorios/ICRLPosicaoCarteiraEmpregador")]
        RelatorioPosicaoCarteiraEmpregador,

        [RotaRotina("BKRLPSCARTVCDO", "~/Pages/Relatorios/ICRLPosicaoCarteiraVencidos")]
        RelatorioPosicaoCarteiraVencidos,

        [RotaRotina("BKRLOPERATIV", "~/Pages/Relatorios/ICRLOperacoesAtivas")]
        RelatorioOperacoesAtivas,

        [RotaRotina("BKRLOPERREFIN", "~/Pages/Relatorios/ICRLOperacoesRefin")]
        RelatorioOperacoesRefinanciamento,

        [RotaRotina("BKRLDKMNPT", "~/Pages/Relatorios/ICRLDockMonetarioPortador")]
        RelatorioDockMonetarioPortador,

        [RotaRotina("BKRLOCOR", "~/Pages/Relatorios/ICRLOcorrenciasLancadas")]
        RelatorioOcorrenciasLancadas,

        [RotaRotina("BKRLSABEMI", "~/Pages/Relatorios/ICRLSabemi")]
        RelatorioSabemi,

        [RotaRotina("BKRLCOB", "~/Pages/Relatorios/ICRLCobranca")]
        RelatorioCobranca,

        /// <summary>
        /// This entry lists three pages: consultation, registration and details, in that order. It
        /// is one of the few members with more than two paths; the others below follow the same
        /// order.
        /// </summary>
        [RotaRotina("BKCADHF", "~/Pages/HistoricoFinanceiro/ICHistFinConsulta", "~/Pages/HistoricoFinanceiro/ICHistFinCadastro", "~/Pages/HistoricoFinanceiro/ICHistFinDetalhes")]
        HistoricoFinanciamentoConsulta,

        [RotaRotina("BKCADMOD", "~/Pages/Modalidade/ICModalidadeConsulta", "~/Pages/Modalidade/ICModalidadeCadastro", "~/Pages/Modalidade/ICModalidadeDetalhes")]
        ModalidadeConsulta,

        [RotaRotina("BKCADOCO", "~/Pages/Ocorrencia/ICOcorrenciaConsulta", "~/Pages/Ocorrencia/ICOcorrenciaCadastro")]
        OcorrenciaConsulta,

        [RotaRotina("BKCADIND", "~/Pages/Indexador/ICIndexadorConsulta", "~/Pages/Indexador/ICIndexadorCadastro", "~/Pages/Indexador/ICIndexadorDetalhes")]
        IndexadorConsulta,

        [RotaRotina("BKCADCOT", "~/Pages/Cotacao/ICCotacaoConsulta", "~/Pages/Cotacao/ICCotacaoCadastro")]
        CotacaoConsulta,

        [RotaRotina("BKCADALIQIOF", "~/Pages/AliquotasIOF/ICAliquotasIOF")]
        AliquotasIof,

        [RotaRotina("BKREMLIQAS", "~/Pages/Remessas/ICLiquidacaoAS")]
        RemessaLiquidacaoAs,

        [RotaRotina("BKPARAM", "~/Pages/Parametros/ICParametrosRotina")]
        ParametrosRotina,

        [RotaRotina("BKPRMSIST", "~/Pages/Parametros/ICParametrosBackoffice")]
        ParametrosBackOffice,

        [RotaRotina("BKPRSERVICOS", "~/Pages/Servicos/ICServicosConsulta")]
        ServicosConsulta,

        /// <summary>
        /// The last member, and the only one whose path is under ~/Login rather than ~/Pages.
        /// Because it has the highest implicit value, 64, adding routines after it leaves every
        /// existing number unchanged.
        /// </summary>
        [RotaRotina("BKSAIR", "~/Login/ICLogout")]
        Logout,
    }
}
