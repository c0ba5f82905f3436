-- IDEEService (serviço 5): importação de documentos eletrônicos emitidos por terceiros, integrações VBLOG, CYVELOR,
-- Medicina e Segurança Senior e EvneRa. Os endereços de fora apontam para os substitutos em 127.0.0.1 (stubs/Substitutos).

INSERT INTO tipodocumento (codigo, descricao) VALUES
    (6, 'Conhecimento de Transporte Eletrônico'),
    (12, 'Nota Fiscal Eletrônica'),
    (142, 'Manifesto Eletrônico de Documentos Fiscais');

INSERT INTO manutencao.gerenciamentoservico_parametro
    (codigoservico, nomeparametro, descricaoparametro, formatoparametro, valorparametro, lista, visivel, agrupador, ordenacao, desabilitarautomaticamente, horasdesabilitarautomaticamente, dtinc)
SELECT 5, p.nome, p.descricao, 1, p.valor, 2, 1, p.agrupador, 0, 2, 0, now()
FROM (VALUES
    ('EDIWS_RaizUrl', 'Endereço onde está instalado o EDIWS.', 'http://127.0.0.1:8091/', NULL),
    ('UrlProducaoWSUnidocsAutenticacao', 'Url do webservice de autenticação no ambiente de produção da unidocs.', 'http://127.0.0.1:8091/ws/WsAutenticacao?wsdl', NULL),
    ('UrlProducaoWSUnidocsConsultaDownloadCTe', 'Url do webservice de autenticação no ambiente de produção da unidocs.', 'http://127.0.0.1:8091/ws/WsConsultaDownloadCTe?wsdl', NULL),
    ('UrlProducaoWSUnidocsConsultaDownloadMDFe', 'Url do webservice de autenticação no ambiente de produção da unidocs.', 'http://127.0.0.1:8091/ws/WsConsultaDownloadMDFe?wsdl', NULL),
    ('UrlHomologWSUnidocsAutenticacao', 'Url do webservice de autenticação no ambiente de homologação da unidocs.', 'http://127.0.0.1:8091/ws/WsAutenticacao?wsdl', NULL),
    ('UrlHomologWSUnidocsConsultaDownloadCTe', 'Url do webservice de consulta no ambiente de homologação da unidocs.', 'http://127.0.0.1:8091/ws/WsConsultaDownloadCTe?wsdl', NULL),
    ('UrlHomologWSUnidocsConsultaDownloadMDFe', 'Url do webservice de consulta no ambiente de homologação da unidocs.', 'http://127.0.0.1:8091/ws/WsConsultaDownloadMDFe?wsdl', NULL),
    ('UrlProducaoWSCTeAutorizadoVBLOG', 'Url do webservice de produção Consulta CTe para VBLOG.', 'http://127.0.0.1:8091/Centauro/SubContratado/envDocSub/Autorizado', 'VBLOG'),
    ('UrlHomologWSCTeAutorizadoVBLOG', 'Url do webservice de homologação Consulta CTe para VBLOG.', 'http://127.0.0.1:8091/Centauro/SubContratado/envDocSub/Autorizado', 'VBLOG'),
    ('UrlProducaoWSNFeConsultaVBLOG', 'Url do webservice de produção Consulta NFe para VBLOG.', 'http://127.0.0.1:8091/Centauro/Subcontratado/envDocSub/NFe', 'VBLOG'),
    ('UrlHomologWSNFeConsultaVBLOG', 'Url do webservice de homologação Consulta NFe para VBLOG.', 'http://127.0.0.1:8091/Centauro/Subcontratado/envDocSub/NFe', 'VBLOG'),
    ('UrlProducaoWSCTeUploadVBLOG', 'Url do webservice de produção Upload CTe para VBLOG.', 'http://127.0.0.1:8091/Centauro/Subcontratado/envDocSub/Upload/CTe', 'VBLOG'),
    ('UrlHomologWSCTeUploadVBLOG', 'Url do webservice de homologação Upload CTe para VBLOG.', 'http://127.0.0.1:8091/Centauro/Subcontratado/envDocSub/Upload/CTe', 'VBLOG'),
    ('UrlProducaoWSCTeCanceladoVBLOG', 'Url do webservice de produção CTe cancelado para VBLOG.', 'http://127.0.0.1:8091/Centauro/SubContratado/envDocSub/Cancelado', 'VBLOG'),
    ('UrlHomologWSCTeCanceladoVBLOG', 'Url do webservice de homologação CTe cancelado para VBLOG.', 'http://127.0.0.1:8091/Centauro/SubContratado/envDocSub/Cancelado', 'VBLOG'),
    ('UrlProducaoWSResultadoExamesSincrono', 'Url do webservice de produção resultado exames síncrono.', 'http://127.0.0.1:8091/g5-senior-services/sm_Synccom_senior_g5_rh_sm_ResultadosExames', 'MedicinaSegurancaSenior'),
    ('UrlCYVELORGetPedidos', 'Url do webservice de integração CYVELOR GET Pedidos.', 'http://127.0.0.1:8091/api/order/all', 'CYVELOR'),
    ('UrlCYVELORPostProcessarFila', 'Url do webservice de integração CYVELOR POST Processar Fila.', 'http://127.0.0.1:8091/api/order', 'CYVELOR')
) AS p (nome, descricao, valor, agrupador);

