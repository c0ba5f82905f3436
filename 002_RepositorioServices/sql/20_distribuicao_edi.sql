-- Distribuição de XML (serviço 8), MelbeLixAutomatico (serviço 24), AvaImportEdi (serviço 18) e a importação genérica
-- da AvaImportacao: as funções fnc_* que essas rotinas chamam e os parâmetros iniciais dos serviços.

-- A importação genérica grava os documentos do arquivo sem id: o banco dá o próximo.
ALTER TABLE arquivoedi_documento ALTER COLUMN id SET DEFAULT fnc_sequence('public.arquivoedi_documento', NULL, NULL, NULL, NULL, NULL, NULL);

-- Processa os arquivos gravados pela importação genérica de uma importação EDI (o arquivo p_idarquivoedi_importado, ou
-- todos os ainda não importados): marca-os como importados (situação 2) pelo usuário e conta os documentos.
CREATE FUNCTION fnc_arquivoedi_processar_importacao(p_codigousuario integer, p_idimportacaoedi bigint, p_idarquivoedi_importado bigint,
    p_p4 text, p_parametrosadicionais text)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    v_arquivos integer;
    v_documentos integer;
BEGIN
    UPDATE arquivoedi_importado a SET situacaoimportado = 2, dtimportado = now(), usuariomarkimportar = p_codigousuario
     WHERE a.idimportacaoedi = p_idimportacaoedi AND a.situacaoimportado <> 2
       AND (p_idarquivoedi_importado IS NULL OR a.id = p_idarquivoedi_importado);
    GET DIAGNOSTICS v_arquivos = ROW_COUNT;
    IF v_arquivos = 0 THEN
        RETURN QUERY SELECT true, format('Importação %s sem arquivo a processar.', p_idimportacaoedi);
        RETURN;
    END IF;
    SELECT count(*) INTO v_documentos FROM arquivoedi_documento d JOIN arquivoedi_importado a ON a.id = d.idarquivoedi_importado
     WHERE a.idimportacaoedi = p_idimportacaoedi AND (p_idarquivoedi_importado IS NULL OR a.id = p_idarquivoedi_importado);
    RETURN QUERY SELECT false, format('%s arquivo(s) importado(s), %s documento(s).', v_arquivos, v_documentos);
END;
$$;

-- Data (ou hora) de um campo do arquivo EDI pela máscara do leiaute, no formato do PostgreSQL (DD, MM, YYYY, MON, HH24, MI, SS).
CREATE FUNCTION fnc_converte_data(p_conteudo text, p_mascara text, p_tipocamposql integer)
RETURNS timestamp LANGUAGE sql AS $$
    SELECT to_timestamp(p_conteudo, p_mascara)::timestamp
$$;

-- XML de um documento eletrônico pela chave: o da emissão (p_tipoxml 2), do documento no lote enviado, ou o do
-- cancelamento (1), o retorno do evento.
CREATE FUNCTION fnc_documentoeletronico_exportarxml(p_tipodocumento integer, p_chaveacesso text, p_tipoxml integer)
RETURNS TABLE (conteudoxml text) LANGUAGE sql AS $$
    SELECT x.xmldocumento FROM documentoeletronicolote_documento d
      JOIN xmldocumentoeletronicolote_documento x ON x.grupo = d.grupo AND x.empresa = d.empresa AND x.uf = d.uf
           AND x.tipodocumento = d.tipodocumento AND x.numerolote = d.numerolote AND x.sequencia = d.sequencia
     WHERE p_tipoxml = 2 AND d.tipodocumento = p_tipodocumento AND d.chaveacesso = p_chaveacesso
    UNION ALL
    SELECT c.xmlretorno FROM xmldocumentoeletronicocancelamento c
     WHERE p_tipoxml = 1 AND c.tipodocumento = p_tipodocumento AND c.chaveacesso = p_chaveacesso
    LIMIT 1
$$;

-- EDI automático: cada registro de ediautomatico_log é uma programação (horário em dtprogramacao) de um cadastro de
-- ediautomatico; o serviço gera o arquivo das programações na situação 1 cujo horário chegou e as passa a 2. Esta função
-- rearma, para o dia seguinte, as programações já processadas (2, 3 sem movimento, 4 erro) cujo próximo horário chegou:
-- situação 1, envios pendentes e a próxima sequência de arquivo.
CREATE FUNCTION fnc_ediautomatico_log_gerar()
RETURNS void LANGUAGE sql AS $$
    UPDATE ediautomatico_log
       SET situacaoarquivo = 1, situacaoemail = 0, situacaoftp = 0, sequencialog = sequencialog + 1,
           dtprogramacao = dtprogramacao + interval '1 day' * ceil(extract(epoch FROM now() - dtprogramacao) / 86400)
     WHERE situacaoarquivo IN (2, 3, 4) AND dtprogramacao + interval '1 day' <= now()
$$;

-- Inventário rotativo do WMS agendado: marca o agendamento como processado.
CREATE FUNCTION fnc_wms_gera_inventariorotativo(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_cnpjcpfcodigo text,
    p_vinculo text, p_diferenciadorsequencia text, p_sequencia integer, p_sequenciaagendamento text, p_p10 smallint)
RETURNS void LANGUAGE sql AS $$
    UPDATE cadastro_vinculo_wms_programacaoinventariorotativo_agendamento SET dtprocessamento = now()
     WHERE grupo = p_grupo AND empresa = p_empresa AND sequencia = p_sequencia AND sequenciaagendamento = p_sequenciaagendamento
$$;

-- Serviços 8 (distribuição de XML) e 24 (MelbeLixAutomatico): o WebRPT e o EDIWS são os substitutos em 127.0.0.1
-- (stubs/Substitutos). Os demais parâmetros são criados com o valor padrão na primeira execução.
INSERT INTO manutencao.gerenciamentoservico (codigoservico, nome, descricao)
VALUES (8, 'Ava-XMLDISTRIBUICAOService', 'Serviço para geração do xml de distribuição.'), (24, 'MelbeLixAutomatico', 'Serviço para gerar fila de e-mail.')
ON CONFLICT DO NOTHING;

INSERT INTO manutencao.gerenciamentoservico_parametro
    (codigoservico, nomeparametro, descricaoparametro, formatoparametro, valorparametro, lista, visivel, agrupador, ordenacao, desabilitarautomaticamente, horasdesabilitarautomaticamente, dtinc)
VALUES (8, 'AvaWebRPT_Url', 'Url do WS AvaWebRPT.', 1, 'http://127.0.0.1:8091/dratevio/ediws/WebRPT.asmx', 2, 1, NULL, 0, 2, 0, now()),
       (8, 'EDIWS_RaizUrl', 'Endereço onde está instalado o EDIWS.', 1, 'http://127.0.0.1:8091/', 2, 1, NULL, 0, 2, 0, now()),
       (24, 'AvaWebRPT_Url', 'Url do WS AvaWebRPT.', 1, 'http://127.0.0.1:8091/dratevio/ediws/WebRPT.asmx', 2, 1, NULL, 0, 2, 0, now())
ON CONFLICT DO NOTHING;
