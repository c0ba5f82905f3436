-- Exemplo do README (serviço ZaldeTor), depois de cte_exemplo.sql (empresa 920/1 em SP, CT-e 201 no lote 201):
-- o CT-e pendente de transmissão, uma NF-e pendente (sem lote), o lote do MDF-e 203, a NFS-e 204 a enviar, o
-- cancelamento da NF-e 205 na fila e as rotinas ligadas nos parâmetros do serviço 14 (turnos de 5 segundos).
DELETE FROM notafiscalsaida WHERE grupo = 920; DELETE FROM manifestoeletronico WHERE grupo = 920; DELETE FROM notafiscalservico WHERE grupo = 920;
DELETE FROM filacancelamento WHERE grupo = 920; DELETE FROM xmlcancelamentorecebido WHERE chaveacesso = '35250111222333000181550010000002051000002055';
UPDATE conhecimento SET emissaoeletronica = 2, tipoinclusao = 9 WHERE grupo = 920 AND numero = 201;
INSERT INTO notafiscalsaida (grupo, empresa, filial, unidade, cnpjcpfcodigoemissor, diferenciadornumero, serie, numero, chaveacessonfe, emissaoeletronica, codigousuario, tipoinclusao, dtemissao)
VALUES (920, 1, 1, 1, '11222333000181', 0, 1, 202, '35250111222333000181550010000002021000002029', 2, 7, 8, now());
INSERT INTO manifestoeletronico (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessomdfe, tipoinclusao)
VALUES (920, 1, 1, 1, 0, 1, 203, '35250111222333000181580010000002031000002035', 2);
INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, filial, unidade, versaolayout, situacao) VALUES (920, 1, 'SP', 142, 203, 1, 1, '3.00', 1);
INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, filialdocumento, unidadedocumento,
    cnpjcpfcodigoemissordocumento, diferenciadornumerodocumento, seriedocumento, dtemissaodocumento, numerosequenciadocumento, chaveacesso, situacao)
VALUES (920, 1, 'SP', 142, 203, 1, 1, 1, '11222333000181', 0, 1, now(), 203, '35250111222333000181580010000002031000002035', 1);
INSERT INTO notafiscalservico (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, emissaoeletronica, codigousuario, situacaonfse, tipoinclusao, dtemissao)
VALUES (920, 1, 1, 1, 0, 1, 204, 1, 7, 0, 7, now());
INSERT INTO filacancelamento (tipodocumento, grupo, empresa, filial, unidade, cnpjcpfcodigo, diferenciadornumero, serie, numero, chaveacesso, justificativa, codigousuario)
VALUES (12, 920, 1, 1, 1, '11222333000181', 0, 1, 205, '35250111222333000181550010000002051000002055', 'Nota emitida em duplicidade', 7);
INSERT INTO manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, formatoparametro, valorparametro)
SELECT 14, n, 3, v FROM (VALUES ('processarCTe', 'true'), ('processarCTe200', 'false'), ('processarNFe', 'true'), ('processarMDFe', 'true'),
    ('processarNFSe', 'true'), ('processarFilaCancelamento', 'true')) p (n, v)
ON CONFLICT (codigoservico, nomeparametro) DO UPDATE SET valorparametro = EXCLUDED.valorparametro;
INSERT INTO manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, formatoparametro, valorparametro)
VALUES (14, 'TipoIntervaloProcessamento', 2, '2'), (14, 'TempoPadraoProcessamento', 2, '5')
ON CONFLICT (codigoservico, nomeparametro) DO UPDATE SET valorparametro = EXCLUDED.valorparametro;
