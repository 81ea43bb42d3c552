-- Cessão: cessões (BoCessao), consultas de lançamento e do que foi cedido (BoCessaoOperacao) e remessas às
-- administradoras MCC, VortX e Sicredi (BoCessaoMCC, BoCessaoVortX, BoCessaoSicredi).
-- Tabelas de 01_tabelas_comuns.sql: CESSAO, CESSAO_OPERACAO, CESSAO_PARCELAS, CESSAO_MCC(_LIQUIDACAO),
-- CESSAO_VORTX(_LIQUIDACAO), FIDC, OPERACAO, PARCELAS, CLIENTE, EMPREGADOR, MODALIDADE.
-- BoCessaoOperacao.LancarCessao e LancarRecompra param no T-SQL dado (#PARCCESSAO/#PARCRECOMPRA), que o MariaDB não
-- roda: JD_SP_CESSAO_GRAVAR_LINHA_PARCCESSAO_V2, JD_SP_CESSAO_GRAVAR_LINHA_PARCRECOMPRA, JD_SP_CESSAO_LANCAR_V5 e
-- JD_SP_CESSAO_RECOMPRAR_V4, que só esses fluxos alcançam depois dele, não estão aqui.
-- Remessas: uma consulta de remessa lista as operações (ou parcelas liquidadas) ainda cedidas que não foram enviadas,
-- isto é, sem registro de envio com status diferente de Erro ('3'); o envio é gravado pelo _INCLUIR correspondente.

-- Data do último fechamento de liquidação das cessões (uma linha só).
DROP TABLE IF EXISTS CESSAO_LIQUIDACAO;
CREATE TABLE CESSAO_LIQUIDACAO (
    CLID        INT          NOT NULL DEFAULT 1,
    CLDTULTFECH DATETIME     NOT NULL,
    PRIMARY KEY (CLID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Operações enviadas numa remessa de cessão (BoCessao.IncluirOperacaoCessao, JD_SP_CESSAO_LIQUIDACAO_INCLUIR_V3), lidas
-- por IXTEREN_SP_CESSAO_CONSULTAR_OPERACOES_REMESSA_V5 e pela remessa Sicredi.
DROP TABLE IF EXISTS CESSAO_REMESSA;
CREATE TABLE CESSAO_REMESSA (
    CRID        INT          NOT NULL AUTO_INCREMENT,
    CRIDSERV    INT          NULL,
    CRNRCESS    VARCHAR(20)  NULL,
    CRNROPER    VARCHAR(20)  NOT NULL,
    CRNRSEQ     INT          NULL DEFAULT 0,
    CRDTHRINC   DATETIME     NULL,
    CRSTATUS    VARCHAR(10)  NULL,          -- ConverterStatusProcessamento (string)
    CRIDUNICO   VARCHAR(100) NULL,
    CRMENSAGEM  VARCHAR(500) NULL,
    PRIMARY KEY (CRID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DELIMITER //

-- ---------------------------------------------------------------------------------------------
-- BoCessao
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_CONSULTA_CODIGO_V4 //
CREATE PROCEDURE JD_SP_CESSAO_CONSULTA_CODIGO_V4(IN pNumeroCessao VARCHAR(20))
BEGIN
    SELECT CSNRCESS, COALESCE(CSCODFIDC, 0) AS CSCODFIDC, CSNOMECESS, CSTPCESS, CSTPLNC,
           COALESCE(CSDTCESS, '2079-02-02') AS CSDTCESS, COALESCE(CSVLRCESS, 0) AS CSVLRCESS,
           COALESCE(CSTXCESS, 0) AS CSTXCESS, COALESCE(CSSISTEXT, 0) AS CSSISTEXT, CSLAYOUTCAPT,
           CSCODMD, CSCODPROD, CSCODPROM, CSCODEMPR, CSCODLOJA, CSCODORGAO
      FROM CESSAO
     WHERE CSNRCESS = pNumeroCessao;
END //

-- pTipoLancamento: 'O' operação / 'P' parcela.
DROP PROCEDURE IF EXISTS JD_SP_CESSAO_LISTA_V3 //
CREATE PROCEDURE JD_SP_CESSAO_LISTA_V3(IN pTipoLancamento VARCHAR(3))
BEGIN
    SELECT CSNRCESS, COALESCE(CSCODFIDC, 0) AS CSCODFIDC, CSNOMECESS, CSTPCESS, CSTPLNC,
           COALESCE(CSDTCESS, '2079-02-02') AS CSDTCESS, COALESCE(CSVLRCESS, 0) AS CSVLRCESS,
           COALESCE(CSTXCESS, 0) AS CSTXCESS, COALESCE(CSSISTEXT, 0) AS CSSISTEXT, CSLAYOUTCAPT,
           CSCODMD, CSCODPROD, CSCODPROM, CSCODEMPR, CSCODLOJA, CSCODORGAO
      FROM CESSAO
     WHERE CSTPLNC = pTipoLancamento
     ORDER BY CSNRCESS;
END //

-- pReqQtd 'S': só o total, no último parâmetro; 'N': a página de pMaxRows linhas a partir da linha pStartRow (1 = a primeira).
-- Filtros: número (vazio = todos), parte do nome (vazio = todos), tipo de lançamento, data da cessão (MinValue = todas).
DROP PROCEDURE IF EXISTS JD_SP_CESSAO_LISTA_PAG_V3 //
CREATE PROCEDURE JD_SP_CESSAO_LISTA_PAG_V3(IN pNumeroCessao VARCHAR(20), IN pNomeCessao VARCHAR(100),
                                           IN pTipoLancamento VARCHAR(3), IN pDataBaseCessao DATETIME, IN pReqQtd CHAR(1),
                                           IN pStartRow INT, IN pMaxRows INT, INOUT pQtd INT)
BEGIN
    DECLARE vInicio INT DEFAULT GREATEST(IFNULL(pStartRow, 1), 1) - 1;
    DECLARE vLinhas INT DEFAULT IF(IFNULL(pMaxRows, 0) > 0, pMaxRows, 2147483647);
    IF pReqQtd = 'S' THEN
        SELECT COUNT(*) INTO pQtd FROM CESSAO
         WHERE (pNumeroCessao IS NULL OR pNumeroCessao = '' OR CSNRCESS = pNumeroCessao)
           AND (pNomeCessao IS NULL OR pNomeCessao = '' OR CSNOMECESS LIKE CONCAT('%', pNomeCessao, '%'))
           AND (pTipoLancamento IS NULL OR pTipoLancamento = '' OR CSTPLNC = pTipoLancamento)
           AND (pDataBaseCessao IS NULL OR pDataBaseCessao < '1900-01-01' OR DATE(CSDTCESS) = DATE(pDataBaseCessao));
    ELSE
        SELECT CSNRCESS, COALESCE(CSCODFIDC, 0) AS CSCODFIDC, CSNOMECESS, CSTPCESS, CSTPLNC,
               COALESCE(CSDTCESS, '2079-02-02') AS CSDTCESS, COALESCE(CSVLRCESS, 0) AS CSVLRCESS,
               COALESCE(CSTXCESS, 0) AS CSTXCESS, COALESCE(CSSISTEXT, 0) AS CSSISTEXT, CSLAYOUTCAPT,
               CSCODMD, CSCODPROD, CSCODPROM, CSCODEMPR, CSCODLOJA, CSCODORGAO
          FROM CESSAO
         WHERE (pNumeroCessao IS NULL OR pNumeroCessao = '' OR CSNRCESS = pNumeroCessao)
           AND (pNomeCessao IS NULL OR pNomeCessao = '' OR CSNOMECESS LIKE CONCAT('%', pNomeCessao, '%'))
           AND (pTipoLancamento IS NULL OR pTipoLancamento = '' OR CSTPLNC = pTipoLancamento)
           AND (pDataBaseCessao IS NULL OR pDataBaseCessao < '1900-01-01' OR DATE(CSDTCESS) = DATE(pDataBaseCessao))
         ORDER BY CSNRCESS
         LIMIT vInicio, vLinhas;
    END IF;
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_INCLUIR_V5 //
CREATE PROCEDURE JD_SP_CESSAO_INCLUIR_V5(IN pNumeroCessao VARCHAR(20), IN pCodigoFIDC INT, IN pNomeCessao VARCHAR(100),
                                         IN pTipoCessao VARCHAR(3), IN pTipoLancamento VARCHAR(3), IN pDataCessao DATETIME,
                                         IN pValorCessao DOUBLE, IN pTaxaCessao DOUBLE, IN pSistemaExterno INT,
                                         IN pLayout VARCHAR(3), IN pCodMod INT, IN pCodigoProduto INT,
                                         IN pCodigoPromotora VARCHAR(20), IN pCodigoEmpregador INT, IN pCodigoLoja VARCHAR(20),
                                         IN pCodigoOrgao VARCHAR(20))
BEGIN
    INSERT INTO CESSAO (CSNRCESS, CSCODFIDC, CSNOMECESS, CSTPCESS, CSTPLNC, CSDTCESS, CSVLRCESS, CSTXCESS, CSSISTEXT,
                        CSLAYOUTCAPT, CSCODMD, CSCODPROD, CSCODPROM, CSCODEMPR, CSCODLOJA, CSCODORGAO)
    VALUES (pNumeroCessao, pCodigoFIDC, pNomeCessao, pTipoCessao, pTipoLancamento, pDataCessao, pValorCessao, pTaxaCessao,
            pSistemaExterno, pLayout, pCodMod, pCodigoProduto, pCodigoPromotora, pCodigoEmpregador, pCodigoLoja, pCodigoOrgao);
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_ALTERAR_V6 //
CREATE PROCEDURE JD_SP_CESSAO_ALTERAR_V6(IN pNumeroCessao VARCHAR(20), IN pCodigoFIDC INT, IN pNomeCessao VARCHAR(100),
                                         IN pTipoCessao VARCHAR(3), IN pTipoLancamento VARCHAR(3), IN pDataCessao DATETIME,
                                         IN pValorCessao DOUBLE, IN pTaxaCessao DOUBLE, IN pSistemaExterno INT,
                                         IN pLayout VARCHAR(3), IN pCodMod INT, IN pCodigoProduto INT,
                                         IN pCodigoPromotora VARCHAR(20), IN pCodigoEmpregador INT, IN pCodigoLoja VARCHAR(20),
                                         IN pCodigoOrgao VARCHAR(20))
BEGIN
    UPDATE CESSAO
       SET CSCODFIDC = pCodigoFIDC, CSNOMECESS = pNomeCessao, CSTPCESS = pTipoCessao, CSTPLNC = pTipoLancamento,
           CSDTCESS = pDataCessao, CSVLRCESS = pValorCessao, CSTXCESS = pTaxaCessao, CSSISTEXT = pSistemaExterno,
           CSLAYOUTCAPT = pLayout, CSCODMD = pCodMod, CSCODPROD = pCodigoProduto, CSCODPROM = pCodigoPromotora,
           CSCODEMPR = pCodigoEmpregador, CSCODLOJA = pCodigoLoja, CSCODORGAO = pCodigoOrgao
     WHERE CSNRCESS = pNumeroCessao;
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_LIQUIDACAO_CONSULTA //
CREATE PROCEDURE JD_SP_CESSAO_LIQUIDACAO_CONSULTA()
BEGIN
    SELECT CLDTULTFECH FROM CESSAO_LIQUIDACAO WHERE CLID = 1;
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_LIQUIDACAO_ATUALIZAR //
CREATE PROCEDURE JD_SP_CESSAO_LIQUIDACAO_ATUALIZAR(IN pDataFechamento DATETIME)
BEGIN
    INSERT INTO CESSAO_LIQUIDACAO (CLID, CLDTULTFECH) VALUES (1, pDataFechamento)
        ON DUPLICATE KEY UPDATE CLDTULTFECH = pDataFechamento;
END //

-- Operações ainda cedidas (sem recompra) das cessões da administradora pCdSistExt (0 = todas), da cessão pNumeroCessao
-- (vazio = todas), que não foram enviadas (sem registro em CESSAO_REMESSA com status diferente de Erro).
-- pIDServico: o serviço da remessa; não filtra.
DROP PROCEDURE IF EXISTS IXTEREN_SP_CESSAO_CONSULTAR_OPERACOES_REMESSA_V5 //
CREATE PROCEDURE IXTEREN_SP_CESSAO_CONSULTAR_OPERACOES_REMESSA_V5(IN pNumeroCessao VARCHAR(20), IN pIDServico INT,
                                                                  IN pCdSistExt INT)
BEGIN
    SELECT C.CSNRCESS, C.CSCODFIDC, C.CSSISTEXT, CO.CONROPER, CO.CONRSEQ, CO.COVLRCED, CO.CODTVAL, CO.COQTDPARCCED,
           O.OPOPERCONS, O.OPNRPROP, O.OPDTBASE, O.OPVLRFIN, O.OPQTDPARC, O.OPVLRPARC, O.OPCODEMPR, CL.CLCPF, CL.CLNOMECLI
      FROM CESSAO_OPERACAO CO
      JOIN CESSAO C ON C.CSNRCESS = CO.CONRCESS
      JOIN OPERACAO O ON O.OPNROPER = CO.CONROPER
      LEFT JOIN CLIENTE CL ON CL.CLCODCLI = O.OPCODCLI
     WHERE (pNumeroCessao IS NULL OR pNumeroCessao = '' OR CO.CONRCESS = pNumeroCessao)
       AND (IFNULL(pCdSistExt, 0) = 0 OR C.CSSISTEXT = pCdSistExt)
       AND CO.CODTRECOMPRA IS NULL
       AND NOT EXISTS (SELECT 1 FROM CESSAO_REMESSA R
                        WHERE R.CRNROPER = CO.CONROPER AND R.CRNRSEQ = CO.CONRSEQ AND R.CRNRCESS = CO.CONRCESS
                          AND IFNULL(R.CRSTATUS, '') <> '3')
     ORDER BY CO.CONRCESS, CO.CONROPER, CO.CONRSEQ;
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_LIQUIDACAO_INCLUIR_V3 //
CREATE PROCEDURE JD_SP_CESSAO_LIQUIDACAO_INCLUIR_V3(IN pIdServico INT, IN pNumeroCessao VARCHAR(20),
                                                    IN pNumeroOperacao VARCHAR(20), IN pNumeroSequencial INT,
                                                    IN pDataHora DATETIME, IN pStatus VARCHAR(10), IN pIDUnico VARCHAR(100),
                                                    IN pMensagem VARCHAR(500))
BEGIN
    INSERT INTO CESSAO_REMESSA (CRIDSERV, CRNRCESS, CRNROPER, CRNRSEQ, CRDTHRINC, CRSTATUS, CRIDUNICO, CRMENSAGEM)
    VALUES (pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, pDataHora, pStatus, pIDUnico, pMensagem);
END //

-- ---------------------------------------------------------------------------------------------
-- BoCessaoSicredi: a remessa geral para a administradora Sicredi (3)
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_SICREDI_CONSULTAR_OPERACOES_REMESSA_V1 //
CREATE PROCEDURE JD_SP_CESSAO_SICREDI_CONSULTAR_OPERACOES_REMESSA_V1(IN pNumeroCessao VARCHAR(20), IN pIDServico INT)
BEGIN
    CALL IXTEREN_SP_CESSAO_CONSULTAR_OPERACOES_REMESSA_V5(pNumeroCessao, pIDServico, 3);
END //

-- ---------------------------------------------------------------------------------------------
-- BoCessaoMCC (administradora 1)
-- ---------------------------------------------------------------------------------------------

-- Operações ainda cedidas das cessões MCC (da cessão pNumeroCessao; vazio = todas) sem envio em CESSAO_MCC com status
-- diferente de Erro. pIDServico: o serviço da remessa; não filtra.
DROP PROCEDURE IF EXISTS JD_SP_CESSAO_MCC_CONSULTAR_OPERACOES_REMESSA //
CREATE PROCEDURE JD_SP_CESSAO_MCC_CONSULTAR_OPERACOES_REMESSA(IN pNumeroCessao VARCHAR(20), IN pIDServico INT)
BEGIN
    SELECT C.CSNRCESS, C.CSCODFIDC, CO.CONROPER, CO.CONRSEQ, CO.COVLRCED, CO.CODTVAL, CO.COQTDPARCCED,
           O.OPOPERCONS, O.OPNRPROP, O.OPDTBASE, O.OPVLRFIN, O.OPQTDPARC, O.OPVLRPARC, O.OPCODEMPR, CL.CLCPF, CL.CLNOMECLI
      FROM CESSAO_OPERACAO CO
      JOIN CESSAO C ON C.CSNRCESS = CO.CONRCESS
      JOIN OPERACAO O ON O.OPNROPER = CO.CONROPER
      LEFT JOIN CLIENTE CL ON CL.CLCODCLI = O.OPCODCLI
     WHERE (pNumeroCessao IS NULL OR pNumeroCessao = '' OR CO.CONRCESS = pNumeroCessao)
       AND C.CSSISTEXT = 1
       AND CO.CODTRECOMPRA IS NULL
       AND NOT EXISTS (SELECT 1 FROM CESSAO_MCC M
                        WHERE M.CMNROPER = CO.CONROPER AND M.CMNRSEQ = CO.CONRSEQ AND M.CMNRCESS = CO.CONRCESS
                          AND IFNULL(M.CMSTATUS, '') <> '3')
     ORDER BY CO.CONRCESS, CO.CONROPER, CO.CONRSEQ;
END //

-- Parcelas ainda cedidas de cessões MCC liquidadas entre as duas datas (dias inteiros, inclusive) sem envio em
-- CESSAO_MCC_LIQUIDACAO com status diferente de Erro.
DROP PROCEDURE IF EXISTS JD_SP_CESSAO_MCC_OPERACAO_LIQUIDACAO //
CREATE PROCEDURE JD_SP_CESSAO_MCC_OPERACAO_LIQUIDACAO(IN pDataInicial DATETIME, IN pDataFinal DATETIME)
BEGIN
    SELECT CP.CPNRCESS, CP.CPNROPER, CP.CPNRSEQ, CP.CPNRPARC, P.PACNTRL, CP.CPVLRCED, P.PADTVCTO, P.PADTLIQ, P.PADTPAG,
           P.PAVLRPAGO, O.OPOPERCONS
      FROM CESSAO_PARCELAS CP
      JOIN CESSAO C ON C.CSNRCESS = CP.CPNRCESS
      JOIN PARCELAS P ON P.PANROPER = CP.CPNROPER AND P.PANRPARC = CP.CPNRPARC
      JOIN OPERACAO O ON O.OPNROPER = CP.CPNROPER
     WHERE C.CSSISTEXT = 1
       AND CP.CPDTRECOMPRA IS NULL
       AND P.PADTLIQ >= DATE(pDataInicial) AND P.PADTLIQ < DATE(pDataFinal) + INTERVAL 1 DAY
       AND NOT EXISTS (SELECT 1 FROM CESSAO_MCC_LIQUIDACAO L
                        WHERE L.LMNROPER = CP.CPNROPER AND L.LMNRPARC = CP.CPNRPARC AND L.LMCNTRL = P.PACNTRL
                          AND L.LMNRCESS = CP.CPNRCESS AND IFNULL(L.LMSTATUS, '') <> '3')
     ORDER BY CP.CPNRCESS, CP.CPNROPER, CP.CPNRPARC;
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_MCC_INCLUIR //
CREATE PROCEDURE JD_SP_CESSAO_MCC_INCLUIR(IN pIdServico INT, IN pNumeroCessao VARCHAR(20), IN pNumeroOperacao VARCHAR(20),
                                          IN pNumeroSequencial INT, IN pDataHora DATETIME, IN pStatus VARCHAR(10),
                                          IN pIDUnico VARCHAR(100), IN pMensagem VARCHAR(500))
BEGIN
    INSERT INTO CESSAO_MCC (CMIDSERV, CMNRCESS, CMNROPER, CMNRSEQ, CMDTHRINC, CMSTATUS, CMIDUNICO, CMMENSAGEM)
    VALUES (pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, pDataHora, pStatus, pIDUnico, pMensagem);
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_MCC_ATUALIZAR_STATUS //
CREATE PROCEDURE JD_SP_CESSAO_MCC_ATUALIZAR_STATUS(IN pNumeroOperacao VARCHAR(20), IN pStatus VARCHAR(10),
                                                   IN pIDUnico VARCHAR(100), IN pMensagem VARCHAR(500), IN pDataHora DATETIME)
BEGIN
    UPDATE CESSAO_MCC SET CMSTATUS = pStatus, CMMENSAGEM = pMensagem, CMDTHRALT = pDataHora
     WHERE CMNROPER = pNumeroOperacao AND CMIDUNICO = pIDUnico;
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_MCC_LIQUIDACAO_INCLUIR //
CREATE PROCEDURE JD_SP_CESSAO_MCC_LIQUIDACAO_INCLUIR(IN pIdServico INT, IN pNumeroCessao VARCHAR(20),
                                                     IN pNumeroOperacao VARCHAR(20), IN pNumeroParcela INT,
                                                     IN pNumeroControle INT, IN pNumeroSequencial INT, IN pDataHora DATETIME,
                                                     IN pStatus VARCHAR(10), IN pIDUnico VARCHAR(100), IN pMensagem VARCHAR(500))
BEGIN
    INSERT INTO CESSAO_MCC_LIQUIDACAO (LMIDSERV, LMNRCESS, LMNROPER, LMNRPARC, LMCNTRL, LMNRSEQ, LMDTHRINC, LMSTATUS,
                                       LMIDUNICO, LMMENSAGEM)
    VALUES (pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroParcela, pNumeroControle, pNumeroSequencial, pDataHora,
            pStatus, pIDUnico, pMensagem);
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_MCC_LIQUIDACAO_ATUALIZAR_STATUS //
CREATE PROCEDURE JD_SP_CESSAO_MCC_LIQUIDACAO_ATUALIZAR_STATUS(IN pNumeroOperacao VARCHAR(20), IN pStatus VARCHAR(10),
                                                              IN pIDUnico VARCHAR(100), IN pMensagem VARCHAR(500),
                                                              IN pDataHora DATETIME)
BEGIN
    UPDATE CESSAO_MCC_LIQUIDACAO SET LMSTATUS = pStatus, LMMENSAGEM = pMensagem, LMDTHRALT = pDataHora
     WHERE LMNROPER = pNumeroOperacao AND LMIDUNICO = pIDUnico;
END //

-- ---------------------------------------------------------------------------------------------
-- BoCessaoVortX (administradora 2): as mesmas formas da MCC
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_VORTX_CONSULTAR_OPERACOES_REMESSA_V3 //
CREATE PROCEDURE JD_SP_CESSAO_VORTX_CONSULTAR_OPERACOES_REMESSA_V3(IN pNumeroCessao VARCHAR(20), IN pIDServico INT)
BEGIN
    SELECT C.CSNRCESS, C.CSCODFIDC, CO.CONROPER, CO.CONRSEQ, CO.COVLRCED, CO.CODTVAL, CO.COQTDPARCCED,
           O.OPOPERCONS, O.OPNRPROP, O.OPDTBASE, O.OPVLRFIN, O.OPQTDPARC, O.OPVLRPARC, O.OPCODEMPR, CL.CLCPF, CL.CLNOMECLI
      FROM CESSAO_OPERACAO CO
      JOIN CESSAO C ON C.CSNRCESS = CO.CONRCESS
      JOIN OPERACAO O ON O.OPNROPER = CO.CONROPER
      LEFT JOIN CLIENTE CL ON CL.CLCODCLI = O.OPCODCLI
     WHERE (pNumeroCessao IS NULL OR pNumeroCessao = '' OR CO.CONRCESS = pNumeroCessao)
       AND C.CSSISTEXT = 2
       AND CO.CODTRECOMPRA IS NULL
       AND NOT EXISTS (SELECT 1 FROM CESSAO_VORTX V
                        WHERE V.CVNROPER = CO.CONROPER AND V.CVNRSEQ = CO.CONRSEQ AND V.CVNRCESS = CO.CONRCESS
                          AND IFNULL(V.CVSTATUS, '') <> '3')
     ORDER BY CO.CONRCESS, CO.CONROPER, CO.CONRSEQ;
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_VORTX_OPERACAO_LIQUIDACAO_V4 //
CREATE PROCEDURE JD_SP_CESSAO_VORTX_OPERACAO_LIQUIDACAO_V4(IN pDataInicial DATETIME, IN pDataFinal DATETIME)
BEGIN
    SELECT CP.CPNRCESS, CP.CPNROPER, CP.CPNRSEQ, CP.CPNRPARC, P.PACNTRL, CP.CPVLRCED, P.PADTVCTO, P.PADTLIQ, P.PADTPAG,
           P.PAVLRPAGO, O.OPOPERCONS
      FROM CESSAO_PARCELAS CP
      JOIN CESSAO C ON C.CSNRCESS = CP.CPNRCESS
      JOIN PARCELAS P ON P.PANROPER = CP.CPNROPER AND P.PANRPARC = CP.CPNRPARC
      JOIN OPERACAO O ON O.OPNROPER = CP.CPNROPER
     WHERE C.CSSISTEXT = 2
       AND CP.CPDTRECOMPRA IS NULL
       AND P.PADTLIQ >= DATE(pDataInicial) AND P.PADTLIQ < DATE(pDataFinal) + INTERVAL 1 DAY
       AND NOT EXISTS (SELECT 1 FROM CESSAO_VORTX_LIQUIDACAO L
                        WHERE L.LVNROPER = CP.CPNROPER AND L.LVNRPARC = CP.CPNRPARC AND L.LVCNTRL = P.PACNTRL
                          AND L.LVNRCESS = CP.CPNRCESS AND IFNULL(L.LVSTATUS, '') <> '3')
     ORDER BY CP.CPNRCESS, CP.CPNROPER, CP.CPNRPARC;
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_VORTX_INCLUIR //
CREATE PROCEDURE JD_SP_CESSAO_VORTX_INCLUIR(IN pIdServico INT, IN pNumeroCessao VARCHAR(20), IN pNumeroOperacao VARCHAR(20),
                                            IN pNumeroSequencial INT, IN pDataHora DATETIME, IN pStatus VARCHAR(10),
                                            IN pIDUnico VARCHAR(100), IN pMensagem VARCHAR(500))
BEGIN
    INSERT INTO CESSAO_VORTX (CVIDSERV, CVNRCESS, CVNROPER, CVNRSEQ, CVDTHRINC, CVSTATUS, CVIDUNICO, CVMENSAGEM)
    VALUES (pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, pDataHora, pStatus, pIDUnico, pMensagem);
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_VORTX_ATUALIZAR_STATUS //
CREATE PROCEDURE JD_SP_CESSAO_VORTX_ATUALIZAR_STATUS(IN pNumeroOperacao VARCHAR(20), IN pStatus VARCHAR(10),
                                                     IN pIDUnico VARCHAR(100), IN pMensagem VARCHAR(500), IN pDataHora DATETIME)
BEGIN
    UPDATE CESSAO_VORTX SET CVSTATUS = pStatus, CVMENSAGEM = pMensagem, CVDTHRALT = pDataHora
     WHERE CVNROPER = pNumeroOperacao AND CVIDUNICO = pIDUnico;
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_VORTX_LIQUIDACAO_INCLUIR_V2 //
CREATE PROCEDURE JD_SP_CESSAO_VORTX_LIQUIDACAO_INCLUIR_V2(IN pIdServico INT, IN pNumeroCessao VARCHAR(20),
                                                          IN pNumeroOperacao VARCHAR(20), IN pNumeroParcela INT,
                                                          IN pNumeroControle INT, IN pNumeroSequencial INT,
                                                          IN pDataHora DATETIME, IN pStatus VARCHAR(10),
                                                          IN pIDUnico VARCHAR(100), IN pMensagem VARCHAR(500))
BEGIN
    INSERT INTO CESSAO_VORTX_LIQUIDACAO (LVIDSERV, LVNRCESS, LVNROPER, LVNRPARC, LVCNTRL, LVNRSEQ, LVDTHRINC, LVSTATUS,
                                         LVIDUNICO, LVMENSAGEM)
    VALUES (pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroParcela, pNumeroControle, pNumeroSequencial, pDataHora,
            pStatus, pIDUnico, pMensagem);
END //

DROP PROCEDURE IF EXISTS JD_SP_CESSAO_VORTX_LIQUIDACAO_ATUALIZAR_STATUS //
CREATE PROCEDURE JD_SP_CESSAO_VORTX_LIQUIDACAO_ATUALIZAR_STATUS(IN pNumeroOperacao VARCHAR(20), IN pStatus VARCHAR(10),
                                                                IN pIDUnico VARCHAR(100), IN pMensagem VARCHAR(500),
                                                                IN pDataHora DATETIME)
BEGIN
    UPDATE CESSAO_VORTX_LIQUIDACAO SET LVSTATUS = pStatus, LVMENSAGEM = pMensagem, LVDTHRALT = pDataHora
     WHERE LVNROPER = pNumeroOperacao AND LVIDUNICO = pIDUnico;
END //

-- ---------------------------------------------------------------------------------------------
-- BoCessaoOperacao: o que foi cedido
-- ---------------------------------------------------------------------------------------------

-- A data da recompra (CODTRECOMPRA; a das parcelas, CPDTRECOMPRA) sai com o nome que o dispatcher lê: CODTMOV (CPDTMOV).
DROP PROCEDURE IF EXISTS JD_SP_CESSAO_OPERACAO_CONSULTAR_V2 //
CREATE PROCEDURE JD_SP_CESSAO_OPERACAO_CONSULTAR_V2(IN pNumeroOperacao VARCHAR(20))
BEGIN
    SELECT CO.CONRCESS, CO.CONROPER, CO.CONRSEQ, COALESCE(CO.COVLRCED, 0) AS COVLRCED,
           COALESCE(CO.CODTVAL, '2079-02-02') AS CODTVAL, COALESCE(CO.CODTRECOMPRA, '2079-02-02') AS CODTMOV,
           COALESCE(CO.COQTDPARCCED, 0) AS COQTDPARCCED, COALESCE(C.CSCODFIDC, 0) AS CSCODFIDC
      FROM CESSAO_OPERACAO CO
      LEFT JOIN CESSAO C ON C.CSNRCESS = CO.CONRCESS
     WHERE CO.CONROPER = pNumeroOperacao
     ORDER BY CO.CONRSEQ, CO.CONRCESS;
END //

-- Cessão vazia = todas; a sequência é a da operação na cessão (CONRSEQ).
DROP PROCEDURE IF EXISTS JD_SP_CESSAO_PARCELAS_CONSULTAR_V2 //
CREATE PROCEDURE JD_SP_CESSAO_PARCELAS_CONSULTAR_V2(IN pNumeroCessao VARCHAR(20), IN pNumeroOperacao VARCHAR(20),
                                                    IN pNumeroSequencial INT)
BEGIN
    SELECT CP.CPNRCESS, CP.CPNROPER, COALESCE(O.OPOPERCONS, '') AS OPOPERCONS, CP.CPNRSEQ, CP.CPNRPARC,
           COALESCE(CP.CPVLRCED, 0) AS CPVLRCED, COALESCE(P.PAVLRPR, 0) + COALESCE(P.PAVLRJR, 0) AS VALOR_PARCELA,
           COALESCE(CP.CPDTVAL, '2079-02-02') AS CPDTVAL, COALESCE(CP.CPDTRECOMPRA, '2079-02-02') AS CPDTMOV,
           COALESCE(CP.CPDTVCTO, P.PADTVCTO, '2079-02-02') AS CPDTVCTO
      FROM CESSAO_PARCELAS CP
      LEFT JOIN PARCELAS P ON P.PANROPER = CP.CPNROPER AND P.PANRPARC = CP.CPNRPARC
      LEFT JOIN OPERACAO O ON O.OPNROPER = CP.CPNROPER
     WHERE (pNumeroCessao IS NULL OR pNumeroCessao = '' OR CP.CPNRCESS = pNumeroCessao)
       AND CP.CPNROPER = pNumeroOperacao
       AND CP.CPNRSEQ = pNumeroSequencial
     ORDER BY CP.CPNRCESS, CP.CPNRPARC;
END //

-- Contratos cedidos na data-base: cedidos até ela (CODTVAL) e não recomprados até ela. Filtros: cessão (vazio = todas),
-- lista de empregadores "a;b;" (vazia = todos), promotora (0 = todas), data-base (MinValue = sem data: os ainda cedidos).
DROP PROCEDURE IF EXISTS JD_SP_CESSAO_CONTRATOS_CEDIDOS_V3 //
CREATE PROCEDURE JD_SP_CESSAO_CONTRATOS_CEDIDOS_V3(IN pNumeroCessao VARCHAR(20), IN pCodigoEmpregador VARCHAR(4000),
                                                   IN pCodigoPromotora INT, IN pDataBase DATETIME)
BEGIN
    DECLARE vDataBase DATETIME DEFAULT IF(pDataBase IS NULL OR pDataBase < '1900-01-01', '9999-12-31', pDataBase);
    SELECT CO.CONRCESS, C.CSNOMECESS, C.CSCODFIDC, F.FINOMEFIDC, CO.CONROPER, CO.CONRSEQ, O.OPOPERCONS, O.OPNRPROP,
           O.OPCODEMPR, E.EMNOMEEMP, O.OPCODPROM, CL.CLCPF, CL.CLNOMECLI, CO.COVLRCED, CO.CODTVAL, CO.COQTDPARCCED
      FROM CESSAO_OPERACAO CO
      JOIN CESSAO C ON C.CSNRCESS = CO.CONRCESS
      JOIN OPERACAO O ON O.OPNROPER = CO.CONROPER
      LEFT JOIN FIDC F ON F.FICODFIDC = C.CSCODFIDC
      LEFT JOIN EMPREGADOR E ON E.EMCODEMPR = O.OPCODEMPR
      LEFT JOIN CLIENTE CL ON CL.CLCODCLI = O.OPCODCLI
     WHERE (pNumeroCessao IS NULL OR pNumeroCessao = '' OR CO.CONRCESS = pNumeroCessao)
       AND (pCodigoEmpregador IS NULL OR pCodigoEmpregador = ''
            OR CONCAT(';', pCodigoEmpregador) LIKE CONCAT('%;', O.OPCODEMPR, ';%'))
       AND (IFNULL(pCodigoPromotora, 0) = 0 OR O.OPCODPROM = pCodigoPromotora)
       AND CO.CODTVAL <= vDataBase
       AND (CO.CODTRECOMPRA IS NULL OR CO.CODTRECOMPRA > vDataBase)
     ORDER BY CO.CONRCESS, CO.CONROPER, CO.CONRSEQ;
END //

-- Parcelas cedidas na data-base, com os mesmos filtros de JD_SP_CESSAO_CONTRATOS_CEDIDOS_V3.
DROP PROCEDURE IF EXISTS JD_SP_CESSAO_PARCELAS_CEDIDAS_V3 //
CREATE PROCEDURE JD_SP_CESSAO_PARCELAS_CEDIDAS_V3(IN pNumeroCessao VARCHAR(20), IN pCodigoEmpregador VARCHAR(4000),
                                                  IN pCodigoPromotora INT, IN pDataBase DATETIME)
BEGIN
    DECLARE vDataBase DATETIME DEFAULT IF(pDataBase IS NULL OR pDataBase < '1900-01-01', '9999-12-31', pDataBase);
    SELECT CP.CPNRCESS, C.CSNOMECESS, C.CSCODFIDC, F.FINOMEFIDC, CP.CPNROPER, CP.CPNRSEQ, CP.CPNRPARC, O.OPOPERCONS,
           O.OPCODEMPR, E.EMNOMEEMP, O.OPCODPROM, CL.CLCPF, CL.CLNOMECLI, CP.CPVLRCED,
           COALESCE(P.PAVLRPR, 0) + COALESCE(P.PAVLRJR, 0) AS VALOR_PARCELA, CP.CPDTVAL,
           COALESCE(CP.CPDTVCTO, P.PADTVCTO) AS CPDTVCTO, P.PADTLIQ
      FROM CESSAO_PARCELAS CP
      JOIN CESSAO C ON C.CSNRCESS = CP.CPNRCESS
      JOIN OPERACAO O ON O.OPNROPER = CP.CPNROPER
      LEFT JOIN PARCELAS P ON P.PANROPER = CP.CPNROPER AND P.PANRPARC = CP.CPNRPARC
      LEFT JOIN FIDC F ON F.FICODFIDC = C.CSCODFIDC
      LEFT JOIN EMPREGADOR E ON E.EMCODEMPR = O.OPCODEMPR
      LEFT JOIN CLIENTE CL ON CL.CLCODCLI = O.OPCODCLI
     WHERE (pNumeroCessao IS NULL OR pNumeroCessao = '' OR CP.CPNRCESS = pNumeroCessao)
       AND (pCodigoEmpregador IS NULL OR pCodigoEmpregador = ''
            OR CONCAT(';', pCodigoEmpregador) LIKE CONCAT('%;', O.OPCODEMPR, ';%'))
       AND (IFNULL(pCodigoPromotora, 0) = 0 OR O.OPCODPROM = pCodigoPromotora)
       AND CP.CPDTVAL <= vDataBase
       AND (CP.CPDTRECOMPRA IS NULL OR CP.CPDTRECOMPRA > vDataBase)
     ORDER BY CP.CPNRCESS, CP.CPNROPER, CP.CPNRSEQ, CP.CPNRPARC;
END //

-- ---------------------------------------------------------------------------------------------
-- BoCessaoOperacao: o que pode ser cedido
-- Parcela que pode ser cedida na data da cessão: em aberto (PADTLIQ nula), vencendo depois da data da cessão, não cedida
-- hoje (sem CESSAO_PARCELAS sem recompra), de operação não estornada nem cancelada, de modalidade que permite cessão
-- (MOCESSAO 'S'), com data-base da operação até pDataBase (MinValue = qualquer).
-- Listas de empregadores e promotoras "a;b;" (vazias = todos).
-- ---------------------------------------------------------------------------------------------

-- Resumo por empregador: quantidade de operações e de parcelas e o valor das parcelas.
DROP PROCEDURE IF EXISTS JD_SP_CESSAO_CONSULTAR_OPERACOES_RESUMO_V6 //
CREATE PROCEDURE JD_SP_CESSAO_CONSULTAR_OPERACOES_RESUMO_V6(IN pNumeroCessao VARCHAR(20), IN pDataCessao DATETIME,
                                                            IN pCodigoEmpregador VARCHAR(4000),
                                                            IN pCodigoPromotora VARCHAR(4000), IN pDataBase DATETIME)
BEGIN
    SELECT pNumeroCessao AS CSNRCESS, O.OPCODEMPR, MAX(E.EMNOMEEMP) AS EMNOMEEMP,
           COUNT(DISTINCT O.OPNROPER) AS QTD_OPERACOES, COUNT(*) AS QTD_PARCELAS,
           SUM(COALESCE(P.PAVLRPR, 0) + COALESCE(P.PAVLRJR, 0)) AS VALOR_PARCELAS
      FROM PARCELAS P
      JOIN OPERACAO O ON O.OPNROPER = P.PANROPER
      JOIN MODALIDADE M ON M.MOCODMD = O.OPCODMDOP
      LEFT JOIN EMPREGADOR E ON E.EMCODEMPR = O.OPCODEMPR
     WHERE P.PADTLIQ IS NULL
       AND P.PADTVCTO > pDataCessao
       AND NOT EXISTS (SELECT 1 FROM CESSAO_PARCELAS CP
                        WHERE CP.CPNROPER = P.PANROPER AND CP.CPNRPARC = P.PANRPARC AND CP.CPDTRECOMPRA IS NULL)
       AND IFNULL(O.OPESTORNO, 'N') NOT IN ('S', 'C')
       AND M.MOCESSAO = 'S'
       AND (pDataBase IS NULL OR pDataBase < '1900-01-01' OR O.OPDTBASE <= pDataBase)
       AND (pCodigoEmpregador IS NULL OR pCodigoEmpregador = ''
            OR CONCAT(';', pCodigoEmpregador) LIKE CONCAT('%;', O.OPCODEMPR, ';%'))
       AND (pCodigoPromotora IS NULL OR pCodigoPromotora = ''
            OR CONCAT(';', pCodigoPromotora) LIKE CONCAT('%;', O.OPCODPROM, ';%'))
     GROUP BY O.OPCODEMPR
     ORDER BY O.OPCODEMPR;
END //

-- As parcelas que podem ser cedidas, uma linha por parcela.
DROP PROCEDURE IF EXISTS JD_SP_CESSAO_CONSULTAR_OPERACOES_LANCAMENTO_V6 //
CREATE PROCEDURE JD_SP_CESSAO_CONSULTAR_OPERACOES_LANCAMENTO_V6(IN pNumeroCessao VARCHAR(20), IN pDataCessao DATETIME,
                                                                IN pCodigoEmpregador VARCHAR(4000),
                                                                IN pCodigoPromotora VARCHAR(4000), IN pDataBase DATETIME)
BEGIN
    SELECT pNumeroCessao AS CSNRCESS, O.OPNROPER, O.OPNRPROP, O.OPOPERCONS, O.OPCODEMPR, O.OPCODPROM, O.OPDTBASE,
           CL.CLCPF, CL.CLNOMECLI, P.PANRPARC, P.PADTVCTO,
           COALESCE(P.PAVLRPR, 0) + COALESCE(P.PAVLRJR, 0) AS VALOR_PARCELA
      FROM PARCELAS P
      JOIN OPERACAO O ON O.OPNROPER = P.PANROPER
      JOIN MODALIDADE M ON M.MOCODMD = O.OPCODMDOP
      LEFT JOIN CLIENTE CL ON CL.CLCODCLI = O.OPCODCLI
     WHERE P.PADTLIQ IS NULL
       AND P.PADTVCTO > pDataCessao
       AND NOT EXISTS (SELECT 1 FROM CESSAO_PARCELAS CP
                        WHERE CP.CPNROPER = P.PANROPER AND CP.CPNRPARC = P.PANRPARC AND CP.CPDTRECOMPRA IS NULL)
       AND IFNULL(O.OPESTORNO, 'N') NOT IN ('S', 'C')
       AND M.MOCESSAO = 'S'
       AND (pDataBase IS NULL OR pDataBase < '1900-01-01' OR O.OPDTBASE <= pDataBase)
       AND (pCodigoEmpregador IS NULL OR pCodigoEmpregador = ''
            OR CONCAT(';', pCodigoEmpregador) LIKE CONCAT('%;', O.OPCODEMPR, ';%'))
       AND (pCodigoPromotora IS NULL OR pCodigoPromotora = ''
            OR CONCAT(';', pCodigoPromotora) LIKE CONCAT('%;', O.OPCODPROM, ';%'))
     ORDER BY O.OPNROPER, P.PANRPARC;
END //

-- As parcelas que podem ser cedidas de uma proposta (0 = todas) e/ou operação (vazia = todas).
DROP PROCEDURE IF EXISTS JD_SP_CESSAO_CONSULTAR_PROPOSTA_LANCAMENTO_V3 //
CREATE PROCEDURE JD_SP_CESSAO_CONSULTAR_PROPOSTA_LANCAMENTO_V3(IN pNumeroCessao VARCHAR(20), IN pDataCessao DATETIME,
                                                               IN pNumeroProposta INT, IN pNumeroOperacao VARCHAR(20))
BEGIN
    SELECT pNumeroCessao AS CSNRCESS, O.OPNROPER, O.OPNRPROP, O.OPOPERCONS, O.OPCODEMPR, O.OPCODPROM, O.OPDTBASE,
           CL.CLCPF, CL.CLNOMECLI, P.PANRPARC, P.PADTVCTO,
           COALESCE(P.PAVLRPR, 0) + COALESCE(P.PAVLRJR, 0) AS VALOR_PARCELA
      FROM PARCELAS P
      JOIN OPERACAO O ON O.OPNROPER = P.PANROPER
      JOIN MODALIDADE M ON M.MOCODMD = O.OPCODMDOP
      LEFT JOIN CLIENTE CL ON CL.CLCODCLI = O.OPCODCLI
     WHERE P.PADTLIQ IS NULL
       AND P.PADTVCTO > pDataCessao
       AND NOT EXISTS (SELECT 1 FROM CESSAO_PARCELAS CP
                        WHERE CP.CPNROPER = P.PANROPER AND CP.CPNRPARC = P.PANRPARC AND CP.CPDTRECOMPRA IS NULL)
       AND IFNULL(O.OPESTORNO, 'N') NOT IN ('S', 'C')
       AND M.MOCESSAO = 'S'
       AND (IFNULL(pNumeroProposta, 0) = 0 OR O.OPNRPROP = pNumeroProposta)
       AND (pNumeroOperacao IS NULL OR pNumeroOperacao = '' OR O.OPNROPER = pNumeroOperacao)
     ORDER BY O.OPNROPER, P.PANRPARC;
END //

DELIMITER ;
