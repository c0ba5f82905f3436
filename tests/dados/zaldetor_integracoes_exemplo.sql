-- Exemplo do README (serviço ZaldeTor, threads de integração), empresa 1617/1: um gerenciamento de risco e um
-- pré-gerenciamento pendentes, uma carga refrigerada a enviar à Neokohm, um contrato de frete (PEF) com duas parcelas, dois
-- vale-pedágios na fila (um pendente, outro já emitido), duas declarações da Reinf (versão 1 com o fechamento enviado e
-- versão 2 pendente), dois lotes de GNRE (SP e UF inválida), um pedido entregue do portal de compras (99Kote), uma
-- averbação de CT-e, uma entrega e uma carga do Fusion com a conta do Fusion DMS (ocorrências do CT-e 161701) e uma unidade
-- de manuseio do Mercado Livre (despacho); as rotinas ligadas nos parâmetros do serviço 14, com os encerramentos a cada
-- minuto. Os endereços são os dos substitutos (stubs/Substitutos) em 127.0.0.1:8091.
DELETE FROM empresa_configuracao WHERE grupo = 1617; DELETE FROM grupo WHERE codigo = 1617; DELETE FROM empresa WHERE grupo = 1617;
DELETE FROM gerenciamentorisco WHERE grupodocumentoorigem = 1617; DELETE FROM gerardocumentoautomatico_pregerenciamentorisco WHERE grupo = 1617;
DELETE FROM gerenciamentotemperatura WHERE id = 161701; DELETE FROM gerenciamentotemperatura_local WHERE idgerenciamentotemperatura = 161701;
DELETE FROM pagamentoeletronicofrete WHERE grupo = 1617; DELETE FROM pagamentoeletronicofrete_parcela WHERE grupo = 1617; DELETE FROM contaapagar WHERE grupo = 1617;
DELETE FROM gerardocumentoautomatico_valepedagio WHERE grupo = 1617; DELETE FROM valepedagio WHERE grupo = 1617;
DELETE FROM reinf_declaracao WHERE grupo = 1617; DELETE FROM documentoeletronicolote WHERE grupo = 1617;
DELETE FROM cotacaoeletronica_proposta WHERE grupo = 1617; DELETE FROM averbacaoseguro WHERE grupo = 1617;
DELETE FROM integracaofusion_entrega WHERE grupo = 1617; DELETE FROM integracaofusion_carga WHERE grupo = 1617; DELETE FROM integracaofusion_configuracao WHERE grupo = 1617;
DELETE FROM conhecimento WHERE grupo = 1617; DELETE FROM ocorrencia_integracaoplataforma WHERE grupo = 1617;
DELETE FROM cadastrointegracao WHERE id = 161701; DELETE FROM url WHERE idcadastrointegracao = 161701;
DELETE FROM integracaomercadolivre_detalhedocumento WHERE idintegmerclivre = 161701; DELETE FROM integracaomercadolivre_detalhe WHERE idintegmerclivre = 161701;
DELETE FROM integracaomercadolivre WHERE id = 161701; DELETE FROM gerarcoletaautomatico WHERE grupo = 1617;
INSERT INTO empresa_configuracao (grupo, empresa, chaveacessowebservicedocumentoeletronico) VALUES (1617, 1, 'CHAVEWS1617');
INSERT INTO grupo (codigo, ativoinativo) VALUES (1617, 1);
INSERT INTO empresa (grupo, codigo, nome, ativoinativo) VALUES (1617, 1, 'TRANSPORTES INTEGRADOS LTDA', 1);
INSERT INTO gerenciamentorisco (sequencia, grupodocumentoorigem, empresadocumentoorigem, filialdocumentoorigem, unidadedocumentoorigem,
    usuariocodigoinclusao, situacao, dtinc, dtemissao, tipoemissao, tipoinclusao) VALUES (161701, 1617, 1, 1, 1, 7, 1, now(), now(), 1, 3);
INSERT INTO gerardocumentoautomatico_pregerenciamentorisco (id, grupo, empresa, filial, unidade, codigousuario, situacao, dtinc)
VALUES (161701, 1617, 1, 1, 1, 7, 1, now());
INSERT INTO gerenciadoratemperatura_configuracao (id, token) VALUES (1, 'token-neokohm-17') ON CONFLICT (id) DO NOTHING;
INSERT INTO gerenciamentotemperatura (id, grupo, empresa, placa, situacao, idgerenciadoratemperatura, numcarga, datainicial, datafinal,
    tempminima, tempmaxima, temperaturacet) VALUES (161701, 1617, 1, 'TMP1A17', 1, 1, 'CARGA-161701', now(), now() + interval '1 day', -18, -12, -15);
