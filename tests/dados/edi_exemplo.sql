-- Dados de exemplo (grupo/empresa 220): AvaImportacao.svc (importação genérica e Mercado Livre) e os serviços
-- AvaImportEdi, MelbeLixAutomatico e de distribuição de XML. Variáveis: substitutos (endereço dos substitutos, terminado
-- em /), api (endereço da API SolreZo, terminado em /), pasta (pasta de trabalho dos serviços) e dados (esta pasta, com
-- os relatórios dacte.rpt e ediautomatico.rpt).

-- Leiaute de EDI delimitado por ";" (tipo 2001): o registro 313 traz a chave da nota, o valor (vírgula decimal) e o CNPJ
-- do remetente, gravados pela importação EDI 20001 em arquivoedi_documento.
INSERT INTO editipo (grupo, empresa, codigo, delimitadorvalores, estruturadados, removercabecalho, incluiridentificadorregistro, tipo)
VALUES (220, 220, 2001, ';', 2, 2, 2, 'NOTFIS') ON CONFLICT DO NOTHING;
INSERT INTO editipo_registro (grupo, empresa, codigo, sequencia, codigoregistro) VALUES (220, 220, 2001, 1, '313') ON CONFLICT DO NOTHING;
INSERT INTO editipo_registro_campo (grupo, empresa, codigo, sequencia, numerocampo, descricao, identificadorregistro, tipocamposql, formatardecimal, precisaodecimal, obrigatorio)
VALUES (220, 220, 2001, 1, 1, 'Registro', 1, 3, 2, NULL, 1), (220, 220, 2001, 1, 2, 'Chave da nota', 2, 3, 2, NULL, 1),
       (220, 220, 2001, 1, 3, 'Valor', 2, 2, 1, 2, 1), (220, 220, 2001, 1, 4, 'CNPJ do remetente', 2, 3, 2, NULL, 2) ON CONFLICT DO NOTHING;
INSERT INTO importacaoedi (id, grupo, empresa, codigoeditipo, gerartabelaarquivoediimportado, usuarioinclusao) VALUES (20001, 220, 220, 2001, 1, 1);
INSERT INTO importacaoedi_quebra (grupo, empresa, editipo, idimportacaoedi, ordem, editipo_registro, tabelanome) VALUES (220, 220, 2001, 20001, 1, 1, 'arquivoedi_documento');
INSERT INTO importacaoedi_campo_tabela (id, grupo, empresa, editipo, idimportacaoedi, editipo_registro, sequenciacampo, ordemquebra, camponome, tipooperacao)
VALUES (200011, 220, 220, 2001, 20001, 1, 2, 1, 'pk', 0), (200012, 220, 220, 2001, 20001, 1, 3, 1, 'valortotal', 0), (200013, 220, 220, 2001, 20001, 1, 4, 1, 'cnpjcpfcodigoremetente', 0);

-- AvaImportacao.svc: o arquivo EDI 20001 guardado em arquivobinario (o 20002 não segue o leiaute: faltam campos).
INSERT INTO arquivobinario (id, nomearquivo, extensao, conteudoarquivo)
VALUES (20001, 'notfis20001.txt', 'txt', convert_to(E'313;35260133044455000168550010000200011000200017;1500,40;33044455000168\r\n313;35260133044455000168550010000200021000200022;99,60;33044455000168\r\n', 'UTF8')),
       (20002, 'notfis20002.txt', 'txt', convert_to(E'313;35260133044455000168550010000200021000200022\r\n', 'UTF8'));

-- Mercado Livre: cadastro de integração 20002 (client_id 20002) e as unidades de manuseio 20002 (envios) e 20003 (despacho).
INSERT INTO cadastrointegracao (id, tipointegracao, ambiente, usuario, senha) VALUES (20002, 44, 1, '20002', 'segredo-ml');
INSERT INTO url (idcadastrointegracao, tipo, ambiente, urlws) VALUES (20002, 1, 1, :'substitutos' || 'MercadoLivre');
INSERT INTO integracaomercadolivre (id, grupo, empresa, filial, idcadastrointegracao, situacao, tipooperacao, handlingunit)
VALUES (20002, 220, 220, 2001, 20002, 1, 1, 20002), (20003, 220, 220, 2001, 20002, 1, 2, 20003);

-- AvaImportEdi: programação 20004 dos arquivos deixados em <pasta>/entrada, importados pelo leiaute 20001.
INSERT INTO ediprogramacao (sequencia, ativoinativo, origemimportacao, tipoimportacao, idimportacaoedi, cnpjcpfcodigo, diretorioorigemimportacao, diretoriodestino, diretoriobackup)
VALUES (20004, 1, 1, 1, 20001, '33044455000168', :'pasta' || '/entrada', :'pasta' || '/trabalho', :'pasta' || '/backup');

-- Filial e CT-e emitidos (o XML do CT-e no lote), lidos pela distribuição de XML e pelo relatório do EDI automático.
INSERT INTO filial (grupo, empresa, codigo, cnpj) VALUES (220, 220, 2001, '20920600000100');
INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, remetente, destinatario, chaveacessocte, codigousuario)
VALUES (220, 220, 2001, 1, 0, 1, 20006, '33044455000168', '11222333000181', '35260120920600000100570010000200061000200069', 1);
INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, chaveacesso)
VALUES (220, 220, 'SP', 6, 20006, 1, '35260120920600000100570010000200061000200069');
INSERT INTO xmldocumentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, xmldocumento)
VALUES (220, 220, 'SP', 6, 20006, 1, '<cteProc xmlns="http://www.portalfiscal.inf.br/cte" versao="4.00"><CTe><infCte Id="CTe35260120920600000100570010000200061000200069" versao="4.00"><emit><CNPJ>20920600000100</CNPJ></emit><rem><CNPJ>33044455000168</CNPJ></rem></infCte></CTe></cteProc>');
INSERT INTO unidade_parametro (grupo, empresa, filial, unidade, tipodocumento, layoutdocumento) VALUES (220, 220, 2001, 1, 6, 'dacte.rpt');

