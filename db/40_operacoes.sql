-- Operações: contratos, parcelas, saldos e aquisições (BoOperacao, BoParcela, BoSaldo, BoAquisicaoOperacao).
-- Tabelas comuns (OPERACAO, PARCELAS, EXTRATO_MOVIMENTACAO, CLIENTE...) em 01_tabelas_comuns.sql; aqui só as desta área.
-- Datas nulas que o dispatcher lê sem proteção saem como 2079-02-02 (Constantes.DataIndeterminada), números como 0.

-- ---------------------------------------------------------------------------------------------
-- Tabelas da área
-- ---------------------------------------------------------------------------------------------

-- Dados do cartão de uma operação (JD_SP_OPERACAO_CARTAO_INCLUIR, quando há nº de autorização).
DROP TABLE IF EXISTS OPERACAO_CARTAO;
CREATE TABLE OPERACAO_CARTAO (
    OCNROPER         VARCHAR(20)  NOT NULL,
    OCNRAUTORIZ      VARCHAR(50)  NULL,
    OCNRCOMPROMISSO  VARCHAR(50)  NULL,
    PRIMARY KEY (OCNROPER)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Refinanciamentos: a operação ORNROPER (nova) liquidou a operação ORNROPERRENEG (refinanciada), com os números da
-- refinanciada na data do refinanciamento. Nenhum Bo grava (vem da esteira de propostas); JD_SP_OPERACAO_REFIN_CONSULTAR_V2
-- lê. Cliente, CPF, matrícula e nº externo saem da operação refinanciada e do seu cliente. O relatório de refin lê.
DROP TABLE IF EXISTS OPERACAO_REFIN;
CREATE TABLE OPERACAO_REFIN (
    ORNROPER       VARCHAR(20)  NOT NULL,
    ORNROPERRENEG  VARCHAR(20)  NOT NULL,
    ORSALDO        DOUBLE       NULL DEFAULT 0,
    ORVLRPARC      DOUBLE       NULL DEFAULT 0,
    ORQTDPARC      INT          NULL DEFAULT 0,
    ORQTDPARCAVN   INT          NULL DEFAULT 0,   -- a vencer
    ORQTDPARCVCD   INT          NULL DEFAULT 0,   -- vencidas
    ORQTDPARCAB    INT          NULL DEFAULT 0,   -- em aberto
    PRIMARY KEY (ORNROPER, ORNROPERRENEG)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Parcelas refinanciadas de cada par (operação, refinanciada). O valor confirmado pelo empregador vem de
-- PARCELAS_CONFIRMACAO (PCVLRCONF da parcela da refinanciada).
DROP TABLE IF EXISTS OPERACAO_REFIN_PARCELAS;
CREATE TABLE OPERACAO_REFIN_PARCELAS (
    ORPNROPER       VARCHAR(20)  NOT NULL,
    ORPNROPERRENEG  VARCHAR(20)  NOT NULL,
    ORPNRPARC       INT          NOT NULL,
    ORPVLRPARC      DOUBLE       NULL DEFAULT 0,
    ORPSLDPARC      DOUBLE       NULL DEFAULT 0,
    ORPDTVCTO       DATETIME     NULL,
    PRIMARY KEY (ORPNROPER, ORPNROPERRENEG, ORPNRPARC)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Operações adquiridas, uma por linha de um arquivo importado (ARQUIVOS.ARIDARQ). Parâmetros de
-- JD_SP_AQUISICAO_OPERACAO_INCLUIR_V7 na ordem [n]. A cessão (layout de captura da aquisição) e os relatórios podem ler.
DROP TABLE IF EXISTS AQUISICAO_OPERACAO;
CREATE TABLE AQUISICAO_OPERACAO (
    AOIDARQ         INT          NOT NULL,         -- [0]
    AONRLINHA       INT          NOT NULL,         -- [1]
    AOSTATUS        VARCHAR(10)  NULL DEFAULT '1', -- ConverterStatusProcessamento (string); '1' = não processada
    AOCPF           VARCHAR(14)  NULL,             -- [2]
    AOMATR          VARCHAR(30)  NULL,             -- [3]
    AONOMECLI       VARCHAR(100) NULL,             -- [4]
    AODTNASC        DATETIME     NULL,             -- [5] 2079-02-02 = não informada
    AORG            VARCHAR(20)  NULL,             -- [6]
    AODTEMISS       DATETIME     NULL,             -- [7] 2079-02-02 = não informada
    AOORGEMI        VARCHAR(20)  NULL,             -- [8]
    AOUFEMI         VARCHAR(2)   NULL,             -- [9]
    AONATUCID       VARCHAR(60)  NULL,             -- [10]
    AONATUUF        VARCHAR(2)   NULL,             -- [11]
    AOSEXO          VARCHAR(2)   NULL,             -- [12] ConverterSexo (string)
    AOESTCIV        INT          NULL DEFAULT 0,   -- [13] ConverterEstadoCivil (int)
    AONOMEMAE       VARCHAR(100) NULL,             -- [14]
    AORENDA         DOUBLE       NULL DEFAULT 0,   -- [15]
    AOBANCO         VARCHAR(5)   NULL,             -- [16]
    AOAGENCIA       VARCHAR(10)  NULL,             -- [17]
    AOCONTA         VARCHAR(20)  NULL,             -- [18]
    AODVCONTA       VARCHAR(2)   NULL,             -- [19]
    AOEMAIL         VARCHAR(100) NULL,             -- [20]
    AOCEP           VARCHAR(9)   NULL,             -- [21]
    AOEND           VARCHAR(100) NULL,             -- [22]
    AONREND         VARCHAR(10)  NULL,             -- [23]
    AOCMPLTO        VARCHAR(60)  NULL,             -- [24]
    AOBAIRRO        VARCHAR(60)  NULL,             -- [25]
    AOCIDADE        VARCHAR(60)  NULL,             -- [26]
    AOUF            VARCHAR(2)   NULL,             -- [27]
    AONROPER        VARCHAR(20)  NOT NULL,         -- [28] (sem espaços)
    AODTBASE        DATETIME     NULL,             -- [29]
    AOTXCLAM        DOUBLE       NULL DEFAULT 0,   -- [30]
    AOQTDPARC       INT          NULL DEFAULT 0,   -- [31]
    AODT1VCTO       DATETIME     NULL,             -- [32]
    AOVLRFIN        DOUBLE       NULL DEFAULT 0,   -- [33]
    AOVLRLIQ        DOUBLE       NULL DEFAULT 0,   -- [34]
    AOVLRIOF        DOUBLE       NULL DEFAULT 0,   -- [35]
    AOVLRTC         DOUBLE       NULL DEFAULT 0,   -- [36]
    AOVLRPARC       DOUBLE       NULL DEFAULT 0,   -- [37]
    AOCODPROD       INT          NULL DEFAULT 0,   -- [38]
    AOCODLOJA       INT          NULL DEFAULT 0,   -- [39]
    AOCODEMPR       INT          NULL DEFAULT 0,   -- [40]
    AOCODORGAO      INT          NULL DEFAULT 0,   -- [41]
    AONRAUTORIZ     VARCHAR(50)  NULL,             -- [42]
    AONRCOMPROMISS  VARCHAR(50)  NULL,             -- [43]
    AOTPPROP        INT          NULL DEFAULT 1,   -- [44] TipoProposta (int)
    AOCODMD         INT          NULL DEFAULT 0,   -- [45] MODALIDADE.MOCODMD
    AOCODUSUEXT     VARCHAR(50)  NULL,             -- [46]
    AONOMECORBAN    VARCHAR(100) NULL,             -- [47]
    AOIDEXT         VARCHAR(50)  NULL,             -- [48]
    AONRCARTAO      VARCHAR(30)  NULL,             -- [49]
    AOOBS           VARCHAR(500) NULL,             -- observação do processamento (JD_SP_AQUISICAO_OPERACAO_ATUALIZAR)
    PRIMARY KEY (AOIDARQ, AONRLINHA)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Parcelas de cada operação adquirida (IXTEREN_SP_AQUISICAO_PARCELAS_INCLUIR_V1, parâmetros na ordem [n]).
DROP TABLE IF EXISTS AQUISICAO_PARCELAS;
CREATE TABLE AQUISICAO_PARCELAS (
    APIDARQ     INT          NOT NULL,          -- [0]
    APNRLINHA   INT          NOT NULL,          -- [1]
    APNROPER    VARCHAR(20)  NOT NULL,          -- [2] (sem espaços)
    APNRPARC    INT          NOT NULL,          -- [3]
    APDTVCTO    DATETIME     NULL,              -- [4]
    APVLRPARC   DOUBLE       NULL DEFAULT 0,    -- [5]
    PRIMARY KEY (APIDARQ, APNROPER, APNRPARC)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DELIMITER //

-- ---------------------------------------------------------------------------------------------
-- Saldo
-- ---------------------------------------------------------------------------------------------

-- Taxa de deságio exibida (CPTXDESAG, em %): a taxa do cliente ao mês da operação (OPTXCLAM) no tipo 1, a mesma
-- ao dia (/30) no tipo 2; 0 no tipo padrão.
DROP FUNCTION IF EXISTS FN_SALDO_TAXA_DESAGIO //
CREATE FUNCTION FN_SALDO_TAXA_DESAGIO(pTipoCalculo INT, pTaxaMensal DOUBLE) RETURNS DOUBLE DETERMINISTIC
BEGIN
    RETURN CASE IFNULL(pTipoCalculo, 0) WHEN 1 THEN IFNULL(pTaxaMensal, 0)
                                        WHEN 2 THEN IFNULL(pTaxaMensal, 0) / 30
                                        ELSE 0 END;
END //

-- Saldo da curva de uma parcela em aberto (CPSLDCURVA), pelo tipo de cálculo da modalidade (MOTPCALCSALDODEV):
-- 0 PadraoLanlaLor: PR + JR + MR + MLT (o RAP é o desconto);
-- 1 DesagioVlrFaceTxAM / 2 DesagioVlrFaceTxAD: o valor de face (PR + JR + RAP) de uma parcela a vencer descontado
--   pela taxa de deságio (FN_SALDO_TAXA_DESAGIO) até o vencimento: ao mês por dias/30 períodos, ao dia por dias
--   períodos; vencida, o valor de face + MR + MLT. IOC fica fora (saldo líquido de imposto e desconto).
DROP FUNCTION IF EXISTS FN_SALDO_CURVA //
CREATE FUNCTION FN_SALDO_CURVA(pTipoCalculo INT, pTaxaMensal DOUBLE, pDias INT, pPR DOUBLE, pJR DOUBLE, pRAP DOUBLE,
                               pMR DOUBLE, pMLT DOUBLE) RETURNS DOUBLE DETERMINISTIC
BEGIN
    DECLARE vFace DOUBLE DEFAULT IFNULL(pPR, 0) + IFNULL(pJR, 0) + IFNULL(pRAP, 0);
    DECLARE vTaxa DOUBLE DEFAULT FN_SALDO_TAXA_DESAGIO(pTipoCalculo, pTaxaMensal) / 100;
    IF IFNULL(pTipoCalculo, 0) NOT IN (1, 2) THEN
        RETURN ROUND(IFNULL(pPR, 0) + IFNULL(pJR, 0) + IFNULL(pMR, 0) + IFNULL(pMLT, 0), 2);
    END IF;
    IF IFNULL(pDias, 0) <= 0 THEN
        RETURN ROUND(vFace + IFNULL(pMR, 0) + IFNULL(pMLT, 0), 2);
    END IF;
    RETURN ROUND(vFace / POWER(1 + vTaxa, IF(pTipoCalculo = 1, pDias / 30, pDias)), 2);
END //

-- Saldo por parcela em aberto (PADTLIQ nula) de uma operação não estornada, nas parcelas pNumeroParcelaInicial a
-- pNumeroParcelaFinal, na data pDataSaldo. Saldos gravados na parcela; DSP e TAR 0, 3516 nulo.
DROP PROCEDURE IF EXISTS JD_SP_SALDO_OPER_V14 //
CREATE PROCEDURE JD_SP_SALDO_OPER_V14(IN pNumeroContrato VARCHAR(20), IN pDataSaldo DATETIME, IN pNumeroParcelaInicial INT,
                                      IN pNumeroParcelaFinal INT)
BEGIN
    SELECT PANROPER AS CPNROPER, PANRPARC AS CPNRPARC, PACNTRL AS CPCNTRL, COALESCE(PADTVCTO, '2079-02-02') AS CPDTVCTO,
           IFNULL(PASLDXPR, 0) AS CPSLDGPR, IFNULL(PASLDXJR, 0) AS CPSLDGJR, IFNULL(PASLDXRAP, 0) AS CPSLDGRAP,
           IFNULL(PASLDXIOC, 0) AS CPSLDGIOC, IFNULL(PASLDXMR, 0) AS CPSLDGMR, IFNULL(PASLDXMLT, 0) AS CPSLDGMLT,
           0e0 AS CPSLDGDSP, 0e0 AS CPSLDGTAR, CAST(NULL AS DOUBLE) AS CPSLD3516,
           FN_SALDO_CURVA(MOTPCALCSALDODEV, OPTXCLAM, DATEDIFF(PADTVCTO, pDataSaldo), PASLDXPR, PASLDXJR, PASLDXRAP,
                          PASLDXMR, PASLDXMLT) AS CPSLDCURVA,
           FN_SALDO_TAXA_DESAGIO(MOTPCALCSALDODEV, OPTXCLAM) AS CPTXDESAG,
           GREATEST(DATEDIFF(pDataSaldo, PADTVCTO), 0) AS CPDIASATRASOPARC,
           PANRTIT, IFNULL(MOTPCALCSALDODEV, 0) AS MOTPCALCSALDODEV
      FROM PARCELAS
      JOIN OPERACAO ON OPNROPER = PANROPER
      LEFT JOIN MODALIDADE ON MOCODMD = OPCODMDOP
     WHERE PANROPER = pNumeroContrato
       AND PANRPARC BETWEEN pNumeroParcelaInicial AND pNumeroParcelaFinal
       AND PADTLIQ IS NULL
       AND IFNULL(OPESTORNO, 'N') NOT IN ('S', 'C')
     ORDER BY PANRPARC;
END //

-- O mesmo saldo, de todas as operações do CPF no empregador (0 = todos).
DROP PROCEDURE IF EXISTS JD_SP_SALDO_CPF_V15 //
CREATE PROCEDURE JD_SP_SALDO_CPF_V15(IN pCPF VARCHAR(14), IN pDataSaldo DATETIME, IN pCodigoEmpregador INT)
BEGIN
    SELECT PANROPER AS CPNROPER, PANRPARC AS CPNRPARC, PACNTRL AS CPCNTRL, COALESCE(PADTVCTO, '2079-02-02') AS CPDTVCTO,
           IFNULL(PASLDXPR, 0) AS CPSLDGPR, IFNULL(PASLDXJR, 0) AS CPSLDGJR, IFNULL(PASLDXRAP, 0) AS CPSLDGRAP,
           IFNULL(PASLDXIOC, 0) AS CPSLDGIOC, IFNULL(PASLDXMR, 0) AS CPSLDGMR, IFNULL(PASLDXMLT, 0) AS CPSLDGMLT,
           0e0 AS CPSLDGDSP, 0e0 AS CPSLDGTAR, CAST(NULL AS DOUBLE) AS CPSLD3516,
           FN_SALDO_CURVA(MOTPCALCSALDODEV, OPTXCLAM, DATEDIFF(PADTVCTO, pDataSaldo), PASLDXPR, PASLDXJR, PASLDXRAP,
                          PASLDXMR, PASLDXMLT) AS CPSLDCURVA,
           FN_SALDO_TAXA_DESAGIO(MOTPCALCSALDODEV, OPTXCLAM) AS CPTXDESAG,
           GREATEST(DATEDIFF(pDataSaldo, PADTVCTO), 0) AS CPDIASATRASOPARC,
           PANRTIT, IFNULL(MOTPCALCSALDODEV, 0) AS MOTPCALCSALDODEV
      FROM PARCELAS
      JOIN OPERACAO ON OPNROPER = PANROPER
      JOIN CLIENTE ON CLCODCLI = OPCODCLI
      LEFT JOIN MODALIDADE ON MOCODMD = OPCODMDOP
     WHERE CLCPF = pCPF
       AND (IFNULL(pCodigoEmpregador, 0) = 0 OR OPCODEMPR = pCodigoEmpregador)
       AND PADTLIQ IS NULL
       AND IFNULL(OPESTORNO, 'N') NOT IN ('S', 'C')
     ORDER BY PANROPER, PANRPARC;
END //

-- ---------------------------------------------------------------------------------------------
-- Operações: consultas
-- ---------------------------------------------------------------------------------------------

-- Busca de operações. pTipoBusca diz o campo que pValor procura: 'OPERACAO' (nº da operação), 'EXTERNO' (nº externo),
-- 'CPF', 'NOME' (parte do nome do cliente), 'MATRICULA', 'PROPOSTA' (nº da proposta); tipo ou valor vazio = todas.
-- pLoginUsuario não filtra (não há ligação usuário-operação nas tabelas).
DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_CONSULTA_LISTA_V9 //
CREATE PROCEDURE JD_SP_OPERACAO_CONSULTA_LISTA_V9(IN pTipoBusca VARCHAR(20), IN pValor VARCHAR(100), IN pLoginUsuario VARCHAR(50))
BEGIN
    SELECT OPNROPER, OPNROPEREXT, OPOPERCONS, OPNRPROP, OPTPPROP, OPDTBASE, OPDT1VCTO, OPDTULTVCTO, OPDTLIQ, OPESTORNO,
           OPVLRFIN, OPVLRBRUTO, OPVLRPARC, OPQTDPARC, OPPARCLIQ, OPCEDIDA, OPADE, OPOPERAVERB,
           IFNULL(OPCODCLI, 0) AS OPCODCLI, CLCPF, CLNOMECLI, CLNRBENEF
      FROM OPERACAO
      LEFT JOIN CLIENTE ON CLCODCLI = OPCODCLI
     WHERE IFNULL(pTipoBusca, '') = '' OR IFNULL(pValor, '') = ''
        OR (pTipoBusca = 'OPERACAO' AND OPNROPER = pValor)
        OR (pTipoBusca = 'EXTERNO' AND OPNROPEREXT = pValor)
        OR (pTipoBusca = 'CPF' AND CLCPF = pValor)
        OR (pTipoBusca = 'NOME' AND CLNOMECLI LIKE CONCAT('%', pValor, '%'))
        OR (pTipoBusca = 'MATRICULA' AND CLNRBENEF = pValor)
        OR (pTipoBusca = 'PROPOSTA' AND CAST(OPNRPROP AS CHAR) = pValor)
     ORDER BY OPNROPER;
END //

-- A mesma busca, só das operações do tipo de proposta pTipoProposta (0 = todos).
DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_CONSULTA_TIPO_PROPOSTA_LISTA_V3 //
CREATE PROCEDURE JD_SP_OPERACAO_CONSULTA_TIPO_PROPOSTA_LISTA_V3(IN pTipoBusca VARCHAR(20), IN pValor VARCHAR(100), IN pTipoProposta INT)
BEGIN
    SELECT OPNROPER, OPNROPEREXT, OPOPERCONS, OPNRPROP, OPTPPROP, OPDTBASE, OPDT1VCTO, OPDTULTVCTO, OPDTLIQ, OPESTORNO,
           OPVLRFIN, OPVLRBRUTO, OPVLRPARC, OPQTDPARC, OPPARCLIQ, OPCEDIDA, OPCODCLUBEBENEFICIOS, OPNOMECLUBEBENEFICIOS,
           CLCPF, CLNOMECLI, CLNRBENEF
      FROM OPERACAO
      LEFT JOIN CLIENTE ON CLCODCLI = OPCODCLI
     WHERE (IFNULL(pTipoProposta, 0) = 0 OR OPTPPROP = pTipoProposta)
       AND (IFNULL(pTipoBusca, '') = '' OR IFNULL(pValor, '') = ''
        OR (pTipoBusca = 'OPERACAO' AND OPNROPER = pValor)
        OR (pTipoBusca = 'EXTERNO' AND OPNROPEREXT = pValor)
        OR (pTipoBusca = 'CPF' AND CLCPF = pValor)
        OR (pTipoBusca = 'NOME' AND CLNOMECLI LIKE CONCAT('%', pValor, '%'))
        OR (pTipoBusca = 'MATRICULA' AND CLNRBENEF = pValor)
        OR (pTipoBusca = 'PROPOSTA' AND CAST(OPNRPROP AS CHAR) = pValor))
     ORDER BY OPNROPER;
END //

-- Candidatas a refinanciamento: operações em aberto (sem liquidação, não estornadas) do cliente pelo empregador
-- (0 = todos), CPF e matrícula (vazios = todos), com o FIDC da cessão vigente, se cedida.
DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_CONSULTA_REFIN_V10 //
CREATE PROCEDURE JD_SP_OPERACAO_CONSULTA_REFIN_V10(IN pCodigoEmpregador INT, IN pCPF VARCHAR(14), IN pMatricula VARCHAR(30))
BEGIN
    SELECT CLCPF, OPCODCLI, CLNRBENEF, OPCODEMPR, OPCODORGAO, OPCODPROM, OPNROPER, OPVLRPARC, OPDTBASE, OPDTULTVCTO,
           IFNULL(OPQTDPARC, 0) AS OPQTDPARC, IFNULL(OPPARCLIQ, 0) AS OPPARCLIQ, OPIDEXT,
           (SELECT CSCODFIDC FROM CESSAO_OPERACAO JOIN CESSAO ON CSNRCESS = CONRCESS
             WHERE CONROPER = OPNROPER AND CODTRECOMPRA IS NULL ORDER BY CODTMOV DESC LIMIT 1) AS CSCODFIDC,
           (SELECT FINOMEFIDC FROM CESSAO_OPERACAO JOIN CESSAO ON CSNRCESS = CONRCESS JOIN FIDC ON FICODFIDC = CSCODFIDC
             WHERE CONROPER = OPNROPER AND CODTRECOMPRA IS NULL ORDER BY CODTMOV DESC LIMIT 1) AS FINOMEFIDC,
           OPNROPEREXT
      FROM OPERACAO
      JOIN CLIENTE ON CLCODCLI = OPCODCLI
     WHERE (IFNULL(pCodigoEmpregador, 0) = 0 OR OPCODEMPR = pCodigoEmpregador)
       AND (IFNULL(pCPF, '') = '' OR CLCPF = pCPF)
       AND (IFNULL(pMatricula, '') = '' OR CLNRBENEF = pMatricula)
       AND OPDTLIQ IS NULL
       AND IFNULL(OPESTORNO, 'N') NOT IN ('S', 'C')
     ORDER BY OPNROPER;
END //

-- Cadastro completo de uma operação com cliente, empregador, órgão, modalidade e usuário de cadastro.
DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_CONSULTA_DADOSBASICOS_V16 //
CREATE PROCEDURE JD_SP_OPERACAO_CONSULTA_DADOSBASICOS_V16(IN pNumeroOperacao VARCHAR(20))
BEGIN
    SELECT OPNROPER, OPNROPEREXT, IFNULL(OPCODBACK, 0) AS OPCODBACK, IFNULL(OPNRPROP, 0) AS OPNRPROP,
           IFNULL(OPTPPROP, 0) AS OPTPPROP, IFNULL(OPCODCLI, 0) AS OPCODCLI,
           COALESCE(OPDTBASE, '2079-02-02') AS OPDTBASE, COALESCE(OPDT1VCTO, '2079-02-02') AS OPDT1VCTO,
           COALESCE(OPDTULTVCTO, '2079-02-02') AS OPDTULTVCTO, COALESCE(OPDTLIQ, '2079-02-02') AS OPDTLIQ, OPESTORNO,
           COALESCE(OPDTINT, '2079-02-02') AS OPDTINT,
           IFNULL(OPVLRSOL, 0) AS OPVLRSOL, IFNULL(OPVLRIOF, 0) AS OPVLRIOF, IFNULL(OPVLRFIN, 0) AS OPVLRFIN,
           IFNULL(OPQTDPARC, 0) AS OPQTDPARC, IFNULL(OPVLRPARC, 0) AS OPVLRPARC, IFNULL(OPVLRBRUTO, 0) AS OPVLRBRUTO,
           IFNULL(OPVLRLIQ, 0) AS OPVLRLIQ, IFNULL(OPVLRCOMPRA, 0) AS OPVLRCOMPRA, IFNULL(OPVLRREFIN, 0) AS OPVLRREFIN,
           IFNULL(OPVLRDSP, 0) AS OPVLRDSP, IFNULL(OPVLRTC, 0) AS OPVLRTC, IFNULL(OPVLRCMSS, 0) AS OPVLRCMSS,
           IFNULL(OPVLRSEGURO, 0) AS OPVLRSEGURO,
           IFNULL(OPCODMAT, 0) AS OPCODMAT, IFNULL(OPCODPROM, 0) AS OPCODPROM, IFNULL(OPCODGER, 0) AS OPCODGER,
           IFNULL(OPCODOPE, 0) AS OPCODOPE, IFNULL(OPCODLOJA, 0) AS OPCODLOJA, IFNULL(OPCODEMPR, 0) AS OPCODEMPR, EMNOMEEMP,
           IFNULL(OPCODORGAO, 0) AS OPCODORGAO, ORNOMEORG, EMLAYOUT, OPTABELA, IFNULL(OPIDTABFIN, 0) AS OPIDTABFIN,
           IFNULL(OPPARCLIQ, 0) AS OPPARCLIQ, IFNULL(OPCODMDOP, 0) AS OPCODMDOP, MODESCRICAO AS MODALIDADEDESCR,
           IFNULL(OPCODPRD, 0) AS OPCODPRD, IFNULL(OPUSUCAD, 0) AS OPUSUCAD, USNOME AS NOMEUSUCAD, OPIDFORMALIZACAO,
           IFNULL(OPTXAPAM, 0) AS OPTXAPAM, IFNULL(OPTXAPAA, 0) AS OPTXAPAA, IFNULL(OPTXCLAM, 0) AS OPTXCLAM,
           IFNULL(OPTXCLAA, 0) AS OPTXCLAA, IFNULL(OPTXNOMAM, 0) AS OPTXNOMAM, IFNULL(OPTXNOMAA, 0) AS OPTXNOMAA,
           IFNULL(OPTXCETAM, 0) AS OPTXCETAM, IFNULL(OPTXCETAA, 0) AS OPTXCETAA,
           OPCEDIDA, OPADE, OPOPERAVERB, OPOPERCONS,
           CLCPF, CLNOMECLI, CLNRBENEF, IFNULL(CLTPCONTA, 0) AS CLTPCONTA, CLBCONR, CLAGNR, CLCONTA, CLCONTADV,
           CTDDD, CTFONE, CLEMAIL
      FROM OPERACAO
      LEFT JOIN CLIENTE ON CLCODCLI = OPCODCLI
      LEFT JOIN EMPREGADOR ON EMCODEMPR = OPCODEMPR
      LEFT JOIN ORGAO ON ORCODORGAO = OPCODORGAO
      LEFT JOIN MODALIDADE ON MOCODMD = OPCODMDOP
      LEFT JOIN USUARIO ON USCODUSU = OPUSUCAD
     WHERE OPNROPER = pNumeroOperacao;
END //

DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_CONSULTA_BENEFICIARIOS //
CREATE PROCEDURE JD_SP_OPERACAO_CONSULTA_BENEFICIARIOS(IN pNumeroOperacao VARCHAR(20))
BEGIN
    SELECT OBNROPER, OBCNTRL, OBTPBNF, OBNOMEBNF, OBCGC, OBNRBCO, OBNRAGE, OBNRCC, OBDVCC, IFNULL(OBTPCONTA, 0) AS OBTPCONTA,
           IFNULL(OBVALOR, 0) AS OBVALOR, IFNULL(OBCODLIB, 0) AS OBCODLIB, HFDESCR AS DSCLIB, OBDTSTATUS
      FROM OPERACAO_BENEFICIARIO
      LEFT JOIN HISTFIN ON HFCODMOV = OBCODLIB
     WHERE OBNROPER = pNumeroOperacao
     ORDER BY OBCNTRL;
END //

-- Operações do CPF para análise de risco: não estornadas e em aberto na data base (nula = hoje), contratadas até ela.
-- SALDO e DIAS_ATRASO saem zerados: o Bo os preenche com o saldo de cada operação. pReqQtd 'S': só o total, em pQtd.
DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_RISCO_V3 //
CREATE PROCEDURE JD_SP_OPERACAO_RISCO_V3(IN pCpf VARCHAR(14), IN pReqQtd CHAR(1), IN pDataBase DATETIME, INOUT pQtd INT)
BEGIN
    DECLARE vData DATE DEFAULT IF(pDataBase IS NULL OR pDataBase < '1900-01-01', CURDATE(), DATE(pDataBase));
    IF pReqQtd = 'S' THEN
        SELECT COUNT(*) INTO pQtd
          FROM OPERACAO JOIN CLIENTE ON CLCODCLI = OPCODCLI
         WHERE CLCPF = pCpf AND IFNULL(OPESTORNO, 'N') NOT IN ('S', 'C')
           AND (OPDTLIQ IS NULL OR DATE(OPDTLIQ) > vData) AND (OPDTBASE IS NULL OR DATE(OPDTBASE) <= vData);
    ELSE
        SELECT OPNROPER, OPNROPEREXT, OPCODEMPR, OPDTBASE, OPDTULTVCTO, OPVLRFIN, OPVLRPARC, OPQTDPARC, OPPARCLIQ, OPCODMDOP,
               CLCPF, CLNOMECLI, 0e0 AS SALDO, CAST(0 AS SIGNED) AS DIAS_ATRASO
          FROM OPERACAO JOIN CLIENTE ON CLCODCLI = OPCODCLI
         WHERE CLCPF = pCpf AND IFNULL(OPESTORNO, 'N') NOT IN ('S', 'C')
           AND (OPDTLIQ IS NULL OR DATE(OPDTLIQ) > vData) AND (OPDTBASE IS NULL OR DATE(OPDTBASE) <= vData)
         ORDER BY OPNROPER;
    END IF;
END //

-- Operações que a operação pNumeroOperacao refinanciou, com o cliente da refinanciada.
DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_REFIN_CONSULTAR_V2 //
CREATE PROCEDURE JD_SP_OPERACAO_REFIN_CONSULTAR_V2(IN pNumeroOperacao VARCHAR(20))
BEGIN
    SELECT ORNROPER, ORNROPERRENEG, OPCODCLI AS ORCODCLI, CLCPF AS ORCPF, CLNRBENEF AS ORMATRICULA,
           IFNULL(ORSALDO, 0) AS ORSALDO, IFNULL(ORVLRPARC, 0) AS ORVLRPARC, IFNULL(ORQTDPARC, 0) AS ORQTDPARC,
           IFNULL(ORQTDPARCAVN, 0) AS ORQTDPARCAVN, IFNULL(ORQTDPARCVCD, 0) AS ORQTDPARCVCD,
           IFNULL(ORQTDPARCAB, 0) AS ORQTDPARCAB, OPNROPEREXT AS ORNROPEREXT
      FROM OPERACAO_REFIN
      LEFT JOIN OPERACAO ON OPNROPER = ORNROPERRENEG
      LEFT JOIN CLIENTE ON CLCODCLI = OPCODCLI
     WHERE ORNROPER = pNumeroOperacao
     ORDER BY ORNROPERRENEG;
END //

DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_REFIN_PARCELAS_CONSULTAR //
CREATE PROCEDURE JD_SP_OPERACAO_REFIN_PARCELAS_CONSULTAR(IN pNumeroContrato VARCHAR(20), IN pNumeroContratoRenegociado VARCHAR(20))
BEGIN
    SELECT ORPNROPER, ORPNROPERRENEG, ORPNRPARC, IFNULL(ORPVLRPARC, 0) AS ORPVLRPARC, IFNULL(ORPSLDPARC, 0) AS ORPSLDPARC,
           COALESCE(ORPDTVCTO, '2079-02-02') AS ORPDTVCTO,
           (SELECT IFNULL(SUM(PCVLRCONF), 0) FROM PARCELAS_CONFIRMACAO
             WHERE PCNROPER = ORPNROPERRENEG AND PCNRPARC = ORPNRPARC) AS ORPVLRCONF
      FROM OPERACAO_REFIN_PARCELAS
     WHERE ORPNROPER = pNumeroContrato AND ORPNROPERRENEG = pNumeroContratoRenegociado
     ORDER BY ORPNRPARC;
END //

-- Operações a regularizar junto ao empregador: em aberto, não estornadas e ainda sem ADE (que
-- JD_SP_OPERACOES_ALTERAR_V7 grava).
DROP PROCEDURE IF EXISTS JD_SP_OPERACOES_REGULARIZAR //
CREATE PROCEDURE JD_SP_OPERACOES_REGULARIZAR()
BEGIN
    SELECT OPNROPER, IFNULL(OPCODEMPR, 0) AS OPCODEMPR, COALESCE(OPDTBASE, '2079-02-02') AS OPDTBASE, EMLAYOUT, OPIDEXT
      FROM OPERACAO
      LEFT JOIN EMPREGADOR ON EMCODEMPR = OPCODEMPR
     WHERE IFNULL(OPADE, '') = ''
       AND OPDTLIQ IS NULL
       AND IFNULL(OPESTORNO, 'N') NOT IN ('S', 'C')
     ORDER BY OPDTBASE, OPNROPER;
END //

-- ---------------------------------------------------------------------------------------------
-- Operações: inclusão e alterações
-- ---------------------------------------------------------------------------------------------

-- Retorno 1: o número da operação já existe (nada é gravado).
DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_INCLUIR_V5 //
CREATE PROCEDURE JD_SP_OPERACAO_INCLUIR_V5(
    IN pNumeroOperacao VARCHAR(20), IN pNumeroProposta INT, IN pTipoProposta INT, IN pCodigoCliente INT,
    IN pDataBase DATETIME, IN pValorSolicitado DOUBLE, IN pValorIOF DOUBLE, IN pValorFinanciado DOUBLE, IN pPrazo INT,
    IN pValorParcela DOUBLE, IN pValorBruto DOUBLE, IN pValorLiquido DOUBLE, IN pValorCompra DOUBLE, IN pValorDespesas DOUBLE,
    IN pValorTC DOUBLE, IN pValorComissao DOUBLE, IN pCodigoMatriz INT, IN pCodigoPromotora INT, IN pCodigoGerente INT,
    IN pCodigoOperador INT, IN pCodigoLoja INT, IN pCodigoEmpregador INT, IN pCodigoOrgao INT, IN pCodigoTabela VARCHAR(20),
    IN pCoeficiente DOUBLE, IN pData1Vcto DATETIME, IN pDataUltVcto DATETIME, IN pCodigoProponente INT,
    IN pDataIntegracao DATETIME, IN pCodigoUsuario INT,
    IN pTaxaCL_AM DOUBLE, IN pTaxaAP_AM DOUBLE, IN pTaxaNOM_AM DOUBLE, IN pTaxaCET_AM DOUBLE,
    IN pTaxaCL_AA DOUBLE, IN pTaxaAP_AA DOUBLE, IN pTaxaNOM_AA DOUBLE, IN pTaxaCET_AA DOUBLE,
    IN pIDTabela INT, IN pValorRefin DOUBLE, IN pCodigoProduto INT, IN pNumeroOperacaoConsignada VARCHAR(30),
    IN pADE VARCHAR(30), IN pCodigoModalidade INT, IN pTipoOperacaoBackOffice INT, IN pTipoOperacaoBackOfficeOrigem INT,
    IN pValorPremio DOUBLE, IN pNumeroCartao VARCHAR(30), OUT RETURN_VALUE INT)
BEGIN
    IF EXISTS (SELECT 1 FROM OPERACAO WHERE OPNROPER = pNumeroOperacao) THEN
        SET RETURN_VALUE = 1;
    ELSE
        INSERT INTO OPERACAO (OPNROPER, OPNRPROP, OPTPPROP, OPCODCLI, OPDTBASE, OPVLRSOL, OPVLRIOF, OPVLRFIN, OPQTDPARC,
                              OPVLRPARC, OPVLRBRUTO, OPVLRLIQ, OPVLRCOMPRA, OPVLRDSP, OPVLRTC, OPVLRCMSS, OPCODMAT, OPCODPROM,
                              OPCODGER, OPCODOPE, OPCODLOJA, OPCODEMPR, OPCODORGAO, OPTABELA, OPCOEF, OPDT1VCTO, OPDTULTVCTO,
                              OPCODPROPON, OPDTINT, OPUSUCAD, OPTXCLAM, OPTXAPAM, OPTXNOMAM, OPTXCETAM, OPTXCLAA, OPTXAPAA,
                              OPTXNOMAA, OPTXCETAA, OPIDTABFIN, OPVLRREFIN, OPCODPRD, OPOPERCONS, OPADE, OPCODMDOP, OPCODBACK,
                              OPCODBACKORIG, OPVLRSEGURO, OPNRCARTAO)
        VALUES (pNumeroOperacao, pNumeroProposta, pTipoProposta, pCodigoCliente, pDataBase, pValorSolicitado, pValorIOF,
                pValorFinanciado, pPrazo, pValorParcela, pValorBruto, pValorLiquido, pValorCompra, pValorDespesas, pValorTC,
                pValorComissao, pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pCodigoOperador, pCodigoLoja,
                pCodigoEmpregador, pCodigoOrgao, pCodigoTabela, pCoeficiente, pData1Vcto, pDataUltVcto, pCodigoProponente,
                pDataIntegracao, pCodigoUsuario, pTaxaCL_AM, pTaxaAP_AM, pTaxaNOM_AM, pTaxaCET_AM, pTaxaCL_AA, pTaxaAP_AA,
                pTaxaNOM_AA, pTaxaCET_AA, pIDTabela, pValorRefin, pCodigoProduto, pNumeroOperacaoConsignada, pADE,
                pCodigoModalidade, pTipoOperacaoBackOffice, pTipoOperacaoBackOfficeOrigem, pValorPremio, pNumeroCartao);
        SET RETURN_VALUE = 0;
    END IF;
END //

DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_CARTAO_INCLUIR //
CREATE PROCEDURE JD_SP_OPERACAO_CARTAO_INCLUIR(IN pNumeroOperacao VARCHAR(20), IN pNumeroAutorizacao VARCHAR(50),
                                               IN pNumeroCompromisso VARCHAR(50))
BEGIN
    INSERT INTO OPERACAO_CARTAO (OCNROPER, OCNRAUTORIZ, OCNRCOMPROMISSO)
    VALUES (pNumeroOperacao, pNumeroAutorizacao, pNumeroCompromisso);
END //

-- O controle do beneficiário é o próximo da operação.
DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_BENEFICIARIO_INCLUIR //
CREATE PROCEDURE JD_SP_OPERACAO_BENEFICIARIO_INCLUIR(
    IN pNumeroOperacao VARCHAR(20), IN pTipoBeneficiario VARCHAR(3), IN pNomeBeneficiario VARCHAR(100), IN pCPF_CNPJ VARCHAR(14),
    IN pNumeroBanco VARCHAR(5), IN pNumeroAgencia VARCHAR(10), IN pAgenciaDV VARCHAR(2), IN pNumeroConta VARCHAR(20),
    IN pDigitoConta VARCHAR(2), IN pTipoConta INT, IN pTipoPagamento INT, IN pValor DOUBLE, IN pDataStatus DATETIME,
    IN pCodigoLiberacao INT)
BEGIN
    INSERT INTO OPERACAO_BENEFICIARIO (OBNROPER, OBCNTRL, OBTPBNF, OBNOMEBNF, OBCGC, OBNRBCO, OBNRAGE, OBDVAGE, OBNRCC, OBDVCC,
                                       OBTPCONTA, OBTPPGTO, OBVALOR, OBDTSTATUS, OBCODLIB)
    SELECT pNumeroOperacao, IFNULL(MAX(OBCNTRL), 0) + 1, pTipoBeneficiario, pNomeBeneficiario, pCPF_CNPJ, pNumeroBanco,
           pNumeroAgencia, pAgenciaDV, pNumeroConta, pDigitoConta, pTipoConta, pTipoPagamento, pValor, pDataStatus,
           pCodigoLiberacao
      FROM OPERACAO_BENEFICIARIO WHERE OBNROPER = pNumeroOperacao;
END //

-- Último passo da alteração de vencimento: taxas ao mês e datas de 1º e último vencimento novas.
DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_PRORROGVCTO_V3 //
CREATE PROCEDURE JD_SP_OPERACAO_PRORROGVCTO_V3(IN pNumeroOperacao VARCHAR(20), IN pDataAlteracao DATETIME, IN pCodigoUsuario INT,
                                               IN pTaxaAP_am DOUBLE, IN pTaxaNOM_am DOUBLE, IN pTaxaCET_am DOUBLE,
                                               IN pDt1Vcto DATETIME, IN pDtUltVcto DATETIME)
BEGIN
    UPDATE OPERACAO
       SET OPTXAPAM = pTaxaAP_am, OPTXNOMAM = pTaxaNOM_am, OPTXCETAM = pTaxaCET_am, OPDT1VCTO = pDt1Vcto,
           OPDTULTVCTO = pDtUltVcto, OPDTALT = pDataAlteracao, OPUSUALT = pCodigoUsuario
     WHERE OPNROPER = pNumeroOperacao;
END //

DROP PROCEDURE IF EXISTS JD_SP_OPERACAO_ALTERAR_MODALIDADE_V2 //
CREATE PROCEDURE JD_SP_OPERACAO_ALTERAR_MODALIDADE_V2(IN pNumeroOperacao VARCHAR(20), IN pDataAlteracao DATETIME,
                                                      IN pCodModalidade INT, IN pCodigoUsuario INT)
BEGIN
    UPDATE OPERACAO
       SET OPCODMDOP = pCodModalidade, OPDTALT = pDataAlteracao, OPUSUALT = pCodigoUsuario
     WHERE OPNROPER = pNumeroOperacao;
END //

-- ADE, operação averbada, nº consignado, empregador e órgão da operação; matrícula, nome, telefone e e-mail do cliente.
DROP PROCEDURE IF EXISTS JD_SP_OPERACOES_ALTERAR_V7 //
CREATE PROCEDURE JD_SP_OPERACOES_ALTERAR_V7(
    IN pNumeroOperacao VARCHAR(20), IN pADE VARCHAR(30), IN pOperAverb VARCHAR(30), IN pNumeroOperConsig VARCHAR(30),
    IN pMatricula VARCHAR(30), IN pCodigoUsuario INT, IN pCodigoEmpregador INT, IN pCodigoOrgao INT, IN pDataAlteracao DATETIME,
    IN pDDD VARCHAR(4), IN pFone VARCHAR(15), IN pNomeCliente VARCHAR(100), IN pEmail VARCHAR(100))
BEGIN
    UPDATE OPERACAO
       SET OPADE = pADE, OPOPERAVERB = pOperAverb, OPOPERCONS = pNumeroOperConsig, OPCODEMPR = pCodigoEmpregador,
           OPCODORGAO = pCodigoOrgao, OPDTALT = pDataAlteracao, OPUSUALT = pCodigoUsuario
     WHERE OPNROPER = pNumeroOperacao;
    UPDATE CLIENTE
       SET CLNRBENEF = pMatricula, CTDDD = pDDD, CTFONE = pFone, CLNOMECLI = pNomeCliente, CLEMAIL = pEmail
     WHERE CLCODCLI = (SELECT OPCODCLI FROM OPERACAO WHERE OPNROPER = pNumeroOperacao);
END //

-- ---------------------------------------------------------------------------------------------
-- Parcelas e extrato de movimentação: gravação
-- ---------------------------------------------------------------------------------------------

-- Retorno 1: a parcela já existe na operação (nada é gravado). Os dois últimos parâmetros (sempre 0) não têm coluna.
DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_INCLUIR //
CREATE PROCEDURE JD_SP_PARCELAS_INCLUIR(
    IN pNumeroOperacao VARCHAR(20), IN pNumeroParcela INT, IN pControle INT, IN pValorPR DOUBLE, IN pValorJR DOUBLE,
    IN pValorIOC DOUBLE, IN pDataVencimento DATETIME, IN pDataValidadeInicio DATETIME, IN pData1JR DATETIME,
    IN pData2JR DATETIME, IN pSaldoPR DOUBLE, IN pSaldoJR DOUBLE, IN pSaldoRAP DOUBLE, IN pSaldoMR DOUBLE,
    IN pSaldoMLT DOUBLE, IN pSaldoIOC DOUBLE, IN pCodigoUsuario INT, IN pReservado1 INT, IN pReservado2 INT,
    OUT RETURN_VALUE INT)
BEGIN
    IF EXISTS (SELECT 1 FROM PARCELAS WHERE PANROPER = pNumeroOperacao AND PANRPARC = pNumeroParcela) THEN
        SET RETURN_VALUE = 1;
    ELSE
        INSERT INTO PARCELAS (PANROPER, PANRPARC, PACNTRL, PAVLRPR, PAVLRJR, PAVLRIOC, PADTVCTO, PADTVAL, PADT1JR, PADT2JR,
                              PASLDXPR, PASLDXJR, PASLDXRAP, PASLDXMR, PASLDXMLT, PASLDXIOC, PACODUSU)
        VALUES (pNumeroOperacao, pNumeroParcela, pControle, pValorPR, pValorJR, pValorIOC, pDataVencimento,
                pDataValidadeInicio, pData1JR, pData2JR, pSaldoPR, pSaldoJR, pSaldoRAP, pSaldoMR, pSaldoMLT, pSaldoIOC,
                pCodigoUsuario);
        SET RETURN_VALUE = 0;
    END IF;
END //

-- Nova data de vencimento e saldos da parcela, no controle pNumeroControle, que passa a pNumeroControleNovo.
DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_ALTVCTO //
CREATE PROCEDURE JD_SP_PARCELAS_ALTVCTO(
    IN pNumeroContrato VARCHAR(20), IN pNumeroParcela INT, IN pNumeroControle INT, IN pNumeroControleNovo INT,
    IN pDataMovimento DATETIME, IN pCodigoMovimento INT, IN pNumeroBoleto INT, IN pCodigoUsuario INT,
    IN pNovaDataVencimento DATETIME, IN pSaldoPR DOUBLE, IN pSaldoJR DOUBLE, IN pSaldoRAP DOUBLE, IN pSaldoMR DOUBLE,
    IN pSaldoMLT DOUBLE, IN pSaldoIOC DOUBLE, IN pData1JR DATETIME)
BEGIN
    UPDATE PARCELAS
       SET PACNTRL = pNumeroControleNovo, PADTMOV = pDataMovimento, PACODMOV = pCodigoMovimento, PANRBOLETO = pNumeroBoleto,
           PACODUSU = pCodigoUsuario, PADTVCTO = pNovaDataVencimento, PASLDXPR = pSaldoPR, PASLDXJR = pSaldoJR,
           PASLDXRAP = pSaldoRAP, PASLDXMR = pSaldoMR, PASLDXMLT = pSaldoMLT, PASLDXIOC = pSaldoIOC, PADT1JR = pData1JR
     WHERE PANROPER = pNumeroContrato AND PANRPARC = pNumeroParcela AND PACNTRL = pNumeroControle;
END //

DROP PROCEDURE IF EXISTS JD_SP_EXTRATO_MOVIMENTACAO_INCLUIR //
CREATE PROCEDURE JD_SP_EXTRATO_MOVIMENTACAO_INCLUIR(
    IN pDataRef DATETIME, IN pNumeroContrato VARCHAR(20), IN pNumeroParcela INT, IN pNumeroControle INT, IN pNumeroBoleto INT,
    IN pCodigoMovimento INT, IN pDataLancamento DATETIME, IN pVlmPr DOUBLE, IN pVlmJr DOUBLE, IN pVlmMr DOUBLE,
    IN pVlmMlt DOUBLE, IN pVlmIoc DOUBLE, IN pVlmRap DOUBLE, IN pVlmExc DOUBLE, IN pDscPr DOUBLE, IN pDscJr DOUBLE,
    IN pDscMr DOUBLE, IN pDscMlt DOUBLE, IN pDscIoc DOUBLE, IN pDscRap DOUBLE, IN pCodigoUsuario INT,
    IN pDataMovimento DATETIME)
BEGIN
    INSERT INTO EXTRATO_MOVIMENTACAO (EXDTREF, EXNROPER, EXNRPARC, EXCNTRL, EXNRBOLETO, EXCODMOV, EXDTLNC, EXVLMPR, EXVLMJR,
                                      EXVLMMR, EXVLMMLT, EXVLMIOC, EXVLMRAP, EXVLMEXC, EXDSCPR, EXDSCJR, EXDSCMR, EXDSCMLT,
                                      EXDSCIOC, EXDSCRAP, EXCODUSU, EXDTMOV)
    VALUES (pDataRef, pNumeroContrato, pNumeroParcela, pNumeroControle, pNumeroBoleto, pCodigoMovimento, pDataLancamento,
            pVlmPr, pVlmJr, pVlmMr, pVlmMlt, pVlmIoc, pVlmRap, pVlmExc, pDscPr, pDscJr, pDscMr, pDscMlt, pDscIoc, pDscRap,
            pCodigoUsuario, pDataMovimento);
END //

DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_ATUALIZAR_NRTIT //
CREATE PROCEDURE JD_SP_PARCELAS_ATUALIZAR_NRTIT(IN pNumeroOperacao VARCHAR(20), IN pNumeroParcela INT, IN pNumeroTitulo VARCHAR(30))
BEGIN
    UPDATE PARCELAS SET PANRTIT = pNumeroTitulo WHERE PANROPER = pNumeroOperacao AND PANRPARC = pNumeroParcela;
END //

-- ---------------------------------------------------------------------------------------------
-- Parcelas: consultas. As que o dispatcher lê em Parcela (PreencherDataSetParcela) trazem todas as colunas dela.
-- Situação (TipoSituacaoParcela): 'A' aberta (PADTLIQ nula), 'L' liquidada, 'C' cedida (em CESSAO_PARCELAS sem
-- recompra), 'T' ou vazia = todas.
-- ---------------------------------------------------------------------------------------------

-- Parcelas de uma operação (pNumeroParcela 0 = todas) na situação pedida. Com histórico ('S'), cada movimento do
-- extrato da parcela sai também, como uma linha da parcela com o controle, data, código e valor do movimento.
DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_CONSULTA_V7 //
CREATE PROCEDURE JD_SP_PARCELAS_CONSULTA_V7(IN pNumeroContrato VARCHAR(20), IN pNumeroParcela INT, IN pSituacao VARCHAR(1),
                                            IN pConsultaHistorico CHAR(1))
BEGIN
    SELECT * FROM (
        SELECT PANROPER, PANRPARC, PACNTRL, IFNULL(PAVLRPR, 0) AS PAVLRPR, IFNULL(PAVLRJR, 0) AS PAVLRJR,
               IFNULL(PAVLRIOC, 0) AS PAVLRIOC, COALESCE(PADTVCTO, '2079-02-02') AS PADTVCTO,
               COALESCE(PADTVAL, '2079-02-02') AS PADTVAL, COALESCE(PADTMOV, '2079-02-02') AS PADTMOV,
               IFNULL(PACODMOV, 0) AS PACODMOV, IFNULL(PAVLRMOV, 0) AS PAVLRMOV, IFNULL(PAVLRPAGO, 0) AS VALOR_PAGO,
               COALESCE(PADTLIQ, '2079-02-02') AS PADTLIQ, COALESCE(PADT1JR, '2079-02-02') AS PADT1JR,
               COALESCE(PADT2JR, '2079-02-02') AS PADT2JR, IFNULL(PASLDXPR, 0) AS PASLDXPR, IFNULL(PASLDXJR, 0) AS PASLDXJR,
               IFNULL(PASLDXRAP, 0) AS PASLDXRAP, IFNULL(PASLDXMR, 0) AS PASLDXMR, IFNULL(PASLDXMLT, 0) AS PASLDXMLT,
               IFNULL(PASLDXIOC, 0) AS PASLDXIOC, IFNULL(PAVLRDESC, 0) AS PAVLRDESC, IFNULL(PACODUSU, 0) AS PACODUSU,
               USLOGIN, PANRTIT, PADTPAG AS DT_PAGAMENTO, 1 AS ORDEM, 0 AS SEQ
          FROM PARCELAS LEFT JOIN USUARIO ON USCODUSU = PACODUSU
         WHERE PANROPER = pNumeroContrato
           AND (IFNULL(pNumeroParcela, 0) = 0 OR PANRPARC = pNumeroParcela)
           AND (IFNULL(pSituacao, 'T') IN ('T', '')
                OR (pSituacao = 'A' AND PADTLIQ IS NULL) OR (pSituacao = 'L' AND PADTLIQ IS NOT NULL)
                OR (pSituacao = 'C' AND EXISTS (SELECT 1 FROM CESSAO_PARCELAS WHERE CPNROPER = PANROPER
                                                   AND CPNRPARC = PANRPARC AND CPDTRECOMPRA IS NULL)))
        UNION ALL
        SELECT PANROPER, PANRPARC, EXCNTRL, IFNULL(PAVLRPR, 0), IFNULL(PAVLRJR, 0), IFNULL(PAVLRIOC, 0),
               COALESCE(PADTVCTO, '2079-02-02'), COALESCE(PADTVAL, '2079-02-02'), COALESCE(EXDTMOV, '2079-02-02'),
               IFNULL(EXCODMOV, 0), IFNULL(EXVLRMOV, 0), IFNULL(PAVLRPAGO, 0), COALESCE(PADTLIQ, '2079-02-02'),
               COALESCE(PADT1JR, '2079-02-02'), COALESCE(PADT2JR, '2079-02-02'), IFNULL(PASLDXPR, 0), IFNULL(PASLDXJR, 0),
               IFNULL(PASLDXRAP, 0), IFNULL(PASLDXMR, 0), IFNULL(PASLDXMLT, 0), IFNULL(PASLDXIOC, 0), IFNULL(PAVLRDESC, 0),
               IFNULL(EXCODUSU, 0), USLOGIN, PANRTIT, PADTPAG, 0, EXID
          FROM EXTRATO_MOVIMENTACAO
          JOIN PARCELAS ON PANROPER = EXNROPER AND PANRPARC = EXNRPARC
          LEFT JOIN USUARIO ON USCODUSU = EXCODUSU
         WHERE pConsultaHistorico = 'S'
           AND PANROPER = pNumeroContrato
           AND (IFNULL(pNumeroParcela, 0) = 0 OR PANRPARC = pNumeroParcela)
           AND (IFNULL(pSituacao, 'T') IN ('T', '')
                OR (pSituacao = 'A' AND PADTLIQ IS NULL) OR (pSituacao = 'L' AND PADTLIQ IS NOT NULL)
                OR (pSituacao = 'C' AND EXISTS (SELECT 1 FROM CESSAO_PARCELAS WHERE CPNROPER = PANROPER
                                                   AND CPNRPARC = PANRPARC AND CPDTRECOMPRA IS NULL)))
    ) AS P
    ORDER BY PANRPARC, ORDEM, PACNTRL, SEQ;
END //

-- Parcelas que podem ter o vencimento prorrogado: as em aberto da operação.
DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_CONSULTA_PRORROGACAO_V3 //
CREATE PROCEDURE JD_SP_PARCELAS_CONSULTA_PRORROGACAO_V3(IN pNumeroContrato VARCHAR(20))
BEGIN
    SELECT PANROPER, PANRPARC, PACNTRL, IFNULL(PAVLRPR, 0) AS PAVLRPR, IFNULL(PAVLRJR, 0) AS PAVLRJR,
           IFNULL(PAVLRIOC, 0) AS PAVLRIOC, COALESCE(PADTVCTO, '2079-02-02') AS PADTVCTO,
           COALESCE(PADTVAL, '2079-02-02') AS PADTVAL, COALESCE(PADTMOV, '2079-02-02') AS PADTMOV,
           IFNULL(PACODMOV, 0) AS PACODMOV, IFNULL(PAVLRMOV, 0) AS PAVLRMOV, IFNULL(PAVLRPAGO, 0) AS VALOR_PAGO,
           COALESCE(PADTLIQ, '2079-02-02') AS PADTLIQ, COALESCE(PADT1JR, '2079-02-02') AS PADT1JR,
           COALESCE(PADT2JR, '2079-02-02') AS PADT2JR, IFNULL(PASLDXPR, 0) AS PASLDXPR, IFNULL(PASLDXJR, 0) AS PASLDXJR,
           IFNULL(PASLDXRAP, 0) AS PASLDXRAP, IFNULL(PASLDXMR, 0) AS PASLDXMR, IFNULL(PASLDXMLT, 0) AS PASLDXMLT,
           IFNULL(PASLDXIOC, 0) AS PASLDXIOC, IFNULL(PAVLRDESC, 0) AS PAVLRDESC, IFNULL(PACODUSU, 0) AS PACODUSU,
           USLOGIN, PANRTIT
      FROM PARCELAS LEFT JOIN USUARIO ON USCODUSU = PACODUSU
     WHERE PANROPER = pNumeroContrato AND PADTLIQ IS NULL
     ORDER BY PANRPARC;
END //

-- Parcelas em aberto das operações não estornadas dos clientes do CPF.
DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_CONSULTA_ABERTAS_CPF //
CREATE PROCEDURE JD_SP_PARCELAS_CONSULTA_ABERTAS_CPF(IN pCPF VARCHAR(14))
BEGIN
    SELECT PANROPER, PANRPARC, PACNTRL, IFNULL(PAVLRPR, 0) AS PAVLRPR, IFNULL(PAVLRJR, 0) AS PAVLRJR,
           IFNULL(PAVLRIOC, 0) AS PAVLRIOC, COALESCE(PADTVCTO, '2079-02-02') AS PADTVCTO,
           COALESCE(PADTVAL, '2079-02-02') AS PADTVAL, COALESCE(PADTMOV, '2079-02-02') AS PADTMOV,
           IFNULL(PACODMOV, 0) AS PACODMOV, IFNULL(PAVLRMOV, 0) AS PAVLRMOV, IFNULL(PAVLRPAGO, 0) AS VALOR_PAGO,
           COALESCE(PADTLIQ, '2079-02-02') AS PADTLIQ, COALESCE(PADT1JR, '2079-02-02') AS PADT1JR,
           COALESCE(PADT2JR, '2079-02-02') AS PADT2JR, IFNULL(PASLDXPR, 0) AS PASLDXPR, IFNULL(PASLDXJR, 0) AS PASLDXJR,
           IFNULL(PASLDXRAP, 0) AS PASLDXRAP, IFNULL(PASLDXMR, 0) AS PASLDXMR, IFNULL(PASLDXMLT, 0) AS PASLDXMLT,
           IFNULL(PASLDXIOC, 0) AS PASLDXIOC, IFNULL(PAVLRDESC, 0) AS PAVLRDESC, IFNULL(PACODUSU, 0) AS PACODUSU,
           USLOGIN, PANRTIT
      FROM PARCELAS
      JOIN OPERACAO ON OPNROPER = PANROPER
      JOIN CLIENTE ON CLCODCLI = OPCODCLI
      LEFT JOIN USUARIO ON USCODUSU = PACODUSU
     WHERE CLCPF = pCPF AND PADTLIQ IS NULL AND IFNULL(OPESTORNO, 'N') NOT IN ('S', 'C')
     ORDER BY PANROPER, PANRPARC;
END //

-- Parcelas em aberto pelo empregador (0 = todos), CPF e matrícula (vazios = todos).
DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_CONSULTA_ABERTAS_MATRICULA //
CREATE PROCEDURE JD_SP_PARCELAS_CONSULTA_ABERTAS_MATRICULA(IN pCodigoEmpregador INT, IN pCPF VARCHAR(14), IN pMatricula VARCHAR(30))
BEGIN
    SELECT PANROPER, PANRPARC, PACNTRL, IFNULL(PAVLRPR, 0) AS PAVLRPR, IFNULL(PAVLRJR, 0) AS PAVLRJR,
           IFNULL(PAVLRIOC, 0) AS PAVLRIOC, COALESCE(PADTVCTO, '2079-02-02') AS PADTVCTO,
           COALESCE(PADTVAL, '2079-02-02') AS PADTVAL, COALESCE(PADTMOV, '2079-02-02') AS PADTMOV,
           IFNULL(PACODMOV, 0) AS PACODMOV, IFNULL(PAVLRMOV, 0) AS PAVLRMOV, IFNULL(PAVLRPAGO, 0) AS VALOR_PAGO,
           COALESCE(PADTLIQ, '2079-02-02') AS PADTLIQ, COALESCE(PADT1JR, '2079-02-02') AS PADT1JR,
           COALESCE(PADT2JR, '2079-02-02') AS PADT2JR, IFNULL(PASLDXPR, 0) AS PASLDXPR, IFNULL(PASLDXJR, 0) AS PASLDXJR,
           IFNULL(PASLDXRAP, 0) AS PASLDXRAP, IFNULL(PASLDXMR, 0) AS PASLDXMR, IFNULL(PASLDXMLT, 0) AS PASLDXMLT,
           IFNULL(PASLDXIOC, 0) AS PASLDXIOC, IFNULL(PAVLRDESC, 0) AS PAVLRDESC, IFNULL(PACODUSU, 0) AS PACODUSU,
           USLOGIN, PANRTIT
      FROM PARCELAS
      JOIN OPERACAO ON OPNROPER = PANROPER
      JOIN CLIENTE ON CLCODCLI = OPCODCLI
      LEFT JOIN USUARIO ON USCODUSU = PACODUSU
     WHERE (IFNULL(pCodigoEmpregador, 0) = 0 OR OPCODEMPR = pCodigoEmpregador)
       AND (IFNULL(pCPF, '') = '' OR CLCPF = pCPF)
       AND (IFNULL(pMatricula, '') = '' OR CLNRBENEF = pMatricula)
       AND PADTLIQ IS NULL AND IFNULL(OPESTORNO, 'N') NOT IN ('S', 'C')
     ORDER BY PANROPER, PANRPARC;
END //

-- Parcelas liquidadas entre as duas datas (inclusive), com o histórico financeiro da liquidação.
DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_CONSULTA_LIQ_PERIODO //
CREATE PROCEDURE JD_SP_PARCELAS_CONSULTA_LIQ_PERIODO(IN pDataInicio DATETIME, IN pDataFim DATETIME)
BEGIN
    SELECT PANROPER, PANRPARC, PACNTRL, IFNULL(PAVLRPR, 0) AS PAVLRPR, IFNULL(PAVLRJR, 0) AS PAVLRJR,
           IFNULL(PAVLRIOC, 0) AS PAVLRIOC, COALESCE(PADTVCTO, '2079-02-02') AS PADTVCTO,
           COALESCE(PADTVAL, '2079-02-02') AS PADTVAL, COALESCE(PADTMOV, '2079-02-02') AS PADTMOV,
           IFNULL(PACODMOV, 0) AS PACODMOV, IFNULL(PAVLRMOV, 0) AS PAVLRMOV, IFNULL(PAVLRPAGO, 0) AS VALOR_PAGO,
           PADTLIQ, COALESCE(PADT1JR, '2079-02-02') AS PADT1JR,
           COALESCE(PADT2JR, '2079-02-02') AS PADT2JR, IFNULL(PASLDXPR, 0) AS PASLDXPR, IFNULL(PASLDXJR, 0) AS PASLDXJR,
           IFNULL(PASLDXRAP, 0) AS PASLDXRAP, IFNULL(PASLDXMR, 0) AS PASLDXMR, IFNULL(PASLDXMLT, 0) AS PASLDXMLT,
           IFNULL(PASLDXIOC, 0) AS PASLDXIOC, IFNULL(PAVLRDESC, 0) AS PAVLRDESC, IFNULL(PACODUSU, 0) AS PACODUSU,
           USLOGIN, PANRTIT, PADTPAG AS DT_PAGAMENTO, IFNULL(PACODHFIN, 0) AS HFCODMOV, HFDESCR AS HFDESCMOV
      FROM PARCELAS
      LEFT JOIN USUARIO ON USCODUSU = PACODUSU
      LEFT JOIN HISTFIN ON HFCODMOV = PACODHFIN
     WHERE DATE(PADTLIQ) BETWEEN DATE(pDataInicio) AND DATE(pDataFim)
     ORDER BY PADTLIQ, PANROPER, PANRPARC;
END //

-- Parcelas liquidadas de uma operação, com o histórico financeiro da liquidação.
DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_CONSULTA_LIQ_OPERACAO //
CREATE PROCEDURE JD_SP_PARCELAS_CONSULTA_LIQ_OPERACAO(IN pOperacao VARCHAR(20))
BEGIN
    SELECT PANROPER, PANRPARC, PACNTRL, IFNULL(PAVLRPR, 0) AS PAVLRPR, IFNULL(PAVLRJR, 0) AS PAVLRJR,
           IFNULL(PAVLRIOC, 0) AS PAVLRIOC, COALESCE(PADTVCTO, '2079-02-02') AS PADTVCTO,
           COALESCE(PADTVAL, '2079-02-02') AS PADTVAL, COALESCE(PADTMOV, '2079-02-02') AS PADTMOV,
           IFNULL(PACODMOV, 0) AS PACODMOV, IFNULL(PAVLRMOV, 0) AS PAVLRMOV, IFNULL(PAVLRPAGO, 0) AS VALOR_PAGO,
           PADTLIQ, COALESCE(PADT1JR, '2079-02-02') AS PADT1JR,
           COALESCE(PADT2JR, '2079-02-02') AS PADT2JR, IFNULL(PASLDXPR, 0) AS PASLDXPR, IFNULL(PASLDXJR, 0) AS PASLDXJR,
           IFNULL(PASLDXRAP, 0) AS PASLDXRAP, IFNULL(PASLDXMR, 0) AS PASLDXMR, IFNULL(PASLDXMLT, 0) AS PASLDXMLT,
           IFNULL(PASLDXIOC, 0) AS PASLDXIOC, IFNULL(PAVLRDESC, 0) AS PAVLRDESC, IFNULL(PACODUSU, 0) AS PACODUSU,
           USLOGIN, PANRTIT, PADTPAG AS DT_PAGAMENTO, IFNULL(PACODHFIN, 0) AS HFCODMOV, HFDESCR AS HFDESCMOV
      FROM PARCELAS
      LEFT JOIN USUARIO ON USCODUSU = PACODUSU
      LEFT JOIN HISTFIN ON HFCODMOV = PACODHFIN
     WHERE PANROPER = pOperacao AND PADTLIQ IS NOT NULL
     ORDER BY PANRPARC;
END //

-- Liquidações do período para o arquivo CNAB 240 (o chamador lê as colunas).
DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_LIQUIDACAO_CNAB240 //
CREATE PROCEDURE JD_SP_PARCELAS_LIQUIDACAO_CNAB240(IN pDataInicio DATETIME, IN pDataFim DATETIME)
BEGIN
    SELECT PANROPER, PANRPARC, PACNTRL, PANRTIT, PADTVCTO, PADTLIQ, PADTPAG,
           ROUND(IFNULL(PAVLRPR, 0) + IFNULL(PAVLRJR, 0) + IFNULL(PASLDXRAP, 0), 2) AS VALOR_PARCELA,
           IFNULL(PAVLRPAGO, 0) AS VALOR_PAGO, IFNULL(PAVLRDESC, 0) AS PAVLRDESC, IFNULL(PACODHFIN, 0) AS PACODHFIN,
           OPCODEMPR, CLCPF, CLNOMECLI
      FROM PARCELAS
      JOIN OPERACAO ON OPNROPER = PANROPER
      LEFT JOIN CLIENTE ON CLCODCLI = OPCODCLI
     WHERE DATE(PADTLIQ) BETWEEN DATE(pDataInicio) AND DATE(pDataFim)
     ORDER BY PADTLIQ, PANROPER, PANRPARC;
END //

-- Movimentos de liquidação da operação que podem ser estornados: as baixas do extrato (EXCODMOV 3 e 4) com histórico
-- financeiro (EXCODHFIN), ainda não estornadas nem canceladas; o histórico de estorno é o vinculado ao da baixa (HFCODMOVLNC).
DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_CONSULTA_ESTORNO //
CREATE PROCEDURE JD_SP_PARCELAS_CONSULTA_ESTORNO(IN pNumeroContrato VARCHAR(20))
BEGIN
    SELECT EXNROPER AS PANROPER, EXNRPARC AS PANRPARC, EXCNTRL AS PACNTRL, COALESCE(EXDTMOV, '2079-02-02') AS PADTMOV,
           IFNULL(EXVLRMOV, 0) AS PAVLRMOV, EXCODHFIN AS CODMOVBX, HB.HFDESCR AS HFBX,
           IFNULL(HB.HFCODMOVLNC, 0) AS CODMOVEST, HE.HFDESCR AS HFEST
      FROM EXTRATO_MOVIMENTACAO
      LEFT JOIN HISTFIN HB ON HB.HFCODMOV = EXCODHFIN
      LEFT JOIN HISTFIN HE ON HE.HFCODMOV = HB.HFCODMOVLNC
     WHERE EXNROPER = pNumeroContrato AND EXCODMOV IN (3, 4) AND IFNULL(EXCODHFIN, 0) <> 0
       AND IFNULL(EXESTORNADO, 'N') = 'N' AND IFNULL(EXCANCELADO, 'N') = 'N'
     ORDER BY EXNRPARC, EXCNTRL, EXID;
END //

-- Movimentos do extrato da operação feitos na data de referência, ainda não estornados nem cancelados.
DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_CONSULTA_EXMOV //
CREATE PROCEDURE JD_SP_PARCELAS_CONSULTA_EXMOV(IN pNumeroContrato VARCHAR(20), IN pDataReferencia DATETIME)
BEGIN
    SELECT EXNROPER AS PANROPER, EXNRPARC AS PANRPARC, EXCNTRL AS PACNTRL, IFNULL(EXCODMOV, 0) AS PACODMOV,
           EXDTMOV AS PADTMOV, IFNULL(EXVLRMOV, 0) AS PAVLRMOV, IFNULL(EXCODHFIN, 0) AS HFCODMOV, HFDESCR AS HFDESCMOV
      FROM EXTRATO_MOVIMENTACAO
      LEFT JOIN HISTFIN ON HFCODMOV = EXCODHFIN
     WHERE EXNROPER = pNumeroContrato AND DATE(EXDTMOV) = DATE(pDataReferencia)
       AND IFNULL(EXESTORNADO, 'N') = 'N' AND IFNULL(EXCANCELADO, 'N') = 'N'
     ORDER BY EXNRPARC, EXCNTRL, EXID;
END //

-- Parcelas com o nº de título, na situação pedida. Chamada por nome: os parâmetros se chamam NRTIT e SITPARC.
DROP PROCEDURE IF EXISTS IXTEREN_SP_PARCELAS_CONSULTAR_NRTIT_V2 //
CREATE PROCEDURE IXTEREN_SP_PARCELAS_CONSULTAR_NRTIT_V2(IN NRTIT VARCHAR(30), IN SITPARC VARCHAR(1))
BEGIN
    SELECT PANROPER, PANRPARC, PACNTRL
      FROM PARCELAS
     WHERE PANRTIT = NRTIT
       AND (IFNULL(SITPARC, 'T') IN ('T', '')
            OR (SITPARC = 'A' AND PADTLIQ IS NULL) OR (SITPARC = 'L' AND PADTLIQ IS NOT NULL)
            OR (SITPARC = 'C' AND EXISTS (SELECT 1 FROM CESSAO_PARCELAS WHERE CPNROPER = PANROPER
                                             AND CPNRPARC = PANRPARC AND CPDTRECOMPRA IS NULL)))
     ORDER BY PANROPER, PANRPARC;
END //

-- ---------------------------------------------------------------------------------------------
-- Aquisição de operações
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_AQUISICAO_OPERACAO_INCLUIR_V7 //
CREATE PROCEDURE JD_SP_AQUISICAO_OPERACAO_INCLUIR_V7(
    IN PIDARQ INT, IN PNRLINHA INT, IN PCPF VARCHAR(14), IN PMATR VARCHAR(30), IN PNOMECLI VARCHAR(100), IN PDTNASC DATETIME,
    IN PRG VARCHAR(20), IN PDTEMISS DATETIME, IN PORGEMI VARCHAR(20), IN PUFEMI VARCHAR(2), IN PNATUCID VARCHAR(60),
    IN PNATUUF VARCHAR(2), IN PSEXO VARCHAR(2), IN PESTCIV INT, IN PNOMEMAE VARCHAR(100), IN PRENDA DOUBLE,
    IN PBANCO VARCHAR(5), IN PAGENCIA VARCHAR(10), IN PCONTA VARCHAR(20), IN PDVCONTA VARCHAR(2), IN PEMAIL VARCHAR(100),
    IN PCEP VARCHAR(9), IN PEND VARCHAR(100), IN PNREND VARCHAR(10), IN PCMPLTO VARCHAR(60), IN PBAIRRO VARCHAR(60),
    IN PCIDADE VARCHAR(60), IN PUF VARCHAR(2), IN PNROPER VARCHAR(20), IN PDTBASE DATETIME, IN PTXCLAM DOUBLE,
    IN PQTDPARC INT, IN PDT1VCTO DATETIME, IN PVLRFIN DOUBLE, IN PVLRLIQ DOUBLE, IN PVLRIOF DOUBLE, IN PVLRTC DOUBLE,
    IN PVLRPARC DOUBLE, IN PCODPROD INT, IN PCODLOJA INT, IN PCODEMPR INT, IN PCODORGAO INT, IN PNRAUTORIZ VARCHAR(50),
    IN PNR_COMPROMISSO VARCHAR(50), IN PTPPROP INT, IN PCODMD INT, IN PCODUSUEXTERNO VARCHAR(50),
    IN PNOMECORBAN VARCHAR(100), IN PIDEXTERNO VARCHAR(50), IN PNRCARTAO VARCHAR(30))
BEGIN
    INSERT INTO AQUISICAO_OPERACAO (AOIDARQ, AONRLINHA, AOSTATUS, AOCPF, AOMATR, AONOMECLI, AODTNASC, AORG, AODTEMISS, AOORGEMI,
                                    AOUFEMI, AONATUCID, AONATUUF, AOSEXO, AOESTCIV, AONOMEMAE, AORENDA, AOBANCO, AOAGENCIA,
                                    AOCONTA, AODVCONTA, AOEMAIL, AOCEP, AOEND, AONREND, AOCMPLTO, AOBAIRRO, AOCIDADE, AOUF,
                                    AONROPER, AODTBASE, AOTXCLAM, AOQTDPARC, AODT1VCTO, AOVLRFIN, AOVLRLIQ, AOVLRIOF, AOVLRTC,
                                    AOVLRPARC, AOCODPROD, AOCODLOJA, AOCODEMPR, AOCODORGAO, AONRAUTORIZ, AONRCOMPROMISS,
                                    AOTPPROP, AOCODMD, AOCODUSUEXT, AONOMECORBAN, AOIDEXT, AONRCARTAO)
    VALUES (PIDARQ, PNRLINHA, '1', PCPF, PMATR, PNOMECLI, PDTNASC, PRG, PDTEMISS, PORGEMI, PUFEMI, PNATUCID, PNATUUF, PSEXO,
            PESTCIV, PNOMEMAE, PRENDA, PBANCO, PAGENCIA, PCONTA, PDVCONTA, PEMAIL, PCEP, PEND, PNREND, PCMPLTO, PBAIRRO,
            PCIDADE, PUF, TRIM(PNROPER), PDTBASE, PTXCLAM, PQTDPARC, PDT1VCTO, PVLRFIN, PVLRLIQ, PVLRIOF, PVLRTC, PVLRPARC,
            PCODPROD, PCODLOJA, PCODEMPR, PCODORGAO, PNRAUTORIZ, PNR_COMPROMISSO, PTPPROP, PCODMD, PCODUSUEXTERNO,
            PNOMECORBAN, PIDEXTERNO, PNRCARTAO);
END //

DROP PROCEDURE IF EXISTS IXTEREN_SP_AQUISICAO_PARCELAS_INCLUIR_V1 //
CREATE PROCEDURE IXTEREN_SP_AQUISICAO_PARCELAS_INCLUIR_V1(IN pIdArquivo INT, IN pNumeroLinha INT, IN pNumeroOperacao VARCHAR(20),
                                                          IN pNumeroParcela INT, IN pDataVencimento DATETIME,
                                                          IN pValorParcela DOUBLE)
BEGIN
    INSERT INTO AQUISICAO_PARCELAS (APIDARQ, APNRLINHA, APNROPER, APNRPARC, APDTVCTO, APVLRPARC)
    VALUES (pIdArquivo, pNumeroLinha, TRIM(pNumeroOperacao), pNumeroParcela, pDataVencimento, pValorParcela);
END //

-- Resultado do processamento de uma linha: status (ConverterStatusProcessamento) e observação.
DROP PROCEDURE IF EXISTS JD_SP_AQUISICAO_OPERACAO_ATUALIZAR //
CREATE PROCEDURE JD_SP_AQUISICAO_OPERACAO_ATUALIZAR(IN pIdArquivo INT, IN pNrLinha INT, IN pNumeroOperacao VARCHAR(20),
                                                    IN pStatus VARCHAR(10), IN pObservacao VARCHAR(500))
BEGIN
    UPDATE AQUISICAO_OPERACAO
       SET AOSTATUS = pStatus, AOOBS = pObservacao
     WHERE AOIDARQ = pIdArquivo AND AONRLINHA = pNrLinha AND AONROPER = TRIM(pNumeroOperacao);
END //

DROP PROCEDURE IF EXISTS JD_SP_AQUISICAO_OPERACAO_CONSULTAR_V6 //
CREATE PROCEDURE JD_SP_AQUISICAO_OPERACAO_CONSULTAR_V6(IN pIdArquivo INT)
BEGIN
    SELECT AOIDARQ, AONRLINHA, AOSTATUS, AOCPF, AOMATR, AONOMECLI, COALESCE(AODTNASC, '2079-02-02') AS AODTNASC, AORG,
           COALESCE(AODTEMISS, '2079-02-02') AS AODTEMISS, AOORGEMI, AOUFEMI, AONATUCID, AONATUUF, AOSEXO,
           IFNULL(AOESTCIV, 0) AS AOESTCIV, AONOMEMAE, IFNULL(AORENDA, 0) AS AORENDA, AOBANCO, AOAGENCIA, AOCONTA, AODVCONTA,
           AOEMAIL, AOCEP, AOEND, AONREND, AOCMPLTO, AOBAIRRO, AOCIDADE, AOUF, AONROPER,
           COALESCE(AODTBASE, '2079-02-02') AS AODTBASE, IFNULL(AOTXCLAM, 0) AS AOTXCLAM, IFNULL(AOQTDPARC, 0) AS AOQTDPARC,
           COALESCE(AODT1VCTO, '2079-02-02') AS AODT1VCTO, IFNULL(AOVLRFIN, 0) AS AOVLRFIN, IFNULL(AOVLRLIQ, 0) AS AOVLRLIQ,
           IFNULL(AOVLRIOF, 0) AS AOVLRIOF, IFNULL(AOVLRTC, 0) AS AOVLRTC, IFNULL(AOVLRPARC, 0) AS AOVLRPARC,
           IFNULL(AOCODPROD, 0) AS AOCODPROD, IFNULL(AOCODLOJA, 0) AS AOCODLOJA, IFNULL(AOCODEMPR, 0) AS AOCODEMPR,
           IFNULL(AOCODORGAO, 0) AS AOCODORGAO, AOOBS, AONRAUTORIZ, AONRCOMPROMISS, IFNULL(AOTPPROP, 0) AS AOTPPROP,
           IFNULL(AOCODMD, 0) AS AOCODMD, AOIDEXT, AONRCARTAO
      FROM AQUISICAO_OPERACAO
     WHERE AOIDARQ = pIdArquivo
     ORDER BY AONRLINHA;
END //

DROP PROCEDURE IF EXISTS JD_SP_AQUISICAO_PARCELAS_CONSULTAR //
CREATE PROCEDURE JD_SP_AQUISICAO_PARCELAS_CONSULTAR(IN pIdArquivo INT, IN pNumeroContrato VARCHAR(20))
BEGIN
    SELECT APNRPARC, APVLRPARC, APDTVCTO
      FROM AQUISICAO_PARCELAS
     WHERE APIDARQ = pIdArquivo AND APNROPER = TRIM(pNumeroContrato)
     ORDER BY APNRPARC;
END //

DELIMITER ;
