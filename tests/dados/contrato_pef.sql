-- Um contrato de frete (pagamentoeletronicofrete :sequencia, grupo 1101, empresa 1) da filial matriz 1101 com uma parcela de
-- adiantamento de frota própria (conta a pagar :sequencia * 10 + 1, tipo de documento 51, marcada pelo usuário :sequencia)
-- pela administradora :administradora (0 GPS/Pamcard, 173 Target, 2 Extratta), no cartão :cartao, efetivação :efetivacao
-- (1 automática, 2 manual), e os cadastros que ele usa. Recria o contrato se já existir. Usado pelos testes e pelo README:
--   psql -v sequencia=120001 -v administradora=0 -v cartao=6062821100000018 -v efetivacao=1 -f tests/dados/contrato_pef.sql
DELETE FROM pagamentoeletronicofrete WHERE grupo = 1101 AND sequencia = :sequencia;
DELETE FROM pagamentoeletronicofrete_documento WHERE grupo = 1101 AND sequencia = :sequencia;
DELETE FROM pagamentoeletronicofrete_parcela WHERE grupo = 1101 AND sequencia = :sequencia;
DELETE FROM pagamentoeletronicofrete_retorno WHERE grupo = 1101 AND sequencia = :sequencia;
DELETE FROM pagamentoeletronicofrete_arquivo WHERE grupo = 1101 AND sequencia = :sequencia;
DELETE FROM contaapagar WHERE grupo = 1101 AND sequenciapef = :sequencia;
INSERT INTO administradorapef_configuracao (grupo, empresa, codigo, ambienteemissaopef, usuariowebservice, senhawebservice, numeroserialcertificadodigitalvalepedagio)
     VALUES (1101, 1, :administradora, 1, 'integracao', 'token-' || :administradora, '50414D43415244') ON CONFLICT DO NOTHING;
INSERT INTO filial (grupo, empresa, codigo, cnpj, ativoinativo, pais, uf, matriz) VALUES (1101, 1, 1101, '11011011000193', 1, 'BR', 'SP', 1) ON CONFLICT DO NOTHING;
INSERT INTO pais (codigo, codigobancocentral, nome) VALUES ('BR', 1058, 'BRASIL') ON CONFLICT DO NOTHING;
INSERT INTO estado (pais, sigla, codigoibge) VALUES ('BR', 'SP', 35) ON CONFLICT DO NOTHING;
INSERT INTO cidade_parametro (pais, uf, nome, codigoibge) VALUES ('BR', 'SP', 'SAO PAULO', 3550308), ('BR', 'SP', 'CAMPINAS', 3509502) ON CONFLICT DO NOTHING;
INSERT INTO cadastro (codigo, tipo, razaosocial, nomefantasia, endereco, numero, bairro, cep, cidade, uf, pais, email, dtnascimento, dddcelular, celularsemddd, identidade)
     VALUES ('11011011000193', 2, 'TRANSPORTES PEF TESTE LTDA', 'PEF TESTE', 'RUA DAS CARGAS', 100, 'CENTRO', 1001000, 'SAO PAULO', 'SP', 'BR', 'pef@teste.com.br', NULL, NULL, NULL, NULL),
            ('11011011050', 1, 'MOTORISTA PEF TESTE', NULL, 'RUA DO MOTORISTA', 10, 'VILA', 13010000, 'CAMPINAS', 'SP', 'BR', 'motorista@teste.com.br', '1980-05-10', '19', '999990000', '123456789'),
            ('22022022009', 1, 'PROPRIETARIO PEF TESTE', NULL, 'RUA DO DONO', 20, 'JARDIM', 13010000, 'CAMPINAS', 'SP', 'BR', 'dono@teste.com.br', '1975-01-20', '19', '988880000', '987654321')
     ON CONFLICT DO NOTHING;
INSERT INTO veiculo (placa, proprietario, tipofrota, ativoinativo, tipoveiculo, anofabricacao, anomodelo, codigorenavam, numerochassi)
     VALUES ('PEF1A01', '22022022009', 1, 1, 0, '2020', '2021', '00123456789', '9BWZZZ377VT004251') ON CONFLICT DO NOTHING;
INSERT INTO cadastro_cartao (numero, cnpjcpfcodigo, administradora, padrao, ativoinativo, utilizacao)
     VALUES (:cartao, '22022022009', :administradora, 1, 1, 1) ON CONFLICT (numero) DO UPDATE SET administradora = EXCLUDED.administradora;
INSERT INTO pagamentoeletronicofrete (grupo, empresa, sequencia, administradorapef, filial, unidade, veiculo, categoriaveiculo, cnpjcpfcodigomotorista,
            cnpjcpfcodigofavorecidoadiantamento, numerocartaoadiantamento, documentoviagem, observacao, dtprevisaosaida, dtprevisaochegada,
            paisorigem, uforigem, cidadeorigem, paisdestino, ufdestino, cidadedestino, valortotalfrete, pesototalcarga, tipoefetivacao, dtinc)
     VALUES (1101, 1, :sequencia, :administradora, 1101, 1, 'PEF1A01', '7', '11011011050', '11011011050', :cartao,
            'CTE-' || :sequencia, 'Adiantamento de teste', now() + interval '1 day', now() + interval '3 days',
            'BR', 'SP', 'SAO PAULO', 'BR', 'SP', 'CAMPINAS', 1500, 12000, :efetivacao, now());
INSERT INTO pagamentoeletronicofrete_documento (grupo, empresa, sequencia, sequenciadocumento, tipodocumento, serie, numero, peso, valormercadoria, quantidade, codigonaturezamercadoria)
     VALUES (1101, 1, :sequencia, 1, 0, 1, :sequencia, 12000, 45000, 10, 1);
INSERT INTO contaapagar (grupo, empresa, filial, unidade, sequencia, sequenciapef, idparcelapef, tipodocumentoorigem, valor, dtvencimento, usuariomark)
     VALUES (1101, 1, 1101, 1, :sequencia * 10 + 1, :sequencia, :sequencia * 10 + 1, 51, 1500, now() + interval '1 day', :sequencia);
INSERT INTO pagamentoeletronicofrete_parcela (grupo, empresa, sequencia, numerodocumentoorigem, tipocalculo, tipoefetivacao, situacao)
     VALUES (1101, 1, :sequencia, :sequencia * 10 + 1, 0, :efetivacao, 1);
