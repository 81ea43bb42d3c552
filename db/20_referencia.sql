-- Referência: alíquotas de IOF, cotações, indexadores, modalidades, históricos financeiros, ocorrências e
-- parâmetros do back-office. As tabelas MODALIDADE, HISTFIN, OCORRENCIA e OCORRENCIA_LANCAMENTO estão em
-- 01_tabelas_comuns.sql; as demais tabelas desta área ficam aqui.

-- Alíquotas de IOF por período (BoAliquotaIOF).
DROP TABLE IF EXISTS ALIQIOF;
CREATE TABLE ALIQIOF (
    IOCID        INT          NOT NULL AUTO_INCREMENT,
    IOCDTINI     DATETIME     NOT NULL,
    IOCDTFIM     DATETIME     NOT NULL,
    IOCFISFLAT   DOUBLE       NOT NULL DEFAULT 0,
    IOCFISDIA    DOUBLE       NOT NULL DEFAULT 0,
    IOCFISANO    DOUBLE       NOT NULL DEFAULT 0,
    IOCJURFLAT   DOUBLE       NOT NULL DEFAULT 0,
    IOCJURDIA    DOUBLE       NOT NULL DEFAULT 0,
    IOCJURANO    DOUBLE       NOT NULL DEFAULT 0,
    IOCALQIOCRD  DOUBLE       NOT NULL DEFAULT 0,  -- alíquota reduzida
    IOCLMTRED    DOUBLE       NOT NULL DEFAULT 0,  -- valor limite da operação com alíquota reduzida
    IOCDTCAD     DATETIME     NOT NULL,
    IOCDTALT     DATETIME     NULL,                -- NULL até a primeira alteração (lido como IOCDTCAD)
    IOCUSUCAD    VARCHAR(50)  NULL,
    IOCUSUALT    VARCHAR(50)  NULL,
    PRIMARY KEY (IOCID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Cotações de indexadores por data de validade (BoCotacao).
DROP TABLE IF EXISTS COTACAO;
CREATE TABLE COTACAO (
    CMCODIND    INT          NOT NULL,  -- INDEXADOR.IDCODIND
    CMVALIDADE  DATETIME     NOT NULL,
    CMINICIO    DATETIME     NOT NULL,  -- início de vigência
    CMTX        DOUBLE       NOT NULL DEFAULT 0,
    CMCOTACAO   DOUBLE       NOT NULL DEFAULT 0,  -- valor acumulado
    CMDTCAD     DATETIME     NOT NULL,
    CMDTALT     DATETIME     NULL,      -- Now da última alteração
    PRIMARY KEY (CMCODIND, CMVALIDADE)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Indexadores de taxa (BoIndexador); o código é dado por quem inclui.
DROP TABLE IF EXISTS INDEXADOR;
CREATE TABLE INDEXADOR (
    IDCODIND   INT          NOT NULL,
    IDNOMEIND  VARCHAR(60)  NOT NULL,
    IDTPCALC   VARCHAR(10)  NULL,  -- tipo de cálculo
    IDTXSC     VARCHAR(10)  NULL,  -- TPSC
    IDDUDC     VARCHAR(10)  NULL,
    IDPREPOS   VARCHAR(10)  NULL,
    PRIMARY KEY (IDCODIND)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Parâmetros gerais do back-office: uma única linha (BoParametrosBack).
DROP TABLE IF EXISTS PARAMETROS_BACK;
CREATE TABLE PARAMETROS_BACK (
    PBID            INT          NOT NULL DEFAULT 1,
    PBCNPJ          VARCHAR(14)  NOT NULL,
    PBCLIENTE       VARCHAR(100) NOT NULL,
    PBURLQITECH     VARCHAR(200) NULL,
    PBAPIKEYQITECH  VARCHAR(200) NULL,
    PRIMARY KEY (PBID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Tipo de pagamento QI -> histórico financeiro (BoParametrosHistFinQI).
DROP TABLE IF EXISTS PARAMETROS_HISTFINQI;
CREATE TABLE PARAMETROS_HISTFINQI (
    PHTIPOPGTO  VARCHAR(30)  NOT NULL,
    PHHISTFIN   INT          NOT NULL,  -- HISTFIN.HFCODMOV
    PRIMARY KEY (PHTIPOPGTO)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DELIMITER //

-- ---------------------------------------------------------------------------------------------
-- Alíquotas de IOF
-- ---------------------------------------------------------------------------------------------

-- pID 0 = todas.
DROP PROCEDURE IF EXISTS JD_SP_ALIQIOF_CONSULTA //
CREATE PROCEDURE JD_SP_ALIQIOF_CONSULTA(IN pID INT)
BEGIN
    SELECT IOCID, IOCDTINI, IOCDTFIM, IOCFISFLAT, IOCFISDIA, IOCFISANO, IOCJURFLAT, IOCJURDIA, IOCJURANO,
           IOCALQIOCRD, IOCLMTRED, IOCDTCAD, COALESCE(IOCDTALT, IOCDTCAD) AS IOCDTALT, IOCUSUCAD, IOCUSUALT
      FROM ALIQIOF
     WHERE (IFNULL(pID, 0) = 0 OR IOCID = pID)
     ORDER BY IOCDTINI, IOCID;
END //

DROP PROCEDURE IF EXISTS JD_SP_ALIQIOF_INCLUIR //
CREATE PROCEDURE JD_SP_ALIQIOF_INCLUIR(IN pDataInicial DATETIME, IN pDataFinal DATETIME,
                                       IN pFisicaTxFlat DOUBLE, IN pFisicaTxDia DOUBLE, IN pFisicaTxAno DOUBLE,
                                       IN pJuridicaTxFlat DOUBLE, IN pJuridicaTxDia DOUBLE, IN pJuridicaTxAno DOUBLE,
                                       IN pTxReduzida DOUBLE, IN pValorLimiteOperReduzida DOUBLE,
                                       IN pLoginUsuario VARCHAR(50), IN pData DATETIME)
BEGIN
    INSERT INTO ALIQIOF (IOCDTINI, IOCDTFIM, IOCFISFLAT, IOCFISDIA, IOCFISANO, IOCJURFLAT, IOCJURDIA, IOCJURANO,
                         IOCALQIOCRD, IOCLMTRED, IOCDTCAD, IOCUSUCAD)
    VALUES (pDataInicial, pDataFinal, pFisicaTxFlat, pFisicaTxDia, pFisicaTxAno, pJuridicaTxFlat, pJuridicaTxDia,
            pJuridicaTxAno, pTxReduzida, pValorLimiteOperReduzida, pData, pLoginUsuario);
END //

DROP PROCEDURE IF EXISTS JD_SP_ALIQIOF_ALTERAR //
CREATE PROCEDURE JD_SP_ALIQIOF_ALTERAR(IN pID INT, IN pDataInicial DATETIME, IN pDataFinal DATETIME,
                                       IN pFisicaTxFlat DOUBLE, IN pFisicaTxDia DOUBLE, IN pFisicaTxAno DOUBLE,
                                       IN pJuridicaTxFlat DOUBLE, IN pJuridicaTxDia DOUBLE, IN pJuridicaTxAno DOUBLE,
                                       IN pTxReduzida DOUBLE, IN pValorLimiteOperReduzida DOUBLE,
                                       IN pLoginUsuario VARCHAR(50), IN pData DATETIME)
BEGIN
    UPDATE ALIQIOF
       SET IOCDTINI = pDataInicial, IOCDTFIM = pDataFinal,
           IOCFISFLAT = pFisicaTxFlat, IOCFISDIA = pFisicaTxDia, IOCFISANO = pFisicaTxAno,
           IOCJURFLAT = pJuridicaTxFlat, IOCJURDIA = pJuridicaTxDia, IOCJURANO = pJuridicaTxAno,
           IOCALQIOCRD = pTxReduzida, IOCLMTRED = pValorLimiteOperReduzida,
           IOCDTALT = pData, IOCUSUALT = pLoginUsuario
     WHERE IOCID = pID;
END //

-- ---------------------------------------------------------------------------------------------
-- Cotações
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_COTACAO_CONSULTA //
CREATE PROCEDURE JD_SP_COTACAO_CONSULTA(IN pCodigoIndexador INT, IN pDataValidade DATETIME)
BEGIN
    SELECT CMCODIND, CMVALIDADE, CMINICIO, CMTX, CMCOTACAO, CMDTCAD
      FROM COTACAO
     WHERE CMCODIND = pCodigoIndexador AND CMVALIDADE = DATE(pDataValidade);
END //

DROP PROCEDURE IF EXISTS JD_SP_COTACAO_CONSULTA_LISTA //
CREATE PROCEDURE JD_SP_COTACAO_CONSULTA_LISTA(IN pCodigoIndexador INT)
BEGIN
    SELECT CMCODIND, CMVALIDADE, CMINICIO, CMTX, CMCOTACAO, CMDTCAD
      FROM COTACAO
     WHERE CMCODIND = pCodigoIndexador
     ORDER BY CMVALIDADE;
END //

DROP PROCEDURE IF EXISTS JD_SP_COTACAO_INCLUIR //
CREATE PROCEDURE JD_SP_COTACAO_INCLUIR(IN pCodigoIndexador INT, IN pDataValidade DATETIME, IN pDataInicio DATETIME,
                                       IN pTaxa DOUBLE, IN pValorAcumulado DOUBLE, IN pData DATETIME)
BEGIN
    INSERT INTO COTACAO (CMCODIND, CMVALIDADE, CMINICIO, CMTX, CMCOTACAO, CMDTCAD)
    VALUES (pCodigoIndexador, DATE(pDataValidade), DATE(pDataInicio), pTaxa, pValorAcumulado, pData);
END //

DROP PROCEDURE IF EXISTS JD_SP_COTACAO_ALTERAR //
CREATE PROCEDURE JD_SP_COTACAO_ALTERAR(IN pCodigoIndexador INT, IN pDataValidade DATETIME, IN pDataInicio DATETIME,
                                       IN pTaxa DOUBLE, IN pValorAcumulado DOUBLE, IN pData DATETIME)
BEGIN
    UPDATE COTACAO
       SET CMINICIO = DATE(pDataInicio), CMTX = pTaxa, CMCOTACAO = pValorAcumulado, CMDTALT = pData
     WHERE CMCODIND = pCodigoIndexador AND CMVALIDADE = DATE(pDataValidade);
END //

-- ---------------------------------------------------------------------------------------------
-- Indexadores
-- ---------------------------------------------------------------------------------------------

-- pCodigoIndexador 0 = todos.
DROP PROCEDURE IF EXISTS JD_SP_INDEXADOR_CONSULTA //
CREATE PROCEDURE JD_SP_INDEXADOR_CONSULTA(IN pCodigoIndexador INT)
BEGIN
    SELECT IDCODIND, IDNOMEIND, IDTPCALC, IDTXSC, IDDUDC, IDPREPOS
      FROM INDEXADOR
     WHERE (IFNULL(pCodigoIndexador, 0) = 0 OR IDCODIND = pCodigoIndexador)
     ORDER BY IDCODIND;
END //

DROP PROCEDURE IF EXISTS JD_SP_INDEXADOR_INCLUIR //
CREATE PROCEDURE JD_SP_INDEXADOR_INCLUIR(IN pCodigoIndexador INT, IN pNomeIndexador VARCHAR(60), IN pTipoDeCalculo VARCHAR(10),
                                         IN pTPSC VARCHAR(10), IN pDUDC VARCHAR(10), IN pPREPOS VARCHAR(10))
BEGIN
    INSERT INTO INDEXADOR (IDCODIND, IDNOMEIND, IDTPCALC, IDTXSC, IDDUDC, IDPREPOS)
    VALUES (pCodigoIndexador, pNomeIndexador, pTipoDeCalculo, pTPSC, pDUDC, pPREPOS);
END //

DROP PROCEDURE IF EXISTS JD_SP_INDEXADOR_ALTERAR //
CREATE PROCEDURE JD_SP_INDEXADOR_ALTERAR(IN pCodigoIndexador INT, IN pNomeIndexador VARCHAR(60), IN pTipoDeCalculo VARCHAR(10),
                                         IN pTPSC VARCHAR(10), IN pDUDC VARCHAR(10), IN pPREPOS VARCHAR(10))
BEGIN
    UPDATE INDEXADOR
       SET IDNOMEIND = pNomeIndexador, IDTPCALC = pTipoDeCalculo, IDTXSC = pTPSC, IDDUDC = pDUDC, IDPREPOS = pPREPOS
     WHERE IDCODIND = pCodigoIndexador;
END //

-- ---------------------------------------------------------------------------------------------
-- Modalidades (tabela MODALIDADE em 01_tabelas_comuns.sql)
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_MODALIDADE_CONSULTA_LISTA_V2 //
CREATE PROCEDURE JD_SP_MODALIDADE_CONSULTA_LISTA_V2()
BEGIN
    SELECT MOCODMD, MODESCRICAO FROM MODALIDADE ORDER BY MOCODMD;
END //

DROP PROCEDURE IF EXISTS JD_SP_MODALIDADE_CONSULTA_V7 //
CREATE PROCEDURE JD_SP_MODALIDADE_CONSULTA_V7(IN pCodigoModalidade INT)
BEGIN
    SELECT MOCODMD, MODESCRICAO, COALESCE(MOTPMORA, 0) AS MOTPMORA, COALESCE(MOCODMDMR, 0) AS MOCODMDMR,
           COALESCE(MOTXJRMR, 0) AS MOTXJRMR, MOTXJRMRSC, MOTPMLT, COALESCE(MOTXMLT, 0) AS MOTXMLT,
           COALESCE(MOPRZMLT, 0) AS MOPRZMLT, COALESCE(MOCODMDMLT, 0) AS MOCODMDMLT, MOIOCVCDO,
           COALESCE(MOTPPROD, 0) AS MOTPPROD, MOTPTXJRAPSC, MOCESSAO, MOTPTXDESAG,
           COALESCE(MOTPCALCSALDODEV, 0) AS MOTPCALCSALDODEV, COALESCE(MOAQUISICAO, 0) AS MOAQUISICAO,
           COALESCE(MOCONTABILIZA, 0) AS MOCONTABILIZA, MOCODMDCIP, MOCONTASCOSIF, MOBASECLC
      FROM MODALIDADE
     WHERE MOCODMD = pCodigoModalidade;
END //

-- A descrição sai no segundo parâmetro (NULL quando o código não existe).
DROP PROCEDURE IF EXISTS JD_SP_MODALIDADE_CONSULTA_DESCRICAO_V2 //
CREATE PROCEDURE JD_SP_MODALIDADE_CONSULTA_DESCRICAO_V2(IN pCodigoModalidade INT, INOUT pDescricao VARCHAR(80))
BEGIN
    SET pDescricao = (SELECT MODESCRICAO FROM MODALIDADE WHERE MOCODMD = pCodigoModalidade);
END //

-- O código gerado sai no último parâmetro.
DROP PROCEDURE IF EXISTS JD_SP_MODALIDADE_INCLUIR_V8 //
CREATE PROCEDURE JD_SP_MODALIDADE_INCLUIR_V8(IN pDescricao VARCHAR(80), IN pMoraTipoDeCalculo INT, IN pMoraCodigoIndexador INT,
                                             IN pMoraTaxaDeJuros DOUBLE, IN pMoraTipoSC VARCHAR(1), IN pMultaTipoDeCalculo VARCHAR(1),
                                             IN pMultaTaxaDeJuros DOUBLE, IN pMultaPrazo INT, IN pMultaCodigoIndexador INT,
                                             IN pIOCVencido VARCHAR(1), IN pTipoDeProduto INT, IN pTipoTaxaApropriacaoSC VARCHAR(1),
                                             IN pPermiteCessao CHAR(1), IN pTipoTaxaDesagio VARCHAR(1), IN pAquisicao TINYINT,
                                             IN pContabiliza TINYINT, IN pCodigoModalidadeCIP VARCHAR(5), IN pContasCOSIF VARCHAR(200),
                                             IN pTipoCalcSaldoDevedor INT, INOUT pCodigoModalidade INT)
BEGIN
    INSERT INTO MODALIDADE (MODESCRICAO, MOTPMORA, MOCODMDMR, MOTXJRMR, MOTXJRMRSC, MOTPMLT, MOTXMLT, MOPRZMLT,
                            MOCODMDMLT, MOIOCVCDO, MOTPPROD, MOTPTXJRAPSC, MOCESSAO, MOTPTXDESAG, MOAQUISICAO,
                            MOCONTABILIZA, MOCODMDCIP, MOCONTASCOSIF, MOTPCALCSALDODEV)
    VALUES (pDescricao, pMoraTipoDeCalculo, pMoraCodigoIndexador, pMoraTaxaDeJuros, pMoraTipoSC, pMultaTipoDeCalculo,
            pMultaTaxaDeJuros, pMultaPrazo, pMultaCodigoIndexador, pIOCVencido, pTipoDeProduto, pTipoTaxaApropriacaoSC,
            pPermiteCessao, pTipoTaxaDesagio, pAquisicao, pContabiliza, pCodigoModalidadeCIP, pContasCOSIF,
            pTipoCalcSaldoDevedor);
    SET pCodigoModalidade = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS JD_SP_MODALIDADE_ALTERAR_V7 //
CREATE PROCEDURE JD_SP_MODALIDADE_ALTERAR_V7(IN pCodigoModalidade INT, IN pDescricao VARCHAR(80), IN pMoraTipoDeCalculo INT,
                                             IN pMoraCodigoIndexador INT, IN pMoraTaxaDeJuros DOUBLE, IN pMoraTipoSC VARCHAR(1),
                                             IN pMultaTipoDeCalculo VARCHAR(1), IN pMultaTaxaDeJuros DOUBLE, IN pMultaPrazo INT,
                                             IN pMultaCodigoIndexador INT, IN pIOCVencido VARCHAR(1), IN pTipoDeProduto INT,
                                             IN pTipoTaxaApropriacaoSC VARCHAR(1), IN pPermiteCessao CHAR(1),
                                             IN pTipoTaxaDesagio VARCHAR(1), IN pAquisicao TINYINT, IN pContabiliza TINYINT,
                                             IN pCodigoModalidadeCIP VARCHAR(5), IN pContasCOSIF VARCHAR(200),
                                             IN pTipoCalcSaldoDevedor INT)
BEGIN
    UPDATE MODALIDADE
       SET MODESCRICAO = pDescricao, MOTPMORA = pMoraTipoDeCalculo, MOCODMDMR = pMoraCodigoIndexador,
           MOTXJRMR = pMoraTaxaDeJuros, MOTXJRMRSC = pMoraTipoSC, MOTPMLT = pMultaTipoDeCalculo,
           MOTXMLT = pMultaTaxaDeJuros, MOPRZMLT = pMultaPrazo, MOCODMDMLT = pMultaCodigoIndexador,
           MOIOCVCDO = pIOCVencido, MOTPPROD = pTipoDeProduto, MOTPTXJRAPSC = pTipoTaxaApropriacaoSC,
           MOCESSAO = pPermiteCessao, MOTPTXDESAG = pTipoTaxaDesagio, MOAQUISICAO = pAquisicao,
           MOCONTABILIZA = pContabiliza, MOCODMDCIP = pCodigoModalidadeCIP, MOCONTASCOSIF = pContasCOSIF,
           MOTPCALCSALDODEV = pTipoCalcSaldoDevedor
     WHERE MOCODMD = pCodigoModalidade;
END //

-- ---------------------------------------------------------------------------------------------
-- Históricos financeiros (tabela HISTFIN em 01_tabelas_comuns.sql)
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_HISTFIN_CONSULTA_CODIGO //
CREATE PROCEDURE JD_SP_HISTFIN_CONSULTA_CODIGO(IN pCodigoHistorico INT)
BEGIN
    SELECT HFCODMOV, HFDESCR, HFATIVA, HFTPES, HFDOCUM, COALESCE(HFCODMOVLNC, 0) AS HFCODMOVLNC
      FROM HISTFIN
     WHERE HFCODMOV = pCodigoHistorico;
END //

-- Situação (S/N) e tipo (D/C/L); vazio ou nulo = todos.
DROP PROCEDURE IF EXISTS JD_SP_HISTFIN_LISTA //
CREATE PROCEDURE JD_SP_HISTFIN_LISTA(IN pSituacao VARCHAR(3), IN pTipoHistoricoFinanceiro VARCHAR(3))
BEGIN
    SELECT HFCODMOV, HFDESCR, HFATIVA, HFTPES, HFDOCUM, COALESCE(HFCODMOVLNC, 0) AS HFCODMOVLNC
      FROM HISTFIN
     WHERE (pSituacao IS NULL OR pSituacao = '' OR HFATIVA = pSituacao)
       AND (pTipoHistoricoFinanceiro IS NULL OR pTipoHistoricoFinanceiro = '' OR HFTPES = pTipoHistoricoFinanceiro)
     ORDER BY HFCODMOV;
END //

DROP PROCEDURE IF EXISTS JD_SP_HISTFIN_INCLUIR //
CREATE PROCEDURE JD_SP_HISTFIN_INCLUIR(IN pCodigo INT, IN pDescricao VARCHAR(100), IN pStatus VARCHAR(3),
                                       IN pTipoHistoricoFinanceiro VARCHAR(3), IN pTipoHistoricoLiberacao VARCHAR(3),
                                       IN pCodigoHistoricoLancamento INT)
BEGIN
    INSERT INTO HISTFIN (HFCODMOV, HFDESCR, HFATIVA, HFTPES, HFDOCUM, HFCODMOVLNC)
    VALUES (pCodigo, pDescricao, pStatus, pTipoHistoricoFinanceiro, pTipoHistoricoLiberacao, pCodigoHistoricoLancamento);
END //

DROP PROCEDURE IF EXISTS JD_SP_HISTFIN_ALTERAR //
CREATE PROCEDURE JD_SP_HISTFIN_ALTERAR(IN pCodigo INT, IN pDescricao VARCHAR(100), IN pStatus VARCHAR(3),
                                       IN pTipoHistoricoFinanceiro VARCHAR(3), IN pTipoHistoricoLiberacao VARCHAR(3),
                                       IN pCodigoHistoricoLancamento INT)
BEGIN
    UPDATE HISTFIN
       SET HFDESCR = pDescricao, HFATIVA = pStatus, HFTPES = pTipoHistoricoFinanceiro, HFDOCUM = pTipoHistoricoLiberacao,
           HFCODMOVLNC = pCodigoHistoricoLancamento
     WHERE HFCODMOV = pCodigo;
END //

-- Os históricos, fora pCodHistFinCadastro, que já têm pCodHistFinCriticar como histórico de lançamento.
DROP PROCEDURE IF EXISTS JD_SP_HISTFIN_CRITICA_COD_LANC_V1 //
CREATE PROCEDURE JD_SP_HISTFIN_CRITICA_COD_LANC_V1(IN pCodHistFinCadastro INT, IN pCodHistFinCriticar INT)
BEGIN
    SELECT HFCODMOV
      FROM HISTFIN
     WHERE HFCODMOVLNC = pCodHistFinCriticar AND HFCODMOV <> pCodHistFinCadastro;
END //

-- ---------------------------------------------------------------------------------------------
-- Ocorrências e seus lançamentos (tabelas OCORRENCIA e OCORRENCIA_LANCAMENTO em 01_tabelas_comuns.sql)
-- ---------------------------------------------------------------------------------------------

-- pCodOcor 0 = todas; pDescricao vazia ou nula = todas (senão, parte da descrição).
DROP PROCEDURE IF EXISTS JD_SP_OCORRENCIA_CONSULTA_V2 //
CREATE PROCEDURE JD_SP_OCORRENCIA_CONSULTA_V2(IN pCodOcor INT, IN pDescricao VARCHAR(100))
BEGIN
    SELECT OCCODIGO, OCDESCRICAO
      FROM OCORRENCIA
     WHERE (IFNULL(pCodOcor, 0) = 0 OR OCCODIGO = pCodOcor)
       AND (pDescricao IS NULL OR pDescricao = '' OR OCDESCRICAO LIKE CONCAT('%', pDescricao, '%'))
     ORDER BY OCCODIGO;
END //

-- O código gerado sai no último parâmetro.
DROP PROCEDURE IF EXISTS JD_SP_OCORRENCIA_INCLUIR_V2 //
CREATE PROCEDURE JD_SP_OCORRENCIA_INCLUIR_V2(IN pDescricao VARCHAR(100), INOUT pCodOcor INT)
BEGIN
    INSERT INTO OCORRENCIA (OCDESCRICAO) VALUES (pDescricao);
    SET pCodOcor = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS JD_SP_OCORRENCIA_ALTERAR_V2 //
CREATE PROCEDURE JD_SP_OCORRENCIA_ALTERAR_V2(IN pCodOcor INT, IN pDescricao VARCHAR(100))
BEGIN
    UPDATE OCORRENCIA SET OCDESCRICAO = pDescricao WHERE OCCODIGO = pCodOcor;
END //

DROP PROCEDURE IF EXISTS JD_SP_OCORRENCIA_EXCLUIR //
CREATE PROCEDURE JD_SP_OCORRENCIA_EXCLUIR(IN pCodOcor INT)
BEGIN
    DELETE FROM OCORRENCIA WHERE OCCODIGO = pCodOcor;
END //

-- Uma linha quando o tipo de ocorrência já tem lançamentos; nenhuma quando não tem.
DROP PROCEDURE IF EXISTS JD_SP_OCORRENCIA_EXISTE_LANC_OCOR_V2 //
CREATE PROCEDURE JD_SP_OCORRENCIA_EXISTE_LANC_OCOR_V2(IN pCodOcor INT)
BEGIN
    SELECT OLCODIGO FROM OCORRENCIA_LANCAMENTO WHERE OLCODOCORRENCIA = pCodOcor LIMIT 1;
END //

-- Filtros: 0 (códigos, parcela), vazio (operação) ou data anterior a 1900 (data da ocorrência) = sem filtro.
DROP PROCEDURE IF EXISTS JD_SP_OCORRENCIA_LANCAMENTO_CONSULTA_V2 //
CREATE PROCEDURE JD_SP_OCORRENCIA_LANCAMENTO_CONSULTA_V2(IN pCodLanc INT, IN pCodOcor INT, IN pNumeroOperacao VARCHAR(20),
                                                         IN pNumeroParcela INT, IN pDataOcorrencia DATETIME)
BEGIN
    SELECT L.OLCODIGO, L.OLCODOCORRENCIA, COALESCE(O.OCDESCRICAO, '') AS OCODESCR, L.OLNROPER,
           COALESCE(L.OLNRPARC, 0) AS OLNRPARC, COALESCE(L.OLDTLANC, '2079-02-02') AS OLDTLANC,
           COALESCE(L.OLDTOCOR, '2079-02-02') AS OLDTOCOR, L.OLOBS, COALESCE(L.OLCODUSU, 0) AS OLCODUSU
      FROM OCORRENCIA_LANCAMENTO L
      LEFT JOIN OCORRENCIA O ON O.OCCODIGO = L.OLCODOCORRENCIA
     WHERE (IFNULL(pCodLanc, 0) = 0 OR L.OLCODIGO = pCodLanc)
       AND (IFNULL(pCodOcor, 0) = 0 OR L.OLCODOCORRENCIA = pCodOcor)
       AND (pNumeroOperacao IS NULL OR pNumeroOperacao = '' OR L.OLNROPER = pNumeroOperacao)
       AND (IFNULL(pNumeroParcela, 0) = 0 OR L.OLNRPARC = pNumeroParcela)
       AND (pDataOcorrencia IS NULL OR pDataOcorrencia < '1900-01-01' OR DATE(L.OLDTOCOR) = DATE(pDataOcorrencia))
     ORDER BY L.OLDTOCOR, L.OLCODIGO;
END //

-- O código gerado sai no último parâmetro. Também chamado por BoOperacao.AlterarModalidadeOperacao.
DROP PROCEDURE IF EXISTS JD_SP_OCORRENCIA_LANCAMENTO_INCLUIR_V2 //
CREATE PROCEDURE JD_SP_OCORRENCIA_LANCAMENTO_INCLUIR_V2(IN pCodOcor INT, IN pNumeroOperacao VARCHAR(20), IN pNumeroParcela INT,
                                                        IN pDataLancamento DATETIME, IN pDataOcorrencia DATETIME,
                                                        IN pObs VARCHAR(500), IN pCodUsu INT, INOUT pCodLanc INT)
BEGIN
    INSERT INTO OCORRENCIA_LANCAMENTO (OLCODOCORRENCIA, OLNROPER, OLNRPARC, OLDTLANC, OLDTOCOR, OLOBS, OLCODUSU)
    VALUES (pCodOcor, pNumeroOperacao, pNumeroParcela, pDataLancamento, pDataOcorrencia, pObs, pCodUsu);
    SET pCodLanc = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS JD_SP_OCORRENCIA_LANCAMENTO_EXCLUIR //
CREATE PROCEDURE JD_SP_OCORRENCIA_LANCAMENTO_EXCLUIR(IN pCodLanc INT)
BEGIN
    DELETE FROM OCORRENCIA_LANCAMENTO WHERE OLCODIGO = pCodLanc;
END //

-- ---------------------------------------------------------------------------------------------
-- Parâmetros do back-office
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_PARAMETROS_CONSULTAR_V3 //
CREATE PROCEDURE JD_SP_PARAMETROS_CONSULTAR_V3()
BEGIN
    SELECT PBCNPJ, PBCLIENTE, PBURLQITECH, PBAPIKEYQITECH FROM PARAMETROS_BACK WHERE PBID = 1;
END //

-- Grava a linha única de parâmetros; RETURN_VALUE 0 = gravou, 1 = o banco recusou os valores (nada muda).
DROP PROCEDURE IF EXISTS JD_SP_PARAMETROS_ALTERAR_V4 //
CREATE PROCEDURE JD_SP_PARAMETROS_ALTERAR_V4(IN pCnpj VARCHAR(200), IN pNomeInstituicao VARCHAR(200),
                                             IN pURLQiTech VARCHAR(500), IN pApiKeyQiTech VARCHAR(500),
                                             OUT RETURN_VALUE INT)
BEGIN
    DECLARE EXIT HANDLER FOR SQLEXCEPTION SET RETURN_VALUE = 1;
    SET RETURN_VALUE = 0;
    INSERT INTO PARAMETROS_BACK (PBID, PBCNPJ, PBCLIENTE, PBURLQITECH, PBAPIKEYQITECH)
    VALUES (1, pCnpj, pNomeInstituicao, pURLQiTech, pApiKeyQiTech)
    ON DUPLICATE KEY UPDATE PBCNPJ = pCnpj, PBCLIENTE = pNomeInstituicao, PBURLQITECH = pURLQiTech,
                            PBAPIKEYQITECH = pApiKeyQiTech;
END //

DROP PROCEDURE IF EXISTS JD_SP_PARAMETROS_HISTFINQI_CONSULTAR //
CREATE PROCEDURE JD_SP_PARAMETROS_HISTFINQI_CONSULTAR()
BEGIN
    SELECT PHTIPOPGTO, PHHISTFIN FROM PARAMETROS_HISTFINQI ORDER BY PHTIPOPGTO;
END //

DROP PROCEDURE IF EXISTS JD_SP_PARAMETROS_HISTFINQI_EXCLUIR //
CREATE PROCEDURE JD_SP_PARAMETROS_HISTFINQI_EXCLUIR()
BEGIN
    DELETE FROM PARAMETROS_HISTFINQI;
END //

DROP PROCEDURE IF EXISTS JD_SP_PARAMETROS_HISTFINQI_INCLUIR //
CREATE PROCEDURE JD_SP_PARAMETROS_HISTFINQI_INCLUIR(IN pTipoPagamento VARCHAR(30), IN pHistoricoFinanceiro INT)
BEGIN
    INSERT INTO PARAMETROS_HISTFINQI (PHTIPOPGTO, PHHISTFIN) VALUES (pTipoPagamento, pHistoricoFinanceiro);
END //

DELIMITER ;
