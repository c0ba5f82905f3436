-- Dados de exemplo das importações e exportações da API (AvaImportacao, Exportacao, IntegracaoEvneRa e
-- IntegracaoAbastecimento), grupo 140, empresa 140, filial 1400 (transportadora 14014014000179), com as plataformas nos
-- substitutos em :substitutos (terminado em /). Recria tudo ao rodar de novo. Usado pelo README:
--   psql -v substitutos=http://127.0.0.1:8091/ -f tests/dados/integracoes_exemplo.sql
DELETE FROM integracaoevnera_motorista_cliente_fornecedor WHERE id BETWEEN 140000 AND 140999;
DELETE FROM integracaoevnera_veiculo WHERE id BETWEEN 140000 AND 140999;
DELETE FROM integracaoevnera_coleta WHERE id BETWEEN 140000 AND 140999;
DELETE FROM integracaoevnera_programacaoembarque WHERE id BETWEEN 140000 AND 140999;
DELETE FROM integracaoevnera_programacaoembarque_cte WHERE idintegracao BETWEEN 140000 AND 140999;
DELETE FROM cadastrointegracao WHERE id BETWEEN 140000 AND 140999;
DELETE FROM url WHERE idcadastrointegracao BETWEEN 140000 AND 140999;
DELETE FROM ediimportacao WHERE id BETWEEN 140000 AND 140999;
DELETE FROM integracaoviagem WHERE id BETWEEN 140000 AND 140999;
DELETE FROM coleta WHERE grupo = 140;
DELETE FROM viagem WHERE grupo = 140;
DELETE FROM viagem_documento WHERE grupo = 140;
DELETE FROM conhecimento WHERE grupo = 140;
DELETE FROM conhecimento_notafiscal WHERE grupo = 140;
DELETE FROM fatura WHERE grupo = 140;
DELETE FROM menu_ediexportacao WHERE id = 140;
DELETE FROM ocorrencia_integracaoplataforma WHERE grupo = 140;
DELETE FROM abastecimento_integracao WHERE placa = 'TKL1A40';
DELETE FROM arquivoedi_documento d USING arquivoedi_importado a WHERE d.idarquivoedi_importado = a.id AND a.idimportacaoedi BETWEEN 140000 AND 140999;
DELETE FROM arquivoedi_importado WHERE idimportacaoedi BETWEEN 140000 AND 140999;

INSERT INTO empresa (grupo, codigo, nome) VALUES (140, 140, 'TRANSPORTES EXEMPLO') ON CONFLICT DO NOTHING;
INSERT INTO filial (grupo, empresa, codigo, cnpj, ativoinativo, uf, matriz) VALUES (140, 140, 1400, '14014014000179', 1, 'GO', 1) ON CONFLICT DO NOTHING;
INSERT INTO cadastro (codigo, razaosocial, nomefantasia, uf, cidade, bairro, endereco, cep, dddcelular, celularsemddd)
     VALUES ('14014014000179', 'TRANSPORTES EXEMPLO LTDA', 'EXEMPLO', 'GO', 'GOIANIA', 'CENTRO', 'RUA DAS CARGAS 10', 74000000, NULL, NULL),
            ('14014015000113', 'EMBARCADORA EXEMPLO SA', 'EMBARCADORA', 'SP', 'CAMPINAS', 'JARDIM', 'AV DAS FABRICAS 200', 13010000, '19', '999990000'),
            ('14014016000168', 'DESTINATARIO EXEMPLO LTDA', NULL, 'GO', 'ANAPOLIS', 'DAIA', 'RUA DO DISTRITO 5', 75000000, NULL, NULL),
            ('14014014061', 'MOTORISTA EXEMPLO', NULL, 'GO', 'GOIANIA', NULL, NULL, NULL, NULL, NULL)
     ON CONFLICT DO NOTHING;
