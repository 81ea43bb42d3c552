-- Movimentos: baixa, estorno (parcela e operação), cancelamento de movimentação, créditos a devolver, renegociação e
-- seguro. Agem sobre OPERACAO, PARCELAS, EXTRATO_MOVIMENTACAO, EXTRATO_FINANCEIRO, OPERACAO_BENEFICIARIO e SEGURO
-- (db/01_tabelas_comuns.sql); as tabelas próprias da área ficam aqui.
--
-- Códigos de movimento gravados por esta área em PACODMOV/EXCODMOV (1 e 2 são os da alteração de vencimento,
-- TiposBack.TipoMovimentoParcela): 3 baixa com liquidação, 4 baixa parcial, 5 estorno de baixa.
-- Saldo devedor da parcela = PASLDXPR + PASLDXJR + PASLDXMR + PASLDXMLT + PASLDXIOC (Parcela.SaldoTotal); o pagamento
-- abate multa, mora, juros, IOC e principal, nessa ordem; a liquidação zera também PASLDXRAP. O movimento guarda em
-- EXVLM* quanto saiu de cada saldo, e o estorno/cancelamento devolve esses valores.
-- O indicador pFechamentoContabil ('S'/'N') chega às procedures, mas não há aqui tabela de fechamento contábil: sem uso.
--
-- Baixa por arquivo (BoBaixa.BaixarParcelas(int pIDArquivo, ...)): começa pelo T-SQL dado que cria a tabela #PARCELA_BXA
-- do SQL Server, que o MariaDB não executa; o fluxo para ali, por isso JD_SP_BAIXA_GravaLogBaixaLote,
-- JD_SP_BAIXA_GravaParcelaBaixa_V5, JD_SP_BAIXA_ExecutaBaixa_V13 e JD_SP_BAIXA_FinalizarArquivo não estão aqui.