-- Erros de importação dos documentos emitidos por terceiros
CREATE TABLE integracaoxmlemitidoterceiro_log (
    id          bigserial PRIMARY KEY,
    grupo       integer NOT NULL,
    empresa     integer NOT NULL,
    filial      integer NOT NULL,
    unidade     integer NOT NULL,
    chaveacesso text,
    mensagem    text,
    dtinc       timestamp NOT NULL DEFAULT now()
);

-- Notas fiscais (xml em xmldocumentoeletronico) das coletas importadas
CREATE TABLE coleta_notafiscal (
    grupo               integer NOT NULL,
    empresa             integer NOT NULL,
    filial              integer NOT NULL,
    unidade             integer NOT NULL,
    diferenciadornumero integer NOT NULL,
    serie               integer NOT NULL,
    numero              integer NOT NULL,
    chaveacessonfe      text NOT NULL,
    PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessonfe)
);

CREATE FUNCTION fnc_integracaoxmlemitidoterceiro_log(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_chaveacesso text, p_mensagem text)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO integracaoxmlemitidoterceiro_log (grupo, empresa, filial, unidade, chaveacesso, mensagem)
    VALUES (p_grupo, p_empresa, p_filial, p_unidade, p_chaveacesso, p_mensagem);
$$;

-- Lê do xml importado (tipo 6 CT-e, 12 NF-e) a série, o número, o emitente e o destinatário, conferindo a chave de acesso.
CREATE FUNCTION fnc_xmldocumentoeletronico_dados(p_tipodocumento integer, p_chaveacesso text,
    OUT erro text, OUT serie integer, OUT numero integer, OUT cnpjemitente text, OUT cnpjremetente text, OUT cnpjdestinatario text)
LANGUAGE plpgsql AS $$
DECLARE
    v_conteudo text;
    v_xml      xml;
    v_ns       text[] := ARRAY[ARRAY['d', CASE p_tipodocumento WHEN 6 THEN 'http://www.portalfiscal.inf.br/cte' ELSE 'http://www.portalfiscal.inf.br/nfe' END]];
    v_inf      text := CASE p_tipodocumento WHEN 6 THEN 'infCte' ELSE 'infNFe' END;
    v_prefixo  text := CASE p_tipodocumento WHEN 6 THEN 'CTe' ELSE 'NFe' END;
