-- Tabelas comuns: as que mais de uma área lê ou grava. Só tabelas (sem procedures).
-- Áreas: referência (20_referencia), instituições (30_instituicoes), operações (40_operacoes),
-- movimentos (50_movimentos), cessão (60_cessao), serviços e arquivos (70_servicos_arquivos),
-- relatórios (80_relatorios, só leitura), externos e conciliação (90_externos).
-- Nomes de colunas = os que os dispatchers leem; onde um dispatcher lê o mesmo dado sob outro nome,
-- o comentário da coluna diz o apelido (a procedure seleciona `coluna AS APELIDO`).
-- Códigos de enum: INT ou VARCHAR conforme a coluna "DB code type" de gaps.md (valores: TiposBack.cs).
-- Números de operação VARCHAR(20), de cessão VARCHAR(20); valores e taxas DOUBLE; datas DATETIME.

-- ---------------------------------------------------------------------------------------------
-- Cadastros de apoio (nenhum Bo grava; testes inserem por SQL)
-- ---------------------------------------------------------------------------------------------

-- Clientes das operações (OPCODCLI). Operações (consultas de operação, JD_SP_OPERACOES_ALTERAR_V7, aquisição,
-- parcelas/saldo por CPF e matrícula), movimentos (baixa: erro 32, renegociação por CPF, créditos a devolver por CPF),
-- relatórios, externos (conciliação por CPF/matrícula).
DROP TABLE IF EXISTS CLIENTE;
CREATE TABLE CLIENTE (
    CLCODCLI    INT          NOT NULL AUTO_INCREMENT,  -- OPCODCLI da operação
    CLCPF       VARCHAR(14)  NOT NULL,
    CLNOMECLI   VARCHAR(100) NULL,
    CLNRBENEF   VARCHAR(30)  NULL,      -- matrícula / nº do benefício (Matricula; REFIN: AS ORMATRICULA)
    CLDTNASC    DATETIME     NULL,
    CLRG        VARCHAR(20)  NULL,
    CLDTEMISS   DATETIME     NULL,
    CLORGEMI    VARCHAR(20)  NULL,
    CLUFEMI     VARCHAR(2)   NULL,
    CLNATUCID   VARCHAR(60)  NULL,
    CLNATUUF    VARCHAR(2)   NULL,
    CLSEXO      VARCHAR(2)   NULL,      -- ConverterSexo (string)
    CLESTCIV    INT          NULL,      -- ConverterEstadoCivil (int)
    CLNOMEMAE   VARCHAR(100) NULL,
    CLRENDA     DOUBLE       NULL DEFAULT 0,
    CLTPCONTA   INT          NULL DEFAULT 0,  -- ConverterTipoConta (int)
    CLBCONR     VARCHAR(5)   NULL,      -- nº do banco
    CLAGNR      VARCHAR(10)  NULL,      -- agência
    CLCONTA     VARCHAR(20)  NULL,
    CLCONTADV   VARCHAR(2)   NULL,
    CLEMAIL     VARCHAR(100) NULL,
    CTDDD       VARCHAR(4)   NULL,      -- telefone do cliente (lido como CTDDD/CTFONE)
    CTFONE      VARCHAR(15)  NULL,
    CLCEP       VARCHAR(9)   NULL,
    CLEND       VARCHAR(100) NULL,
    CLNREND     VARCHAR(10)  NULL,
    CLCMPLTO    VARCHAR(60)  NULL,
    CLBAIRRO    VARCHAR(60)  NULL,
    CLCIDADE    VARCHAR(60)  NULL,
    CLUF        VARCHAR(2)   NULL,
    PRIMARY KEY (CLCODCLI)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Empregadores (convênios de consignação). Operações (EMNOMEEMP, EMLAYOUT nas consultas de operação), movimentos (baixa por
-- empregador), relatórios (relatórios por lista de empregadores), externos (conciliação/captura por empregador).
DROP TABLE IF EXISTS EMPREGADOR;
CREATE TABLE EMPREGADOR (
    EMCODEMPR   INT          NOT NULL,  -- OPCODEMPR
    EMNOMEEMP   VARCHAR(100) NULL,
    EMLAYOUT    VARCHAR(20)  NULL,      -- layout de consignação
    EMCNPJ      VARCHAR(14)  NULL,
    PRIMARY KEY (EMCODEMPR)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Órgãos do empregador. Operações (ORNOMEORG), relatórios.
DROP TABLE IF EXISTS ORGAO;
CREATE TABLE ORGAO (
    ORCODORGAO  INT          NOT NULL,  -- OPCODORGAO
    ORCODEMPR   INT          NULL,
    ORNOMEORG   VARCHAR(100) NULL,
    PRIMARY KEY (ORCODORGAO)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Usuários do back-office (códigos pCodigoUsuario / *CODUSU, logins pLoginUsuario). Operações (USLOGIN nas parcelas,
-- NOMEUSUCAD), referência (OLCODUSU), movimentos, serviços e arquivos/relatórios (login nos relatórios e CSV).
DROP TABLE IF EXISTS USUARIO;
CREATE TABLE USUARIO (
    USCODUSU    INT          NOT NULL,
    USLOGIN     VARCHAR(50)  NULL,
    USNOME      VARCHAR(100) NULL,      -- DADOSBASICOS: AS NOMEUSUCAD
    PRIMARY KEY (USCODUSU)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------------------------------------
-- Referência: modalidades, históricos financeiros, ocorrências
-- ---------------------------------------------------------------------------------------------

-- Modalidades. Referência (CRUD: JD_SP_MODALIDADE_*), operações (MODALIDADEDESCR, alteração de modalidade, MOTPCALCSALDODEV no
-- saldo), movimentos (regras de mora/multa na baixa), cessão (MOCESSAO), relatórios.
DROP TABLE IF EXISTS MODALIDADE;
CREATE TABLE MODALIDADE (
    MOCODMD           INT          NOT NULL AUTO_INCREMENT,  -- saída de JD_SP_MODALIDADE_INCLUIR_V8; OPCODMDOP, CSCODMD
    MODESCRICAO       VARCHAR(80)  NOT NULL,  -- DADOSBASICOS: AS MODALIDADEDESCR
    MOTPMORA          INT          NULL DEFAULT 0,
    MOCODMDMR         INT          NULL DEFAULT 0,   -- indexador da mora
    MOTXJRMR          DOUBLE       NULL DEFAULT 0,
    MOTXJRMRSC        VARCHAR(1)   NULL,
    MOTPMLT           VARCHAR(1)   NULL,
    MOTXMLT           DOUBLE       NULL DEFAULT 0,
    MOPRZMLT          INT          NULL DEFAULT 0,
    MOCODMDMLT        INT          NULL DEFAULT 0,   -- indexador da multa
    MOIOCVCDO         VARCHAR(1)   NULL,
    MOTPPROD          INT          NULL DEFAULT 0,
    MOTPTXJRAPSC      VARCHAR(1)   NULL,
    MOCESSAO          CHAR(1)      NULL DEFAULT 'N', -- S/N: permite cessão
    MOTPTXDESAG       VARCHAR(1)   NULL,
    MOAQUISICAO       BOOLEAN      NULL DEFAULT 0,   -- lido com Convert.ToBoolean
    MOCONTABILIZA     BOOLEAN      NULL DEFAULT 0,
    MOCODMDCIP        VARCHAR(5)   NULL,             -- DefaultValue do enum CdMdldCIP (ex. "A01")
    MOCONTASCOSIF     VARCHAR(200) NULL,
    MOTPCALCSALDODEV  INT          NULL DEFAULT 0,   -- enum TipoCalcSaldoDev (número)
    MOBASECLC         DOUBLE       NULL,             -- NULL = 360 para o dispatcher
    PRIMARY KEY (MOCODMD)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Históricos financeiros (códigos de lançamento). Referência (CRUD: JD_SP_HISTFIN_*, mapa QI), operações (HFCODMOV/HFDESCMOV nas
-- parcelas, DSCLIB dos beneficiários), movimentos (históricos de baixa/estorno/devolução), relatórios.
DROP TABLE IF EXISTS HISTFIN;
CREATE TABLE HISTFIN (
    HFCODMOV     INT          NOT NULL,  -- código informado em JD_SP_HISTFIN_INCLUIR; CODMOVBX na consulta de estorno
    HFDESCR      VARCHAR(100) NULL,      -- apelidos: HFDESCMOV (parcelas), HFBX/HFEST (estorno), DSCLIB (beneficiários)
    HFATIVA      VARCHAR(3)   NULL,      -- ConverterTipoSituacao; ativo quando = Constantes.CondicaoSim
    HFTPES       VARCHAR(3)   NULL,      -- ConverterTipoHistoricoFinanceiro (entrada/saída)
    HFDOCUM      VARCHAR(3)   NULL,      -- ConverterTipoHistoricoLiberacao (liberação/estorno)
    HFCODMOVLNC  INT          NULL DEFAULT 0,  -- histórico de lançamento vinculado (estorno: AS CODMOVEST)
    PRIMARY KEY (HFCODMOV)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Tipos de ocorrência. Referência (CRUD: JD_SP_OCORRENCIA_*), relatórios (JD_SP_RL_OCORRENCIAS_LANCADAS_V4).
DROP TABLE IF EXISTS OCORRENCIA;
CREATE TABLE OCORRENCIA (
    OCCODIGO     INT          NOT NULL AUTO_INCREMENT,  -- saída de JD_SP_OCORRENCIA_INCLUIR_V2
    OCDESCRICAO  VARCHAR(100) NOT NULL,                 -- lançamentos: AS OCODESCR
    PRIMARY KEY (OCCODIGO)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Lançamentos de ocorrência em operações/parcelas. Referência (JD_SP_OCORRENCIA_LANCAMENTO_*), operações
-- (AlterarModalidadeOperacao chama JD_SP_OCORRENCIA_LANCAMENTO_INCLUIR_V2), relatórios.
DROP TABLE IF EXISTS OCORRENCIA_LANCAMENTO;
CREATE TABLE OCORRENCIA_LANCAMENTO (
    OLCODIGO         INT          NOT NULL AUTO_INCREMENT,  -- saída de JD_SP_OCORRENCIA_LANCAMENTO_INCLUIR_V2
    OLCODOCORRENCIA  INT          NOT NULL,                 -- OCORRENCIA.OCCODIGO
    OLNROPER         VARCHAR(20)  NULL,
    OLNRPARC         INT          NULL DEFAULT 0,           -- 0 = operação inteira
    OLDTLANC         DATETIME     NULL,
    OLDTOCOR         DATETIME     NULL,
    OLOBS            VARCHAR(500) NULL,
    OLCODUSU         INT          NULL DEFAULT 0,
    PRIMARY KEY (OLCODIGO)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------------------------------------
-- Operações, parcelas, beneficiários, extratos, seguro
-- ---------------------------------------------------------------------------------------------

-- Operações (contratos). Operações (inclusão JD_SP_OPERACAO_INCLUIR_V5, consultas, vencimento, modalidade, ADE), movimentos
-- (baixa/estorno: OPPARCLIQ, OPDTLIQ, OPESTORNO), cessão (OPCEDIDA, cessão), relatórios, externos (conciliação).
-- Parâmetros de JD_SP_OPERACAO_INCLUIR_V5 na ordem das colunas marcadas [n]. Cliente em CLIENTE (OPCODCLI).
DROP TABLE IF EXISTS OPERACAO;
CREATE TABLE OPERACAO (
    OPNROPER          VARCHAR(20)  NOT NULL,         -- [0]
    OPNRPROP          INT          NULL DEFAULT 0,   -- [1]
    OPTPPROP          INT          NULL DEFAULT 0,   -- [2] ConverterTipoProposta (int)
    OPCODCLI          INT          NULL,             -- [3] CLIENTE.CLCODCLI
    OPDTBASE          DATETIME     NULL,             -- [4]
    OPVLRSOL          DOUBLE       NULL DEFAULT 0,   -- [5]
    OPVLRIOF          DOUBLE       NULL DEFAULT 0,   -- [6]
    OPVLRFIN          DOUBLE       NULL DEFAULT 0,   -- [7]
    OPQTDPARC         INT          NULL DEFAULT 0,   -- [8] prazo
    OPVLRPARC         DOUBLE       NULL DEFAULT 0,   -- [9]
    OPVLRBRUTO        DOUBLE       NULL DEFAULT 0,   -- [10]
    OPVLRLIQ          DOUBLE       NULL DEFAULT 0,   -- [11]
    OPVLRCOMPRA       DOUBLE       NULL DEFAULT 0,   -- [12]
    OPVLRDSP          DOUBLE       NULL DEFAULT 0,   -- [13]
    OPVLRTC           DOUBLE       NULL DEFAULT 0,   -- [14]
    OPVLRCMSS         DOUBLE       NULL DEFAULT 0,   -- [15]
    OPCODMAT          INT          NULL DEFAULT 0,   -- [16]
    OPCODPROM         INT          NULL DEFAULT 0,   -- [17]
    OPCODGER          INT          NULL DEFAULT 0,   -- [18]
    OPCODOPE          INT          NULL DEFAULT 0,   -- [19]
    OPCODLOJA         INT          NULL DEFAULT 0,   -- [20]
    OPCODEMPR         INT          NULL DEFAULT 0,   -- [21] EMPREGADOR.EMCODEMPR
    OPCODORGAO        INT          NULL DEFAULT 0,   -- [22] ORGAO.ORCODORGAO
    OPTABELA          VARCHAR(20)  NULL,             -- [23] código da tabela
    OPCOEF            DOUBLE       NULL DEFAULT 0,   -- [24] coeficiente
    OPDT1VCTO         DATETIME     NULL,             -- [25]
    OPDTULTVCTO       DATETIME     NULL,             -- [26]
    OPCODPROPON       INT          NULL DEFAULT 0,   -- [27] proponente
    OPDTINT           DATETIME     NULL,             -- [28] Now: data de integração
    OPUSUCAD          INT          NULL DEFAULT 0,   -- [29] USUARIO.USCODUSU
    OPTXCLAM          DOUBLE       NULL DEFAULT 0,   -- [30]
    OPTXAPAM          DOUBLE       NULL DEFAULT 0,   -- [31]
    OPTXNOMAM         DOUBLE       NULL DEFAULT 0,   -- [32]
    OPTXCETAM         DOUBLE       NULL DEFAULT 0,   -- [33]
    OPTXCLAA          DOUBLE       NULL DEFAULT 0,   -- [34]
    OPTXAPAA          DOUBLE       NULL DEFAULT 0,   -- [35]
    OPTXNOMAA         DOUBLE       NULL DEFAULT 0,   -- [36]
    OPTXCETAA         DOUBLE       NULL DEFAULT 0,   -- [37]
    OPIDTABFIN        INT          NULL DEFAULT 0,   -- [38] IDTabela
    OPVLRREFIN        DOUBLE       NULL DEFAULT 0,   -- [39]
    OPCODPRD          INT          NULL DEFAULT 0,   -- [40] produto
    OPOPERCONS        VARCHAR(30)  NULL,             -- [41] nº da operação consignada
    OPADE             VARCHAR(30)  NULL,             -- [42]
    OPCODMDOP         INT          NULL DEFAULT 0,   -- [43] MODALIDADE.MOCODMD
    OPCODBACK         INT          NULL DEFAULT 0,   -- [44] ConverterTipoOperacaoBackOffice (int)
    OPCODBACKORIG     INT          NULL DEFAULT 0,   -- [45] o mesmo valor de [44] (tipo de origem)
    OPVLRSEGURO       DOUBLE       NULL DEFAULT 0,   -- [46] ValorPremio
    OPNRCARTAO        VARCHAR(30)  NULL,             -- [47]
    OPNROPEREXT       VARCHAR(30)  NULL,             -- nº externo do contrato
    OPIDEXT           VARCHAR(50)  NULL,             -- id externo (aquisição)
    OPOPERAVERB       VARCHAR(30)  NULL,             -- operação averbada (JD_SP_OPERACOES_ALTERAR_V7)
    OPIDFORMALIZACAO  VARCHAR(50)  NULL,
    OPCODCLUBEBENEFICIOS  INT          NULL DEFAULT 0,
    OPNOMECLUBEBENEFICIOS VARCHAR(100) NULL,
    OPPARCLIQ         INT          NULL DEFAULT 0,   -- parcelas liquidadas (mantido pela baixa/estorno, movimentos)
    OPDTLIQ           DATETIME     NULL,             -- liquidação da operação; NULL = em aberto
    OPESTORNO         CHAR(1)      NULL DEFAULT 'N', -- 'S'/'C' = estornada/cancelada, 'N' = não
    OPDTESTORNO       DATETIME     NULL,
    OPCEDIDA          CHAR(1)      NULL DEFAULT 'N', -- S/N: cedida (cessão)
    OPDTALT           DATETIME     NULL,             -- Now das alterações (vencimento, modalidade, ADE)
    OPUSUALT          INT          NULL DEFAULT 0,
    PRIMARY KEY (OPNROPER)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Beneficiários (favorecidos da liberação) de uma operação. Operações (JD_SP_OPERACAO_BENEFICIARIO_INCLUIR,
-- JD_SP_OPERACAO_CONSULTA_BENEFICIARIOS), movimentos (estorno da operação), relatórios.
DROP TABLE IF EXISTS OPERACAO_BENEFICIARIO;
CREATE TABLE OPERACAO_BENEFICIARIO (
    OBNROPER    VARCHAR(20)  NOT NULL,
    OBCNTRL     INT          NOT NULL,  -- sequência na operação (a inclusão não traz: MAX+1)
    OBTPBNF     VARCHAR(3)   NULL,      -- ConverterTipoBeneficiario (string)
    OBNOMEBNF   VARCHAR(100) NULL,
    OBCGC       VARCHAR(14)  NULL,      -- CPF/CNPJ
    OBNRBCO     VARCHAR(5)   NULL,
    OBNRAGE     VARCHAR(10)  NULL,
    OBDVAGE     VARCHAR(2)   NULL,      -- sempre '' na inclusão
    OBNRCC      VARCHAR(20)  NULL,
    OBDVCC      VARCHAR(2)   NULL,
    OBTPCONTA   INT          NULL DEFAULT 0,  -- ConverterTipoConta (int)
    OBTPPGTO    INT          NULL DEFAULT 0,  -- sempre 0 na inclusão
    OBVALOR     DOUBLE       NULL DEFAULT 0,
    OBDTSTATUS  DATETIME     NULL,
    OBCODLIB    INT          NULL DEFAULT 0,  -- histórico de liberação: HISTFIN.HFCODMOV (HFDESCR AS DSCLIB)
    PRIMARY KEY (OBNROPER, OBCNTRL)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Parcelas: estado atual de cada parcela. Operações (JD_SP_PARCELAS_INCLUIR, consultas, ALTVCTO, NRTIT, saldo), movimentos (baixa,
-- estorno, cancelamento: PADTMOV/PACODMOV/PAVLRMOV/PADTLIQ/saldos/PACNTRL), cessão (parcelas cedidas), relatórios, externos.
-- PACNTRL é o controle atual (cada movimento o incrementa: ALTVCTO passa o atual e o novo = atual + 1); o histórico
-- de movimentos fica em EXTRATO_MOVIMENTACAO. Em aberto = PADTLIQ IS NULL; liquidada = PADTLIQ preenchida.
-- Parâmetros de JD_SP_PARCELAS_INCLUIR na ordem [n]; os dois zeros finais [17]/[18] não têm coluna.
DROP TABLE IF EXISTS PARCELAS;
CREATE TABLE PARCELAS (
    PANROPER    VARCHAR(20)  NOT NULL,         -- [0] (saldo: AS CPNROPER)
    PANRPARC    INT          NOT NULL,         -- [1] (lido também como 'panrparc'; saldo: AS CPNRPARC)
    PACNTRL     INT          NOT NULL DEFAULT 0, -- [2] (saldo: AS CPCNTRL)
    PAVLRPR     DOUBLE       NULL DEFAULT 0,   -- [3] principal
    PAVLRJR     DOUBLE       NULL DEFAULT 0,   -- [4] juros
    PAVLRIOC    DOUBLE       NULL DEFAULT 0,   -- [5]
    PADTVCTO    DATETIME     NULL,             -- [6] (saldo/cessão: AS CPDTVCTO)
    PADTVAL     DATETIME     NULL,             -- [7] início de validade
    PADT1JR     DATETIME     NULL,             -- [8]
    PADT2JR     DATETIME     NULL,             -- [9]
    PASLDXPR    DOUBLE       NULL DEFAULT 0,   -- [10] saldos
    PASLDXJR    DOUBLE       NULL DEFAULT 0,   -- [11]
    PASLDXRAP   DOUBLE       NULL DEFAULT 0,   -- [12]
    PASLDXMR    DOUBLE       NULL DEFAULT 0,   -- [13]
    PASLDXMLT   DOUBLE       NULL DEFAULT 0,   -- [14]
    PASLDXIOC   DOUBLE       NULL DEFAULT 0,   -- [15]
    PACODUSU    INT          NULL DEFAULT 0,   -- [16] USUARIO.USCODUSU do último movimento
    PADTMOV     DATETIME     NULL,             -- último movimento
    PACODMOV    INT          NULL DEFAULT 0,   -- ConverterTipoMovimentoParcela (int) do último movimento
    PAVLRMOV    DOUBLE       NULL DEFAULT 0,
    PACODHFIN   INT          NULL DEFAULT 0,   -- histórico financeiro do último movimento (HISTFIN: HFCODMOV/HFDESCR AS HFDESCMOV)
    PAVLRPAGO   DOUBLE       NULL DEFAULT 0,   -- total pago (AS VALOR_PAGO)
    PADTPAG     DATETIME     NULL,             -- data do pagamento (AS DT_PAGAMENTO)
    PADTLIQ     DATETIME     NULL,             -- NULL = em aberto
    PAVLRDESC   DOUBLE       NULL DEFAULT 0,
    PANRBOLETO  INT          NULL DEFAULT 0,
    PANRTIT     VARCHAR(30)  NULL,             -- nº do título (JD_SP_PARCELAS_ATUALIZAR_NRTIT)
    PRIMARY KEY (PANROPER, PANRPARC)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Extrato de movimentação: um registro por movimento de parcela (histórico). Operações (JD_SP_EXTRATO_MOVIMENTACAO_INCLUIR na
-- alteração de vencimento; consultas de histórico/estorno/cancelamento de parcelas), movimentos (grava baixa, estorno,
-- cancelamento), relatórios. Parâmetros de JD_SP_EXTRATO_MOVIMENTACAO_INCLUIR na ordem [n]. A alteração de vencimento grava dois
-- registros com o mesmo controle (AlteracaoDeVencimento e AlteracaoDeVencimento2), daí a chave gerada.
-- Nas consultas de parcelas: EXCNTRL AS PACNTRL, EXDTMOV AS PADTMOV, EXCODMOV AS PACODMOV, EXVLRMOV AS PAVLRMOV,
-- EXCODHFIN AS HFCODMOV/CODMOVBX.
DROP TABLE IF EXISTS EXTRATO_MOVIMENTACAO;
CREATE TABLE EXTRATO_MOVIMENTACAO (
    EXID        INT          NOT NULL AUTO_INCREMENT,
    EXDTREF     DATETIME     NULL,             -- [0] data de referência
    EXNROPER    VARCHAR(20)  NOT NULL,         -- [1]
    EXNRPARC    INT          NOT NULL,         -- [2]
    EXCNTRL     INT          NOT NULL DEFAULT 0, -- [3] controle da parcela no movimento
    EXNRBOLETO  INT          NULL DEFAULT 0,   -- [4]
    EXCODMOV    INT          NULL DEFAULT 0,   -- [5] ConverterTipoMovimentoParcela (int)
    EXDTLNC     DATETIME     NULL,             -- [6] Today: data do lançamento
    EXVLMPR     DOUBLE       NULL DEFAULT 0,   -- [7] valores movimentados por componente
    EXVLMJR     DOUBLE       NULL DEFAULT 0,   -- [8]
    EXVLMMR     DOUBLE       NULL DEFAULT 0,   -- [9]
    EXVLMMLT    DOUBLE       NULL DEFAULT 0,   -- [10]
    EXVLMIOC    DOUBLE       NULL DEFAULT 0,   -- [11]
    EXVLMRAP    DOUBLE       NULL DEFAULT 0,   -- [12]
    EXVLMEXC    DOUBLE       NULL DEFAULT 0,   -- [13] excedente
    EXDSCPR     DOUBLE       NULL DEFAULT 0,   -- [14] descontos por componente
    EXDSCJR     DOUBLE       NULL DEFAULT 0,   -- [15]
    EXDSCMR     DOUBLE       NULL DEFAULT 0,   -- [16]
    EXDSCMLT    DOUBLE       NULL DEFAULT 0,   -- [17]
    EXDSCIOC    DOUBLE       NULL DEFAULT 0,   -- [18]
    EXDSCRAP    DOUBLE       NULL DEFAULT 0,   -- [19]
    EXCODUSU    INT          NULL DEFAULT 0,   -- [20]
    EXDTMOV     DATETIME     NULL,             -- [21] data do movimento
    EXVLRMOV    DOUBLE       NULL DEFAULT 0,   -- valor total do movimento (baixa/estorno)
    EXCODHFIN   INT          NULL DEFAULT 0,   -- histórico financeiro do movimento (HISTFIN.HFCODMOV)
    EXESTORNADO CHAR(1)      NULL DEFAULT 'N', -- S/N: movimento estornado (movimentos)
    EXCANCELADO CHAR(1)      NULL DEFAULT 'N', -- S/N: movimento cancelado (movimentos, JD_SP_EXMOV_CancelarMovimentacao_V7)
    EXMOTIVO    VARCHAR(200) NULL,             -- motivo do cancelamento
    PRIMARY KEY (EXID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Extrato financeiro: lançamentos por histórico financeiro. Movimentos (JD_SP_EXTRATO_FINANCEIRO_INCLUIR na devolução de
-- créditos; baixa/estorno), relatórios (JD_SP_RL_MOVIMENTACAO_FINANCEIRA_V13). Parâmetros de JD_SP_EXTRATO_FINANCEIRO_INCLUIR
-- na ordem [n].
DROP TABLE IF EXISTS EXTRATO_FINANCEIRO;
CREATE TABLE EXTRATO_FINANCEIRO (
    EFID        INT          NOT NULL AUTO_INCREMENT,
    EFNROPER    VARCHAR(20)  NOT NULL,         -- [0]
    EFNRPARC    INT          NULL DEFAULT 0,   -- [1]
    EFCNTRL     INT          NULL DEFAULT 0,   -- [2] (99 na devolução de créditos)
    EFCODHFIN   INT          NULL DEFAULT 0,   -- [3] HISTFIN.HFCODMOV
    EFDTMOV     DATETIME     NULL,             -- [4]
    EFVLRMOV    DOUBLE       NULL DEFAULT 0,   -- [5]
    EFDTLNC     DATETIME     NULL,             -- [6]
    EFCODUSU    INT          NULL DEFAULT 0,   -- [7]
    EFNRBOLETO  INT          NULL DEFAULT 0,   -- [8]
    PRIMARY KEY (EFID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Seguro prestamista de uma operação. Movimentos (BoSeguro: ativos, prorrogar, cancelar; estorno da operação), operações (a inclusão
-- da operação recebe ValorPremio/OPVLRSEGURO), relatórios (JD_SP_RL_PRODUCAO_SEGURO_V1).
-- JD_SP_SEGUROS_CONSULTA_ATIVOS_V2: SGNROPER AS OPNROPER.
DROP TABLE IF EXISTS SEGURO;
CREATE TABLE SEGURO (
    SGNROPER     VARCHAR(20)  NOT NULL,
    SGSTATUS     CHAR(1)      NOT NULL DEFAULT 'A',  -- 'A' ativo, 'C' cancelado
    SGVLRPREMIO  DOUBLE       NULL DEFAULT 0,
    SGDTINI      DATETIME     NULL,
    SGDTFIM      DATETIME     NULL,
    SGDTPRORROG  DATETIME     NULL,              -- última prorrogação
    SGDTCANC     DATETIME     NULL,              -- data do estorno/cancelamento
    SGDTLNC      DATETIME     NULL,              -- Today do cancelamento
    SGCODUSU     INT          NULL DEFAULT 0,
    SGNRBOLETO   INT          NULL DEFAULT 0,
    PRIMARY KEY (SGNROPER)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------------------------------------
-- FIDC e cessões
-- ---------------------------------------------------------------------------------------------

-- Fundos FIDC (cessionários). Instituições (CRUD: JD_SP_FIDC_*), operações (FINOMEFIDC na consulta de refin), cessão, relatórios.
DROP TABLE IF EXISTS FIDC;
CREATE TABLE FIDC (
    FICODFIDC   INT          NOT NULL AUTO_INCREMENT,  -- CSCODFIDC
    FINOMEFIDC  VARCHAR(100) NOT NULL,
    FICNPJ      VARCHAR(14)  NULL,
    FIBANCO     VARCHAR(5)   NULL,
    FIAGENCIA   VARCHAR(10)  NULL,
    FICONTA     VARCHAR(20)  NULL,
    FIENDERECO  VARCHAR(100) NULL,
    FICIDADE    VARCHAR(60)  NULL,
    FIUF        VARCHAR(2)   NULL,
    FICEP       VARCHAR(9)   NULL,
    PRIMARY KEY (FICODFIDC)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Cessões. Cessão (CRUD: JD_SP_CESSAO_*, parâmetros de JD_SP_CESSAO_INCLUIR_V5 na ordem [n]), operações (CSCODFIDC no refin), relatórios.
DROP TABLE IF EXISTS CESSAO;
CREATE TABLE CESSAO (
    CSNRCESS      VARCHAR(20)  NOT NULL,        -- [0]
    CSCODFIDC     INT          NULL DEFAULT 0,  -- [1] FIDC.FICODFIDC
    CSNOMECESS    VARCHAR(100) NULL,            -- [2]
    CSTPCESS      VARCHAR(3)   NULL,            -- [3] ConverterTipoCessao (string)
    CSTPLNC       VARCHAR(3)   NULL,            -- [4] ConverterTipoLancamentoCessao (string)
    CSDTCESS      DATETIME     NULL,            -- [5]
    CSVLRCESS     DOUBLE       NULL DEFAULT 0,  -- [6]
    CSTXCESS      DOUBLE       NULL DEFAULT 0,  -- [7]
    CSSISTEXT     INT          NULL DEFAULT 0,  -- [8] ConverterTipoSistemaExternoCessao (int)
    CSLAYOUTCAPT  VARCHAR(3)   NULL,            -- [9] ConverterTipoLayoutCapturaAquisicao (string)
    CSCODMD       INT          NULL,            -- [10] NULL quando sem modalidade
    CSCODPROD     INT          NULL DEFAULT 0,  -- [11]
    CSCODPROM     VARCHAR(20)  NULL,            -- [12] (string)
    CSCODEMPR     INT          NULL DEFAULT 0,  -- [13]
    CSCODLOJA     VARCHAR(20)  NULL,            -- [14] (string)
    CSCODORGAO    VARCHAR(20)  NULL,            -- [15] (string)
    PRIMARY KEY (CSNRCESS)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Operações cedidas numa cessão (CONRSEQ: sequência da operação, que pode ser cedida, recomprada e cedida de novo).
-- Cessão (JD_SP_CESSAO_OPERACAO_CONSULTAR_V2, lançamento/recompra), operações (refin: cessão da operação), relatórios.
DROP TABLE IF EXISTS CESSAO_OPERACAO;
CREATE TABLE CESSAO_OPERACAO (
    CONRCESS      VARCHAR(20)  NOT NULL,        -- CESSAO.CSNRCESS
    CONROPER      VARCHAR(20)  NOT NULL,        -- OPERACAO.OPNROPER
    CONRSEQ       INT          NOT NULL DEFAULT 1,
    COVLRCED      DOUBLE       NULL DEFAULT 0,
    CODTVAL       DATETIME     NULL,            -- data de validade (cessão)
    CODTMOV       DATETIME     NULL,            -- data do movimento
    COQTDPARCCED  INT          NULL DEFAULT 0,
    CODTRECOMPRA  DATETIME     NULL,            -- recompra; NULL = ainda cedida
    PRIMARY KEY (CONRCESS, CONROPER, CONRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Parcelas cedidas. Cessão (JD_SP_CESSAO_PARCELAS_CONSULTAR_V2, parcelas cedidas, recompra), movimentos (baixa/estorno de parcela
-- cedida), relatórios. VALOR_PARCELA e OPOPERCONS vêm de PARCELAS/OPERACAO na consulta.
DROP TABLE IF EXISTS CESSAO_PARCELAS;
CREATE TABLE CESSAO_PARCELAS (
    CPNRCESS      VARCHAR(20)  NOT NULL,
    CPNROPER      VARCHAR(20)  NOT NULL,
    CPNRSEQ       INT          NOT NULL DEFAULT 1,  -- = CESSAO_OPERACAO.CONRSEQ
    CPNRPARC      INT          NOT NULL,
    CPVLRCED      DOUBLE       NULL DEFAULT 0,
    CPDTVAL       DATETIME     NULL,
    CPDTMOV       DATETIME     NULL,
    CPDTVCTO      DATETIME     NULL,
    CPDTRECOMPRA  DATETIME     NULL,               -- recompra; NULL = ainda cedida
    PRIMARY KEY (CPNRCESS, CPNROPER, CPNRSEQ, CPNRPARC)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Remessa de cessão à administradora MCC (operações enviadas). Cessão (JD_SP_CESSAO_MCC_INCLUIR / _ATUALIZAR_STATUS /
-- _CONSULTAR_OPERACOES_REMESSA), relatórios (JD_SP_RL_CONTRATOS_CEDIDOS_MCC). Serviço em SERVICOS.SEIDSERV.
DROP TABLE IF EXISTS CESSAO_MCC;
CREATE TABLE CESSAO_MCC (
    CMID        INT          NOT NULL AUTO_INCREMENT,
    CMIDSERV    INT          NULL,
    CMNRCESS    VARCHAR(20)  NULL,
    CMNROPER    VARCHAR(20)  NOT NULL,
    CMNRSEQ     INT          NULL DEFAULT 0,
    CMDTHRINC   DATETIME     NULL,          -- Now da inclusão
    CMSTATUS    VARCHAR(10)  NULL,          -- ConverterStatusProcessamento (string)
    CMIDUNICO   VARCHAR(100) NULL,
    CMMENSAGEM  VARCHAR(500) NULL,
    CMDTHRALT   DATETIME     NULL,          -- Now da atualização de status
    PRIMARY KEY (CMID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Liquidações de parcelas cedidas enviadas à MCC. Cessão (JD_SP_CESSAO_MCC_LIQUIDACAO_INCLUIR / _ATUALIZAR_STATUS,
-- JD_SP_CESSAO_MCC_OPERACAO_LIQUIDACAO), relatórios.
DROP TABLE IF EXISTS CESSAO_MCC_LIQUIDACAO;
CREATE TABLE CESSAO_MCC_LIQUIDACAO (
    LMID        INT          NOT NULL AUTO_INCREMENT,
    LMIDSERV    INT          NULL,
    LMNRCESS    VARCHAR(20)  NULL,
    LMNROPER    VARCHAR(20)  NOT NULL,
    LMNRPARC    INT          NULL DEFAULT 0,
    LMCNTRL     INT          NULL DEFAULT 0,
    LMNRSEQ     INT          NULL DEFAULT 0,
    LMDTHRINC   DATETIME     NULL,
    LMSTATUS    VARCHAR(10)  NULL,          -- ConverterStatusProcessamento (string)
    LMIDUNICO   VARCHAR(100) NULL,
    LMMENSAGEM  VARCHAR(500) NULL,
    LMDTHRALT   DATETIME     NULL,
    PRIMARY KEY (LMID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Remessa de cessão à administradora VortX (gêmea de CESSAO_MCC). Cessão (JD_SP_CESSAO_VORTX_*), relatórios
-- (JD_SP_RL_CONTRATOS_CEDIDOS_VORTX_V3).
DROP TABLE IF EXISTS CESSAO_VORTX;
CREATE TABLE CESSAO_VORTX (
    CVID        INT          NOT NULL AUTO_INCREMENT,
    CVIDSERV    INT          NULL,
    CVNRCESS    VARCHAR(20)  NULL,
    CVNROPER    VARCHAR(20)  NOT NULL,
    CVNRSEQ     INT          NULL DEFAULT 0,
    CVDTHRINC   DATETIME     NULL,
    CVSTATUS    VARCHAR(10)  NULL,          -- ConverterStatusProcessamento (string)
    CVIDUNICO   VARCHAR(100) NULL,
    CVMENSAGEM  VARCHAR(500) NULL,
    CVDTHRALT   DATETIME     NULL,
    PRIMARY KEY (CVID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Liquidações enviadas à VortX (gêmea de CESSAO_MCC_LIQUIDACAO). Cessão, relatórios.
DROP TABLE IF EXISTS CESSAO_VORTX_LIQUIDACAO;
CREATE TABLE CESSAO_VORTX_LIQUIDACAO (
    LVID        INT          NOT NULL AUTO_INCREMENT,
    LVIDSERV    INT          NULL,
    LVNRCESS    VARCHAR(20)  NULL,
    LVNROPER    VARCHAR(20)  NOT NULL,
    LVNRPARC    INT          NULL DEFAULT 0,
    LVCNTRL     INT          NULL DEFAULT 0,
    LVNRSEQ     INT          NULL DEFAULT 0,
    LVDTHRINC   DATETIME     NULL,
    LVSTATUS    VARCHAR(10)  NULL,          -- ConverterStatusProcessamento (string)
    LVIDUNICO   VARCHAR(100) NULL,
    LVMENSAGEM  VARCHAR(500) NULL,
    LVDTHRALT   DATETIME     NULL,
    PRIMARY KEY (LVID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------------------------------------
-- Serviços (fila) e arquivos
-- ---------------------------------------------------------------------------------------------

-- Fila de serviços assíncronos. Serviços e arquivos (JD_SP_SERVICOS_*), externos (captura de pagamentos e glosa por pIdServico), cessão (remessas
-- de cessão por pIDServico).
DROP TABLE IF EXISTS SERVICOS;
CREATE TABLE SERVICOS (
    SEIDSERV    INT          NOT NULL AUTO_INCREMENT,  -- saída @IDSERV / @IDSERV_NOVO
    SETPSERV    INT          NOT NULL,                 -- ConverterTipoServico (int)
    SESTATUS    VARCHAR(10)  NULL,                     -- ConverterStatusProcessamento (string)
    SEMENSAGEM  VARCHAR(500) NULL,
    SEDTHRSOL   DATETIME     NULL,                     -- Now da solicitação
    SENRPROP    INT          NULL DEFAULT 0,
    SEDTHRAGEN  DATETIME     NULL,
    SEDTHRINI   DATETIME     NULL,
    SEDTHRFIM   DATETIME     NULL,
    SECHVEXT    VARCHAR(100) NULL,
    SECHVEXT2   VARCHAR(100) NULL,
    SECHVEXT3   VARCHAR(100) NULL,
    SECHVEXT4   VARCHAR(100) NULL,
    SECODBACK   INT          NULL DEFAULT 0,
    SELOGIN     VARCHAR(50)  NULL,
    SEMAQUINA   VARCHAR(100) NULL,                     -- Environment.MachineName (JD_SP_SERVICOS_CONSULTA_PENDENTE_V3)
    SEIDARQ     INT          NULL,                     -- arquivo ligado ao serviço (ARQUIVOS.ARIDARQ), se houver
    PRIMARY KEY (SEIDSERV)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Parâmetros de um serviço (campo/valor). Serviços e arquivos (JD_SP_SERVICOS_PARAMETROS_*), externos/cessão (leem os parâmetros do serviço).
DROP TABLE IF EXISTS SERVICOS_PARAMETROS;
CREATE TABLE SERVICOS_PARAMETROS (
    SPIDSERV    INT          NOT NULL,
    SPCAMPO     VARCHAR(100) NOT NULL,
    SPVALOR     VARCHAR(4000) NULL,
    PRIMARY KEY (SPIDSERV, SPCAMPO)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Retorno de um serviço (campo/valor em sequência). Serviços e arquivos (JD_SP_SERVICOS_RETORNO_*), externos/cessão (gravam o retorno do
-- processamento). SRNRSEQ: MAX+1 por serviço.
DROP TABLE IF EXISTS SERVICOS_RETORNO;
CREATE TABLE SERVICOS_RETORNO (
    SRIDSERV    INT          NOT NULL,
    SRNRSEQ     INT          NOT NULL,
    SRCAMPO     VARCHAR(100) NULL,
    SRVALOR     VARCHAR(4000) NULL,
    PRIMARY KEY (SRIDSERV, SRNRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Registro de arquivos importados/exportados. Serviços e arquivos (JD_SP_ARQUIVOS_*), operações (aquisição por IDArquivo), movimentos (baixa por
-- arquivo, JD_SP_BAIXA_FinalizarArquivo, baixa por empregador), cessão (cessão por arquivo), externos (captura de pagamentos,
-- cancelamento de captura, Dock, remessas da conciliação), relatórios.
DROP TABLE IF EXISTS ARQUIVOS;
CREATE TABLE ARQUIVOS (
    ARIDARQ     INT          NOT NULL AUTO_INCREMENT,  -- saída de JD_SP_ARQUIVOS_INCLUIR
    ARTPARQ     INT          NOT NULL,                 -- ConverterTipoArquivo (int)
    ARSTATUS    VARCHAR(10)  NULL,                     -- ConverterStatusProcessamento (string)
    ARDTCAPT    DATETIME     NULL,                     -- Now da inclusão
    ARUSUCAPT   VARCHAR(50)  NULL,                     -- login
    ARCODPROM   INT          NULL DEFAULT 0,
    ARNOMEARQ   VARCHAR(260) NULL,
    ARDTHRINI   DATETIME     NULL,
    ARDTHRFIM   DATETIME     NULL,
    ARMENSAGEM  VARCHAR(500) NULL,
    ARCHVEXT1   VARCHAR(100) NULL,
    ARCHVEXT2   VARCHAR(100) NULL,
    ARCHVEXT3   VARCHAR(100) NULL,
    ARCHVEXT4   VARCHAR(100) NULL,
    PRIMARY KEY (ARIDARQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Linhas de um arquivo. Serviços e arquivos (JD_SP_ARQUIVO_DETALHE_*), movimentos/externos (leem as linhas na baixa/captura).
DROP TABLE IF EXISTS ARQUIVO_DETALHE;
CREATE TABLE ARQUIVO_DETALHE (
    ADIDARQ     INT          NOT NULL,
    ADNRLINHA   INT          NOT NULL,
    ADLNHARQ    TEXT         NULL,
    ADSTATUS    VARCHAR(10)  NULL,                     -- ConverterStatusProcessamento (string)
    ADMENSAGEM  VARCHAR(500) NULL,
    PRIMARY KEY (ADIDARQ, ADNRLINHA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Parâmetros chave/valor de um arquivo. Serviços e arquivos (IXTEREN_SP_ARQUIVOS_*_PARAMETRO*), externos (conciliação).
DROP TABLE IF EXISTS ARQUIVOS_PARAMETROS;
CREATE TABLE ARQUIVOS_PARAMETROS (
    APIDARQ     INT          NOT NULL,
    APNRSEQ     INT          NOT NULL,
    APCHAVE     VARCHAR(100) NULL,
    APVALOR     VARCHAR(4000) NULL,
    PRIMARY KEY (APIDARQ, APNRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Confirmações de pagamento por parcela de um arquivo do empregador. Externos (captura JD_SP_EMPREGADOR_CAPTURAR_PAGAMENTOS_V31,
-- cancelamento, JD_SP_PARCELAS_CONFIRMACAO_CONSULTAR, relatório de pagamentos), operações (refin: PCVLRCONF AS ORPVLRCONF),
-- relatórios (remessa de consignação).
DROP TABLE IF EXISTS PARCELAS_CONFIRMACAO;
CREATE TABLE PARCELAS_CONFIRMACAO (
    PCIDARQ     INT          NOT NULL,        -- ARQUIVOS.ARIDARQ
    PCNRLINHA   INT          NOT NULL,        -- linha do arquivo
    PCIDSERV    INT          NULL,            -- SERVICOS.SEIDSERV
    PCNROPER    VARCHAR(20)  NULL,
    PCNRPARC    INT          NULL DEFAULT 0,
    PCTPMOV     VARCHAR(3)   NULL,            -- ConverterTipoMovimentoEmpregador (string)
    PCTPSIT     VARCHAR(3)   NULL,            -- ConverterTipoSituacaoEmpregador (string)
    PCVLRCONF   DOUBLE       NULL DEFAULT 0,
    PCDTCONF    DATETIME     NULL,
    PRIMARY KEY (PCIDARQ, PCNRLINHA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------------------------------------
-- Dock
-- ---------------------------------------------------------------------------------------------

-- Linhas do arquivo Dock, leiaute monetário. Externos (JD_SP_DOCK_MONETARIO_INCLUIR, parâmetros na ordem [n]),
-- relatórios (JD_SP_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_*).
DROP TABLE IF EXISTS DOCK_MONETARIO;
CREATE TABLE DOCK_MONETARIO (
    DMIDARQ           INT          NOT NULL,        -- [0]
    DMNRLINHA         INT          NOT NULL,        -- [1]
    DMDTARQ           DATETIME     NULL,            -- [2]
    DMCPF             VARCHAR(14)  NULL,            -- [3]
    DMTPDOC           VARCHAR(20)  NULL,            -- [4] tipo_documento
    DMNRCONTROLE      VARCHAR(50)  NULL,            -- [5] numero_controle
    DMVALOR           DOUBLE       NULL DEFAULT 0,  -- [6]
    DMVLRFUTURO       DOUBLE       NULL DEFAULT 0,  -- [7]
    DMVLRCESSAO       VARCHAR(30)  NULL,            -- [8] (string)
    DMDTORIGINACAO    VARCHAR(30)  NULL,            -- [9] (string)
    DMDTPRIMPARC      VARCHAR(30)  NULL,            -- [10]
    DMDTULTPARC       VARCHAR(30)  NULL,            -- [11]
    DMNRPARCELAS      VARCHAR(10)  NULL,            -- [12]
    DMVLRPARCELAS     DOUBLE       NULL DEFAULT 0,  -- [13]
    DMDTEMISSAO       VARCHAR(30)  NULL,            -- [14]
    DMVENCIMENTO      VARCHAR(30)  NULL,            -- [15]
    DMVLRIOF          DOUBLE       NULL DEFAULT 0,  -- [16]
    DMTXJRREMUN       DOUBLE       NULL DEFAULT 0,  -- [17]
    DMTXJRMORA        DOUBLE       NULL DEFAULT 0,  -- [18]
    DMMULTA           DOUBLE       NULL DEFAULT 0,  -- [19]
    DMTXJRMENSAL      DOUBLE       NULL DEFAULT 0,  -- [20]
    DMTXJRANUAL       DOUBLE       NULL DEFAULT 0,  -- [21]
    DMCETMENSAL       DOUBLE       NULL DEFAULT 0,  -- [22]
    DMCETANUAL        DOUBLE       NULL DEFAULT 0,  -- [23]
    DMCARENCIADIAS    DOUBLE       NULL DEFAULT 0,  -- [24]
    DMNOMEESTAB       VARCHAR(100) NULL,            -- [25]
    PRIMARY KEY (DMIDARQ, DMNRLINHA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Linhas do arquivo Dock, leiaute portador. Externos (JD_SP_DOCK_PORTADOR_INCLUIR, parâmetros na ordem [n]), relatórios.
DROP TABLE IF EXISTS DOCK_PORTADOR;
CREATE TABLE DOCK_PORTADOR (
    DPIDARQ           INT          NOT NULL,        -- [0]
    DPNRLINHA         INT          NOT NULL,        -- [1]
    DPDTARQ           DATETIME     NULL,            -- [2]
    DPCPF             VARCHAR(14)  NULL,            -- [3]
    DPUF              VARCHAR(2)   NULL,            -- [4]
    DPNOME            VARCHAR(100) NULL,            -- [5]
    DPESTCIVIL        VARCHAR(20)  NULL,            -- [6]
    DPSEXO            VARCHAR(2)   NULL,            -- [7]
    DPNACIONALIDADE   VARCHAR(50)  NULL,            -- [8]
    DPNOMEMAE         VARCHAR(100) NULL,            -- [9]
    DPNOMEPAI         VARCHAR(100) NULL,            -- [10]
    DPDTNASC          DATETIME     NULL,            -- [11]
    DPNATURALIDADE    VARCHAR(60)  NULL,            -- [12]
    DPUFNATURALIDADE  VARCHAR(2)   NULL,            -- [13]
    DPPROFISSAO       VARCHAR(60)  NULL,            -- [14]
    DPRENDA           DOUBLE       NULL DEFAULT 0,  -- [15]
    DPNOMEEMPRESA     VARCHAR(100) NULL,            -- [16]
    DPDDDRES          VARCHAR(4)   NULL,            -- [17]
    DPFONERES         VARCHAR(15)  NULL,            -- [18]
    DPDDDCEL          VARCHAR(4)   NULL,            -- [19]
    DPFONECEL         VARCHAR(15)  NULL,            -- [20]
    DPEMAIL           VARCHAR(100) NULL,            -- [21]
    DPTPDOC           VARCHAR(20)  NULL,            -- [22]
    DPNRDOC           VARCHAR(30)  NULL,            -- [23]
    DPORGEMISSOR      VARCHAR(20)  NULL,            -- [24]
    DPDTEMISSAO       DATETIME     NULL,            -- [25]
    DPUFEMISSAO       VARCHAR(2)   NULL,            -- [26]
    DPLOGRADOURO      VARCHAR(100) NULL,            -- [27]
    DPNUMERO          VARCHAR(10)  NULL,            -- [28]
    DPCOMPLEMENTO     VARCHAR(60)  NULL,            -- [29]
    DPBAIRRO          VARCHAR(60)  NULL,            -- [30]
    DPCIDADE          VARCHAR(60)  NULL,            -- [31]
    DPDTVCTOCARTAO    VARCHAR(10)  NULL,            -- [32] (string)
    DPNRCARTAO        VARCHAR(30)  NULL,            -- [33]
    DPLIMITEGLOBAL    DOUBLE       NULL DEFAULT 0,  -- [34]
    PRIMARY KEY (DPIDARQ, DPNRLINHA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