INSERT INTO cadastro_continua (cnpjcpfcodigo, numeroregistrocarteirahabilitacao, dtvencimentocarteirahabilitacao) VALUES ('14014014061', '01234567890', '2030-05-01') ON CONFLICT DO NOTHING;
INSERT INTO veiculo (placa, proprietario, ativoinativo) VALUES ('EVN1A40', '14014014000179', 1), ('TKL1A40', '14014014000179', 1) ON CONFLICT DO NOTHING;
INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, remetente, destinatario, chaveacessocte)
     VALUES (140, 140, 1400, 1, 0, 1, 140001, '14014015000113', '14014016000168', '52260114014014000179570010001400011001400010'),
            (140, 140, 1400, 1, 0, 1, 140002, '14014015000113', '14014016000168', '52260114014014000179570010001400021001400026');
INSERT INTO conhecimento_notafiscal (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessonfe, modelo, numeronotafiscal, serienotafiscal, dtemissao, valorbasecalculoicms, valoricms, valormercadoria, peso)
     VALUES (140, 140, 1400, 1, 0, 1, 140001, '52260114014015000113550010001400011001400017', '55', 140001, 1, '2026-01-05', 1000, 120, 1000, 250.5),
            (140, 140, 1400, 1, 0, 1, 140002, '52260114014015000113550010001400021001400022', '55', 140002, 1, '2026-01-05', 2000, 240, 2000, 410);

-- EvneRa: transportadora 140001, embarcador 140002 e motorista 140003 (cadastros), veículo 140001, coleta 140001 e a
-- programação de embarque 140001 dessa coleta com o CT-e 140002.
INSERT INTO integracaoevnera_motorista_cliente_fornecedor (id, acao, vinculo, situacao, cnpjcpfcodigo)
     VALUES (140001, 1, 3, 1, '14014014000179'), (140002, 1, 2, 1, '14014015000113'), (140003, 1, 1, 1, '14014014061');
INSERT INTO integracaoevnera_veiculo (id, acao, situacao, placa) VALUES (140001, 1, 1, 'EVN1A40');
INSERT INTO coleta (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, cnpjcpfcodigoremetente, cnpjcpfcodigodestinatario, motorista, veiculo, dtcoleta, dtentregaprevista, especie, quantidade, peso, valormercadoria)
     VALUES (140, 140, 1400, 1, 0, 1, 140001, '14014015000113', '14014016000168', '14014014061', 'EVN1A40', '2026-01-09 14:00', '2026-01-10 13:00', 'VOLS', 50, 660.5, 3000);
INSERT INTO integracaoevnera_coleta (id, situacao, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero) VALUES (140001, 1, 140, 140, 1400, 1, 0, 1, 140001);
INSERT INTO integracaoevnera_programacaoembarque (id, situacao, grupo, empresa, diferenciadorprogramacaoembarque, numeroprogramacaoembarque, idintegracaoevneracoleta, cnpjcpfcodigomotorista, placa)
     VALUES (140001, 1, 140, 140, 0, 140001, 140001, '14014014061', 'EVN1A40');
INSERT INTO integracaoevnera_programacaoembarque_cte
     VALUES (140001, '52260114014014000179570010001400021001400026', 'CT-e 140002', '14014015000113', '14014016000168', '2026-01-10 08:00', '2026-01-10 18:00', 50, 660.5);

-- TicketLog: importação EDI 140101 do cadastro de integração 43 (credencial Basic "frota:segredo", cliente 140101).
INSERT INTO cadastrointegracao (id, tipointegracao, ambiente, codigotransportadora, token, abastecimentotipoproduto, grupo, empresa)
     VALUES (140101, 43, 1, '140101', 'ZnJvdGE6c2VncmVkbw==', '1', 140, 140);
INSERT INTO url (idcadastrointegracao, tipo, ambiente, urlws) VALUES (140101, 1, 1, :'substitutos');
INSERT INTO ediimportacao (id, idcadastrointegracao) VALUES (140101, 140101);

