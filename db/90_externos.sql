-- Externos e conciliação: CrediLink, consultas a fontes, lista restritiva, Não Perturbe, Dock, captura de
-- pagamentos do empregador, glosa e convênios de conciliação automática.
-- Tabelas comuns usadas aqui (db/01_tabelas_comuns.sql): SERVICOS, SERVICOS_PARAMETROS, ARQUIVOS, ARQUIVO_DETALHE,
-- PARCELAS_CONFIRMACAO, PARCELAS, OPERACAO, CLIENTE, EMPREGADOR, DOCK_MONETARIO, DOCK_PORTADOR.
-- Capturas: o arquivo é lido por nome com LOAD_FILE da pasta que o servidor pode ler (@@secure_file_priv, que
-- db/iniciar.sh aponta para /var/lib/ixteren/arquivos). O nome do arquivo de um serviço vem do parâmetro
-- NOMEARQUIVO do serviço (SERVICOS_PARAMETROS). Campos das linhas separados por ';', valores com '.' ou ','.

-- ---------------------------------------------------------------------------------------------
-- Tabelas
-- ---------------------------------------------------------------------------------------------

-- Respostas do CrediLink guardadas em XML. CLMETODO: ConverterMetodosCrediLink (int); CLNRSEQ: sequência por
-- método e chave (MAX+1 na inclusão).
DROP TABLE IF EXISTS CREDILINK;
CREATE TABLE CREDILINK (
    CLID        INT          NOT NULL AUTO_INCREMENT,
    CLUSUARIO   VARCHAR(50)  NULL,
    CLMETODO    INT          NOT NULL,
    CLCHAVE     VARCHAR(200) NOT NULL,
    CLNRSEQ     INT          NOT NULL,
    CLDATA      DATETIME     NOT NULL,
    CLXML       LONGTEXT     NULL,
    PRIMARY KEY (CLID),
    UNIQUE KEY CREDILINK_UK (CLMETODO, CLCHAVE, CLNRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Consultas feitas a fontes externas. CFCODFONTE: ConverterTipoConsultaFonte (int); CFMETODO:
-- ConverterMetodoConsultaFonte (int).
DROP TABLE IF EXISTS CONSULTAFONTE;
CREATE TABLE CONSULTAFONTE (
    CFID          INT          NOT NULL AUTO_INCREMENT,
    CFCODPROM     INT          NOT NULL DEFAULT 0,
    CFCODLOJA     INT          NOT NULL DEFAULT 0,
    CFUSUARIO     VARCHAR(50)  NULL,
    CFCODPLANO    INT          NULL DEFAULT 0,
    CFSEQUENCIAL  INT          NULL DEFAULT 0,
    CFVALIDPLANO  VARCHAR(30)  NULL,          -- validade do plano, como veio (texto)
    CFDATA        DATETIME     NOT NULL,
    CFCODFONTE    INT          NOT NULL,
    CFMETODO      INT          NOT NULL,
    CFCHAVE1      VARCHAR(100) NULL,
    CFCHAVE2      VARCHAR(100) NULL,
    CFCHAVE3      VARCHAR(100) NULL,
    PRIMARY KEY (CFID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Lista restritiva de CPF/CNPJ: cada inclusão é um registro do histórico do documento (LRNRSEQ = MAX+1);
-- o registro atual é o de maior LRNRSEQ. LRSTATUS: ConverterTipoSituacao ("S" ativo, "N" inativo).
DROP TABLE IF EXISTS LISTARESTRITIVA;
CREATE TABLE LISTARESTRITIVA (
    LRID        INT          NOT NULL AUTO_INCREMENT,
    LRCGC       VARCHAR(14)  NOT NULL,
    LRNRSEQ     INT          NOT NULL,
    LRSTATUS    CHAR(1)      NOT NULL,
    LRTPCOM     VARCHAR(20)  NULL,          -- tipo do comando
    LRUSUCAD    VARCHAR(50)  NULL,          -- login
    LRMOTIVO    VARCHAR(500) NULL,
    LRDTCAD     DATETIME     NOT NULL,
    PRIMARY KEY (LRID),
    UNIQUE KEY LISTARESTRITIVA_UK (LRCGC, LRNRSEQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Telefones da lista Não Perturbe. NPTPLNC: 'A' veio de arquivo, 'I' incluído pelo usuário.
DROP TABLE IF EXISTS NAOPERTURBE;
CREATE TABLE NAOPERTURBE (
    NPTELEFONE   VARCHAR(20)  NOT NULL,      -- com DDD (os dois primeiros dígitos)
    NPCPF        VARCHAR(14)  NULL,
    NPORIGEM     VARCHAR(50)  NULL,
    NPEMPRESA    VARCHAR(100) NULL,
    NPDTARQ      DATETIME     NULL,          -- data da captura do arquivo; NULL na inclusão pelo usuário
    NPDTBLOQ     DATETIME     NULL,
    NPDTINIBLOQ  DATETIME     NULL,
    NPDTLNC      DATETIME     NOT NULL,
    NPTPLNC      CHAR(1)      NOT NULL,
    NPCODUSU     INT          NOT NULL DEFAULT 0,
    NPNOMEARQ    VARCHAR(260) NULL,
    PRIMARY KEY (NPTELEFONE)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Arquivos Não Perturbe já capturados.
DROP TABLE IF EXISTS NAOPERTURBE_ARQUIVO;
CREATE TABLE NAOPERTURBE_ARQUIVO (
    NANOMEARQ   VARCHAR(260) NOT NULL,
    NADTCAPT    DATETIME     NOT NULL,
    NAQTDLINHAS INT          NOT NULL DEFAULT 0,
    PRIMARY KEY (NANOMEARQ)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Telefones retirados da lista: quem retirou e quando.
DROP TABLE IF EXISTS NAOPERTURBE_EXCLUSAO;
CREATE TABLE NAOPERTURBE_EXCLUSAO (
    NEID        INT          NOT NULL AUTO_INCREMENT,
    NETELEFONE  VARCHAR(20)  NOT NULL,
    NECPF       VARCHAR(14)  NULL,
    NEORIGEM    VARCHAR(50)  NULL,
    NECODUSU    INT          NOT NULL DEFAULT 0,
    NEDTEXC     DATETIME     NOT NULL,
    PRIMARY KEY (NEID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Valores dos filtros da tela Não Perturbe, por tipo de filtro (cadastro de apoio: nenhum Bo grava).
DROP TABLE IF EXISTS FILTROS_NAOPERTURBE;
CREATE TABLE FILTROS_NAOPERTURBE (
    FLNPTIPO    VARCHAR(30)  NOT NULL,
    FLNPDESCR   VARCHAR(100) NOT NULL,
    PRIMARY KEY (FLNPTIPO, FLNPDESCR)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Linhas do arquivo de glosa capturado por um serviço.
DROP TABLE IF EXISTS GLOSA;
CREATE TABLE GLOSA (
    GLID        INT          NOT NULL AUTO_INCREMENT,
    GLIDSERV    INT          NOT NULL,      -- SERVICOS.SEIDSERV
    GLNOMEARQ   VARCHAR(260) NOT NULL,
    GLNRLINHA   INT          NOT NULL,
    GLNROPER    VARCHAR(20)  NULL,
    GLNRPARC    INT          NULL DEFAULT 0,
    GLVLRGLOSA  DOUBLE       NULL DEFAULT 0,
    GLMOTIVO    VARCHAR(200) NULL,
    GLDTCAPT    DATETIME     NOT NULL,
    PRIMARY KEY (GLID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Convênios de conciliação automática (nomes das colunas = os que o dispatcher lê). ConvenioId: o convênio de
-- referência; Ativo: a marcação de conciliação automática; vigência aberta quando a data é NULL.
DROP TABLE IF EXISTS CONVENIO_CONCILIACAO;
CREATE TABLE CONVENIO_CONCILIACAO (
    Id                         INT          NOT NULL AUTO_INCREMENT,
    ConvenioId                 INT          NOT NULL DEFAULT 0,
    Sequencial                 INT          NOT NULL DEFAULT 0,
    Codigo                     VARCHAR(30)  NOT NULL DEFAULT '',
    Nome                       VARCHAR(100) NOT NULL DEFAULT '',
    Descricao                  VARCHAR(200) NOT NULL DEFAULT '',
    CriadoEm                   DATETIME     NOT NULL,
    AtualizadoEm               DATETIME     NULL,
    DiaCorte                   INT          NOT NULL DEFAULT 0,
    DiasCorridosAposDataCorte  INT          NOT NULL DEFAULT 0,
    UtilizaRemessaConsignacao  TINYINT(1)   NOT NULL DEFAULT 0,
    DataVigenciaInicio         DATETIME     NULL,
    DataVigenciaFim            DATETIME     NULL,
    Layout                     VARCHAR(30)  NULL,
    Ativo                      TINYINT(1)   NOT NULL DEFAULT 1,
    PRIMARY KEY (Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Empregadores (EMPREGADOR.EMCODEMPR) cujas parcelas entram nas remessas de um convênio de conciliação.
DROP TABLE IF EXISTS CONVENIO_CONCILIACAO_EMPREGADOR;
CREATE TABLE CONVENIO_CONCILIACAO_EMPREGADOR (
    IdConvenioConciliacao  INT NOT NULL,
    EmpregadorId           INT NOT NULL,
    PRIMARY KEY (IdConvenioConciliacao, EmpregadorId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Remessas de conciliação: uma por convênio e mês de referência. Status: DML.StatusRemessa (1 Pendente,
-- 2 Processada, 3 Erro, 4 Cancelada).
DROP TABLE IF EXISTS REMESSA_CONCILIACAO;
CREATE TABLE REMESSA_CONCILIACAO (
    Id                      INT          NOT NULL AUTO_INCREMENT,
    IdConvenioConciliacao   INT          NOT NULL,
    ConvenioId              INT          NOT NULL DEFAULT 0,
    CriadoEm                DATETIME     NOT NULL,
    AtualizadoEm            DATETIME     NULL,
    AnoReferencia           INT          NOT NULL,
    MesReferencia           INT          NOT NULL,
    DiaCorte                INT          NOT NULL DEFAULT 0,
    DataRemessa             DATETIME     NOT NULL,
    DiaVigenciaInicial      DATETIME     NOT NULL,
    DiaVigenciaFinal        DATETIME     NOT NULL,
    QuantidadeParcelas      INT          NOT NULL DEFAULT 0,
    ValorTotalPagamentos    DOUBLE       NOT NULL DEFAULT 0,
    QuantidadeEmpregadores  INT          NOT NULL DEFAULT 0,
    Status                  INT          NOT NULL DEFAULT 1,
    ArquivoRemessaId        INT          NULL,
    ServicoId               INT          NULL,
    Layout                  VARCHAR(30)  NULL,
    PRIMARY KEY (Id),
    UNIQUE KEY REMESSA_CONCILIACAO_UK (IdConvenioConciliacao, AnoReferencia, MesReferencia)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Totais de uma remessa por empregador (DML.RemessaConciliacaoDetalhe).
DROP TABLE IF EXISTS REMESSA_CONCILIACAO_DETALHE;
CREATE TABLE REMESSA_CONCILIACAO_DETALHE (
    Id                  INT     NOT NULL AUTO_INCREMENT,
    RemessaId           INT     NOT NULL,
    EmpregadorId        INT     NOT NULL,
    QuantidadeParcelas  INT     NOT NULL DEFAULT 0,
    ValorPagamentos     DOUBLE  NOT NULL DEFAULT 0,
    PRIMARY KEY (Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Log de ocorrências da conciliação.
DROP TABLE IF EXISTS OCORRENCIA_CONCILIACAO;
CREATE TABLE OCORRENCIA_CONCILIACAO (
    Id                     INT           NOT NULL AUTO_INCREMENT,
    IdConvenioConciliacao  INT           NOT NULL,
    DataOcorrencia         DATETIME      NOT NULL,
    TipoOcorrencia         INT           NOT NULL DEFAULT 0,
    TextoOcorrencia        VARCHAR(4000) NULL,
    PRIMARY KEY (Id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DELIMITER //

-- ---------------------------------------------------------------------------------------------
-- Auxiliares das capturas
-- ---------------------------------------------------------------------------------------------

-- O texto do arquivo pNomeArquivo da pasta que o servidor pode ler (sem CR); NULL quando não existe.
DROP FUNCTION IF EXISTS FN_EXT_LER_ARQUIVO //
CREATE FUNCTION FN_EXT_LER_ARQUIVO(pNomeArquivo VARCHAR(260)) RETURNS LONGTEXT
    READS SQL DATA
BEGIN
    RETURN REPLACE(CONVERT(LOAD_FILE(CONCAT(@@GLOBAL.secure_file_priv, pNomeArquivo)) USING utf8mb4), '\r', '');
END //

-- O campo pPosicao (1 = o primeiro) da linha pLinha, separada por ';', sem espaços nas pontas; NULL quando falta.
DROP FUNCTION IF EXISTS FN_EXT_CAMPO //
CREATE FUNCTION FN_EXT_CAMPO(pLinha TEXT, pPosicao INT) RETURNS VARCHAR(500)
    DETERMINISTIC
BEGIN
    IF pPosicao > LENGTH(pLinha) - LENGTH(REPLACE(pLinha, ';', '')) + 1 THEN
        RETURN NULL;
    END IF;
    RETURN TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(pLinha, ';', pPosicao), ';', -1));
END //

-- O nome do arquivo de um serviço (parâmetro NOMEARQUIVO); erro quando o serviço não o tem.
DROP FUNCTION IF EXISTS FN_EXT_ARQUIVO_SERVICO //
CREATE FUNCTION FN_EXT_ARQUIVO_SERVICO(pIdServico INT) RETURNS VARCHAR(260)
    READS SQL DATA
BEGIN
    DECLARE vNome VARCHAR(260);
    SELECT SPVALOR INTO vNome FROM SERVICOS_PARAMETROS WHERE SPIDSERV = pIdServico AND SPCAMPO = 'NOMEARQUIVO';
    IF IFNULL(vNome, '') = '' THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Serviço sem o parâmetro NOMEARQUIVO.';
    END IF;
    RETURN vNome;
END //

-- ---------------------------------------------------------------------------------------------
-- CrediLink
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_CREDILINK_INCLUIR //
CREATE PROCEDURE JD_SP_CREDILINK_INCLUIR(IN pUsuario VARCHAR(50), IN pMetodo INT, IN pChave VARCHAR(200), IN pXML LONGTEXT)
BEGIN
    INSERT INTO CREDILINK (CLUSUARIO, CLMETODO, CLCHAVE, CLNRSEQ, CLDATA, CLXML)
    SELECT pUsuario, pMetodo, pChave, IFNULL(MAX(CLNRSEQ), 0) + 1, NOW(), pXML
      FROM CREDILINK WHERE CLMETODO = pMetodo AND CLCHAVE = pChave;
END //

-- pNrSeq escolhe a resposta guardada para a chave; 0 = a mais recente.
DROP PROCEDURE IF EXISTS JD_SP_CREDILINK_CONSULTA //
CREATE PROCEDURE JD_SP_CREDILINK_CONSULTA(IN pMetodo INT, IN pChave VARCHAR(200), IN pNrSeq INT)
BEGIN
    SELECT CLID, CLUSUARIO, CLMETODO, CLCHAVE, CLNRSEQ, CLDATA, CLXML
      FROM CREDILINK
     WHERE CLMETODO = pMetodo AND CLCHAVE = pChave
       AND (IFNULL(pNrSeq, 0) = 0 OR CLNRSEQ = pNrSeq)
     ORDER BY CLNRSEQ DESC;
END //

-- As respostas do usuário para o método e a chave no dia de pData, a mais recente primeiro.
DROP PROCEDURE IF EXISTS JD_SP_CREDILINK_CONSULTA_HISTORICO //
CREATE PROCEDURE JD_SP_CREDILINK_CONSULTA_HISTORICO(IN pUsuario VARCHAR(50), IN pMetodo INT, IN pChave VARCHAR(200), IN pData DATETIME)
BEGIN
    SELECT CLID, CLUSUARIO, CLMETODO, CLCHAVE, CLNRSEQ, CLDATA, CLXML
      FROM CREDILINK
     WHERE CLMETODO = pMetodo AND CLCHAVE = pChave
       AND (pUsuario IS NULL OR pUsuario = '' OR CLUSUARIO = pUsuario)
       AND (pData IS NULL OR pData < '1900-01-01' OR DATE(CLDATA) = DATE(pData))
     ORDER BY CLDATA DESC, CLNRSEQ DESC;
END //

-- ---------------------------------------------------------------------------------------------
-- Consultas a fontes
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_CONSULTAFONTE_INCLUIR //
CREATE PROCEDURE JD_SP_CONSULTAFONTE_INCLUIR(IN pCodigoPromotora INT, IN pCodigoLoja INT, IN pUsuario VARCHAR(50),
                                             IN pCodigoPlano INT, IN pSequencial INT, IN pValidadePlano VARCHAR(30),
                                             IN pTipoConsultaFonte INT, IN pMetodo INT,
                                             IN pChave1 VARCHAR(100), IN pChave2 VARCHAR(100), IN pChave3 VARCHAR(100))
BEGIN
    INSERT INTO CONSULTAFONTE (CFCODPROM, CFCODLOJA, CFUSUARIO, CFCODPLANO, CFSEQUENCIAL, CFVALIDPLANO, CFDATA,
                               CFCODFONTE, CFMETODO, CFCHAVE1, CFCHAVE2, CFCHAVE3)
    VALUES (pCodigoPromotora, pCodigoLoja, pUsuario, pCodigoPlano, pSequencial, pValidadePlano, NOW(),
            pTipoConsultaFonte, pMetodo, pChave1, pChave2, pChave3);
END //

-- A consulta mais recente com a mesma promotora, loja, fonte, método e chaves (chave vazia = qualquer).
DROP PROCEDURE IF EXISTS JD_SP_CONSULTAFONTE_CONSULTA //
CREATE PROCEDURE JD_SP_CONSULTAFONTE_CONSULTA(IN pCodigoPromotora INT, IN pCodigoLoja INT, IN pTipoConsultaFonte INT, IN pMetodo INT,
                                              IN pChave1 VARCHAR(100), IN pChave2 VARCHAR(100), IN pChave3 VARCHAR(100))
BEGIN
    SELECT CFID, CFCODPROM, CFCODLOJA, CFUSUARIO, CFDATA, CFCODFONTE, CFMETODO, CFCHAVE1, CFCHAVE2, CFCHAVE3
      FROM CONSULTAFONTE
     WHERE CFCODPROM = pCodigoPromotora AND CFCODLOJA = pCodigoLoja
       AND CFCODFONTE = pTipoConsultaFonte AND CFMETODO = pMetodo
       AND (pChave1 IS NULL OR pChave1 = '' OR CFCHAVE1 = pChave1)
       AND (pChave2 IS NULL OR pChave2 = '' OR CFCHAVE2 = pChave2)
       AND (pChave3 IS NULL OR pChave3 = '' OR CFCHAVE3 = pChave3)
     ORDER BY CFDATA DESC, CFID DESC;
END //

DROP PROCEDURE IF EXISTS JD_SP_CONSULTAFONTE_ID //
CREATE PROCEDURE JD_SP_CONSULTAFONTE_ID(IN pIDConsulta INT)
BEGIN
    SELECT CFID, CFCODPROM, CFCODLOJA, CFUSUARIO, CFDATA, CFCODFONTE, CFMETODO, CFCHAVE1, CFCHAVE2, CFCHAVE3
      FROM CONSULTAFONTE WHERE CFID = pIDConsulta;
END //

-- pLoginUsuario é quem pede a lista (não filtra); promotora 0, usuário, método 0 e chaves vazias = todos.
DROP PROCEDURE IF EXISTS JD_SP_CONSULTAFONTE_LISTA //
CREATE PROCEDURE JD_SP_CONSULTAFONTE_LISTA(IN pLoginUsuario VARCHAR(50), IN pCodigoPromotora INT, IN pUsuario VARCHAR(50), IN pMetodo INT,
                                           IN pChave1 VARCHAR(100), IN pChave2 VARCHAR(100), IN pChave3 VARCHAR(100))
BEGIN
    SELECT CFID, CFCODPROM, CFCODLOJA, CFUSUARIO, CFDATA, CFCODFONTE, CFMETODO, CFCHAVE1, CFCHAVE2, CFCHAVE3
      FROM CONSULTAFONTE
     WHERE (IFNULL(pCodigoPromotora, 0) = 0 OR CFCODPROM = pCodigoPromotora)
       AND (pUsuario IS NULL OR pUsuario = '' OR CFUSUARIO = pUsuario)
       AND (IFNULL(pMetodo, 0) = 0 OR CFMETODO = pMetodo)
       AND (pChave1 IS NULL OR pChave1 = '' OR CFCHAVE1 = pChave1)
       AND (pChave2 IS NULL OR pChave2 = '' OR CFCHAVE2 = pChave2)
       AND (pChave3 IS NULL OR pChave3 = '' OR CFCHAVE3 = pChave3)
     ORDER BY CFDATA DESC, CFID DESC;
END //

-- ---------------------------------------------------------------------------------------------
-- Lista restritiva
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_LISTARESTRITIVA_INCLUIR_V2 //
CREATE PROCEDURE JD_SP_LISTARESTRITIVA_INCLUIR_V2(IN pCpfCnpj VARCHAR(14), IN pSituacao CHAR(1), IN pTipoComando VARCHAR(20),
                                                  IN pLoginUsuario VARCHAR(50), IN pMotivo VARCHAR(500), IN pData DATETIME)
BEGIN
    INSERT INTO LISTARESTRITIVA (LRCGC, LRNRSEQ, LRSTATUS, LRTPCOM, LRUSUCAD, LRMOTIVO, LRDTCAD)
    SELECT pCpfCnpj, IFNULL(MAX(LRNRSEQ), 0) + 1, pSituacao, pTipoComando, pLoginUsuario, pMotivo, pData
      FROM LISTARESTRITIVA WHERE LRCGC = pCpfCnpj;
END //

-- pHistorico 'N': só o registro atual do documento; 'S': todo o histórico, o mais recente primeiro.
DROP PROCEDURE IF EXISTS JD_SP_LISTARESTRITIVA_CONSULTA_CPF_V3 //
CREATE PROCEDURE JD_SP_LISTARESTRITIVA_CONSULTA_CPF_V3(IN pCpfCnpj VARCHAR(14), IN pHistorico CHAR(1))
BEGIN
    DECLARE vLinhas INT DEFAULT IF(pHistorico = 'S', 2147483647, 1);
    SELECT LRID, LRCGC, LRDTCAD, LRUSUCAD, LRMOTIVO, LRNRSEQ, LRSTATUS, LRTPCOM
      FROM LISTARESTRITIVA WHERE LRCGC = pCpfCnpj
     ORDER BY LRNRSEQ DESC
     LIMIT vLinhas;
END //

-- O registro atual de cada documento da lista.
DROP PROCEDURE IF EXISTS JD_SP_LISTARESTRITIVA_CSV_V2 //
CREATE PROCEDURE JD_SP_LISTARESTRITIVA_CSV_V2()
BEGIN
    SELECT L.LRCGC, L.LRSTATUS, L.LRTPCOM, L.LRMOTIVO, L.LRUSUCAD, L.LRDTCAD
      FROM LISTARESTRITIVA L
     WHERE L.LRNRSEQ = (SELECT MAX(X.LRNRSEQ) FROM LISTARESTRITIVA X WHERE X.LRCGC = L.LRCGC)
     ORDER BY L.LRCGC;
END //

-- ---------------------------------------------------------------------------------------------
-- Não Perturbe
-- ---------------------------------------------------------------------------------------------

-- Captura o arquivo pNomeArquivo, uma linha por telefone: TELEFONE;CPF;EMPRESA;ORIGEM;DATA_BLOQUEIO;DATA_INICIO_BLOQUEIO
-- (datas AAAA-MM-DD; vazias = pData). Um telefone já listado é substituído. Devolve sempre uma linha CODERRO/MSGERRO
-- (MSGERRO vazia = capturado).
DROP PROCEDURE IF EXISTS JD_SP_NAOPERTURBE_CAPTURARARQUIVO //
CREATE PROCEDURE JD_SP_NAOPERTURBE_CAPTURARARQUIVO(IN pNomeArquivo VARCHAR(260), IN pData DATETIME)
captura: BEGIN
    DECLARE vTexto LONGTEXT;
    DECLARE vLinha TEXT;
    DECLARE vPos INT;
    DECLARE vQtd INT DEFAULT 0;

    IF EXISTS (SELECT 1 FROM NAOPERTURBE_ARQUIVO WHERE NANOMEARQ = pNomeArquivo) THEN
        SELECT 1 AS CODERRO, 'Arquivo já baixado!' AS MSGERRO;
        LEAVE captura;
    END IF;

    SET vTexto = FN_EXT_LER_ARQUIVO(pNomeArquivo);
    IF vTexto IS NULL THEN
        SELECT 2 AS CODERRO, CONCAT('Arquivo não encontrado: ', IFNULL(pNomeArquivo, '')) AS MSGERRO;
        LEAVE captura;
    END IF;

    WHILE vTexto <> '' DO
        SET vPos = LOCATE('\n', vTexto);
        SET vLinha = IF(vPos > 0, LEFT(vTexto, vPos - 1), vTexto);
        SET vTexto = IF(vPos > 0, SUBSTRING(vTexto, vPos + 1), '');
        IF TRIM(vLinha) <> '' THEN
            REPLACE INTO NAOPERTURBE (NPTELEFONE, NPCPF, NPEMPRESA, NPORIGEM, NPDTBLOQ, NPDTINIBLOQ, NPDTARQ, NPDTLNC,
                                      NPTPLNC, NPCODUSU, NPNOMEARQ)
            VALUES (FN_EXT_CAMPO(vLinha, 1), FN_EXT_CAMPO(vLinha, 2), FN_EXT_CAMPO(vLinha, 3), FN_EXT_CAMPO(vLinha, 4),
                    IFNULL(NULLIF(FN_EXT_CAMPO(vLinha, 5), ''), pData), IFNULL(NULLIF(FN_EXT_CAMPO(vLinha, 6), ''), pData),
                    pData, pData, 'A', 0, pNomeArquivo);
            SET vQtd = vQtd + 1;
        END IF;
    END WHILE;

    INSERT INTO NAOPERTURBE_ARQUIVO (NANOMEARQ, NADTCAPT, NAQTDLINHAS) VALUES (pNomeArquivo, pData, vQtd);
    SELECT 0 AS CODERRO, '' AS MSGERRO;
END //

-- Exportação (BCP QUERYOUT, parâmetros nomeados @LOGIN, @ORIGEM, @DDD nessa ordem): os telefones da origem e do DDD
-- (vazio = todos). LOGIN é quem pede a exportação (não filtra).
DROP PROCEDURE IF EXISTS JD_SP_NAOPERTURBE_EXTRAIRARQUIVO_V2 //
CREATE PROCEDURE JD_SP_NAOPERTURBE_EXTRAIRARQUIVO_V2(IN LOGIN VARCHAR(50), IN ORIGEM VARCHAR(50), IN DDD VARCHAR(4))
BEGIN
    SELECT NPTELEFONE, IFNULL(NPCPF, '') AS NPCPF, IFNULL(NPEMPRESA, '') AS NPEMPRESA, IFNULL(NPORIGEM, '') AS NPORIGEM,
           IFNULL(DATE_FORMAT(NPDTBLOQ, '%Y-%m-%d'), '') AS NPDTBLOQ, IFNULL(DATE_FORMAT(NPDTINIBLOQ, '%Y-%m-%d'), '') AS NPDTINIBLOQ
      FROM NAOPERTURBE
     WHERE (ORIGEM IS NULL OR ORIGEM = '' OR NPORIGEM = ORIGEM)
       AND (DDD IS NULL OR DDD = '' OR LEFT(NPTELEFONE, LENGTH(DDD)) = DDD)
     ORDER BY NPTELEFONE;
END //

-- Pelo telefone e pelo CPF (CPF vazio = qualquer). Datas sem valor saem como 2079-02-02 ("sem data").
DROP PROCEDURE IF EXISTS JD_SP_NAOPERTURBE_CONSULTAR_TELEFONE //
CREATE PROCEDURE JD_SP_NAOPERTURBE_CONSULTAR_TELEFONE(IN pNumeroTelefone VARCHAR(20), IN pCPF VARCHAR(14))
BEGIN
    SELECT COALESCE(NPDTARQ, '2079-02-02') AS NPDTARQ, COALESCE(NPDTBLOQ, '2079-02-02') AS NPDTBLOQ,
           COALESCE(NPDTINIBLOQ, '2079-02-02') AS NPDTINIBLOQ, NPDTLNC, NPEMPRESA, NPTELEFONE, NPCPF, NPORIGEM,
           NPTPLNC, NPCODUSU
      FROM NAOPERTURBE
     WHERE NPTELEFONE = pNumeroTelefone
       AND (pCPF IS NULL OR pCPF = '' OR NPCPF = pCPF);
END //

-- Retorno 1: o telefone já está na lista.
DROP PROCEDURE IF EXISTS JD_SP_NAOPERTURBE_INCLUIR //
CREATE PROCEDURE JD_SP_NAOPERTURBE_INCLUIR(IN pNumeroTelefone VARCHAR(20), IN pCPF VARCHAR(14), IN pOrigem VARCHAR(50),
                                           IN pEmpresa VARCHAR(100), IN pCodigoUsuario INT, IN pData DATETIME,
                                           OUT RETURN_VALUE INT)
BEGIN
    IF EXISTS (SELECT 1 FROM NAOPERTURBE WHERE NPTELEFONE = pNumeroTelefone) THEN
        SET RETURN_VALUE = 1;
    ELSE
        INSERT INTO NAOPERTURBE (NPTELEFONE, NPCPF, NPORIGEM, NPEMPRESA, NPDTARQ, NPDTBLOQ, NPDTINIBLOQ, NPDTLNC, NPTPLNC, NPCODUSU)
        VALUES (pNumeroTelefone, pCPF, pOrigem, pEmpresa, NULL, pData, pData, pData, 'I', pCodigoUsuario);
        SET RETURN_VALUE = 0;
    END IF;
END //

-- Retira o telefone da lista, registrando quem retirou e quando.
DROP PROCEDURE IF EXISTS JD_SP_NAOPERTURBE_EXCLUIR //
CREATE PROCEDURE JD_SP_NAOPERTURBE_EXCLUIR(IN pNumeroTelefone VARCHAR(20), IN pCodigoUsuario INT, IN pData DATETIME)
BEGIN
    INSERT INTO NAOPERTURBE_EXCLUSAO (NETELEFONE, NECPF, NEORIGEM, NECODUSU, NEDTEXC)
    SELECT NPTELEFONE, NPCPF, NPORIGEM, pCodigoUsuario, pData FROM NAOPERTURBE WHERE NPTELEFONE = pNumeroTelefone;
    DELETE FROM NAOPERTURBE WHERE NPTELEFONE = pNumeroTelefone;
END //

DROP PROCEDURE IF EXISTS JD_SP_NAOPERTURBE_FILTROS_CONSULTAR //
CREATE PROCEDURE JD_SP_NAOPERTURBE_FILTROS_CONSULTAR(IN pTipoFiltro VARCHAR(30))
BEGIN
    SELECT FLNPDESCR FROM FILTROS_NAOPERTURBE WHERE FLNPTIPO = pTipoFiltro ORDER BY FLNPDESCR;
END //

-- ---------------------------------------------------------------------------------------------
-- Dock
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_DOCK_MONETARIO_INCLUIR //
CREATE PROCEDURE JD_SP_DOCK_MONETARIO_INCLUIR(IN pIDArquivo INT, IN pNRLinha INT, IN pDataArquivo DATETIME, IN pCpf VARCHAR(14),
    IN pTipo_documento VARCHAR(20), IN pNumero_controle VARCHAR(50), IN pValor DOUBLE, IN pValor_futuro DOUBLE,
    IN pValor_cessao VARCHAR(30), IN pData_originacao VARCHAR(30), IN pData_primeiraparcela VARCHAR(30),
    IN pData_ultimaparcela VARCHAR(30), IN pNumero_parcelas VARCHAR(10), IN pValor_parcelas DOUBLE, IN pData_emissao VARCHAR(30),
    IN pVencimento VARCHAR(30), IN pValor_iof DOUBLE, IN pTaxajuros_remuneratorios DOUBLE, IN pTaxajuros_mora DOUBLE,
    IN pMulta DOUBLE, IN pTaxajuros_mensal DOUBLE, IN pTaxajuros_anual DOUBLE, IN pCet_mensal DOUBLE, IN pCet_anual DOUBLE,
    IN pCarencia_dias DOUBLE, IN pNome_estabelecimento VARCHAR(100))
BEGIN
    INSERT INTO DOCK_MONETARIO (DMIDARQ, DMNRLINHA, DMDTARQ, DMCPF, DMTPDOC, DMNRCONTROLE, DMVALOR, DMVLRFUTURO, DMVLRCESSAO,
                                DMDTORIGINACAO, DMDTPRIMPARC, DMDTULTPARC, DMNRPARCELAS, DMVLRPARCELAS, DMDTEMISSAO,
                                DMVENCIMENTO, DMVLRIOF, DMTXJRREMUN, DMTXJRMORA, DMMULTA, DMTXJRMENSAL, DMTXJRANUAL,
                                DMCETMENSAL, DMCETANUAL, DMCARENCIADIAS, DMNOMEESTAB)
    VALUES (pIDArquivo, pNRLinha, pDataArquivo, pCpf, pTipo_documento, pNumero_controle, pValor, pValor_futuro, pValor_cessao,
            pData_originacao, pData_primeiraparcela, pData_ultimaparcela, pNumero_parcelas, pValor_parcelas, pData_emissao,
            pVencimento, pValor_iof, pTaxajuros_remuneratorios, pTaxajuros_mora, pMulta, pTaxajuros_mensal, pTaxajuros_anual,
            pCet_mensal, pCet_anual, pCarencia_dias, pNome_estabelecimento);
END //

DROP PROCEDURE IF EXISTS JD_SP_DOCK_PORTADOR_INCLUIR //
CREATE PROCEDURE JD_SP_DOCK_PORTADOR_INCLUIR(IN pIDArquivo INT, IN pNRLinha INT, IN pDataArquivo DATETIME, IN pCpf VARCHAR(14),
    IN pUf VARCHAR(2), IN pNome VARCHAR(100), IN pEstado_civil VARCHAR(20), IN pSexo VARCHAR(2), IN pNacionalidade VARCHAR(50),
    IN pNome_mae VARCHAR(100), IN pNome_pai VARCHAR(100), IN pData_nascimento DATETIME, IN pNaturalidade VARCHAR(60),
    IN pUf_naturalidade VARCHAR(2), IN pProfissao VARCHAR(60), IN pRenda DOUBLE, IN pNome_empresa VARCHAR(100),
    IN pDDD_residencial VARCHAR(4), IN pTelefone_residencial VARCHAR(15), IN pDDD_celular VARCHAR(4),
    IN pTelefone_celular VARCHAR(15), IN pEmail VARCHAR(100), IN pTipo_documento VARCHAR(20), IN pNumero_documento VARCHAR(30),
    IN pOrgao_emissor VARCHAR(20), IN pData_emissao DATETIME, IN pUf_emissao VARCHAR(2), IN pLogradouro VARCHAR(100),
    IN pNumero VARCHAR(10), IN pComplemento VARCHAR(60), IN pBairro VARCHAR(60), IN pCidade VARCHAR(60),
    IN pData_vencimento_cartao VARCHAR(10), IN pNumero_cartao VARCHAR(30), IN pLimite_global DOUBLE)
BEGIN
    INSERT INTO DOCK_PORTADOR (DPIDARQ, DPNRLINHA, DPDTARQ, DPCPF, DPUF, DPNOME, DPESTCIVIL, DPSEXO, DPNACIONALIDADE, DPNOMEMAE,
                               DPNOMEPAI, DPDTNASC, DPNATURALIDADE, DPUFNATURALIDADE, DPPROFISSAO, DPRENDA, DPNOMEEMPRESA,
                               DPDDDRES, DPFONERES, DPDDDCEL, DPFONECEL, DPEMAIL, DPTPDOC, DPNRDOC, DPORGEMISSOR, DPDTEMISSAO,
                               DPUFEMISSAO, DPLOGRADOURO, DPNUMERO, DPCOMPLEMENTO, DPBAIRRO, DPCIDADE, DPDTVCTOCARTAO,
                               DPNRCARTAO, DPLIMITEGLOBAL)
    VALUES (pIDArquivo, pNRLinha, pDataArquivo, pCpf, pUf, pNome, pEstado_civil, pSexo, pNacionalidade, pNome_mae,
            pNome_pai, pData_nascimento, pNaturalidade, pUf_naturalidade, pProfissao, pRenda, pNome_empresa,
            pDDD_residencial, pTelefone_residencial, pDDD_celular, pTelefone_celular, pEmail, pTipo_documento, pNumero_documento,
            pOrgao_emissor, pData_emissao, pUf_emissao, pLogradouro, pNumero, pComplemento, pBairro, pCidade,
            pData_vencimento_cartao, pNumero_cartao, pLimite_global);
END //

-- ---------------------------------------------------------------------------------------------
-- Captura de pagamentos do empregador (conciliação) e glosa
-- ---------------------------------------------------------------------------------------------

-- Captura o arquivo de retorno do empregador do serviço pIdServico, uma linha por parcela:
-- NROPER;NRPARC;VALOR;TPMOV;TPSIT (TPMOV 'T'/'P', TPSIT 'C'/'N', como o empregador enviou). Registra o arquivo
-- (ARQUIVOS tipo 5 RetornoEmpregador, status 2), as linhas (ARQUIVO_DETALHE) e as confirmações (PARCELAS_CONFIRMACAO),
-- e liga o arquivo ao serviço, tudo ou nada: um erro desfaz a captura e chega ao chamador. Retorno 1: o arquivo já
-- foi capturado (e a captura não foi cancelada).
DROP PROCEDURE IF EXISTS JD_SP_EMPREGADOR_CAPTURAR_PAGAMENTOS_V31 //
CREATE PROCEDURE JD_SP_EMPREGADOR_CAPTURAR_PAGAMENTOS_V31(IN pIdServico INT, OUT RETURN_VALUE INT)
captura: BEGIN
    DECLARE vNome VARCHAR(260) DEFAULT FN_EXT_ARQUIVO_SERVICO(pIdServico);
    DECLARE vTexto LONGTEXT;
    DECLARE vLinha TEXT;
    DECLARE vPos INT;
    DECLARE vNrLinha INT DEFAULT 0;
    DECLARE vIdArq INT;
    DECLARE EXIT HANDLER FOR SQLEXCEPTION
    BEGIN
        ROLLBACK;
        RESIGNAL;
    END;

    SET RETURN_VALUE = 0;
    IF EXISTS (SELECT 1 FROM ARQUIVOS WHERE ARTPARQ = 5 AND ARNOMEARQ = vNome AND IFNULL(ARSTATUS, '') <> '6') THEN
        SET RETURN_VALUE = 1;
        LEAVE captura;
    END IF;

    SET vTexto = FN_EXT_LER_ARQUIVO(vNome);
    IF vTexto IS NULL THEN
        SET vNome = CONCAT('Arquivo não encontrado: ', vNome);
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = vNome;
    END IF;

    START TRANSACTION;
    INSERT INTO ARQUIVOS (ARTPARQ, ARSTATUS, ARDTCAPT, ARUSUCAPT, ARNOMEARQ, ARDTHRINI)
    SELECT 5, '2', NOW(), SELOGIN, vNome, NOW() FROM SERVICOS WHERE SEIDSERV = pIdServico;
    IF ROW_COUNT() = 0 THEN
        INSERT INTO ARQUIVOS (ARTPARQ, ARSTATUS, ARDTCAPT, ARNOMEARQ, ARDTHRINI) VALUES (5, '2', NOW(), vNome, NOW());
    END IF;
    SET vIdArq = LAST_INSERT_ID();

    WHILE vTexto <> '' DO
        SET vPos = LOCATE('\n', vTexto);
        SET vLinha = IF(vPos > 0, LEFT(vTexto, vPos - 1), vTexto);
        SET vTexto = IF(vPos > 0, SUBSTRING(vTexto, vPos + 1), '');
        SET vNrLinha = vNrLinha + 1;
        IF TRIM(vLinha) <> '' THEN
            INSERT INTO ARQUIVO_DETALHE (ADIDARQ, ADNRLINHA, ADLNHARQ, ADSTATUS) VALUES (vIdArq, vNrLinha, vLinha, '2');
            INSERT INTO PARCELAS_CONFIRMACAO (PCIDARQ, PCNRLINHA, PCIDSERV, PCNROPER, PCNRPARC, PCVLRCONF, PCTPMOV, PCTPSIT, PCDTCONF)
            VALUES (vIdArq, vNrLinha, pIdServico, FN_EXT_CAMPO(vLinha, 1), FN_EXT_CAMPO(vLinha, 2),
                    CAST(REPLACE(IFNULL(NULLIF(FN_EXT_CAMPO(vLinha, 3), ''), '0'), ',', '.') AS DOUBLE),
                    FN_EXT_CAMPO(vLinha, 4), FN_EXT_CAMPO(vLinha, 5), NOW());
        END IF;
    END WHILE;

    UPDATE ARQUIVOS SET ARDTHRFIM = NOW() WHERE ARIDARQ = vIdArq;
    UPDATE SERVICOS SET SEIDARQ = vIdArq WHERE SEIDSERV = pIdServico;
    COMMIT;
END //

-- Cancela a captura do arquivo: retira as confirmações e marca o arquivo 6 (Cancelado); o arquivo pode ser capturado
-- de novo.
DROP PROCEDURE IF EXISTS JD_SP_EMPREGADOR_CANCELAR_CAPTURA //
CREATE PROCEDURE JD_SP_EMPREGADOR_CANCELAR_CAPTURA(IN pIdArquivo INT)
BEGIN
    DELETE FROM PARCELAS_CONFIRMACAO WHERE PCIDARQ = pIdArquivo;
    UPDATE ARQUIVOS SET ARSTATUS = '6', ARDTHRFIM = NOW() WHERE ARIDARQ = pIdArquivo;
END //

-- As parcelas do arquivo com o empregador, o cliente e o valor confirmado.
DROP PROCEDURE IF EXISTS JD_SP_EMPREGADOR_RELATORIO_PAGAMENTOS_V7 //
CREATE PROCEDURE JD_SP_EMPREGADOR_RELATORIO_PAGAMENTOS_V7(IN pIdArquivo INT)
BEGIN
    SELECT PC.PCNRLINHA, PC.PCNROPER, PC.PCNRPARC, O.OPCODEMPR, E.EMNOMEEMP, C.CLCPF, C.CLNOMECLI, C.CLNRBENEF,
           P.PADTVCTO, (IFNULL(P.PAVLRPR, 0) + IFNULL(P.PAVLRJR, 0)) AS PAVLRPARC, PC.PCVLRCONF, PC.PCTPMOV, PC.PCTPSIT
      FROM PARCELAS_CONFIRMACAO PC
      LEFT JOIN OPERACAO O ON O.OPNROPER = PC.PCNROPER
      LEFT JOIN EMPREGADOR E ON E.EMCODEMPR = O.OPCODEMPR
      LEFT JOIN CLIENTE C ON C.CLCODCLI = O.OPCODCLI
      LEFT JOIN PARCELAS P ON P.PANROPER = PC.PCNROPER AND P.PANRPARC = PC.PCNRPARC
     WHERE PC.PCIDARQ = pIdArquivo
     ORDER BY PC.PCNRLINHA;
END //

DROP PROCEDURE IF EXISTS JD_SP_PARCELAS_CONFIRMACAO_CONSULTAR //
CREATE PROCEDURE JD_SP_PARCELAS_CONFIRMACAO_CONSULTAR(IN pIdArquivo INT)
BEGIN
    SELECT IFNULL(PCIDSERV, 0) AS PCIDSERV, PCIDARQ, PCNROPER, PCNRPARC, PCTPMOV, PCTPSIT, IFNULL(PCVLRCONF, 0) AS PCVLRCONF
      FROM PARCELAS_CONFIRMACAO WHERE PCIDARQ = pIdArquivo
     ORDER BY PCNRLINHA;
END //

-- Captura o arquivo de glosa do serviço pIdServico, uma linha por parcela glosada: NROPER;NRPARC;VALOR;MOTIVO.
-- Tudo ou nada: um erro desfaz as linhas já gravadas e chega ao chamador. Retorno 1: o arquivo já foi capturado.
DROP PROCEDURE IF EXISTS JD_SP_CAPTURA_GLOSA_V2 //
CREATE PROCEDURE JD_SP_CAPTURA_GLOSA_V2(IN pIdServico INT, OUT RETURN_VALUE INT)
captura: BEGIN
    DECLARE vNome VARCHAR(260) DEFAULT FN_EXT_ARQUIVO_SERVICO(pIdServico);
    DECLARE vTexto LONGTEXT;
    DECLARE vLinha TEXT;
    DECLARE vPos INT;
    DECLARE vNrLinha INT DEFAULT 0;
    DECLARE EXIT HANDLER FOR SQLEXCEPTION
    BEGIN
        ROLLBACK;
        RESIGNAL;
    END;

    SET RETURN_VALUE = 0;
    IF EXISTS (SELECT 1 FROM GLOSA WHERE GLNOMEARQ = vNome) THEN
        SET RETURN_VALUE = 1;
        LEAVE captura;
    END IF;

    SET vTexto = FN_EXT_LER_ARQUIVO(vNome);
    IF vTexto IS NULL THEN
        SET vNome = CONCAT('Arquivo não encontrado: ', vNome);
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = vNome;
    END IF;

    START TRANSACTION;
    WHILE vTexto <> '' DO
        SET vPos = LOCATE('\n', vTexto);
        SET vLinha = IF(vPos > 0, LEFT(vTexto, vPos - 1), vTexto);
        SET vTexto = IF(vPos > 0, SUBSTRING(vTexto, vPos + 1), '');
        SET vNrLinha = vNrLinha + 1;
        IF TRIM(vLinha) <> '' THEN
            INSERT INTO GLOSA (GLIDSERV, GLNOMEARQ, GLNRLINHA, GLNROPER, GLNRPARC, GLVLRGLOSA, GLMOTIVO, GLDTCAPT)
            VALUES (pIdServico, vNome, vNrLinha, FN_EXT_CAMPO(vLinha, 1), FN_EXT_CAMPO(vLinha, 2),
                    CAST(REPLACE(IFNULL(NULLIF(FN_EXT_CAMPO(vLinha, 3), ''), '0'), ',', '.') AS DOUBLE),
                    FN_EXT_CAMPO(vLinha, 4), NOW());
        END IF;
    END WHILE;
    COMMIT;
END //

-- ---------------------------------------------------------------------------------------------
-- Convênios de conciliação automática
-- ---------------------------------------------------------------------------------------------

-- Os convênios marcados (Ativo) e vigentes em pDataReferencia.
DROP PROCEDURE IF EXISTS IXTEREN_BACK_CONV_CONC_CONSULTA_ATIVOS_V1 //
CREATE PROCEDURE IXTEREN_BACK_CONV_CONC_CONSULTA_ATIVOS_V1(IN pDataReferencia DATETIME)
BEGIN
    SELECT Id, CriadoEm, AtualizadoEm, Codigo, Nome, Descricao, DiasCorridosAposDataCorte, UtilizaRemessaConsignacao,
           Sequencial, DataVigenciaInicio, DataVigenciaFim, DiaCorte, Layout
      FROM CONVENIO_CONCILIACAO
     WHERE Ativo = 1
       AND (DataVigenciaInicio IS NULL OR DATE(DataVigenciaInicio) <= DATE(pDataReferencia))
       AND (DataVigenciaFim IS NULL OR DATE(DataVigenciaFim) >= DATE(pDataReferencia))
     ORDER BY Sequencial, Id;
END //

-- Carrega a remessa do convênio no mês de referência: as parcelas em aberto dos empregadores do convênio que vencem
-- entre pInicioVigencia e pFimVigencia, por empregador (REMESSA_CONCILIACAO_DETALHE) e no total. Cria a remessa
-- (Pendente) ou, se ainda Pendente, recarrega; uma remessa já em outro status fica como está.
DROP PROCEDURE IF EXISTS IXTEREN_BACK_CONV_CONC_CARGA_DASHBOARD_V1 //
CREATE PROCEDURE IXTEREN_BACK_CONV_CONC_CARGA_DASHBOARD_V1(IN pIdConvenioConciliacao INT, IN pAnoReferencia INT, IN pMesReferencia INT,
                                                           IN pDataReferencia DATETIME, IN pInicioVigencia DATETIME,
                                                           IN pFimVigencia DATETIME, IN pDataRemessa DATETIME)
carga: BEGIN
    DECLARE vIdRemessa INT;
    DECLARE vStatus INT;

    SELECT Id, Status INTO vIdRemessa, vStatus FROM REMESSA_CONCILIACAO
     WHERE IdConvenioConciliacao = pIdConvenioConciliacao AND AnoReferencia = pAnoReferencia AND MesReferencia = pMesReferencia;

    IF vIdRemessa IS NULL THEN
        INSERT INTO REMESSA_CONCILIACAO (IdConvenioConciliacao, ConvenioId, CriadoEm, AnoReferencia, MesReferencia, DiaCorte,
                                         DataRemessa, DiaVigenciaInicial, DiaVigenciaFinal, Status, Layout)
        SELECT Id, ConvenioId, pDataReferencia, pAnoReferencia, pMesReferencia, DiaCorte, pDataRemessa, pInicioVigencia,
               pFimVigencia, 1, Layout
          FROM CONVENIO_CONCILIACAO WHERE Id = pIdConvenioConciliacao;
        IF ROW_COUNT() = 0 THEN
            LEAVE carga;
        END IF;
        SET vIdRemessa = LAST_INSERT_ID();
    ELSEIF vStatus <> 1 THEN
        LEAVE carga;
    END IF;

    DELETE FROM REMESSA_CONCILIACAO_DETALHE WHERE RemessaId = vIdRemessa;
    INSERT INTO REMESSA_CONCILIACAO_DETALHE (RemessaId, EmpregadorId, QuantidadeParcelas, ValorPagamentos)
    SELECT vIdRemessa, CE.EmpregadorId, COUNT(*), SUM(IFNULL(P.PAVLRPR, 0) + IFNULL(P.PAVLRJR, 0))
      FROM CONVENIO_CONCILIACAO_EMPREGADOR CE
      JOIN OPERACAO O ON O.OPCODEMPR = CE.EmpregadorId
      JOIN PARCELAS P ON P.PANROPER = O.OPNROPER
     WHERE CE.IdConvenioConciliacao = pIdConvenioConciliacao
       AND P.PADTLIQ IS NULL
       AND DATE(P.PADTVCTO) BETWEEN DATE(pInicioVigencia) AND DATE(pFimVigencia)
     GROUP BY CE.EmpregadorId;

    UPDATE REMESSA_CONCILIACAO R
       SET R.DataRemessa = pDataRemessa, R.DiaVigenciaInicial = pInicioVigencia, R.DiaVigenciaFinal = pFimVigencia,
           R.AtualizadoEm = pDataReferencia,
           R.QuantidadeParcelas = (SELECT IFNULL(SUM(D.QuantidadeParcelas), 0) FROM REMESSA_CONCILIACAO_DETALHE D WHERE D.RemessaId = vIdRemessa),
           R.ValorTotalPagamentos = (SELECT IFNULL(SUM(D.ValorPagamentos), 0) FROM REMESSA_CONCILIACAO_DETALHE D WHERE D.RemessaId = vIdRemessa),
           R.QuantidadeEmpregadores = (SELECT COUNT(*) FROM REMESSA_CONCILIACAO_DETALHE D WHERE D.RemessaId = vIdRemessa)
     WHERE R.Id = vIdRemessa;
END //

-- As remessas pendentes (Status 1) com data de remessa até pDataReferencia; convênio 0 = todos.
DROP PROCEDURE IF EXISTS IXTEREN_BACK_CONV_CONC_SEL_REM_PEND_V1 //
CREATE PROCEDURE IXTEREN_BACK_CONV_CONC_SEL_REM_PEND_V1(IN pIdConvenioConciliacao INT, IN pDataReferencia DATETIME)
BEGIN
    SELECT Id, IdConvenioConciliacao, ConvenioId, CriadoEm, AnoReferencia, MesReferencia, DiaCorte, DataRemessa,
           DiaVigenciaInicial, DiaVigenciaFinal, QuantidadeParcelas, ValorTotalPagamentos, QuantidadeEmpregadores,
           Status, ArquivoRemessaId, ServicoId, Layout
      FROM REMESSA_CONCILIACAO
     WHERE Status = 1
       AND (IFNULL(pIdConvenioConciliacao, 0) = 0 OR IdConvenioConciliacao = pIdConvenioConciliacao)
       AND DATE(DataRemessa) <= DATE(pDataReferencia)
     ORDER BY DataRemessa, Id;
END //

-- Muda o status da remessa que a consulta das pendentes dá nesse momento: a pendente (Status 1) com data de remessa até
-- pDataAtualizacao, a mais antiga primeiro; sem pendente, a mais recente do convênio. pIdArquivo 0 = mantém o arquivo.
DROP PROCEDURE IF EXISTS IXTEREN_BACK_CONV_UPD_STATUS_REM_V1 //
CREATE PROCEDURE IXTEREN_BACK_CONV_UPD_STATUS_REM_V1(IN pIdConvenio INT, IN pDataAtualizacao DATETIME, IN pStatusRemessa INT,
                                                     IN pIdArquivo INT)
BEGIN
    DECLARE vIdRemessa INT;

    SELECT Id INTO vIdRemessa FROM REMESSA_CONCILIACAO
     WHERE IdConvenioConciliacao = pIdConvenio AND Status = 1 AND DATE(DataRemessa) <= DATE(pDataAtualizacao)
     ORDER BY DataRemessa, Id
     LIMIT 1;
    IF vIdRemessa IS NULL THEN
        SELECT Id INTO vIdRemessa FROM REMESSA_CONCILIACAO
         WHERE IdConvenioConciliacao = pIdConvenio
         ORDER BY AnoReferencia DESC, MesReferencia DESC, Id DESC
         LIMIT 1;
    END IF;

    UPDATE REMESSA_CONCILIACAO
       SET Status = pStatusRemessa, AtualizadoEm = pDataAtualizacao,
           ArquivoRemessaId = IF(IFNULL(pIdArquivo, 0) = 0, ArquivoRemessaId, pIdArquivo)
     WHERE Id = vIdRemessa;
END //

DROP PROCEDURE IF EXISTS IXTEREN_BACK_CONV_INC_OCORRENCIA_V1 //
CREATE PROCEDURE IXTEREN_BACK_CONV_INC_OCORRENCIA_V1(IN pIdConvenio INT, IN pDataOcorrencia DATETIME, IN pTipoOcorrencia INT,
                                                     IN pTextoOcorrencia VARCHAR(4000))
BEGIN
    INSERT INTO OCORRENCIA_CONCILIACAO (IdConvenioConciliacao, DataOcorrencia, TipoOcorrencia, TextoOcorrencia)
    VALUES (pIdConvenio, pDataOcorrencia, pTipoOcorrencia, pTextoOcorrencia);
END //

DELIMITER ;
