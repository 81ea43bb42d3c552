-- Serviços (fila de solicitações do back office) e arquivos (cabeçalho, linhas, parâmetros): BoServicos, BoArquivos.
-- As tabelas SERVICOS, SERVICOS_PARAMETROS, SERVICOS_RETORNO, ARQUIVOS, ARQUIVO_DETALHE e ARQUIVOS_PARAMETROS estão em
-- 01_tabelas_comuns.sql; aqui ficam as duas visões de leitura e as procedures.
-- Status (TiposBack.StatusProcessamento): '1' NaoProcessado, '2' Sucesso, '3' Erro, '4' Aguardando, '5' EmProcessamento,
-- '6' Cancelado. Um serviço novo (incluído ou agendado) entra '4' e espera o seu agendamento; um arquivo e as suas linhas
-- entram '1'. Pendentes/não finalizados: '1', '4' (e '5', para os não finalizados). Finalizados: '2', '3', '6'.

-- Colunas lidas pelos dispatchers; datas ainda não preenchidas saem 2079-02-02 (Constantes.DataIndeterminada) e números
-- nulos saem 0, porque os dispatchers os leem com Convert.ToX sem proteção.
DROP VIEW IF EXISTS VW_SERVICOS;
CREATE VIEW VW_SERVICOS AS
SELECT SEIDSERV, SESTATUS, SEMENSAGEM, COALESCE(SEDTHRSOL, '2079-02-02') AS SEDTHRSOL, SETPSERV,
       COALESCE(SENRPROP, 0) AS SENRPROP, COALESCE(SEDTHRAGEN, '2079-02-02') AS SEDTHRAGEN,
       COALESCE(SEDTHRINI, '2079-02-02') AS SEDTHRINI, COALESCE(SEDTHRFIM, '2079-02-02') AS SEDTHRFIM,
       SECHVEXT, SECHVEXT2, SECHVEXT3, SECHVEXT4, COALESCE(SECODBACK, 0) AS SECODBACK, SELOGIN
  FROM SERVICOS;

DROP VIEW IF EXISTS VW_ARQUIVOS;
CREATE VIEW VW_ARQUIVOS AS
SELECT ARIDARQ, ARTPARQ, ARSTATUS, COALESCE(ARDTCAPT, '2079-02-02') AS ARDTCAPT, ARUSUCAPT,
       COALESCE(ARCODPROM, 0) AS ARCODPROM, ARNOMEARQ, COALESCE(ARDTHRINI, '2079-02-02') AS ARDTHRINI,
       COALESCE(ARDTHRFIM, '2079-02-02') AS ARDTHRFIM, ARMENSAGEM, ARCHVEXT1, ARCHVEXT2, ARCHVEXT3, ARCHVEXT4
  FROM ARQUIVOS;

DELIMITER //

-- ---------------------------------------------------------------------------------------------
-- Serviços
-- ---------------------------------------------------------------------------------------------

-- Chamada por nome (@TPSERV...): os parâmetros têm os nomes do chamador, sem '@'.
DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_INCLUIR_V2 //
CREATE PROCEDURE JD_SP_SERVICOS_INCLUIR_V2(IN TPSERV INT, IN NRPROP INT, IN DTHRAGEN DATETIME, IN CHVEXT VARCHAR(100),
                                           IN CHVEXT2 VARCHAR(100), IN CHVEXT3 VARCHAR(100), IN CHVEXT4 VARCHAR(100),
                                           IN CODBACK INT, IN LOGIN VARCHAR(50), IN DATAEHORA DATETIME, OUT IDSERV INT)
BEGIN
    INSERT INTO SERVICOS (SETPSERV, SESTATUS, SEDTHRSOL, SENRPROP, SEDTHRAGEN, SECHVEXT, SECHVEXT2, SECHVEXT3, SECHVEXT4,
                          SECODBACK, SELOGIN)
    VALUES (TPSERV, '4', DATAEHORA, NRPROP, DTHRAGEN, CHVEXT, CHVEXT2, CHVEXT3, CHVEXT4, CODBACK, LOGIN);
    SET IDSERV = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_AGENDAR_V2 //
CREATE PROCEDURE JD_SP_SERVICOS_AGENDAR_V2(IN pTipoServico INT, IN pNumeroProposta INT, IN pChaveExterna VARCHAR(100),
                                           IN pChaveExterna2 VARCHAR(100), IN pChaveExterna3 VARCHAR(100),
                                           IN pChaveExterna4 VARCHAR(100), IN pCodigoBackOffice INT,
                                           IN pDataHoraAgendamento DATETIME, IN pLoginUsuario VARCHAR(50), IN pDataHora DATETIME)