-- Comprovei: viagem 140201 (CT-e 140001) do cliente 14014017000102, e a importação EDI 140201 das suas ocorrências.
INSERT INTO gerenciadorarisco_configuracao (id, grupo, empresa, idgerenciadorarisco, usuariogerenciadorarisco, senhagerenciadorarisco) VALUES (140200, 1, 1, 12, 4242, 'grs') ON CONFLICT DO NOTHING;
INSERT INTO cadastrointegracao (id, tipointegracao, ambiente, usuario, senha, cnpj, grupo, empresa) VALUES (140201, 39, 1, 'cliente', 'segredo', '14014017000102', 140, 140);
INSERT INTO url (idcadastrointegracao, tipo, ambiente, urlws) VALUES (140201, 1, 1, :'substitutos' || 'Comprovei');
INSERT INTO viagem VALUES (140, 140, 0, 140201, 1400, 'Carga seca', '2026-01-12 08:00', '2026-01-13 18:00', '14014014061', 'EVN1A40');
INSERT INTO viagem_documento VALUES (140, 140, 0, 140201, 1400, 1, 0, 1, 140001);
INSERT INTO integracaoviagem (id, idcadastrointegracao, grupo, empresa, diferenciadornumero, numero, tipodocumento) VALUES (140201, 140201, 140, 140, 0, 140201, 'MDFE');
INSERT INTO ediimportacao (id, idcadastrointegracao) VALUES (140201, 140201);

-- Belnenor: fatura 140202 (CT-e 140002) do cliente 14014017000102 e o cadastro de envio de fatura (processo 15); a
-- pré-fatura pela mesma integração (código da transportadora 140202).
INSERT INTO cadastrointegracao (id, processo, tipointegracao, ambiente, usuario, senha, codigotransportadora, cnpj, grupo, empresa, filial, unidade)
     VALUES (140202, 15, 41, 1, 'transportadora', 'segredo', '140202', '14.014.017/0001-02', 140, 140, 1400, 1),
            (140203, 0, 41, 1, 'transportadora', 'segredo', '140202', '14.014.017/0001-02', 140, 140, 1400, 1);
INSERT INTO url (idcadastrointegracao, tipo, ambiente, urlws) VALUES (140202, 1, 1, :'substitutos' || 'Belnenor/SI_ProcessaFatura_Sync'),
     (140203, 1, 1, :'substitutos' || 'Belnenor/SI_ProcessaPreFaturaSync_OB');
INSERT INTO fatura (sequencia, grupo, empresa, filial, unidade, cliente, grupodocumentoorigem, empresadocumentoorigem, filialdocumentoorigem, unidadedocumentoorigem,
                    diferenciadornumerodocumentoorigem, seriedocumentoorigem, numerosequenciadocumentoorigem, numero, dtemissao, dtvencimento, valorimpressao)
     VALUES (140202, 140, 140, 1400, 1, '14014017000102', '140', '140', '1400', '1', '0', '1', '140002', 140202, '2026-01-15', '2026-02-15', 1500);

-- NeoGrid: importação EDI 140301 dos NOTFIS da transportadora.
INSERT INTO cadastrointegracao (id, tipointegracao, ambiente, usuario, senha, cnpj, grupo, empresa) VALUES (140301, 42, 1, 'transportadora', 'segredo', '14014014000179', 140, 140);
INSERT INTO url (idcadastrointegracao, tipo, ambiente, urlws) VALUES (140301, 1, 1, :'substitutos' || 'NeoGrid');
INSERT INTO ediimportacao (id, idcadastrointegracao) VALUES (140301, 140301);

-- Menu 140 de exportação EDI: uma linha por CT-e do grupo e empresa.
INSERT INTO menu_ediexportacao VALUES (140, 140, 140, 'CT-e emitidos', 'ctes.txt',
    'SELECT ''CTE'' || lpad(numero::text, 9, ''0'') || chaveacessocte FROM conhecimento WHERE grupo = $1 AND empresa = $2 ORDER BY numero');