BEGIN
    SELECT x.conteudoxml INTO v_conteudo FROM xmldocumentoeletronico x
    WHERE x.chaveacesso = p_chaveacesso AND x.tipodocumento = p_tipodocumento ORDER BY x.dtinc LIMIT 1;
    IF v_conteudo IS NULL THEN
        erro := 'Xml do documento não encontrado.';
        RETURN;
    END IF;
    BEGIN
        v_xml := v_conteudo::xml;
    EXCEPTION WHEN others THEN
        erro := 'Xml mal formado: ' || SQLERRM;
        RETURN;
    END;
    IF (xpath('//d:' || v_inf || '/@Id', v_xml, v_ns))[1]::text IS DISTINCT FROM v_prefixo || p_chaveacesso THEN
        erro := 'A chave de acesso não confere com o Id do xml.';
        RETURN;
    END IF;
    serie := substring((xpath('//d:' || v_inf || '/d:ide/d:serie/text()', v_xml, v_ns))[1]::text FROM '^[0-9]{1,3}$')::integer;
    numero := substring((xpath('//d:' || v_inf || '/d:ide/d:' || CASE p_tipodocumento WHEN 6 THEN 'nCT' ELSE 'nNF' END || '/text()', v_xml, v_ns))[1]::text FROM '^[0-9]{1,9}$')::integer;
    cnpjemitente := (xpath('//d:' || v_inf || '/d:emit/d:CNPJ/text()', v_xml, v_ns))[1]::text;
    cnpjremetente := (xpath('//d:' || v_inf || '/d:rem/d:CNPJ/text()', v_xml, v_ns))[1]::text;
    cnpjdestinatario := (xpath('//d:' || v_inf || '/d:dest/d:CNPJ/text()', v_xml, v_ns))[1]::text;
    IF serie IS NULL OR numero IS NULL OR cnpjemitente IS NULL THEN
        erro := 'Xml sem série, número ou emitente válidos.';
    END IF;
END;
$$;

-- Gera o conhecimento (tipoinclusao 3, importado) a partir do xml do CT-e emitido por terceiro.
CREATE FUNCTION fnc_conhecimento_importarxml_gerarcte(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
    p_usuarioemissor integer, p_chaveacesso text, p_idconfiguracao integer)
RETURNS TABLE (erro boolean, mensagem text, grupo integer, empresa integer, filial integer, unidade integer, diferenciadornumero integer, serie integer, numero integer)
LANGUAGE plpgsql AS $$
DECLARE
    d record;
    c record;
BEGIN
    SELECT k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero INTO c
    FROM conhecimento k WHERE k.chaveacessocte = p_chaveacesso AND k.dtcancelamento IS NULL;
    IF FOUND THEN
        UPDATE xmldocumentoeletronico x SET geradodocumentoidee = 1, dtalt = now() WHERE x.chaveacesso = p_chaveacesso;
        RETURN QUERY SELECT true, format('CT-e já importado: grupo %s, empresa %s, filial %s, série %s, número %s.', c.grupo, c.empresa, c.filial, c.serie, c.numero),
            c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero;
        RETURN;
    END IF;

    SELECT * INTO d FROM fnc_xmldocumentoeletronico_dados(6, p_chaveacesso);
    IF d.erro IS NULL AND EXISTS (SELECT 1 FROM conhecimento k WHERE k.grupo = p_grupo AND k.empresa = p_empresa AND k.filial = p_filial
                                  AND k.unidade = p_unidade AND k.diferenciadornumero = 0 AND k.serie = d.serie AND k.numero = d.numero) THEN
        d.erro := format('Série %s e número %s já usados por outro conhecimento.', d.serie, d.numero);
    END IF;
    IF d.erro IS NOT NULL THEN
        UPDATE xmldocumentoeletronico x SET quantidadetentativaimportacao = x.quantidadetentativaimportacao + 1, dtalt = now()
        WHERE x.chaveacesso = p_chaveacesso AND x.tipodocumento = 6;
        RETURN QUERY SELECT true, d.erro, p_grupo, p_empresa, p_filial, p_unidade, NULL::integer, NULL::integer, NULL::integer;
        RETURN;
    END IF;

    INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, remetente, destinatario, codigousuario,
                              chaveacessocte, emissaoeletronica, tipoinclusao, usuarioemissor, tipodocumento)
    VALUES (p_grupo, p_empresa, p_filial, p_unidade, 0, d.serie, d.numero, d.cnpjremetente, d.cnpjdestinatario, p_usuarioemissor,
            p_chaveacesso, 1, 3, p_usuarioemissor, 6);
    UPDATE xmldocumentoeletronico x SET geradodocumentoidee = 1, quantidadetentativaimportacao = x.quantidadetentativaimportacao + 1, dtalt = now()
    WHERE x.chaveacesso = p_chaveacesso AND x.tipodocumento = 6;
    RETURN QUERY SELECT false, NULL::text, p_grupo, p_empresa, p_filial, p_unidade, 0, d.serie, d.numero;