BEGIN
    INSERT INTO SERVICOS (SETPSERV, SESTATUS, SEDTHRSOL, SENRPROP, SEDTHRAGEN, SECHVEXT, SECHVEXT2, SECHVEXT3, SECHVEXT4,
                          SECODBACK, SELOGIN)
    VALUES (pTipoServico, '4', pDataHora, pNumeroProposta, pDataHoraAgendamento, pChaveExterna, pChaveExterna2,
            pChaveExterna3, pChaveExterna4, pCodigoBackOffice, pLoginUsuario);
END //

DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_PARAMETROS_INCLUIR //
CREATE PROCEDURE JD_SP_SERVICOS_PARAMETROS_INCLUIR(IN IDSERV INT, IN CAMPO VARCHAR(100), IN VALOR VARCHAR(4000))
BEGIN
    INSERT INTO SERVICOS_PARAMETROS (SPIDSERV, SPCAMPO, SPVALOR) VALUES (IDSERV, CAMPO, VALOR);
END //

DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_PARAMETROS_CONSULTAR //
CREATE PROCEDURE JD_SP_SERVICOS_PARAMETROS_CONSULTAR(IN pIdServico INT)
BEGIN
    SELECT SPIDSERV, SPCAMPO, SPVALOR FROM SERVICOS_PARAMETROS WHERE SPIDSERV = pIdServico ORDER BY SPCAMPO;
END //

-- SRNRSEQ: o próximo da sequência do serviço.
DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_RETORNO_INCLUIR //
CREATE PROCEDURE JD_SP_SERVICOS_RETORNO_INCLUIR(IN pIdServico INT, IN pCampo VARCHAR(100), IN pValor VARCHAR(4000))
BEGIN
    INSERT INTO SERVICOS_RETORNO (SRIDSERV, SRNRSEQ, SRCAMPO, SRVALOR)
    SELECT pIdServico, COALESCE(MAX(SRNRSEQ), 0) + 1, pCampo, pValor FROM SERVICOS_RETORNO WHERE SRIDSERV = pIdServico;
END //

DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_RETORNO_CONSULTAR //
CREATE PROCEDURE JD_SP_SERVICOS_RETORNO_CONSULTAR(IN pIdServico INT)
BEGIN
    SELECT SRIDSERV, SRNRSEQ, SRCAMPO, SRVALOR FROM SERVICOS_RETORNO WHERE SRIDSERV = pIdServico ORDER BY SRNRSEQ;
END //

-- O retorno (campo = valor) de um serviço do tipo dado; o dispatcher fica com a última linha (a mais recente).
DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_RETORNO_CONSULTAR_DETALHE //
CREATE PROCEDURE JD_SP_SERVICOS_RETORNO_CONSULTAR_DETALHE(IN pTipoServico INT, IN pCampo VARCHAR(100), IN pValor VARCHAR(4000))
BEGIN
    SELECT r.SRIDSERV, r.SRNRSEQ, r.SRCAMPO, r.SRVALOR
      FROM SERVICOS_RETORNO r
      JOIN SERVICOS s ON s.SEIDSERV = r.SRIDSERV
     WHERE s.SETPSERV = pTipoServico AND r.SRCAMPO = pCampo AND r.SRVALOR = pValor
     ORDER BY r.SRIDSERV, r.SRNRSEQ;
END //

DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_INICIAR //
CREATE PROCEDURE JD_SP_SERVICOS_INICIAR(IN pIdServico INT, IN pMensagem VARCHAR(500), IN pDataHora DATETIME)
BEGIN
    UPDATE SERVICOS SET SESTATUS = '5', SEMENSAGEM = pMensagem, SEDTHRINI = pDataHora WHERE SEIDSERV = pIdServico;
END //

DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_FINALIZAR //
CREATE PROCEDURE JD_SP_SERVICOS_FINALIZAR(IN pIdServico INT, IN pStatus VARCHAR(10), IN pMensagem VARCHAR(500),
                                          IN pDataHora DATETIME)
BEGIN
    UPDATE SERVICOS SET SESTATUS = pStatus, SEMENSAGEM = pMensagem, SEDTHRFIM = pDataHora WHERE SEIDSERV = pIdServico;
END //