-- Créditos a devolver ao cliente (BoCreditosDevolver). CDCNTRL: sequência por operação e parcela (MAX+1).
DROP TABLE IF EXISTS CREDITOS_DEVOLVER;
CREATE TABLE CREDITOS_DEVOLVER (
    CDNROPER     VARCHAR(20)  NOT NULL,
    CDNRPARC     INT          NOT NULL,
    CDCNTRL      INT          NOT NULL,
    CDVLRMOV     DOUBLE       NULL DEFAULT 0,
    CDDTMOV      DATETIME     NULL,             -- data do movimento original
    CDSTATUS     CHAR(1)      NOT NULL,         -- StatusCreditosDevolver (DefaultValue): 'P' pendente, 'D' devolvido
    CDDTDEV      DATETIME     NULL,             -- data da devolução
    CDOBS        VARCHAR(500) NULL,
    CDIDEXT      VARCHAR(100) NULL,             -- identificador externo
    CDCODUSU     INT          NULL DEFAULT 0,   -- usuário da inclusão
    CDCODUSUDEV  INT          NULL DEFAULT 0,   -- usuário da alteração de status
    PRIMARY KEY (CDNROPER, CDNRPARC, CDCNTRL)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Renegociações (BoRenegociacao). OGSTATUS: StatusReneg (1 Criada, 2 Liquidada, 3 Cancelada).
DROP TABLE IF EXISTS RENEG_OPERACAO;
CREATE TABLE RENEG_OPERACAO (
    OGID              INT           NOT NULL AUTO_INCREMENT,  -- saída de IXTEREN_SP_RENEG_OPERACAO_INCLUIR_V2
    OGNRPROP          INT           NULL DEFAULT 0,
    OGNROPER          VARCHAR(20)   NOT NULL,
    OGPROPOSALKEY     VARCHAR(100)  NULL,
    OGDTREF           DATETIME      NULL,
    OGDTVCTO          DATETIME      NULL,
    OGLINHADIGITAVEL  VARCHAR(100)  NULL,
    OGQRCODEURL       VARCHAR(1000) NULL,
    OGSTATUS          INT           NOT NULL,
    OGVLRRENEG        DOUBLE        NULL DEFAULT 0,
    OGDTSTATUS        DATETIME      NULL,     -- data da última mudança de status
    PRIMARY KEY (OGID),
    KEY RENEG_OPERACAO_IN1 (OGPROPOSALKEY)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Parcelas de uma renegociação.
DROP TABLE IF EXISTS RENEG_PARCELAS;
CREATE TABLE RENEG_PARCELAS (
    RPID        INT          NOT NULL,          -- RENEG_OPERACAO.OGID
    RPNROPER    VARCHAR(20)  NOT NULL,
    RPNRPARC    INT          NOT NULL,
    RPVLRPARC   DOUBLE       NULL DEFAULT 0,
    PRIMARY KEY (RPID, RPNROPER, RPNRPARC)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DELIMITER //

-- ---------------------------------------------------------------------------------------------
-- Baixa
-- ---------------------------------------------------------------------------------------------

-- Baixa de uma parcela. pTipoMovimento: TipoMovimentoBaixa (1 liquidação, 2 parcial). Devolve em RETURN_VALUE 0 ou o
-- código de erro que DispatcherBaixa.DescricaoErroBaixa traduz. pHistoricoFinanceiro NULL (só na baixa por empregador,
-- que não recebe histórico) grava o movimento sem histórico.
DROP PROCEDURE IF EXISTS JD_SP_BAIXA_BaixaParcela_V20 //
CREATE PROCEDURE JD_SP_BAIXA_BaixaParcela_V20(IN pNumeroContrato VARCHAR(20), IN pNumeroParcela INT, IN pValorPago DOUBLE,
                                              IN pDataMovimento DATETIME, IN pTipoMovimento INT, IN pHistoricoFinanceiro INT,
                                              IN pCodigoUsuario INT, IN pNumeroBoleto INT, IN pDataLancamento DATETIME,
                                              IN pFechamentoContabil CHAR(1), OUT RETURN_VALUE INT)
baixa: BEGIN
    DECLARE vDataMov DATE DEFAULT DATE(pDataMovimento);
    DECLARE vCodCli INT;
    DECLARE vDtBase DATETIME;
    DECLARE vCntrl INT;
    DECLARE vDtLiq, vDtUltMov DATETIME;
    DECLARE vPR, vJR, vMR, vMLT, vIOC, vRAP, vSaldo DOUBLE;
    DECLARE vResto, vPgPR, vPgJR, vPgMR, vPgMLT, vPgIOC, vPgRAP DOUBLE DEFAULT 0;
    DECLARE vLiquida TINYINT DEFAULT 0;

    SET RETURN_VALUE = 0;

    IF NOT EXISTS (SELECT 1 FROM OPERACAO WHERE OPNROPER = pNumeroContrato) THEN
        SET RETURN_VALUE = 31; LEAVE baixa;
    END IF;
    SELECT OPCODCLI, OPDTBASE INTO vCodCli, vDtBase FROM OPERACAO WHERE OPNROPER = pNumeroContrato;
    IF NOT EXISTS (SELECT 1 FROM CLIENTE WHERE CLCODCLI = vCodCli) THEN
        SET RETURN_VALUE = 32; LEAVE baixa;
    END IF;

    IF NOT EXISTS (SELECT 1 FROM PARCELAS WHERE PANROPER = pNumeroContrato AND PANRPARC = pNumeroParcela) THEN
        SET RETURN_VALUE = 11; LEAVE baixa;
    END IF;
    SELECT PACNTRL, PADTLIQ, PADTMOV, COALESCE(PASLDXPR, 0), COALESCE(PASLDXJR, 0), COALESCE(PASLDXMR, 0),
           COALESCE(PASLDXMLT, 0), COALESCE(PASLDXIOC, 0), COALESCE(PASLDXRAP, 0)
      INTO vCntrl, vDtLiq, vDtUltMov, vPR, vJR, vMR, vMLT, vIOC, vRAP
      FROM PARCELAS WHERE PANROPER = pNumeroContrato AND PANRPARC = pNumeroParcela FOR UPDATE;

    IF vDtLiq IS NOT NULL THEN
        SET RETURN_VALUE = 3; LEAVE baixa;
    END IF;
    IF pHistoricoFinanceiro IS NOT NULL AND NOT EXISTS (SELECT 1 FROM HISTFIN WHERE HFCODMOV = pHistoricoFinanceiro) THEN
        SET RETURN_VALUE = 7; LEAVE baixa;
    END IF;
    IF vDataMov > DATE(pDataLancamento) THEN
        SET RETURN_VALUE = 9; LEAVE baixa;
    END IF;
    IF vDtBase IS NOT NULL AND vDataMov <= DATE(vDtBase) THEN
        SET RETURN_VALUE = 12; LEAVE baixa;
    END IF;
    IF vDtUltMov IS NOT NULL AND vDataMov < DATE(vDtUltMov) THEN
        SET RETURN_VALUE = 13; LEAVE baixa;
    END IF;
    IF DAYOFWEEK(vDataMov) IN (1, 7) OR EXISTS (SELECT 1 FROM FERIADOS WHERE FEDTFER = vDataMov) THEN
        SET RETURN_VALUE = 28; LEAVE baixa;
    END IF;

    SET vSaldo = ROUND(vPR + vJR + vMR + vMLT + vIOC, 2);
    IF pTipoMovimento = 2 THEN
        IF COALESCE(pValorPago, 0) <= 0 THEN
            SET RETURN_VALUE = 6; LEAVE baixa;
        END IF;
        IF ROUND(pValorPago, 2) > vSaldo THEN
            SET RETURN_VALUE = 16; LEAVE baixa;
        END IF;
    ELSEIF ROUND(COALESCE(pValorPago, 0), 2) < vSaldo THEN
        SET RETURN_VALUE = 2; LEAVE baixa;
    END IF;
    SET vLiquida = ROUND(pValorPago, 2) >= vSaldo;

    -- O valor pago abate multa, mora, juros, IOC e principal; na liquidação o que sobra é excedente.
    SET vResto = pValorPago;
    SET vPgMLT = LEAST(vMLT, vResto); SET vResto = vResto - vPgMLT;
    SET vPgMR = LEAST(vMR, vResto);   SET vResto = vResto - vPgMR;
    SET vPgJR = LEAST(vJR, vResto);   SET vResto = vResto - vPgJR;
    SET vPgIOC = LEAST(vIOC, vResto); SET vResto = vResto - vPgIOC;
    SET vPgPR = LEAST(vPR, vResto);   SET vResto = vResto - vPgPR;
    IF vLiquida THEN
        SET vPgPR = vPR, vPgJR = vJR, vPgMR = vMR, vPgMLT = vMLT, vPgIOC = vIOC, vPgRAP = vRAP;
    END IF;

    UPDATE PARCELAS
       SET PACNTRL = vCntrl + 1, PADTMOV = vDataMov, PACODMOV = IF(vLiquida, 3, 4), PAVLRMOV = pValorPago,
           PACODHFIN = COALESCE(pHistoricoFinanceiro, 0), PAVLRPAGO = COALESCE(PAVLRPAGO, 0) + pValorPago, PADTPAG = vDataMov,
           PADTLIQ = IF(vLiquida, vDataMov, NULL), PASLDXPR = vPR - vPgPR, PASLDXJR = vJR - vPgJR, PASLDXMR = vMR - vPgMR,
           PASLDXMLT = vMLT - vPgMLT, PASLDXIOC = vIOC - vPgIOC, PASLDXRAP = vRAP - vPgRAP, PACODUSU = pCodigoUsuario,
           PANRBOLETO = pNumeroBoleto
     WHERE PANROPER = pNumeroContrato AND PANRPARC = pNumeroParcela;

    INSERT INTO EXTRATO_MOVIMENTACAO (EXDTREF, EXNROPER, EXNRPARC, EXCNTRL, EXNRBOLETO, EXCODMOV, EXDTLNC, EXVLMPR, EXVLMJR,
                                      EXVLMMR, EXVLMMLT, EXVLMIOC, EXVLMRAP, EXVLMEXC, EXCODUSU, EXDTMOV, EXVLRMOV, EXCODHFIN)
    VALUES (vDataMov, pNumeroContrato, pNumeroParcela, vCntrl + 1, pNumeroBoleto, IF(vLiquida, 3, 4), DATE(pDataLancamento),
            vPgPR, vPgJR, vPgMR, vPgMLT, vPgIOC, vPgRAP, GREATEST(vResto, 0), pCodigoUsuario, vDataMov, pValorPago,
            COALESCE(pHistoricoFinanceiro, 0));

    INSERT INTO EXTRATO_FINANCEIRO (EFNROPER, EFNRPARC, EFCNTRL, EFCODHFIN, EFDTMOV, EFVLRMOV, EFDTLNC, EFCODUSU, EFNRBOLETO)
    VALUES (pNumeroContrato, pNumeroParcela, vCntrl + 1, COALESCE(pHistoricoFinanceiro, 0), vDataMov, pValorPago,
            DATE(pDataLancamento), pCodigoUsuario, pNumeroBoleto);

    IF vLiquida THEN
        UPDATE OPERACAO
           SET OPPARCLIQ = COALESCE(OPPARCLIQ, 0) + 1,
               OPDTLIQ = IF(EXISTS (SELECT 1 FROM PARCELAS WHERE PANROPER = pNumeroContrato AND PADTLIQ IS NULL), NULL, vDataMov)
         WHERE OPNROPER = pNumeroContrato;
    END IF;
END //

-- Baixa das parcelas que o empregador confirmou no arquivo (PARCELAS_CONFIRMACAO com PCTPSIT 'C' e valor): cada uma
-- passa pela baixa de parcela (PCTPMOV 'P' = parcial, senão liquidação); as que a baixa recusa ficam como estão.
DROP PROCEDURE IF EXISTS JD_SP_BAIXA_BaixaEmpregador_V16 //
CREATE PROCEDURE JD_SP_BAIXA_BaixaEmpregador_V16(IN pIDArquivo INT, IN pDataMovimento DATETIME, IN pCodigoUsuario INT,
                                                 IN pNumeroBoleto INT, IN pDataProcessamento DATETIME, IN pFechamentoContabil CHAR(1))
BEGIN
    DECLARE vFim TINYINT DEFAULT 0;
    DECLARE vNrOper VARCHAR(20);
    DECLARE vNrParc INT;
    DECLARE vTpMov VARCHAR(3);
    DECLARE vValor DOUBLE;
    DECLARE vRetorno INT;
    DECLARE cConfirmadas CURSOR FOR
        SELECT PCNROPER, PCNRPARC, PCTPMOV, PCVLRCONF FROM PARCELAS_CONFIRMACAO
         WHERE PCIDARQ = pIDArquivo AND PCTPSIT = 'C' AND PCVLRCONF > 0
         ORDER BY PCNRLINHA;
    DECLARE CONTINUE HANDLER FOR NOT FOUND SET vFim = 1;

    OPEN cConfirmadas;
    ler: LOOP
        FETCH cConfirmadas INTO vNrOper, vNrParc, vTpMov, vValor;
        IF vFim THEN
            LEAVE ler;
        END IF;
        CALL JD_SP_BAIXA_BaixaParcela_V20(vNrOper, vNrParc, vValor, pDataMovimento, IF(vTpMov = 'P', 2, 1), NULL,
                                          pCodigoUsuario, pNumeroBoleto, pDataProcessamento, pFechamentoContabil, vRetorno);
    END LOOP;
    CLOSE cConfirmadas;
END //

-- ---------------------------------------------------------------------------------------------
-- Estorno de parcela e cancelamento de movimentação
-- ---------------------------------------------------------------------------------------------

-- Estorna a última baixa (não estornada nem cancelada) da parcela: devolve os saldos, desfaz a liquidação, marca o
-- movimento estornado e lança o estorno (código 5) nos extratos com o histórico de estorno. Devolve PECODERRO (0 = ok) e
-- PEDESCRERRO. pNumeroBoleto e o último valor (30, sem nome no chamador) não têm uso aqui.
DROP PROCEDURE IF EXISTS JD_SP_ESTORNO_ESTORNARPARCELA_V13 //
CREATE PROCEDURE JD_SP_ESTORNO_ESTORNARPARCELA_V13(IN pNumeroContrato VARCHAR(20), IN pNumeroParcela INT, IN pHistoricoFinanceiro INT,
                                                   IN pDataEstorno DATETIME, IN pDataEfetivacao DATETIME, IN pCodigoUsuario INT,
                                                   IN pNumeroBoleto INT, IN pDataLancamento DATETIME, IN pFechamentoContabil CHAR(1),
                                                   IN pPrazo INT)
BEGIN
    DECLARE vCodErro INT DEFAULT 0;
    DECLARE vDescErro VARCHAR(200) DEFAULT '';
    DECLARE vCntrl, vIdMov, vCodMov INT;
    DECLARE vDtMov DATETIME;
    DECLARE vValor, vPR, vJR, vMR, vMLT, vIOC, vRAP DOUBLE;

    estorno: BEGIN
        IF NOT EXISTS (SELECT 1 FROM PARCELAS WHERE PANROPER = pNumeroContrato AND PANRPARC = pNumeroParcela) THEN
            SET vCodErro = 1, vDescErro = 'Parcela não localizada!'; LEAVE estorno;
        END IF;
        SELECT PACNTRL INTO vCntrl FROM PARCELAS WHERE PANROPER = pNumeroContrato AND PANRPARC = pNumeroParcela FOR UPDATE;

        SELECT MAX(EXID) INTO vIdMov FROM EXTRATO_MOVIMENTACAO
         WHERE EXNROPER = pNumeroContrato AND EXNRPARC = pNumeroParcela AND EXCODMOV IN (3, 4)
           AND EXESTORNADO = 'N' AND EXCANCELADO = 'N';
        IF vIdMov IS NULL THEN
            SET vCodErro = 2, vDescErro = 'Parcela não possui baixa a estornar!'; LEAVE estorno;
        END IF;
        IF NOT EXISTS (SELECT 1 FROM HISTFIN WHERE HFCODMOV = pHistoricoFinanceiro) THEN
            SET vCodErro = 3, vDescErro = 'Histórico Financeiro de estorno inválido!'; LEAVE estorno;
        END IF;
        SELECT EXCODMOV, EXDTMOV, EXVLRMOV, EXVLMPR, EXVLMJR, EXVLMMR, EXVLMMLT, EXVLMIOC, EXVLMRAP
          INTO vCodMov, vDtMov, vValor, vPR, vJR, vMR, vMLT, vIOC, vRAP
          FROM EXTRATO_MOVIMENTACAO WHERE EXID = vIdMov;
        IF DATE(pDataEstorno) < DATE(vDtMov) THEN
            SET vCodErro = 4, vDescErro = 'Data do Estorno não pode ser anterior à data da baixa!'; LEAVE estorno;
        END IF;
        IF DATE(pDataEstorno) > DATE(pDataLancamento) THEN
            SET vCodErro = 5, vDescErro = 'Data do Estorno não pode ser maior que a data do sistema!'; LEAVE estorno;
        END IF;

        UPDATE PARCELAS
           SET PACNTRL = vCntrl + 1, PADTMOV = DATE(pDataEstorno), PACODMOV = 5, PAVLRMOV = vValor,
               PACODHFIN = pHistoricoFinanceiro, PAVLRPAGO = COALESCE(PAVLRPAGO, 0) - vValor, PADTLIQ = NULL,
               PASLDXPR = COALESCE(PASLDXPR, 0) + vPR, PASLDXJR = COALESCE(PASLDXJR, 0) + vJR,
               PASLDXMR = COALESCE(PASLDXMR, 0) + vMR, PASLDXMLT = COALESCE(PASLDXMLT, 0) + vMLT,
               PASLDXIOC = COALESCE(PASLDXIOC, 0) + vIOC, PASLDXRAP = COALESCE(PASLDXRAP, 0) + vRAP,
               PACODUSU = pCodigoUsuario
         WHERE PANROPER = pNumeroContrato AND PANRPARC = pNumeroParcela;

        UPDATE EXTRATO_MOVIMENTACAO SET EXESTORNADO = 'S' WHERE EXID = vIdMov;

        INSERT INTO EXTRATO_MOVIMENTACAO (EXDTREF, EXNROPER, EXNRPARC, EXCNTRL, EXNRBOLETO, EXCODMOV, EXDTLNC, EXVLMPR, EXVLMJR,
                                          EXVLMMR, EXVLMMLT, EXVLMIOC, EXVLMRAP, EXCODUSU, EXDTMOV, EXVLRMOV, EXCODHFIN)
        VALUES (DATE(pDataEfetivacao), pNumeroContrato, pNumeroParcela, vCntrl + 1, pNumeroBoleto, 5, DATE(pDataLancamento),
                vPR, vJR, vMR, vMLT, vIOC, vRAP, pCodigoUsuario, DATE(pDataEstorno), vValor, pHistoricoFinanceiro);

        INSERT INTO EXTRATO_FINANCEIRO (EFNROPER, EFNRPARC, EFCNTRL, EFCODHFIN, EFDTMOV, EFVLRMOV, EFDTLNC, EFCODUSU, EFNRBOLETO)
        VALUES (pNumeroContrato, pNumeroParcela, vCntrl + 1, pHistoricoFinanceiro, DATE(pDataEstorno), vValor,
                DATE(pDataLancamento), pCodigoUsuario, pNumeroBoleto);

        IF vCodMov = 3 THEN
            UPDATE OPERACAO SET OPPARCLIQ = GREATEST(COALESCE(OPPARCLIQ, 0) - 1, 0), OPDTLIQ = NULL
             WHERE OPNROPER = pNumeroContrato;
        END IF;
    END;

    SELECT vCodErro AS PECODERRO, vDescErro AS PEDESCRERRO;
END //

-- Cancela a movimentação de baixa pControle da parcela como se não tivesse havido: devolve os saldos, desfaz a
-- liquidação, marca o movimento cancelado (com o motivo) e apaga o seu lançamento no extrato financeiro; se a parcela
-- estava liquidada, a operação deixa de contá-la. Devolve TMCODERRO (0 = ok) e TMDESCERRO. pNumeroBoleto e
-- pDataLancamento não têm uso aqui.
DROP PROCEDURE IF EXISTS JD_SP_EXMOV_CancelarMovimentacao_V7 //
CREATE PROCEDURE JD_SP_EXMOV_CancelarMovimentacao_V7(IN pNumeroContrato VARCHAR(20), IN pNumeroParcela INT, IN pControle INT,
                                                     IN pNumeroBoleto INT, IN pMotivo VARCHAR(200), IN pCodigoUsuario INT,
                                                     IN pDataLancamento DATETIME, IN pFechamentoContabil CHAR(1))
BEGIN
    DECLARE vCodErro INT DEFAULT 0;
    DECLARE vDescErro VARCHAR(200) DEFAULT '';
    DECLARE vIdMov, vCodMov INT;
    DECLARE vDtLiq DATETIME;
    DECLARE vValor, vPR, vJR, vMR, vMLT, vIOC, vRAP DOUBLE;

    cancelamento: BEGIN
        IF NOT EXISTS (SELECT 1 FROM PARCELAS WHERE PANROPER = pNumeroContrato AND PANRPARC = pNumeroParcela) THEN
            SET vCodErro = 1, vDescErro = 'Parcela não localizada!'; LEAVE cancelamento;
        END IF;
        SELECT MAX(EXID) INTO vIdMov FROM EXTRATO_MOVIMENTACAO
         WHERE EXNROPER = pNumeroContrato AND EXNRPARC = pNumeroParcela AND EXCNTRL = pControle AND EXCANCELADO = 'N';
        IF vIdMov IS NULL THEN
            SET vCodErro = 2, vDescErro = 'Movimentação não localizada!'; LEAVE cancelamento;
        END IF;
        SELECT EXCODMOV, EXVLRMOV, EXVLMPR, EXVLMJR, EXVLMMR, EXVLMMLT, EXVLMIOC, EXVLMRAP
          INTO vCodMov, vValor, vPR, vJR, vMR, vMLT, vIOC, vRAP
          FROM EXTRATO_MOVIMENTACAO WHERE EXID = vIdMov;
        IF vCodMov NOT IN (3, 4) OR EXISTS (SELECT 1 FROM EXTRATO_MOVIMENTACAO WHERE EXID = vIdMov AND EXESTORNADO = 'S') THEN
            SET vCodErro = 3, vDescErro = 'Somente movimentação de baixa não estornada pode ser cancelada!'; LEAVE cancelamento;
        END IF;
        SELECT PADTLIQ INTO vDtLiq FROM PARCELAS WHERE PANROPER = pNumeroContrato AND PANRPARC = pNumeroParcela FOR UPDATE;

        UPDATE PARCELAS
           SET PAVLRPAGO = COALESCE(PAVLRPAGO, 0) - vValor, PADTLIQ = NULL,
               PASLDXPR = COALESCE(PASLDXPR, 0) + vPR, PASLDXJR = COALESCE(PASLDXJR, 0) + vJR,
               PASLDXMR = COALESCE(PASLDXMR, 0) + vMR, PASLDXMLT = COALESCE(PASLDXMLT, 0) + vMLT,
               PASLDXIOC = COALESCE(PASLDXIOC, 0) + vIOC, PASLDXRAP = COALESCE(PASLDXRAP, 0) + vRAP,
               PACODUSU = pCodigoUsuario
         WHERE PANROPER = pNumeroContrato AND PANRPARC = pNumeroParcela;

        UPDATE EXTRATO_MOVIMENTACAO SET EXCANCELADO = 'S', EXMOTIVO = pMotivo WHERE EXID = vIdMov;

        DELETE FROM EXTRATO_FINANCEIRO WHERE EFNROPER = pNumeroContrato AND EFNRPARC = pNumeroParcela AND EFCNTRL = pControle;

        IF vDtLiq IS NOT NULL THEN
            UPDATE OPERACAO SET OPPARCLIQ = GREATEST(COALESCE(OPPARCLIQ, 0) - 1, 0), OPDTLIQ = NULL
             WHERE OPNROPER = pNumeroContrato;
        END IF;
    END;

    SELECT vCodErro AS TMCODERRO, vDescErro AS TMDESCERRO;
END //

-- ---------------------------------------------------------------------------------------------
-- Estorno da operação
-- ---------------------------------------------------------------------------------------------

-- Operação inexistente: nenhuma tabela (o dispatcher lança NotFoundException). Senão uma linha com TMCRITICA vazia
-- (permite) ou com o motivo da recusa: já estornada, data antes da data base, ou liberação (OPERACAO_BENEFICIARIO.OBCODLIB)
-- cujo histórico não tem histórico de estorno vinculado (HISTFIN.HFCODMOVLNC) cadastrado.
DROP PROCEDURE IF EXISTS JD_SP_ESTOPER_PermiteEstorno_V3 //
CREATE PROCEDURE JD_SP_ESTOPER_PermiteEstorno_V3(IN pNumeroContrato VARCHAR(20), IN pDataEstorno DATETIME, IN pFechamentoContabil CHAR(1))
BEGIN
    DECLARE vCritica VARCHAR(300) DEFAULT '';
    DECLARE vEstorno CHAR(1);
    DECLARE vDtBase DATETIME;
    DECLARE vHistLib INT;

    IF EXISTS (SELECT 1 FROM OPERACAO WHERE OPNROPER = pNumeroContrato) THEN
        SELECT COALESCE(OPESTORNO, 'N'), OPDTBASE INTO vEstorno, vDtBase FROM OPERACAO WHERE OPNROPER = pNumeroContrato;
        SELECT MIN(B.OBCODLIB) INTO vHistLib
          FROM OPERACAO_BENEFICIARIO B
          LEFT JOIN HISTFIN H ON H.HFCODMOV = B.OBCODLIB
          LEFT JOIN HISTFIN E ON E.HFCODMOV = H.HFCODMOVLNC
         WHERE B.OBNROPER = pNumeroContrato AND E.HFCODMOV IS NULL;

        IF vEstorno <> 'N' THEN
            SET vCritica = 'Operação já estornada!';
        ELSEIF vDtBase IS NOT NULL AND DATE(pDataEstorno) < DATE(vDtBase) THEN
            SET vCritica = 'Data do Estorno não pode ser anterior à Data Base da Operação!';
        ELSEIF vHistLib IS NOT NULL THEN
            SET vCritica = CONCAT('Não existe histórico financeiro de estorno para o histórico de liberação ', vHistLib, '!');
        END IF;

        SELECT vCritica AS TMCRITICA;
    END IF;
END //

-- Estorna a operação ainda não estornada: OPESTORNO 'S', um lançamento no extrato financeiro por beneficiário com o
-- histórico de estorno vinculado ao da liberação, e o seguro cancelado.
DROP PROCEDURE IF EXISTS JD_SP_ESTOPER_ESTORNAROPERACAO_V7 //
CREATE PROCEDURE JD_SP_ESTOPER_ESTORNAROPERACAO_V7(IN pNumeroContrato VARCHAR(20), IN pDataEstorno DATETIME, IN pCodigoUsuario INT,
                                                   IN pNumeroBoleto INT, IN pDataLancamento DATETIME)
BEGIN
    UPDATE OPERACAO SET OPESTORNO = 'S', OPDTESTORNO = DATE(pDataEstorno), OPUSUALT = pCodigoUsuario, OPDTALT = NOW()
     WHERE OPNROPER = pNumeroContrato AND COALESCE(OPESTORNO, 'N') = 'N';

    IF ROW_COUNT() > 0 THEN
        INSERT INTO EXTRATO_FINANCEIRO (EFNROPER, EFNRPARC, EFCNTRL, EFCODHFIN, EFDTMOV, EFVLRMOV, EFDTLNC, EFCODUSU, EFNRBOLETO)
        SELECT B.OBNROPER, 0, B.OBCNTRL, COALESCE(H.HFCODMOVLNC, 0), DATE(pDataEstorno), B.OBVALOR, DATE(pDataLancamento),
               pCodigoUsuario, pNumeroBoleto
          FROM OPERACAO_BENEFICIARIO B
          LEFT JOIN HISTFIN H ON H.HFCODMOV = B.OBCODLIB
         WHERE B.OBNROPER = pNumeroContrato;

        CALL JD_SP_SEGUROS_CANCELAR_OPERACAO_V3(pNumeroContrato, pDataEstorno, pCodigoUsuario, pNumeroBoleto, pDataLancamento);
    END IF;
END //

-- ---------------------------------------------------------------------------------------------
-- Seguro
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_SEGUROS_CONSULTA_ATIVOS_V2 //
CREATE PROCEDURE JD_SP_SEGUROS_CONSULTA_ATIVOS_V2()
BEGIN
    SELECT SGNROPER AS OPNROPER FROM SEGURO WHERE SGSTATUS = 'A' ORDER BY SGNROPER;
END //

-- Prorroga o seguro ativo até o último vencimento atual das parcelas da operação.
DROP PROCEDURE IF EXISTS JD_SP_SEGUROS_PRORROGAR_OPERACAO_V2 //
CREATE PROCEDURE JD_SP_SEGUROS_PRORROGAR_OPERACAO_V2(IN pOperacao VARCHAR(20))
BEGIN
    UPDATE SEGURO
       SET SGDTFIM = COALESCE((SELECT MAX(PADTVCTO) FROM PARCELAS WHERE PANROPER = pOperacao), SGDTFIM), SGDTPRORROG = NOW()
     WHERE SGNROPER = pOperacao AND SGSTATUS = 'A';
END //

DROP PROCEDURE IF EXISTS JD_SP_SEGUROS_CANCELAR_OPERACAO_V3 //
CREATE PROCEDURE JD_SP_SEGUROS_CANCELAR_OPERACAO_V3(IN pNumeroContrato VARCHAR(20), IN pDataEstorno DATETIME, IN pCodigoUsuario INT,
                                                    IN pNumeroBoleto INT, IN pDataLancamento DATETIME)
BEGIN
    UPDATE SEGURO
       SET SGSTATUS = 'C', SGDTCANC = DATE(pDataEstorno), SGDTLNC = DATE(pDataLancamento), SGCODUSU = pCodigoUsuario,
           SGNRBOLETO = pNumeroBoleto
     WHERE SGNROPER = pNumeroContrato AND SGSTATUS = 'A';
END //

-- ---------------------------------------------------------------------------------------------
-- Créditos a devolver e extrato financeiro
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS JD_SP_CREDITOSDEVOLVER_INCLUIR //
CREATE PROCEDURE JD_SP_CREDITOSDEVOLVER_INCLUIR(IN pNrOper VARCHAR(20), IN pNrParc INT, IN pValorMovimento DOUBLE,
                                                IN pDataMovimento DATETIME, IN pStatus CHAR(1), IN pDataDevolucao DATETIME,
                                                IN pObservacao VARCHAR(500), IN pIdentificadorExterno VARCHAR(100),
                                                IN pCodigoUsuario INT)
BEGIN
    INSERT INTO CREDITOS_DEVOLVER (CDNROPER, CDNRPARC, CDCNTRL, CDVLRMOV, CDDTMOV, CDSTATUS, CDDTDEV, CDOBS, CDIDEXT, CDCODUSU)
    SELECT pNrOper, pNrParc, COALESCE(MAX(CDCNTRL), 0) + 1, pValorMovimento, pDataMovimento, pStatus,
           IF(pDataDevolucao < '1900-01-01', NULL, pDataDevolucao), pObservacao, pIdentificadorExterno, pCodigoUsuario
      FROM CREDITOS_DEVOLVER WHERE CDNROPER = pNrOper AND CDNRPARC = pNrParc;
END //

DROP PROCEDURE IF EXISTS JD_SP_CREDITOSDEVOLVER_ALTERAR_STATUS //
CREATE PROCEDURE JD_SP_CREDITOSDEVOLVER_ALTERAR_STATUS(IN pNrOper VARCHAR(20), IN pNrParc INT, IN pCntrl INT, IN pDataDevolucao DATETIME,
                                                       IN pCodigoUsuario INT, IN pStatus CHAR(1))
BEGIN
    UPDATE CREDITOS_DEVOLVER SET CDSTATUS = pStatus, CDDTDEV = pDataDevolucao, CDCODUSUDEV = pCodigoUsuario
     WHERE CDNROPER = pNrOper AND CDNRPARC = pNrParc AND CDCNTRL = pCntrl;
END //

-- Filtros: operação e CPF (vazios = todos), período da data do movimento (datas nulas ou mínimas = sem limite) e status.
DROP PROCEDURE IF EXISTS JD_SP_CREDITOSDEVOLVER_CONSULTAR_LISTA_V3 //
CREATE PROCEDURE JD_SP_CREDITOSDEVOLVER_CONSULTAR_LISTA_V3(IN pNumeroOperacao VARCHAR(20), IN pCPF VARCHAR(14), IN pDtMovIni DATETIME,
                                                           IN pDtMovFim DATETIME, IN pStatus CHAR(1))
BEGIN
    SELECT D.CDNROPER, D.CDNRPARC, D.CDCNTRL, D.CDVLRMOV, D.CDDTMOV, D.CDSTATUS, D.CDDTDEV, D.CDOBS, D.CDIDEXT, D.CDCODUSU,
           D.CDCODUSUDEV, C.CLCPF, C.CLNOMECLI
      FROM CREDITOS_DEVOLVER D
      LEFT JOIN OPERACAO O ON O.OPNROPER = D.CDNROPER
      LEFT JOIN CLIENTE C ON C.CLCODCLI = O.OPCODCLI
     WHERE (pNumeroOperacao IS NULL OR pNumeroOperacao = '' OR D.CDNROPER = pNumeroOperacao)
       AND (pCPF IS NULL OR pCPF = '' OR C.CLCPF = pCPF)
       AND (pDtMovIni IS NULL OR pDtMovIni < '1900-01-01' OR D.CDDTMOV >= DATE(pDtMovIni))
       AND (pDtMovFim IS NULL OR pDtMovFim < '1900-01-01' OR D.CDDTMOV < DATE(pDtMovFim) + INTERVAL 1 DAY)
       AND (pStatus IS NULL OR pStatus = '' OR D.CDSTATUS = pStatus)
     ORDER BY D.CDDTMOV, D.CDNROPER, D.CDNRPARC, D.CDCNTRL;
END //

DROP PROCEDURE IF EXISTS JD_SP_EXTRATO_FINANCEIRO_INCLUIR //
CREATE PROCEDURE JD_SP_EXTRATO_FINANCEIRO_INCLUIR(IN pNumeroContrato VARCHAR(20), IN pNumeroParcela INT, IN pNumeroControle INT,
                                                  IN pHistoricoFinanceiro INT, IN pDataMovimentacao DATETIME, IN pValorMovimentacao DOUBLE,
                                                  IN pDataLancamento DATETIME, IN pCodigoUsuario INT, IN pNumeroBoleto INT)
BEGIN
    INSERT INTO EXTRATO_FINANCEIRO (EFNROPER, EFNRPARC, EFCNTRL, EFCODHFIN, EFDTMOV, EFVLRMOV, EFDTLNC, EFCODUSU, EFNRBOLETO)
    VALUES (pNumeroContrato, pNumeroParcela, pNumeroControle, pHistoricoFinanceiro, pDataMovimentacao, pValorMovimentacao,
            pDataLancamento, pCodigoUsuario, pNumeroBoleto);
END //

-- ---------------------------------------------------------------------------------------------
-- Renegociação
-- ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS IXTEREN_SP_RENEG_OPERACAO_INCLUIR_V2 //
CREATE PROCEDURE IXTEREN_SP_RENEG_OPERACAO_INCLUIR_V2(IN pNrOper VARCHAR(20), IN pProposalKey VARCHAR(100), IN pDataRef DATETIME,
                                                      IN pDataVcto DATETIME, IN pLinhaDigitavel VARCHAR(100), IN pQRCodeURL VARCHAR(1000),
                                                      IN pStatus INT, IN pVlrReneg DOUBLE, IN pNumeroProposta INT, INOUT pIdReneg INT)
BEGIN
    INSERT INTO RENEG_OPERACAO (OGNRPROP, OGNROPER, OGPROPOSALKEY, OGDTREF, OGDTVCTO, OGLINHADIGITAVEL, OGQRCODEURL, OGSTATUS,
                                OGVLRRENEG, OGDTSTATUS)
    VALUES (pNumeroProposta, pNrOper, pProposalKey, pDataRef, pDataVcto, pLinhaDigitavel, pQRCodeURL, pStatus, pVlrReneg, pDataRef);
    SET pIdReneg = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS JD_SP_RENEG_PARCELAS_INCLUIR //
CREATE PROCEDURE JD_SP_RENEG_PARCELAS_INCLUIR(IN pIdReneg INT, IN pNrOper VARCHAR(20), IN pNrParc INT, IN pVlrParc DOUBLE)
BEGIN
    INSERT INTO RENEG_PARCELAS (RPID, RPNROPER, RPNRPARC, RPVLRPARC) VALUES (pIdReneg, pNrOper, pNrParc, pVlrParc);
END //

DROP PROCEDURE IF EXISTS JD_SP_RENEG_OPERACAO_ALTERAR_STATUS_V2 //
CREATE PROCEDURE JD_SP_RENEG_OPERACAO_ALTERAR_STATUS_V2(IN pProposalKey VARCHAR(100), IN pDataMov DATETIME, IN pStatus INT)
BEGIN
    UPDATE RENEG_OPERACAO SET OGSTATUS = pStatus, OGDTSTATUS = pDataMov WHERE OGPROPOSALKEY = pProposalKey;
END //

DROP PROCEDURE IF EXISTS JD_SP_RENEG_CONSULTAR_V3 //
CREATE PROCEDURE JD_SP_RENEG_CONSULTAR_V3(IN pProposalKey VARCHAR(100))
BEGIN
    SELECT OGID, OGNRPROP, OGNROPER, OGPROPOSALKEY, OGDTREF, OGDTVCTO, OGLINHADIGITAVEL, OGQRCODEURL, OGSTATUS, OGVLRRENEG
      FROM RENEG_OPERACAO WHERE OGPROPOSALKEY = pProposalKey ORDER BY OGID DESC;
END //

-- Filtros: operação (vazia = todas), período do vencimento (datas nulas ou mínimas = sem limite), status (0 = todos).
DROP PROCEDURE IF EXISTS IXTEREN_SP_RENEG_CONSULTAR_LISTA_V3 //
CREATE PROCEDURE IXTEREN_SP_RENEG_CONSULTAR_LISTA_V3(IN pNumeroOperacao VARCHAR(20), IN pDtVctoIni DATETIME, IN pDtVctoFim DATETIME,
                                                     IN pStatus INT)
BEGIN
    SELECT OGID, OGNRPROP, OGNROPER, OGPROPOSALKEY, OGDTREF, OGDTVCTO, OGLINHADIGITAVEL, OGQRCODEURL, OGSTATUS, OGVLRRENEG,
           OGDTSTATUS
      FROM RENEG_OPERACAO
     WHERE (pNumeroOperacao IS NULL OR pNumeroOperacao = '' OR OGNROPER = pNumeroOperacao)
       AND (pDtVctoIni IS NULL OR pDtVctoIni < '1900-01-01' OR OGDTVCTO >= DATE(pDtVctoIni))
       AND (pDtVctoFim IS NULL OR pDtVctoFim < '1900-01-01' OR OGDTVCTO < DATE(pDtVctoFim) + INTERVAL 1 DAY)
       AND (pStatus IS NULL OR pStatus = 0 OR OGSTATUS = pStatus)
     ORDER BY OGDTVCTO, OGID;
END //

-- Renegociações ainda criadas (StatusReneg.Criada = 1) das operações do cliente com esse CPF.
DROP PROCEDURE IF EXISTS JD_SP_RENEG_CONSULTAR_EMABERTO_CPF //
CREATE PROCEDURE JD_SP_RENEG_CONSULTAR_EMABERTO_CPF(IN pCPF VARCHAR(14))
BEGIN
    SELECT R.OGID, R.OGNROPER, R.OGPROPOSALKEY, R.OGDTVCTO, R.OGVLRRENEG
      FROM RENEG_OPERACAO R
      JOIN OPERACAO O ON O.OPNROPER = R.OGNROPER
      JOIN CLIENTE C ON C.CLCODCLI = O.OPCODCLI
     WHERE C.CLCPF = pCPF AND R.OGSTATUS = 1;
END //

DELIMITER ;