END;
$$;

-- Gera a nota fiscal de saída (tipoinclusao 10, importada) a partir do xml da NF-e emitida por terceiro.
CREATE FUNCTION fnc_integracaoxmlemitidoterceiro(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
    p_usuarioemissor integer, p_chaveacesso text, p_idconfiguracao integer)
RETURNS TABLE (erro boolean, mensagem text, grupo integer, empresa integer, filial integer, unidade integer, diferenciadornumero integer, serie integer, numero integer)
LANGUAGE plpgsql AS $$
DECLARE
    d record;
BEGIN
    SELECT * INTO d FROM fnc_xmldocumentoeletronico_dados(12, p_chaveacesso);
    IF d.erro IS NULL AND EXISTS (SELECT 1 FROM notafiscalsaida n WHERE n.chaveacessonfe = p_chaveacesso AND n.dtcancelamento IS NULL) THEN
        d.erro := 'NF-e já importada.';
    END IF;
    IF d.erro IS NOT NULL THEN
        UPDATE xmldocumentoeletronico x SET quantidadetentativaimportacao = x.quantidadetentativaimportacao + 1, dtalt = now()
        WHERE x.chaveacesso = p_chaveacesso AND x.tipodocumento = 12;
        RETURN QUERY SELECT true, d.erro, p_grupo, p_empresa, p_filial, p_unidade, NULL::integer, NULL::integer, NULL::integer;
        RETURN;
    END IF;

    INSERT INTO notafiscalsaida (grupo, empresa, filial, unidade, cnpjcpfcodigoemissor, diferenciadornumero, serie, numero, cnpjcpfcodigo,
                                 chaveacessonfe, emissaoeletronica, codigousuario, tipoinclusao, usuarioemissor, tipodocumento)
    VALUES (p_grupo, p_empresa, p_filial, p_unidade, d.cnpjemitente, 0, d.serie, d.numero, d.cnpjdestinatario,
            p_chaveacesso, 1, p_usuarioemissor, 10, p_usuarioemissor, 12);
    UPDATE xmldocumentoeletronico x SET geradodocumentoidee = 1, quantidadetentativaimportacao = x.quantidadetentativaimportacao + 1, dtalt = now()
    WHERE x.chaveacesso = p_chaveacesso AND x.tipodocumento = 12;
    RETURN QUERY SELECT false, NULL::text, p_grupo, p_empresa, p_filial, p_unidade, 0, d.serie, d.numero;
END;
$$;

-- Cancela o documento importado (6 conhecimento, 12 nota fiscal, 142 manifesto) com o motivo, a data e o protocolo do
-- cancelamento recebido no xml, e dá por tratado o pedido de cancelamento do xml.
CREATE FUNCTION fnc_cancelar_documento_importadoxml(p_tipodocumento integer, p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
    p_cnpjcpfcodigoemissor text, p_diferenciadornumero integer, p_serie integer, p_numero integer, p_cnpjcpfcodigo text, p_usuario integer,
    p_motivo text, p_dtcancelamento timestamp, p_numeroprotocolo bigint)
