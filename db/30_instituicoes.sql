-- Instituições: bancos e agências especiais (BoBanco), CEP (BoCep), fundos FIDC (BoFIDC; a tabela FIDC está em
-- 01_tabelas_comuns.sql) e convênios CIP com seus registros padrão IF (BoCip).

-- Bancos. JD_SP_BANCO_INCLUIR_V6 devolve o código criado.
DROP TABLE IF EXISTS BANCO;
CREATE TABLE BANCO (
    BCCODBANCO   INT          NOT NULL AUTO_INCREMENT,
    BCNOMEBANCO  VARCHAR(100) NULL,
    BCCNPJ       VARCHAR(14)  NULL,
    BCNRBANCO    VARCHAR(5)   NULL,
    BCNRAG       VARCHAR(10)  NULL,
    BCNRCC       VARCHAR(20)  NULL,
    BCNRCCDV     VARCHAR(2)   NULL,
    PRIMARY KEY (BCCODBANCO)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Agências especiais (nº do banco + nº da agência). Nenhum Bo grava; só a consulta de existência.
DROP TABLE IF EXISTS AGENCIA_ESPECIAL;
CREATE TABLE AGENCIA_ESPECIAL (
    AENRBANCO    VARCHAR(5)   NOT NULL,
    AENRAG       VARCHAR(10)  NOT NULL,
    PRIMARY KEY (AENRBANCO, AENRAG)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Endereços por CEP. Nenhum Bo grava; só a consulta.
DROP TABLE IF EXISTS CEP;
CREATE TABLE CEP (
    CENRCEP            VARCHAR(9)   NOT NULL,
    CELOGRADOURO       VARCHAR(100) NULL,
    CECIDADE           VARCHAR(60)  NULL,
    CEBAIRRO           VARCHAR(60)  NULL,
    CEUF               VARCHAR(2)   NULL,
    CETIPOLOG          VARCHAR(20)  NULL,
    CEPREPOSICAO       VARCHAR(10)  NULL,
    CECODIBGEMUNICIPIO VARCHAR(10)  NULL,
    PRIMARY KEY (CENRCEP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Registros CIP padrão IF (cabeçalho do emissor nas mensagens CIP).
DROP TABLE IF EXISTS CIP_PADRAO_IF;
CREATE TABLE CIP_PADRAO_IF (
    CPIDIFCIP      INT          NOT NULL AUTO_INCREMENT,
    CPISPBEMISSOR  VARCHAR(8)   NULL,
    CPISPBDEST     VARCHAR(8)   NULL,
    CPNUMCTRLEMIS  VARCHAR(20)  NULL,
    CPDOMSIST      VARCHAR(10)  NULL,
    PRIMARY KEY (CPIDIFCIP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Convênios CIP. O empregador (CCCODEMPR) e o registro padrão IF (CCIDIFCIP) do convênio não vêm da inclusão
-- nem da alteração (nenhum Bo os grava); JD_SP_CIP_CONSULTA_V5 lê por eles.
DROP TABLE IF EXISTS CIP_CONVENIO;
CREATE TABLE CIP_CONVENIO (
    CCIDCONVCIP         INT          NOT NULL AUTO_INCREMENT,
    CCNMCONVCIP         VARCHAR(100) NULL,
    CCIDENTCESP         VARCHAR(20)  NULL,
    CCIDENTPARTADM      VARCHAR(20)  NULL,
    CCNUMCONSIGENTE     VARCHAR(20)  NULL,
    CCNUMCONSIGENTEDIG  VARCHAR(5)   NULL,
    CCCODORGAO          VARCHAR(20)  NULL,
    CCCNPJBASEENTE      VARCHAR(14)  NULL,
    CCCODEMPR           INT          NULL,  -- EMPREGADOR.EMCODEMPR
    CCIDIFCIP           INT          NULL,  -- CIP_PADRAO_IF.CPIDIFCIP
    PRIMARY KEY (CCIDCONVCIP)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DELIMITER //

-- ---------------------------------------------------------------------------------------------
-- Bancos
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_BANCO_LISTA //
CREATE PROCEDURE JD_SP_BANCO_LISTA()
BEGIN
    SELECT BCCODBANCO, BCNOMEBANCO, BCCNPJ, BCNRBANCO, BCNRAG, BCNRCC, BCNRCCDV FROM BANCO ORDER BY BCCODBANCO;
END //

DROP PROCEDURE IF EXISTS JD_SP_BANCO_CONSULTA_CODIGO //
CREATE PROCEDURE JD_SP_BANCO_CONSULTA_CODIGO(IN pCodigoBanco INT)
BEGIN
    SELECT BCCODBANCO, BCNOMEBANCO, BCCNPJ, BCNRBANCO, BCNRAG, BCNRCC, BCNRCCDV FROM BANCO WHERE BCCODBANCO = pCodigoBanco;
END //

-- Código de retorno 0 = agência especial cadastrada, 1 = não.
DROP PROCEDURE IF EXISTS JD_SP_AGENCIA_ESPECIAL_CONSULTA //
CREATE PROCEDURE JD_SP_AGENCIA_ESPECIAL_CONSULTA(IN pNumeroBanco VARCHAR(5), IN pNumeroAgencia VARCHAR(10), OUT RETURN_VALUE INT)
BEGIN
    SET RETURN_VALUE = IF(EXISTS(SELECT 1 FROM AGENCIA_ESPECIAL WHERE AENRBANCO = pNumeroBanco AND AENRAG = pNumeroAgencia), 0, 1);
END //

DROP PROCEDURE IF EXISTS JD_SP_BANCO_ATUALIZAR_V3 //
CREATE PROCEDURE JD_SP_BANCO_ATUALIZAR_V3(IN pCodigoBanco INT, IN pNomeBanco VARCHAR(100), IN pNumeroBanco VARCHAR(5),
                                          IN pNumeroAgencia VARCHAR(10), IN pNumeroConta VARCHAR(20), IN pDVConta VARCHAR(2),
                                          IN pCNPJ VARCHAR(14))
BEGIN
    UPDATE BANCO SET BCNOMEBANCO = pNomeBanco, BCNRBANCO = pNumeroBanco, BCNRAG = pNumeroAgencia, BCNRCC = pNumeroConta,
                     BCNRCCDV = pDVConta, BCCNPJ = pCNPJ
     WHERE BCCODBANCO = pCodigoBanco;
END //

-- O último parâmetro devolve o código criado.
DROP PROCEDURE IF EXISTS JD_SP_BANCO_INCLUIR_V6 //
CREATE PROCEDURE JD_SP_BANCO_INCLUIR_V6(IN pNomeBanco VARCHAR(100), IN pNumeroBanco VARCHAR(5), IN pNumeroAgencia VARCHAR(10),
                                        IN pNumeroConta VARCHAR(20), IN pDVConta VARCHAR(2), IN pCNPJ VARCHAR(14),
                                        INOUT pCodigoBanco INT)
BEGIN
    INSERT INTO BANCO (BCNOMEBANCO, BCNRBANCO, BCNRAG, BCNRCC, BCNRCCDV, BCCNPJ)
    VALUES (pNomeBanco, pNumeroBanco, pNumeroAgencia, pNumeroConta, pDVConta, pCNPJ);
    SET pCodigoBanco = LAST_INSERT_ID();
END //

-- ---------------------------------------------------------------------------------------------
-- CEP
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_CEP_CONSULTAR_V2 //
CREATE PROCEDURE JD_SP_CEP_CONSULTAR_V2(IN pNumeroCEP VARCHAR(9))
BEGIN
    SELECT CENRCEP, CELOGRADOURO, CECIDADE, CEBAIRRO, CEUF, CETIPOLOG, CEPREPOSICAO, CECODIBGEMUNICIPIO
      FROM CEP WHERE CENRCEP = pNumeroCEP;
END //

-- ---------------------------------------------------------------------------------------------
-- FIDC
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_FIDC_CONSULTA_CODIGO_V2 //
CREATE PROCEDURE JD_SP_FIDC_CONSULTA_CODIGO_V2(IN pCodigo INT)
BEGIN
    SELECT FICODFIDC, FINOMEFIDC, FICNPJ, FIBANCO, FIAGENCIA, FICONTA, FIENDERECO, FICIDADE, FIUF, FICEP
      FROM FIDC WHERE FICODFIDC = pCodigo;
END //

DROP PROCEDURE IF EXISTS JD_SP_FIDC_LISTA_V2 //
CREATE PROCEDURE JD_SP_FIDC_LISTA_V2()
BEGIN
    SELECT FICODFIDC, FINOMEFIDC, FICNPJ, FIBANCO, FIAGENCIA, FICONTA, FIENDERECO, FICIDADE, FIUF, FICEP
      FROM FIDC ORDER BY FICODFIDC;
END //

-- pReqQtd 'S': só o total, no último parâmetro; 'N': a página de pMaxRows linhas a partir da linha pStartRow (1 = a primeira).
-- Filtro: parte do nome (vazio ou nulo = todos).
DROP PROCEDURE IF EXISTS JD_SP_FIDC_LISTA_PAG_V2 //
CREATE PROCEDURE JD_SP_FIDC_LISTA_PAG_V2(IN pNomeFIDC VARCHAR(100), IN pReqQtd CHAR(1), IN pStartRow INT, IN pMaxRows INT,
                                         INOUT pQtd INT)
BEGIN
    DECLARE vInicio INT DEFAULT GREATEST(IFNULL(pStartRow, 1), 1) - 1;
    DECLARE vLinhas INT DEFAULT IF(IFNULL(pMaxRows, 0) > 0, pMaxRows, 2147483647);
    IF pReqQtd = 'S' THEN
        SELECT COUNT(*) INTO pQtd FROM FIDC
         WHERE (pNomeFIDC IS NULL OR pNomeFIDC = '' OR FINOMEFIDC LIKE CONCAT('%', pNomeFIDC, '%'));
    ELSE
        SELECT FICODFIDC, FINOMEFIDC, FICNPJ, FIBANCO, FIAGENCIA, FICONTA, FIENDERECO, FICIDADE, FIUF, FICEP
          FROM FIDC
         WHERE (pNomeFIDC IS NULL OR pNomeFIDC = '' OR FINOMEFIDC LIKE CONCAT('%', pNomeFIDC, '%'))
         ORDER BY FICODFIDC
         LIMIT vInicio, vLinhas;
    END IF;
END //

DROP PROCEDURE IF EXISTS JD_SP_FIDC_INCLUIR_V3 //
CREATE PROCEDURE JD_SP_FIDC_INCLUIR_V3(IN pNome VARCHAR(100), IN pCNPJ VARCHAR(14), IN pBanco VARCHAR(5), IN pAgencia VARCHAR(10),
                                       IN pConta VARCHAR(20), IN pEndereco VARCHAR(100), IN pCidade VARCHAR(60), IN pUf VARCHAR(2),
                                       IN pCep VARCHAR(9))
BEGIN
    INSERT INTO FIDC (FINOMEFIDC, FICNPJ, FIBANCO, FIAGENCIA, FICONTA, FIENDERECO, FICIDADE, FIUF, FICEP)
    VALUES (pNome, pCNPJ, pBanco, pAgencia, pConta, pEndereco, pCidade, pUf, pCep);
END //

DROP PROCEDURE IF EXISTS JD_SP_FIDC_ALTERAR_V3 //
CREATE PROCEDURE JD_SP_FIDC_ALTERAR_V3(IN pCodigo INT, IN pNome VARCHAR(100), IN pCNPJ VARCHAR(14), IN pBanco VARCHAR(5),
                                       IN pAgencia VARCHAR(10), IN pConta VARCHAR(20), IN pEndereco VARCHAR(100),
                                       IN pCidade VARCHAR(60), IN pUf VARCHAR(2), IN pCep VARCHAR(9))
BEGIN
    UPDATE FIDC SET FINOMEFIDC = pNome, FICNPJ = pCNPJ, FIBANCO = pBanco, FIAGENCIA = pAgencia, FICONTA = pConta,
                    FIENDERECO = pEndereco, FICIDADE = pCidade, FIUF = pUf, FICEP = pCep
     WHERE FICODFIDC = pCodigo;
END //

-- ---------------------------------------------------------------------------------------------
-- Convênios CIP e registros padrão IF
-- ---------------------------------------------------------------------------------------------

-- Convênio(s) do empregador, com o registro padrão IF de cada um.
DROP PROCEDURE IF EXISTS JD_SP_CIP_CONSULTA_V5 //
CREATE PROCEDURE JD_SP_CIP_CONSULTA_V5(IN pCodigoEmpregador INT)
BEGIN
    SELECT CCIDCONVCIP, CCNMCONVCIP, CCIDENTCESP, CCIDENTPARTADM, CCNUMCONSIGENTE, CCNUMCONSIGENTEDIG, CCCODORGAO, CCCNPJBASEENTE,
           CPIDIFCIP, CPISPBEMISSOR, CPISPBDEST, CPNUMCTRLEMIS, CPDOMSIST
      FROM CIP_CONVENIO
      JOIN CIP_PADRAO_IF ON CPIDIFCIP = CCIDIFCIP
     WHERE CCCODEMPR = pCodigoEmpregador
     ORDER BY CCIDCONVCIP;
END //

-- pReqQtd 'S': só o total, no último parâmetro; 'N': a página de pMaxRows linhas a partir da linha pStartRow (1 = a primeira).
DROP PROCEDURE IF EXISTS JD_SP_CIP_CONV_CONSULTA_PAG_V2 //
CREATE PROCEDURE JD_SP_CIP_CONV_CONSULTA_PAG_V2(IN pReqQtd CHAR(1), IN pStartRow INT, IN pMaxRows INT, INOUT pQtd INT)
BEGIN
    DECLARE vInicio INT DEFAULT GREATEST(IFNULL(pStartRow, 1), 1) - 1;
    DECLARE vLinhas INT DEFAULT IF(IFNULL(pMaxRows, 0) > 0, pMaxRows, 2147483647);
    IF pReqQtd = 'S' THEN
        SELECT COUNT(*) INTO pQtd FROM CIP_CONVENIO;
    ELSE
        SELECT CCIDCONVCIP, CCNMCONVCIP, CCIDENTCESP, CCIDENTPARTADM, CCNUMCONSIGENTE, CCNUMCONSIGENTEDIG, CCCODORGAO, CCCNPJBASEENTE
          FROM CIP_CONVENIO
         ORDER BY CCIDCONVCIP
         LIMIT vInicio, vLinhas;
    END IF;
END //

DROP PROCEDURE IF EXISTS JD_SP_CIP_CONV_CONSULTA_COD_V1 //
CREATE PROCEDURE JD_SP_CIP_CONV_CONSULTA_COD_V1(IN pIdConvCip INT)
BEGIN
    SELECT CCIDCONVCIP, CCNMCONVCIP, CCIDENTCESP, CCIDENTPARTADM, CCNUMCONSIGENTE, CCNUMCONSIGENTEDIG, CCCODORGAO, CCCNPJBASEENTE
      FROM CIP_CONVENIO WHERE CCIDCONVCIP = pIdConvCip;
END //

-- pReqQtd 'S': só o total, no último parâmetro; 'N': a página de pMaxRows linhas a partir da linha pStartRow (1 = a primeira).
DROP PROCEDURE IF EXISTS JD_SP_CIPIF_CONSULTA_V2 //
CREATE PROCEDURE JD_SP_CIPIF_CONSULTA_V2(IN pReqQtd CHAR(1), IN pStartRow INT, IN pMaxRows INT, INOUT pQtd INT)
BEGIN
    DECLARE vInicio INT DEFAULT GREATEST(IFNULL(pStartRow, 1), 1) - 1;
    DECLARE vLinhas INT DEFAULT IF(IFNULL(pMaxRows, 0) > 0, pMaxRows, 2147483647);
    IF pReqQtd = 'S' THEN
        SELECT COUNT(*) INTO pQtd FROM CIP_PADRAO_IF;
    ELSE
        SELECT CPIDIFCIP, CPISPBEMISSOR, CPISPBDEST, CPNUMCTRLEMIS, CPDOMSIST
          FROM CIP_PADRAO_IF
         ORDER BY CPIDIFCIP
         LIMIT vInicio, vLinhas;
    END IF;
END //

DROP PROCEDURE IF EXISTS JD_SP_CIPIF_CONSULTA_COD_V1 //
CREATE PROCEDURE JD_SP_CIPIF_CONSULTA_COD_V1(IN pIdConvCipIf INT)
BEGIN
    SELECT CPIDIFCIP, CPISPBEMISSOR, CPISPBDEST, CPNUMCTRLEMIS, CPDOMSIST FROM CIP_PADRAO_IF WHERE CPIDIFCIP = pIdConvCipIf;
END //

DROP PROCEDURE IF EXISTS JD_SP_CIP_CONV_IF_ALTERAR_V1 //
CREATE PROCEDURE JD_SP_CIP_CONV_IF_ALTERAR_V1(IN pIdTabCipIf INT, IN pIspbEmissor VARCHAR(8), IN pIspbDest VARCHAR(8),
                                              IN pNumCtrlEmis VARCHAR(20), IN pDomSist VARCHAR(10))
BEGIN
    UPDATE CIP_PADRAO_IF SET CPISPBEMISSOR = pIspbEmissor, CPISPBDEST = pIspbDest, CPNUMCTRLEMIS = pNumCtrlEmis, CPDOMSIST = pDomSist
     WHERE CPIDIFCIP = pIdTabCipIf;
END //

DROP PROCEDURE IF EXISTS JD_SP_CIP_CONV_ALTERAR_V1 //
CREATE PROCEDURE JD_SP_CIP_CONV_ALTERAR_V1(IN pIdTabCip INT, IN pNomeConvenio VARCHAR(100), IN pIdentcEsp VARCHAR(20),
                                           IN pIdentPartAdm VARCHAR(20), IN pNumConsigEnte VARCHAR(20),
                                           IN pNumConsigEnteDig VARCHAR(5), IN pCodOrgao VARCHAR(20), IN pCNPJBaseEnte VARCHAR(14))
BEGIN
    UPDATE CIP_CONVENIO SET CCNMCONVCIP = pNomeConvenio, CCIDENTCESP = pIdentcEsp, CCIDENTPARTADM = pIdentPartAdm,
                            CCNUMCONSIGENTE = pNumConsigEnte, CCNUMCONSIGENTEDIG = pNumConsigEnteDig, CCCODORGAO = pCodOrgao,
                            CCCNPJBASEENTE = pCNPJBaseEnte
     WHERE CCIDCONVCIP = pIdTabCip;
END //

DROP PROCEDURE IF EXISTS JD_SP_CIP_CONVENIO_PADRAO_INCLUIR_V1 //
CREATE PROCEDURE JD_SP_CIP_CONVENIO_PADRAO_INCLUIR_V1(IN pIspbEmissor VARCHAR(8), IN pIspbDest VARCHAR(8), IN pNumCtrlEmis VARCHAR(20),
                                                      IN pDomSist VARCHAR(10))
BEGIN
    INSERT INTO CIP_PADRAO_IF (CPISPBEMISSOR, CPISPBDEST, CPNUMCTRLEMIS, CPDOMSIST) VALUES (pIspbEmissor, pIspbDest, pNumCtrlEmis, pDomSist);
END //

DROP PROCEDURE IF EXISTS JD_SP_CIP_CONVENIO_INCLUIR_V1 //
CREATE PROCEDURE JD_SP_CIP_CONVENIO_INCLUIR_V1(IN pNomeConvenio VARCHAR(100), IN pIdentcEsp VARCHAR(20), IN pIdentPartAdm VARCHAR(20),
                                               IN pNumConsigEnte VARCHAR(20), IN pNumConsigEnteDig VARCHAR(5), IN pCodOrgao VARCHAR(20),
                                               IN pCNPJBaseEnte VARCHAR(14))
BEGIN
    INSERT INTO CIP_CONVENIO (CCNMCONVCIP, CCIDENTCESP, CCIDENTPARTADM, CCNUMCONSIGENTE, CCNUMCONSIGENTEDIG, CCCODORGAO, CCCNPJBASEENTE)
    VALUES (pNomeConvenio, pIdentcEsp, pIdentPartAdm, pNumConsigEnte, pNumConsigEnteDig, pCodOrgao, pCNPJBaseEnte);
END //

DROP PROCEDURE IF EXISTS JD_SP_CIP_CONV_EXCLUIR_V1 //
CREATE PROCEDURE JD_SP_CIP_CONV_EXCLUIR_V1(IN pIdTabCip INT)
BEGIN
    DELETE FROM CIP_CONVENIO WHERE CCIDCONVCIP = pIdTabCip;
END //

DELIMITER ;