-- Volta o serviço para a fila ('4'), agendado para agora, sem início nem fim.
DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_REPROCESSAR //
CREATE PROCEDURE JD_SP_SERVICOS_REPROCESSAR(IN pIdServico INT, IN pDataHora DATETIME)
BEGIN
    UPDATE SERVICOS SET SESTATUS = '4', SEDTHRAGEN = pDataHora, SEDTHRINI = NULL, SEDTHRFIM = NULL, SEMAQUINA = NULL
     WHERE SEIDSERV = pIdServico;
END //

-- O mesmo, para os serviços ligados ao arquivo (SERVICOS.SEIDARQ).
DROP PROCEDURE IF EXISTS IXTEREN_SP_SERVICOS_REPROCESSAR_POR_ARQUIVO_V1 //
CREATE PROCEDURE IXTEREN_SP_SERVICOS_REPROCESSAR_POR_ARQUIVO_V1(IN pIdArquivo INT, IN pDataHora DATETIME)
BEGIN
    UPDATE SERVICOS SET SESTATUS = '4', SEDTHRAGEN = pDataHora, SEDTHRINI = NULL, SEDTHRFIM = NULL, SEMAQUINA = NULL
     WHERE SEIDARQ = pIdArquivo;
END //

DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_CONSULTAR_ID //
CREATE PROCEDURE JD_SP_SERVICOS_CONSULTAR_ID(IN pIdServico INT)
BEGIN
    SELECT * FROM VW_SERVICOS WHERE SEIDSERV = pIdServico;
END //

-- Serviços na fila ('1', '4') com agendamento vencido; grava neles a máquina que pediu (SEMAQUINA).
DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_CONSULTA_PENDENTE_V3 //
CREATE PROCEDURE JD_SP_SERVICOS_CONSULTA_PENDENTE_V3(IN pDataHora DATETIME, IN pMaquina VARCHAR(100))
BEGIN
    UPDATE SERVICOS SET SEMAQUINA = pMaquina
     WHERE COALESCE(SESTATUS, '1') IN ('1', '4') AND SEDTHRAGEN <= pDataHora;
    SELECT * FROM VW_SERVICOS
     WHERE COALESCE(SESTATUS, '1') IN ('1', '4') AND SEDTHRAGEN <= pDataHora
     ORDER BY SEDTHRAGEN, SEIDSERV;
END //

-- Chamada por nome (@TPSERV). Não finalizados: na fila ou em processamento.
DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_CONSULTA_NAOFINALIZADOS //
CREATE PROCEDURE JD_SP_SERVICOS_CONSULTA_NAOFINALIZADOS(IN TPSERV INT)
BEGIN
    SELECT * FROM VW_SERVICOS
     WHERE SETPSERV = TPSERV AND COALESCE(SESTATUS, '1') IN ('1', '4', '5')
     ORDER BY SEIDSERV;
END //

-- Chamada por nome (@IDSERV, @TPSERV, @STATUS). STATUS: códigos separados por ';' ("4;5;"); 0 e vazio = todos.
DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_CONSULTA_PORSTATUS //
CREATE PROCEDURE JD_SP_SERVICOS_CONSULTA_PORSTATUS(IN IDSERV INT, IN TPSERV INT, IN STATUS VARCHAR(100))
BEGIN
    SELECT * FROM VW_SERVICOS
     WHERE (IFNULL(IDSERV, 0) = 0 OR SEIDSERV = IDSERV)
       AND (IFNULL(TPSERV, 0) = 0 OR SETPSERV = TPSERV)
       AND (STATUS IS NULL OR STATUS = '' OR FIND_IN_SET(COALESCE(SESTATUS, '1'), REPLACE(STATUS, ';', ',')) > 0)
     ORDER BY SEIDSERV;
END //

-- pReqQtd 'S': só o total, no último parâmetro; 'N': a página de pMaxRows linhas a partir da linha pStartRow (1 = a primeira;
-- pMaxRows <= 0 = todas). Filtros (0, nulo ou vazio = todos): tipo, proposta, chaves 1-4, status, dia da solicitação
-- (início/fim, inclusive), login, id. pOrdenacao: o nome de uma coluna do resultado (sem ela, SEIDSERV); pDirecao 'ASC'/'DESC'.
DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_CONSULTA_PAG_V7 //
CREATE PROCEDURE JD_SP_SERVICOS_CONSULTA_PAG_V7(IN pTipoServico INT, IN pNumeroProposta INT, IN pChaveExterna VARCHAR(100),
                                                IN pChaveExterna2 VARCHAR(100), IN pChaveExterna3 VARCHAR(100),
                                                IN pChaveExterna4 VARCHAR(100), IN pStatus VARCHAR(10),
                                                IN pDataSolicitacaoInicio DATETIME, IN pDataSolicitacaoFim DATETIME,
                                                IN pLoginUsuario VARCHAR(50), IN pIdServico INT, IN pOrdenacao VARCHAR(50),
                                                IN pDirecao VARCHAR(4), IN pReqQtd CHAR(1), IN pStartRow INT, IN pMaxRows INT,
                                                INOUT pQtd INT)
