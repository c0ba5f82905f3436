-- Exemplo do README (EDIWS.svc): empresa 920/1 com filial em SP, certificado digital de número de série :serie
-- (psql -v serie=...), e o CT-e 201 no lote 201, pendente de envio à SEFAZ (o substituto SEFAZ/CTe).
DELETE FROM empresa WHERE grupo = 920; DELETE FROM filial WHERE grupo = 920; DELETE FROM empresa_configuracao WHERE grupo = 920;
DELETE FROM conhecimento WHERE grupo = 920; DELETE FROM documentoeletronicolote WHERE grupo = 920; DELETE FROM documentoeletronicolote_documento WHERE grupo = 920;
DELETE FROM cadastro WHERE codigo IN ('11222333000181', '33000167000101', '45997418000153');
INSERT INTO empresa (grupo, codigo, nome) VALUES (920, 1, 'TRANSPORTES EXEMPLO LTDA');
INSERT INTO filial (grupo, empresa, codigo, cnpj, ativoinativo, pais, uf, matriz) VALUES (920, 1, 1, '11222333000181', 1, 'BRA', 'SP', 1);
INSERT INTO empresa_configuracao (grupo, empresa, chaveacessowebservicedocumentoeletronico, numeroserialcertificadodigital, versaolayoutcte, ambienteemissao)
VALUES (920, 1, 'CHAVEWS920', :'serie', '4.00', 2);
INSERT INTO cadastro (numero, codigo, inscricaoestadual, uf, razaosocial, endereco, numeroendereco, bairro, cidade, codigoibgecidade, cep, numerorntrc) VALUES
    (1, '11222333000181', '110042490114', 'SP', 'TRANSPORTES EXEMPLO LTDA', 'RUA DAS FLORES', '100', 'CENTRO', 'SAO PAULO', 3550308, '01001000', '12345678'),
    (2, '33000167000101', '110042490115', 'SP', 'REMETENTE EXEMPLO SA', 'AV PAULISTA', '200', 'BELA VISTA', 'SAO PAULO', 3550308, '01310100', NULL),
    (3, '45997418000153', '284567890', 'MS', 'DESTINATARIO EXEMPLO LTDA', 'AV AFONSO PENA', '300', 'CENTRO', 'CAMPO GRANDE', 5002704, '79002000', NULL);
INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, remetente, destinatario, chaveacessocte, dtemissao,
    naturezaoperacao, tomadorservico, valortotalprestacao, valorbasecalculoicms, percaliquotaicms, valoricms, valortotalmercadoria, naturezamercadoria, peso)
VALUES (920, 1, 1, 1, 0, 1, 201, '33000167000101', '45997418000153', '35250111222333000181570010000002011000002010', now(), 6353, 0,
    1500.00, 1500.00, 12, 180.00, 48000.00, 'PECAS AUTOMOTIVAS', 1250.5);
INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, filial, unidade, versaolayout, situacao)
VALUES (920, 1, 'SP', 6, 201, 1, 1, '4.00', 1);
INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, filialdocumento, unidadedocumento,
    cnpjcpfcodigoemissordocumento, diferenciadornumerodocumento, seriedocumento, dtemissaodocumento, numerosequenciadocumento, chaveacesso, situacao)
VALUES (920, 1, 'SP', 6, 201, 1, 1, 1, '11222333000181', 0, 1, now(), 201, '35250111222333000181570010000002011000002010', 0);