-- MelbeLixAutomatico: EDI automático 20005 (saída), relatório ediautomatico.rpt com o parâmetro grupo, programado para
-- agora, com e-mail (modelo mail/MelbeLixSvc.html) e FTP para o usuário edi.
INSERT INTO ediautomatico (grupo, empresa, sequencia, tipo, cnpjcpfcodigo, nomerelatorio, nomearquivo, diretorioexportacao, emaildestinatario, emailretorno,
    assuntoemail, textoemail, servidorftpdestinatario, usuarioftpdestinatario, senhaftpdestinatario, eliminararquivoaposenvio)
VALUES (220, 220, 20005, 1, '11222333000181', 'ediautomatico.rpt', 'CTE{SEQUENCIA}_{SEQUENCIAARQUIVO}.txt', '/edi/exportacao', 'cliente@localhost', 'edi@localhost',
    'CT-e do dia', E'{\\rtf1\\ansi Segue o arquivo de CT-e do dia.\\par Transportadora Exemplo}', '127.0.0.1:2121', 'edi', 'edi', 2);
INSERT INTO ediautomatico_log (grupo, empresa, sequencia, sequenciaprogramacao, sequencialog, dtprogramacao, situacaoarquivo) VALUES (220, 220, 20005, 1, 1, now(), 1);
INSERT INTO ediautomatico_programacao_parametro (grupo, empresa, sequencia, sequenciaprogramacao, nomeparametro, tipo, valorparametro) VALUES (220, 220, 20005, 1, 'grupo', 7, '220');

-- Distribuição de XML: o XML do CT-e para a pasta e o FTP (fila 20006), o PDF (fila 20007), a fila de download do SAC
-- (20008) e a sincronização do arquivo 20009, do banco para o disco (<pasta>/armazenamento), pela API.
INSERT INTO filaxmldistribuicao (sequencia, tipo, tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacesso,
    situacao, situacaoenviodiretorio, situacaoenvioftp, situacaopdf)
VALUES (20006, 1, 6, 220, 220, 2001, 1, 0, 1, 20006, '35260120920600000100570010000200061000200069', 1, 1, 1, 4),
       (20007, 1, 6, 220, 220, 2001, 1, 0, 1, 20006, '35260120920600000100570010000200061000200069', 4, 4, 4, 1);
INSERT INTO sac_solicitacaodownloaddocumento (id, idsolicitacao, situacaoxml, tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacesso)
VALUES (20008, 20008, 1, 6, 220, 220, 2001, 1, 0, 1, 20006, '35260120920600000100570010000200061000200069');
UPDATE aboutjetclass SET urlwsimpressao = :'api';
INSERT INTO configuracaoarmazenamento (id, tipoarmazenamento, diretorioprincipal, caminhoarmazenamento) VALUES (20009, 1, NULL, NULL), (20010, 3, 'SolreZo', :'pasta' || '/armazenamento');
INSERT INTO arquivobinario (id, idconfiguracaoarmazenamento, nomearquivo, extensao, dtinc, conteudoarquivo) VALUES (20009, 20009, 'comprovante20009', 'pdf', '2026-01-15', convert_to('%PDF-1.4 comprovante', 'UTF8'));
INSERT INTO armazenamentosincronizacao (id, situacao, idarquivobinario, idconfiguracaoarmazenamentoorigem, idconfiguracaoarmazenamentodestino, idtipoarquivobinario)
VALUES (20009, 1, 20009, 20009, 20010, 1);

-- Parâmetros dos serviços 8, 18 e 24 para os exemplos (turnos de 1 minuto; pastas, FTP e relatórios).
INSERT INTO manutencao.gerenciamentoservico (codigoservico, nome, descricao) VALUES (18, 'AvaImportEdi', 'Serviço para importar arquivos de EDI.') ON CONFLICT DO NOTHING;
INSERT INTO manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, formatoparametro, valorparametro)
VALUES (8, 'XMLDistribuicao_Salvar', 3, 'true'), (8, 'XMLDistribuicao_Caminho', 1, :'pasta' || '/xml'), (8, 'XMLDistribuicao_PastaPorEmitente', 3, 'false'),
       (8, 'FTP_Enviar', 3, 'true'), (8, 'FTP_Endereco', 1, '127.0.0.1:2121'), (8, 'FTP_Usuario', 1, 'edi'), (8, 'FTP_Senha', 1, 'edi'), (8, 'FTP_TipoEnvio', 2, '1'),
       (8, 'TempoCompactacaoArquivo', 2, '0'), (8, 'PDF_Salvar', 3, 'true'), (8, 'PDF_Caminho', 1, :'pasta' || '/pdf'), (8, 'DrateVioCaminhoSistema', 1, :'dados'),
       (8, 'TempoPadraoProcessamento', 2, '1'), (8, 'TempoPadraoSincronizacaoArmazenamento', 2, '1'),
       (18, 'TempoPadraoProcessamento', 2, '1'),
       (24, 'CaminhoBase', 1, :'pasta' || '/melbelix'), (24, 'CaminhoSistema', 1, :'dados'), (24, 'TempoPadraoProcessamento', 2, '1')
ON CONFLICT (codigoservico, nomeparametro) DO UPDATE SET valorparametro = EXCLUDED.valorparametro;