BEGIN
    DECLARE vInicio INT DEFAULT GREATEST(IFNULL(pStartRow, 1), 1) - 1;
    DECLARE vLinhas INT DEFAULT IF(IFNULL(pMaxRows, 0) > 0, pMaxRows, 2147483647);
    DROP TEMPORARY TABLE IF EXISTS TMP_SERVICOS_PAG;
    CREATE TEMPORARY TABLE TMP_SERVICOS_PAG AS
    SELECT * FROM VW_SERVICOS
     WHERE (IFNULL(pTipoServico, 0) = 0 OR SETPSERV = pTipoServico)
       AND (IFNULL(pNumeroProposta, 0) = 0 OR SENRPROP = pNumeroProposta)
       AND (IFNULL(pChaveExterna, '') = '' OR SECHVEXT = pChaveExterna)
       AND (IFNULL(pChaveExterna2, '') = '' OR SECHVEXT2 = pChaveExterna2)
       AND (IFNULL(pChaveExterna3, '') = '' OR SECHVEXT3 = pChaveExterna3)
       AND (IFNULL(pChaveExterna4, '') = '' OR SECHVEXT4 = pChaveExterna4)
       AND (IFNULL(pStatus, '') = '' OR SESTATUS = pStatus)
       AND (pDataSolicitacaoInicio IS NULL OR pDataSolicitacaoInicio < '1900-01-01' OR SEDTHRSOL >= DATE(pDataSolicitacaoInicio))
       AND (pDataSolicitacaoFim IS NULL OR pDataSolicitacaoFim < '1900-01-01'
            OR SEDTHRSOL < DATE(pDataSolicitacaoFim) + INTERVAL 1 DAY)
       AND (IFNULL(pLoginUsuario, '') = '' OR SELOGIN = pLoginUsuario)
       AND (IFNULL(pIdServico, 0) = 0 OR SEIDSERV = pIdServico);
    IF pReqQtd = 'S' THEN
        SELECT COUNT(*) INTO pQtd FROM TMP_SERVICOS_PAG;
    ELSE
        SELECT * FROM TMP_SERVICOS_PAG
         ORDER BY CASE WHEN pDirecao = 'DESC' THEN NULL ELSE
                  CASE UPPER(pOrdenacao)
                      WHEN 'SESTATUS' THEN SESTATUS WHEN 'SEMENSAGEM' THEN SEMENSAGEM
                      WHEN 'SEDTHRSOL' THEN DATE_FORMAT(SEDTHRSOL, '%Y%m%d%H%i%s') WHEN 'SETPSERV' THEN LPAD(SETPSERV, 11, '0')
                      WHEN 'SENRPROP' THEN LPAD(SENRPROP, 11, '0') WHEN 'SEDTHRAGEN' THEN DATE_FORMAT(SEDTHRAGEN, '%Y%m%d%H%i%s')
                      WHEN 'SEDTHRINI' THEN DATE_FORMAT(SEDTHRINI, '%Y%m%d%H%i%s')
                      WHEN 'SEDTHRFIM' THEN DATE_FORMAT(SEDTHRFIM, '%Y%m%d%H%i%s')
                      WHEN 'SECHVEXT' THEN SECHVEXT WHEN 'SECHVEXT2' THEN SECHVEXT2 WHEN 'SECHVEXT3' THEN SECHVEXT3
                      WHEN 'SECHVEXT4' THEN SECHVEXT4 WHEN 'SECODBACK' THEN LPAD(SECODBACK, 11, '0')
                      WHEN 'SELOGIN' THEN SELOGIN ELSE LPAD(SEIDSERV, 11, '0') END END ASC,
                  CASE WHEN pDirecao = 'DESC' THEN
                  CASE UPPER(pOrdenacao)
                      WHEN 'SESTATUS' THEN SESTATUS WHEN 'SEMENSAGEM' THEN SEMENSAGEM
                      WHEN 'SEDTHRSOL' THEN DATE_FORMAT(SEDTHRSOL, '%Y%m%d%H%i%s') WHEN 'SETPSERV' THEN LPAD(SETPSERV, 11, '0')
                      WHEN 'SENRPROP' THEN LPAD(SENRPROP, 11, '0') WHEN 'SEDTHRAGEN' THEN DATE_FORMAT(SEDTHRAGEN, '%Y%m%d%H%i%s')
                      WHEN 'SEDTHRINI' THEN DATE_FORMAT(SEDTHRINI, '%Y%m%d%H%i%s')
                      WHEN 'SEDTHRFIM' THEN DATE_FORMAT(SEDTHRFIM, '%Y%m%d%H%i%s')
                      WHEN 'SECHVEXT' THEN SECHVEXT WHEN 'SECHVEXT2' THEN SECHVEXT2 WHEN 'SECHVEXT3' THEN SECHVEXT3
                      WHEN 'SECHVEXT4' THEN SECHVEXT4 WHEN 'SECODBACK' THEN LPAD(SECODBACK, 11, '0')
                      WHEN 'SELOGIN' THEN SELOGIN ELSE LPAD(SEIDSERV, 11, '0') END END DESC,
                  SEIDSERV
         LIMIT vInicio, vLinhas;
    END IF;
    DROP TEMPORARY TABLE TMP_SERVICOS_PAG;
