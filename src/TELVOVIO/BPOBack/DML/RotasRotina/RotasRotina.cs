/*
 * Lists the back-office routines as enum members. Each member carries a RotaRotina attribute whose
 * first argument is a routine code and whose remaining arguments are application-relative page
 * paths that begin with "~/". Most members have a single page, while the registration-style
 * entries list a consultation page first, followed by a registration page and, for some, a details
 * page. The members have no explicit values, so each is numbered by its declaration position,
 * starting at 0 with ContratoConsulta.
 */
using IXTEREN.Util.Atributos;

namespace TELVOVIO.BPOBack.DML.RotasRotina
{
    /// <summary>
    /// Inserting, removing or reordering a member renumbers every later member, which affects any
    /// code that stores or compares the numeric value instead of the name.
    /// </summary>
    public enum RotasRotina
    {
        [RotaRotina("BKCNSCTO", "~/Pages/Contrato/ICContratoConsulta")]
        ContratoConsulta,

        /// <summary>
        /// The manual and batch variants of extending due dates, and later of changing modality,
        /// are separate members with their own codes and pages.
        /// </summary>
        [RotaRotina("BKALTVCTOMN", "~/Pages/Contrato/ICProrrogacaoVencimentos")]
        ProrrogacaoVencimentos,

        [RotaRotina("BKALTVCTOLT", "~/Pages/Contrato/ICProrrogacaoVencimentosLote")]
        ProrrogacaoVencimentosLote,

        /// <summary>
        /// Its page is in the Ocorrencia folder, the same folder as OcorrenciaConsulta's pages
        /// further down, but it has its own code.
        /// </summary>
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

        /// <summary>
        /// The installment routines point into the Parcela folder, except CancelamentoSeguro, whose
        /// page is under Seguro; ParcelaBaixalote keeps its lowercase spelling as it stands.
        /// </summary>
        [RotaRotina("BKBXPARCMN", "~/Pages/Parcela/ICParcelaBaixa")]
        ParcelaBaixa,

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
        /// Employer routines point into Empregador, except DadosConsignacao, whose page is under
        /// Contrato.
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

        [RotaRotina("EMPRRDADOSCONS", "~/Pages/Contrato/ICDadosConsignacao")]
        DadosConsignacao,

        /// <summary>
        /// First member with more than one path; the consultation page comes before the
        /// registration page, and the same order holds for ConsultaCessao.
        /// </summary>
        [RotaRotina("BKCADFIDC", "~/Pages/Cessao/ICFIDCConsulta", "~/Pages/Cessao/ICFIDCCadastro")]
        FidcConsulta,

        [RotaRotina("BKCADCES", "~/Pages/Cessao/ICCessaoConsulta", "~/Pages/Cessao/ICCessaoCadastro")]
        ConsultaCessao,

        /// <summary>
        /// The assignment routines come in file-based and manual pairs for posting and repurchase,
        /// followed by the remittance and settlement pages.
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
        /// Each report member from here to RelatorioCobranca has a single page under Relatorios.
        /// </summary>
        [RotaRotina("BKRLOPER", "~/Pages/Relatorios/ICRLOperacoesRealizadas")]
        RelatorioOperacoesRealizadas,

        [RotaRotina("BKRLOPERL", "~/Pages/Relatorios/ICRLOperacoesLiquidadas")]
        RelatorioOperacoesLiquidadas,

        [RotaRotina("BKRLVCTO", "~/Pages/Relatorios/ICRLVencimentos")]
        RelatorioVencimentos,

        [RotaRotina("BKRLMOVFIN", "~/Pages/Relatorios/ICRLMovimentacaoFinanceira")]
        RelatorioMovimentacaoFinanceira,

        [RotaRotina("BKRLCTOCES", "~/Pages/Relatorios/ICRLContratosCedidos")]
        RelatorioContratosCedidos,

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

        [RotaRotina("BKRLDKMNPT", "~/Pages/Relatorios/ICRLDockMonetarioPortador")]
        RelatorioDockMonetarioPortador,

        [RotaRotina("BKRLOCOR", "~/Pages/Relatorios/ICRLOcorrenciasLancadas")]
        RelatorioOcorrenciasLancadas,

        [RotaRotina("BKRLSABEMI", "~/Pages/Relatorios/ICRLSabemi")]
        RelatorioSabemi,

        [RotaRotina("BKRLCOB", "~/Pages/Relatorios/ICRLCobranca")]
        RelatorioCobranca,

        /// <summary>
        /// Three pages are listed in the order consultation, registration, details;
        /// ModalidadeConsulta and IndexadorConsulta follow the same pattern.
        /// </summary>
        [RotaRotina("BKCADHF", "~/Pages/HistoricoFinanceiro/ICHistFinConsulta", "~/Pages/HistoricoFinanceiro/ICHistFinCadastro", "~/Pages/HistoricoFinanceiro/ICHistFinDetalhes")]
        HistoricoFinanciamentoConsulta,

        [RotaRotina("BKCADMOD", "~/Pages/Modalidade/ICModalidadeConsulta", "~/Pages/Modalidade/ICModalidadeCadastro", "~/Pages/Modalidade/ICModalidadeDetalhes")]
        ModalidadeConsulta,

        /// <summary>
        /// These two have only consultation and registration pages, with no details page.
        /// </summary>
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

        /// <summary>
        /// Per-routine parameters and back-office-wide parameters are separate routines that share
        /// the Parametros folder.
        /// </summary>
        [RotaRotina("BKPARAM", "~/Pages/Parametros/ICParametrosRotina")]
        ParametrosRotina,

        [RotaRotina("BKPRMSIST", "~/Pages/Parametros/ICParametrosBackoffice")]
        ParametrosBackOffice,

        [RotaRotina("BKPRSERVICOS", "~/Pages/Servicos/ICServicosConsulta")]
        ServicosConsulta,

        /// <summary>
        /// The only member whose page lies outside "~/Pages", under "~/Login".
        /// </summary>
        [RotaRotina("BKSAIR", "~/Login/ICLogout")]
        Logout
    }
}