RETURNS TABLE (erro boolean, mensagem text, averbar boolean, grupoaverbacao integer, empresaaverbacao integer, sequenciaaverbacao integer)
LANGUAGE plpgsql AS $$
DECLARE
    v_chave text;
BEGIN
    IF p_tipodocumento = 6 THEN
        UPDATE conhecimento k SET dtcancelamento = p_dtcancelamento
        WHERE k.grupo = p_grupo AND k.empresa = p_empresa AND k.filial = p_filial AND k.unidade = p_unidade
          AND k.diferenciadornumero = p_diferenciadornumero AND k.serie = p_serie AND k.numero = p_numero AND k.dtcancelamento IS NULL
        RETURNING k.chaveacessocte INTO v_chave;
    ELSIF p_tipodocumento = 12 THEN
        UPDATE notafiscalsaida n SET dtcancelamento = p_dtcancelamento
        WHERE n.grupo = p_grupo AND n.empresa = p_empresa AND n.filial = p_filial AND n.unidade = p_unidade AND n.cnpjcpfcodigoemissor = p_cnpjcpfcodigoemissor
          AND n.diferenciadornumero = p_diferenciadornumero AND n.serie = p_serie AND n.numero = p_numero AND n.dtcancelamento IS NULL
        RETURNING n.chaveacessonfe INTO v_chave;
    ELSIF p_tipodocumento = 142 THEN
        UPDATE manifestoeletronico m SET dtcancelamento = p_dtcancelamento
        WHERE m.grupo = p_grupo AND m.empresa = p_empresa AND m.filial = p_filial AND m.unidade = p_unidade
          AND m.diferenciadornumero = p_diferenciadornumero AND m.serie = p_serie AND m.numero = p_numero AND m.dtcancelamento IS NULL
        RETURNING m.chaveacessomdfe INTO v_chave;
    END IF;
    IF v_chave IS NULL THEN
        RETURN QUERY SELECT true, 'Documento não encontrado ou já cancelado.', false, NULL::integer, NULL::integer, NULL::integer;
        RETURN;
    END IF;
    UPDATE xmldocumentoeletronico x SET cancelardocumentoidee = 2, dtalt = now() WHERE x.chaveacesso = v_chave;
    RETURN QUERY SELECT false, format('Cancelado pelo protocolo %s: %s', p_numeroprotocolo, p_motivo), false, NULL::integer, NULL::integer, NULL::integer;
END;
$$;

-- Xml de um documento (tipo e chave de acesso) guardado em xmldocumentoeletronico, se não cancelado.
CREATE FUNCTION fnc_documentoeletronico_exportarxml(p_tipodocumento integer, p_chaveacesso text, p_statusdocumento integer, p_situacao integer, p_tipoxml text)
RETURNS TABLE (conteudoxml text)
LANGUAGE sql AS $$
    SELECT x.conteudoxml FROM xmldocumentoeletronico x
    WHERE x.tipodocumento = p_tipodocumento AND x.chaveacesso = p_chaveacesso AND x.dtcancelamento IS NULL
    ORDER BY x.dtinc LIMIT 1;
$$;

-- Pedido da CYVELOR: com datas e partes, gera a coleta na filial do remetente (uma vez por pedido); sem elas, cancela a
-- coleta do pedido. Grava a coleta no pedido (integracaocyvelor) e dá o retorno (integracaocyvelor_retorno) por processado.
CREATE FUNCTION fnc_importarpedidocyvelor_processar(p_grupo integer, p_empresa integer, p_filial integer, p_idintegsilv bigint, p_idretorno bigint,
    p_numpedido text, p_dtentrega timestamp, p_dthrcoleta timestamp, p_remetente text, p_destinatario text, p_itens text, p_unidade integer)