END //

-- Serviços dos tipos dados (códigos separados por ';'; vazio = todos) em processamento ('5') há mais de pMinutosLimite
-- minutos: devolve-os como estavam e passa-os a erro ('3').
DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_CONSULTA_PRESOS_V2 //
CREATE PROCEDURE JD_SP_SERVICOS_CONSULTA_PRESOS_V2(IN pTiposServico VARCHAR(200), IN pMinutosLimite INT, IN pDataHora DATETIME)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS TMP_SERVICOS_PRESOS;
    CREATE TEMPORARY TABLE TMP_SERVICOS_PRESOS AS
    SELECT SEIDSERV AS IDPRESO FROM SERVICOS
     WHERE SESTATUS = '5' AND SEDTHRINI <= pDataHora - INTERVAL pMinutosLimite MINUTE
       AND (IFNULL(pTiposServico, '') = '' OR FIND_IN_SET(SETPSERV, REPLACE(pTiposServico, ';', ',')) > 0);
    SELECT v.* FROM VW_SERVICOS v JOIN TMP_SERVICOS_PRESOS t ON t.IDPRESO = v.SEIDSERV ORDER BY v.SEIDSERV;
    UPDATE SERVICOS s JOIN TMP_SERVICOS_PRESOS t ON t.IDPRESO = s.SEIDSERV
       SET s.SESTATUS = '3', s.SEDTHRFIM = pDataHora,
           s.SEMENSAGEM = CONCAT('Serviço preso em processamento há mais de ', pMinutosLimite, ' min.');
    DROP TEMPORARY TABLE TMP_SERVICOS_PRESOS;
END //

-- Chamada por nome (@IDSERV... @IDSERV_NOVO). Cria uma cópia do serviço (com os seus parâmetros) na fila ('4'), agendada
-- para DTHRAGEN, e devolve o novo id; 0 se o serviço não existe.
DROP PROCEDURE IF EXISTS JD_SP_SERVICOS_RECUPERAR_PRESO_V2 //
CREATE PROCEDURE JD_SP_SERVICOS_RECUPERAR_PRESO_V2(IN IDSERV INT, IN DTHRAGEN DATETIME, IN MENSAGEM VARCHAR(500),
                                                   IN DATAEHORA DATETIME, OUT IDSERV_NOVO INT)
BEGIN
    INSERT INTO SERVICOS (SETPSERV, SESTATUS, SEMENSAGEM, SEDTHRSOL, SENRPROP, SEDTHRAGEN, SECHVEXT, SECHVEXT2, SECHVEXT3,
                          SECHVEXT4, SECODBACK, SELOGIN, SEIDARQ)
    SELECT SETPSERV, '4', MENSAGEM, DATAEHORA, SENRPROP, DTHRAGEN, SECHVEXT, SECHVEXT2, SECHVEXT3, SECHVEXT4, SECODBACK,
           SELOGIN, SEIDARQ
      FROM SERVICOS WHERE SEIDSERV = IDSERV;
    IF ROW_COUNT() > 0 THEN
        SET IDSERV_NOVO = LAST_INSERT_ID();
        INSERT INTO SERVICOS_PARAMETROS (SPIDSERV, SPCAMPO, SPVALOR)
        SELECT IDSERV_NOVO, SPCAMPO, SPVALOR FROM SERVICOS_PARAMETROS WHERE SPIDSERV = IDSERV;
    ELSE
        SET IDSERV_NOVO = 0;
    END IF;