INSERT INTO gerenciamentotemperatura_local VALUES (161701, 1, 1, 'Curitiba', 'PR'), (161701, 2, 1, 'São Paulo', 'SP');
INSERT INTO pagamentoeletronicofrete (grupo, empresa, sequencia, filial, unidade, codigousuario, dratevioi, dtinc, situacao, tipoinclusao)
VALUES (1617, 1, 161701, 1, 1, 7, 2, now(), 0, 2);
INSERT INTO pagamentoeletronicofrete_parcela (grupo, empresa, sequencia, numerodocumentoorigem, valor, dtvencimento)
VALUES (1617, 1, 161701, 1617011, 700.00, now()::date), (1617, 1, 161701, 1617012, 300.00, now()::date + 10);
INSERT INTO valepedagio (grupo, empresa, filial, unidade, diferenciadorsequencia, sequencia, usuarioemissor, situacaointerno)
VALUES (1617, 1, 1, 1, 0, 161701, 7, 1), (1617, 1, 1, 1, 0, 161702, 7, 2);
INSERT INTO gerardocumentoautomatico_valepedagio (sequencia, grupo, empresa, filial, unidade, diferenciadorsequencia, sequenciadocumento, situacao, dtinc)
VALUES (161701, 1617, 1, 1, 1, 0, 161701, 1, now()), (161702, 1617, 1, 1, 1, 0, 161702, 1, now());
INSERT INTO reinf_declaracao (idreinfdeclaracao, grupo, empresa, usuarioinclusao, versao, situacao)
VALUES (161701, 1617, 1, 7, 1, 2), (161702, 1617, 1, 7, 2, 1);
INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, filial, unidade, situacao, dtinc)
VALUES (1617, 1, 'SP', 167, 161701, 1, 1, 1, now()), (1617, 1, 'XX', 167, 161702, 1, 1, 1, now());
INSERT INTO cotacaoeletronica_proposta (id, grupo, empresa, filial, unidade, codigopedido, numeroordemcompra, dtentrega)
VALUES (161701, 1617, 1, 1, 1, '1617-1-161701', 701, now());
INSERT INTO averbacaoseguro (sequencia, tipodocumento, dtemissaodocumento, dtinc, situacao, grupo, empresa, filialdocumento, unidadedocumento,
    diferenciadornumerodocumento, seriedocumento, numerodocumento, usuarioemissor)
VALUES (161701, 6, now(), now(), 1, 1617, 1, 1, 1, 0, 1, 161701, 7);
INSERT INTO integracaofusion_entrega (id, situacaointegracao, grupo, empresa) VALUES (161701, 1, 1617, 1);
INSERT INTO integracaofusion_carga (id, situacao, situacaoconfirmacaofusion, numerovinculado, grupo, empresa) VALUES (161700101, 2, 1, 1, 1617, 1);
INSERT INTO integracaofusion_configuracao VALUES (1617, 1, 'http://127.0.0.1:8091/Fusiontrak/FusiontrakWSService', 'zaldetor1617', 'segredo-fusion');
INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero) VALUES (1617, 1, 1, 1, 0, 1, 161701);
INSERT INTO cadastrointegracao (id, tipointegracao, ambiente, usuario, senha) VALUES (161701, 44, 1, '161701', 'segredo-ml');
INSERT INTO url (idcadastrointegracao, tipo, ambiente, urlws) VALUES (161701, 1, 1, 'http://127.0.0.1:8091/MercadoLivre');
INSERT INTO integracaomercadolivre (id, grupo, empresa, filial, idcadastrointegracao, situacao, tipooperacao, handlingunit, situacaovinculodocumento)
VALUES (161701, 1617, 1, 1, 161701, 1, 2, 161701, 1);
INSERT INTO manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, formatoparametro, valorparametro)
SELECT 14, n, 3, 'true' FROM (VALUES ('processarGerenciamentoRisco'), ('processarEncerramentoAutomaticoGerenciamentoRisco'), ('ProcessarGerenciamentoTemperatura'),
    ('processarPEF'), ('processarEncerramentoAutomaticoPEF'), ('processarValePedagio'), ('processarSemParar'), ('processarREINF'), ('processarGNRE'),
    ('processar99Kote'), ('processarAverbacaoCTe'), ('processarIntegracaoFUSION'), ('processarImportacaoOcorrenciaFusion'), ('processarIntegracaoMercadoLivre'),
    ('logDebug'), ('logWarning'), ('logError')) p (n)
ON CONFLICT (codigoservico, nomeparametro) DO UPDATE SET valorparametro = EXCLUDED.valorparametro;
INSERT INTO manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, formatoparametro, valorparametro)
VALUES (14, 'TipoIntervaloProcessamento', 2, '1'), (14, 'TempoPadraoProcessamento', 2, '1'), (14, 'TempoPadraoGREncerramento', 2, '1'),
    (14, 'TempoPadraoPEFEncerramento', 2, '1')
ON CONFLICT (codigoservico, nomeparametro) DO UPDATE SET valorparametro = EXCLUDED.valorparametro;