RETURNS TABLE (erro boolean, mensagem text, grupo integer, empresa integer, filial integer, unidade integer, diferenciadornumero integer, serie integer, numero integer)
LANGUAGE plpgsql AS $$
DECLARE
    p integracaocyvelor%ROWTYPE;
    v_numero integer;
BEGIN
    SELECT * INTO p FROM integracaocyvelor i WHERE i.id = p_idintegsilv;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('Pedido %s não encontrado.', p_numpedido), 0, 0, 0, 0, 0, 0, 0;
        RETURN;
    END IF;

    IF p_remetente IS NULL THEN
        IF p.numero IS NULL THEN
            RETURN QUERY SELECT true, format('Pedido %s sem coleta para cancelar.', p_numpedido), 0, 0, 0, 0, 0, 0, 0;
            RETURN;
        END IF;
        UPDATE coleta c SET dtcancelamento = now()
        WHERE c.grupo = p.grupo AND c.empresa = p.empresa AND c.filial = p.filial AND c.unidade = p.unidade
          AND c.diferenciadornumero = p.diferenciadornumero AND c.serie = p.serie AND c.numero = p.numero;
    ELSIF p.numero IS NULL THEN
        v_numero := fnc_sequence('public.coleta', p_grupo::text, p_empresa::text, p_filial::text, NULL, NULL, NULL);
        INSERT INTO coleta (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, situacao, dtemissao)
        VALUES (p_grupo, p_empresa, p_filial, p_unidade, 0, 1, v_numero, 1, COALESCE(p_dthrcoleta, now()));
        UPDATE integracaocyvelor i SET grupo = p_grupo, empresa = p_empresa, filial = p_filial, unidade = p_unidade,
            diferenciadornumero = 0, serie = 1, numero = v_numero
        WHERE i.id = p_idintegsilv
        RETURNING * INTO p;
    END IF;

    UPDATE integracaocyvelor_retorno r SET situacao = 2 WHERE r.id = p_idretorno;
    RETURN QUERY SELECT false, NULL::text, p.grupo, p.empresa, p.filial, p.unidade, p.diferenciadornumero, p.serie, p.numero;
END;
$$;

-- Vincula à coleta a NF-e já incluída em xmldocumentoeletronico.
CREATE FUNCTION fnc_coleta_importarxml(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_diferenciadornumero integer,
    p_serie integer, p_numero integer, p_usuario integer, p_chaveacesso text, p_incluirnota boolean, p_atualizarcoleta boolean, p_p12 integer, p_p13 integer)
RETURNS TABLE (erro boolean, mensagem text)
LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM coleta c WHERE c.grupo = p_grupo AND c.empresa = p_empresa AND c.filial = p_filial AND c.unidade = p_unidade
                   AND c.diferenciadornumero = p_diferenciadornumero AND c.serie = p_serie AND c.numero = p_numero AND c.dtcancelamento IS NULL) THEN
        RETURN QUERY SELECT true, format('Coleta %s não encontrada.', p_numero);
        RETURN;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM xmldocumentoeletronico x WHERE x.chaveacesso = p_chaveacesso AND x.tipodocumento = 12) THEN
        RETURN QUERY SELECT true, format('Xml da NF-e %s não encontrado.', p_chaveacesso);
        RETURN;
    END IF;
    INSERT INTO coleta_notafiscal VALUES (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero, p_chaveacesso)
    ON CONFLICT DO NOTHING;
    RETURN QUERY SELECT false, NULL::text;
END;
$$;

-- Programações de embarque ainda não transmitidas à EvneRa (situação 2 = finalizado), até três tentativas.
CREATE FUNCTION fnc_integracao_evnera_programacaoembarque_pendente_envio()
RETURNS TABLE (idintegracao bigint)
LANGUAGE sql AS $$
    SELECT p.id::bigint FROM integracaoevnera_programacaoembarque p
    WHERE p.situacao <> 2 AND p.qtdtentativatransmissao < 3
    ORDER BY p.id;
$$;