END //

-- ---------------------------------------------------------------------------------------------
-- Arquivos
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_ARQUIVOS_INCLUIR //
CREATE PROCEDURE JD_SP_ARQUIVOS_INCLUIR(IN pTipoArquivo INT, IN pNomeArquivo VARCHAR(260), IN pCodigoPromotora INT,
                                        IN pLoginUsuario VARCHAR(50), IN pChaveExterna1 VARCHAR(100),
                                        IN pChaveExterna2 VARCHAR(100), IN pChaveExterna3 VARCHAR(100),
                                        IN pChaveExterna4 VARCHAR(100), IN pDataHora DATETIME, INOUT pIdArquivo INT)
BEGIN
    INSERT INTO ARQUIVOS (ARTPARQ, ARSTATUS, ARDTCAPT, ARUSUCAPT, ARCODPROM, ARNOMEARQ, ARCHVEXT1, ARCHVEXT2, ARCHVEXT3,
                          ARCHVEXT4)
    VALUES (pTipoArquivo, '1', pDataHora, pLoginUsuario, pCodigoPromotora, pNomeArquivo, pChaveExterna1, pChaveExterna2,
            pChaveExterna3, pChaveExterna4);
    SET pIdArquivo = LAST_INSERT_ID();
END //

-- Código de retorno: 1 se já há arquivo com o tipo, o nome e a promotora dados; 0 se não.
DROP PROCEDURE IF EXISTS JD_SP_ARQUIVOS_EXISTE_NOME //
CREATE PROCEDURE JD_SP_ARQUIVOS_EXISTE_NOME(IN pTipoArquivo INT, IN pNomeArquivo VARCHAR(260), IN pCodigoPromotora INT,
                                            OUT RETURN_VALUE INT)
BEGIN
    SET RETURN_VALUE = IF(EXISTS(SELECT 1 FROM ARQUIVOS WHERE ARTPARQ = pTipoArquivo AND ARNOMEARQ = pNomeArquivo
                                                         AND ARCODPROM = pCodigoPromotora), 1, 0);
END //

-- Arquivos ainda não processados ('1', '4').
DROP PROCEDURE IF EXISTS JD_SP_ARQUIVOS_CONSULTA_PENDENTE //
CREATE PROCEDURE JD_SP_ARQUIVOS_CONSULTA_PENDENTE()
BEGIN
    SELECT * FROM VW_ARQUIVOS WHERE COALESCE(ARSTATUS, '1') IN ('1', '4') ORDER BY ARIDARQ;
END //

DROP PROCEDURE IF EXISTS JD_SP_ARQUIVOS_CONSULTA_CODIGO //
CREATE PROCEDURE JD_SP_ARQUIVOS_CONSULTA_CODIGO(IN pIdArquivo INT)
BEGIN
    SELECT * FROM VW_ARQUIVOS WHERE ARIDARQ = pIdArquivo;
END //

DROP PROCEDURE IF EXISTS JD_SP_ARQUIVOS_CONSULTAR //
CREATE PROCEDURE JD_SP_ARQUIVOS_CONSULTAR(IN pTipoArquivo INT, IN pStatus VARCHAR(10))
BEGIN
    SELECT * FROM VW_ARQUIVOS WHERE ARTPARQ = pTipoArquivo AND COALESCE(ARSTATUS, '1') = pStatus ORDER BY ARIDARQ;
END //

-- Chaves nulas ou vazias = todas.
DROP PROCEDURE IF EXISTS JD_SP_ARQUIVOS_CONSULTAR_CHVEXT_V5 //
CREATE PROCEDURE JD_SP_ARQUIVOS_CONSULTAR_CHVEXT_V5(IN pTipoArquivo INT, IN pStatus VARCHAR(10), IN pChaveExterna1 VARCHAR(100),
                                                    IN pChaveExterna2 VARCHAR(100), IN pChaveExterna3 VARCHAR(100),
                                                    IN pChaveExterna4 VARCHAR(100))
BEGIN
    SELECT * FROM VW_ARQUIVOS
     WHERE ARTPARQ = pTipoArquivo AND COALESCE(ARSTATUS, '1') = pStatus
       AND (IFNULL(pChaveExterna1, '') = '' OR ARCHVEXT1 = pChaveExterna1)
       AND (IFNULL(pChaveExterna2, '') = '' OR ARCHVEXT2 = pChaveExterna2)
       AND (IFNULL(pChaveExterna3, '') = '' OR ARCHVEXT3 = pChaveExterna3)
       AND (IFNULL(pChaveExterna4, '') = '' OR ARCHVEXT4 = pChaveExterna4)
     ORDER BY ARIDARQ;
END //

-- pReqQtd 'S': só o total, no último parâmetro; 'N': a página de pMaxRows linhas a partir da linha pStartRow (1 = a primeira;
-- pMaxRows <= 0 = todas). Filtros: tipo e promotora (0 = todos).
DROP PROCEDURE IF EXISTS JD_SP_ARQUIVOS_CONSULTA_PAG //
CREATE PROCEDURE JD_SP_ARQUIVOS_CONSULTA_PAG(IN pTipoArquivo INT, IN pCodigoPromotora INT, IN pReqQtd CHAR(1),
                                             IN pStartRow INT, IN pMaxRows INT, INOUT pQtd INT)
BEGIN
    DECLARE vInicio INT DEFAULT GREATEST(IFNULL(pStartRow, 1), 1) - 1;
    DECLARE vLinhas INT DEFAULT IF(IFNULL(pMaxRows, 0) > 0, pMaxRows, 2147483647);
    IF pReqQtd = 'S' THEN
        SELECT COUNT(*) INTO pQtd FROM ARQUIVOS
         WHERE (IFNULL(pTipoArquivo, 0) = 0 OR ARTPARQ = pTipoArquivo)
           AND (IFNULL(pCodigoPromotora, 0) = 0 OR ARCODPROM = pCodigoPromotora);
    ELSE
        SELECT * FROM VW_ARQUIVOS
         WHERE (IFNULL(pTipoArquivo, 0) = 0 OR ARTPARQ = pTipoArquivo)
           AND (IFNULL(pCodigoPromotora, 0) = 0 OR ARCODPROM = pCodigoPromotora)
         ORDER BY ARIDARQ
         LIMIT vInicio, vLinhas;
    END IF;
END //

DROP PROCEDURE IF EXISTS JD_SP_ARQUIVOS_INICIAR_PROCESSAMENTO //
CREATE PROCEDURE JD_SP_ARQUIVOS_INICIAR_PROCESSAMENTO(IN pIdArquivo INT, IN pMensagem VARCHAR(500), IN pDataHora DATETIME)
BEGIN
    UPDATE ARQUIVOS SET ARSTATUS = '5', ARMENSAGEM = pMensagem, ARDTHRINI = pDataHora WHERE ARIDARQ = pIdArquivo;
END //

DROP PROCEDURE IF EXISTS JD_SP_ARQUIVOS_FINALIZAR_PROCESSAMENTO //
CREATE PROCEDURE JD_SP_ARQUIVOS_FINALIZAR_PROCESSAMENTO(IN pIdArquivo INT, IN pStatus VARCHAR(10), IN pMensagem VARCHAR(500),
                                                        IN pDataHora DATETIME)
BEGIN
    UPDATE ARQUIVOS SET ARSTATUS = pStatus, ARMENSAGEM = pMensagem, ARDTHRFIM = pDataHora WHERE ARIDARQ = pIdArquivo;
END //

DROP PROCEDURE IF EXISTS JD_SP_ARQUIVO_DETALHE_INCLUIR_V2 //
CREATE PROCEDURE JD_SP_ARQUIVO_DETALHE_INCLUIR_V2(IN pIdArquivo INT, IN pNrLinha INT, IN pLinha TEXT)
BEGIN
    INSERT INTO ARQUIVO_DETALHE (ADIDARQ, ADNRLINHA, ADLNHARQ, ADSTATUS) VALUES (pIdArquivo, pNrLinha, pLinha, '1');
END //

DROP PROCEDURE IF EXISTS JD_SP_ARQUIVO_DETALHE_CONSULTAR //
CREATE PROCEDURE JD_SP_ARQUIVO_DETALHE_CONSULTAR(IN pIdArquivo INT)
BEGIN
    SELECT ADNRLINHA, ADLNHARQ, COALESCE(ADSTATUS, '1') AS ADSTATUS, ADMENSAGEM
      FROM ARQUIVO_DETALHE WHERE ADIDARQ = pIdArquivo ORDER BY ADNRLINHA;
END //

DROP PROCEDURE IF EXISTS JD_SP_ARQUIVO_DETALHE_FINALIZAR_PROCESSAMENTO //
CREATE PROCEDURE JD_SP_ARQUIVO_DETALHE_FINALIZAR_PROCESSAMENTO(IN pIdArquivo INT, IN pNrLinha INT, IN pStatus VARCHAR(10),
                                                               IN pMensagem VARCHAR(500))
BEGIN
    UPDATE ARQUIVO_DETALHE SET ADSTATUS = pStatus, ADMENSAGEM = pMensagem WHERE ADIDARQ = pIdArquivo AND ADNRLINHA = pNrLinha;
END //

-- Stand-in do download do bucket (AWS S3, que não há aqui): o bucket é a pasta <secure_file_priv>/<pNomeBucket>/
-- (/var/lib/ixteren/arquivos/<bucket>/). Não copia nada para pDiretorioArquivo: só responde, nas duas tabelas que o
-- dispatcher lê, se o arquivo está lá (LOAD_FILE): MENSAGEM, depois PROCESSAMENTO 'OK' ou 'ERROR'.
DROP PROCEDURE IF EXISTS JD_SP_ARQUIVO_DOWNLOAD_AWS_V2 //
CREATE PROCEDURE JD_SP_ARQUIVO_DOWNLOAD_AWS_V2(IN pNomeBucket VARCHAR(260), IN pNomeArquivo VARCHAR(260),
                                               IN pDiretorioArquivo VARCHAR(500))
BEGIN
    IF LOAD_FILE(CONCAT(@@secure_file_priv, pNomeBucket, '/', pNomeArquivo)) IS NULL THEN
        SELECT CONCAT('Arquivo ', IFNULL(pNomeArquivo, ''), ' não encontrado no bucket ', IFNULL(pNomeBucket, ''), '.') AS MENSAGEM;
        SELECT 'ERROR' AS PROCESSAMENTO;
    ELSE
        SELECT CONCAT('Arquivo ', pNomeArquivo, ' encontrado no bucket ', pNomeBucket, '.') AS MENSAGEM;
        SELECT 'OK' AS PROCESSAMENTO;
    END IF;
END //

-- Exportação CSV: os arquivos registrados (o login é o de quem exporta, não filtra).
DROP PROCEDURE IF EXISTS IXTEREN_SP_ARQUIVO_DATASET_CSV_V2 //
CREATE PROCEDURE IXTEREN_SP_ARQUIVO_DATASET_CSV_V2(IN pLoginUsuario VARCHAR(50))
BEGIN
    SELECT * FROM VW_ARQUIVOS ORDER BY ARIDARQ;
END //

DROP PROCEDURE IF EXISTS IXTEREN_SP_ARQUIVOS_INCLUIR_PARAMETRO_V1 //
CREATE PROCEDURE IXTEREN_SP_ARQUIVOS_INCLUIR_PARAMETRO_V1(IN pIdArquivo INT, IN pSequencial INT, IN pChave VARCHAR(100),
                                                          IN pValor VARCHAR(4000))
BEGIN
    INSERT INTO ARQUIVOS_PARAMETROS (APIDARQ, APNRSEQ, APCHAVE, APVALOR) VALUES (pIdArquivo, pSequencial, pChave, pValor);
END //

DROP PROCEDURE IF EXISTS IXTEREN_SP_ARQUIVOS_CONSULTAR_PARAMETROS_V1 //
CREATE PROCEDURE IXTEREN_SP_ARQUIVOS_CONSULTAR_PARAMETROS_V1(IN pIdArquivo INT)
BEGIN
    SELECT APIDARQ, APNRSEQ, APCHAVE, APVALOR FROM ARQUIVOS_PARAMETROS WHERE APIDARQ = pIdArquivo ORDER BY APNRSEQ;
END //

DROP PROCEDURE IF EXISTS IXTEREN_SP_ARQUIVOS_EXCLUIR_PARAMETROS_V1 //
CREATE PROCEDURE IXTEREN_SP_ARQUIVOS_EXCLUIR_PARAMETROS_V1(IN pIdArquivo INT)
BEGIN
    DELETE FROM ARQUIVOS_PARAMETROS WHERE APIDARQ = pIdArquivo;
END //

DELIMITER ;
