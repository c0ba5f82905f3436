-- EDIWS (documentos eletrônicos): funções do CT-e 4.00 transmitido direto à SEFAZ e parâmetros iniciais.

-- Data e hora local da filial: p_tipo 1 = agora, 2 = p_datahora; p_formato 1 = 'aaaa-mm-dd hh:mi:ss',
-- 5 = 'aaaa-mm-ddThh:mi:ss-03:00' (formato TDateTimeUTC dos leiautes, fuso de Brasília).
CREATE FUNCTION fnc_define_horariolocal(p_grupo integer, p_empresa integer, p_filial integer, p_tipo integer, p_datahora timestamp,
                                        p6 integer, p7 integer, p_formato integer)
RETURNS text LANGUAGE sql AS $$
    SELECT CASE p_formato
               WHEN 5 THEN to_char(d, 'YYYY-MM-DD"T"HH24:MI:SS') || '-03:00'
               ELSE to_char(d, 'YYYY-MM-DD HH24:MI:SS')
           END
      FROM (SELECT CASE p_tipo WHEN 2 THEN p_datahora ELSE (now() AT TIME ZONE 'America/Sao_Paulo') END AS d) x;
$$;

-- Configuração do documento eletrônico da filial (versão do leiaute, certificado, ambiente, UF emissora e contingência).
-- Com a chave de acesso, o grupo, a empresa, a filial e a unidade vêm do documento da chave quando não informados, na tabela
-- do modelo da chave; o tipo de documento vem do modelo (57: CT-e, tipo 6, conhecimento; 55: NF-e, tipo 12, notafiscalsaida;
-- 58: MDF-e, tipo 142, manifestoeletronico).
CREATE FUNCTION fnc_documentoeletronicoversaolayout_retornar(p1 integer, p_tipodocumento integer, p_grupo integer, p_empresa integer,
    p_filial integer, p_unidade integer, p_destino integer, p_sequencia bigint, p_operacao integer, p_chaveacesso text)
RETURNS TABLE (erro boolean, mensagem text, versaolayout text, numeroserialcertificadodigital text, ambienteemissao integer,
               paisemissor text, ufemissor text, codigoibgeufemissor text, contingencia integer, servicovirtualcontingencia text,
               tipodocumento integer, grupo integer, empresa integer, filial integer, unidade integer)
LANGUAGE plpgsql AS $$
DECLARE
    v_tipo integer := p_tipodocumento;
    v_grupo integer := p_grupo;
    v_empresa integer := p_empresa;
    v_filial integer := p_filial;
    v_unidade integer := p_unidade;
    c record;
    f record;
BEGIN
    IF p_chaveacesso IS NOT NULL THEN
        IF length(p_chaveacesso) <> 44 THEN
            RETURN QUERY SELECT true, format('Processo Abortado! Chave de acesso %s inválida.', p_chaveacesso),
                NULL::text, NULL::text, NULL::integer, NULL::text, NULL::text, NULL::text, NULL::integer, NULL::text,
                NULL::integer, NULL::integer, NULL::integer, NULL::integer, NULL::integer;
            RETURN;
        END IF;
        v_tipo := COALESCE(v_tipo, CASE substr(p_chaveacesso, 21, 2) WHEN '57' THEN 6 WHEN '55' THEN 12 WHEN '58' THEN 142 END);
        SELECT d.grupo, d.empresa, d.filial, d.unidade INTO c
          FROM (SELECT '57' AS modelo, k.grupo, k.empresa, k.filial, k.unidade FROM conhecimento k WHERE k.chaveacessocte = p_chaveacesso
                UNION ALL SELECT '55', n.grupo, n.empresa, n.filial, n.unidade FROM notafiscalsaida n WHERE n.chaveacessonfe = p_chaveacesso
                UNION ALL SELECT '58', m.grupo, m.empresa, m.filial, m.unidade FROM manifestoeletronico m WHERE m.chaveacessomdfe = p_chaveacesso) d
         WHERE d.modelo = substr(p_chaveacesso, 21, 2);
        IF FOUND THEN
            v_grupo := COALESCE(v_grupo, c.grupo);
            v_empresa := COALESCE(v_empresa, c.empresa);
            v_filial := COALESCE(v_filial, c.filial);
            v_unidade := COALESCE(v_unidade, c.unidade);
        END IF;
    END IF;

    SELECT fi.uf, fi.pais, e.codigoibge, ec.versaolayoutcte, ec.numeroserialcertificadodigital, ec.ambienteemissao,
           ec.contingencia, ec.servicovirtualcontingencia
      INTO f
      FROM filial fi
      JOIN empresa_configuracao ec ON ec.grupo = fi.grupo AND ec.empresa = fi.empresa
      LEFT JOIN estado e ON e.sigla = fi.uf AND e.pais = COALESCE(fi.pais, 'BRA')
     WHERE fi.grupo = v_grupo AND fi.empresa = v_empresa AND fi.codigo = v_filial;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('Processo Abortado! Configuração do documento eletrônico não encontrada (grupo %s, empresa %s, filial %s).', v_grupo, v_empresa, v_filial),
            NULL::text, NULL::text, NULL::integer, NULL::text, NULL::text, NULL::text, NULL::integer, NULL::text,
            v_tipo, v_grupo, v_empresa, v_filial, v_unidade;
        RETURN;
    END IF;
    IF v_tipo = 6 AND f.versaolayoutcte IS NULL THEN
        RETURN QUERY SELECT true, 'Processo Abortado! Versão do leiaute do CT-e não definida na configuração da empresa.',
            NULL::text, f.numeroserialcertificadodigital, f.ambienteemissao, f.pais, f.uf, f.codigoibge::text, f.contingencia, f.servicovirtualcontingencia,
            v_tipo, v_grupo, v_empresa, v_filial, v_unidade;
        RETURN;
    END IF;

    RETURN QUERY SELECT false, 'Sucesso.', f.versaolayoutcte, f.numeroserialcertificadodigital, f.ambienteemissao, COALESCE(f.pais, 'BRA'),
        f.uf, f.codigoibge::text, f.contingencia, f.servicovirtualcontingencia, v_tipo, v_grupo, v_empresa, v_filial, v_unidade;
END;
$$;

-- Dados de cada CT-e do lote para o XML 4.00: o conhecimento, o emitente (cadastro do CNPJ da filial, nome da empresa),
-- o remetente e o destinatário (cadastro), o início e o fim da prestação (cidades do remetente e do destinatário)
-- e a configuração da empresa (certificado, ambiente, contingência).
CREATE FUNCTION fnc_documentoeletronicolote_retornar_cte400(p_grupo integer, p_empresa integer, p_uf text, p_tipodocumento integer,
    p_numerolote bigint, p6 text, p7 boolean, p8 boolean)
RETURNS TABLE (erro boolean, mensagem text, grupo integer, empresa integer, filial integer, unidade integer, diferenciadornumero integer,
               serie integer, numero bigint, chaveacesso text, digitochaveacesso text, codigoibgeuf integer, modelo integer, seriesigla text,
               naturezaoperacao text, naturezaoperacaodescricao text, dtemissao timestamp, orientacaoformulario integer, formaemissao text,
               ambienteemissao integer, tipocte integer, processoemissao integer, versaosistema text, indicadorcteglobalizado integer,
               tipofretemodal text, tiposervico integer, codigoibgecidadeinicio text, cidadeinicio text, ufinicio text,
               codigoibgecidadefim text, cidadefim text, uffim text, clienteretiradestino integer, indicadorIEtomador integer,
               tomadorservico integer, contingencia boolean, cnpjemitente text, inscricaoestadualemitente text, nomeempresa text,
               enderecoemitente text, numeroenderecoemitente text, complementoemitente text, bairroemitente text,
               codigoibgecidadeemitente text, cidadeemitente text, cepemitente text, ufemitente text, codigoregimetributario integer,
               cnpjcpfcodigoremetente text, inscricaoestadualremetente text, razaosocialremetente text, nomefantasiaremetente text,
               foneremetente text, emailremetente text, enderecoremetente text, numeroenderecoremetente text, complementoremetente text,
               bairroremetente text, codigoibgecidaderemetente text, cidaderemetente text, cepremetente text, ufremetente text,
               paisbacenremetente text, paisremetente text,
               cnpjcpfcodigodestinatario text, inscricaoestadualdestinatario text, razaosocialdestinatario text, fonedestinatario text,
               emaildestinatario text, enderecodestinatario text, numeroenderecodestinatario text, complementodestinatario text,
               bairrodestinatario text, codigoibgecidadedestinatario text, cidadedestinatario text, cepdestinatario text,
               ufdestinatario text, paisbacendestinatario text, paisdestinatario text,
               valortotalprestacao numeric, valorareceber numeric, somavaloricms numeric, gruposituacaotributariaxml text,
               situacaotributariaicms text, valorbasecalculoicms numeric, percaliquotaicms numeric, valoricms numeric,
               valortotalmercadoria numeric, naturezamercadoria text, peso numeric, unidademedidapeso text, tipomedidapeso text,
               numerorntrc text, numeroserialcertificadodigital text, modalidadecontingencia integer, servicovirtualcontingencia text)
LANGUAGE sql AS $$
    SELECT ec.numeroserialcertificadodigital IS NULL,
           CASE WHEN ec.numeroserialcertificadodigital IS NULL THEN 'Processo Abortado! Certificado digital não definido nas configurações da empresa.' ELSE 'Sucesso.' END,
           k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero::bigint, k.chaveacessocte, right(k.chaveacessocte, 1),
           e.codigoibge, 57, k.serie::text, k.naturezaoperacao::text,
           CASE WHEN k.naturezaoperacao / 1000 IN (5, 1) THEN 'PRESTACAO DE SERVICO DE TRANSPORTE DENTRO DO ESTADO'
                ELSE 'PRESTACAO DE SERVICO DE TRANSPORTE PARA OUTRO ESTADO' END,
           k.dtemissao, 1, CASE WHEN ec.contingencia = 1 THEN '5' ELSE '1' END, ec.ambienteemissao, 0, 0, a.versaosistema, 0,
           '01', 0, rem.codigoibgecidade::text, rem.cidade, rem.uf, des.codigoibgecidade::text, des.cidade, des.uf, 0,
           CASE WHEN COALESCE(tom.inscricaoestadual, '') IN ('', 'ISENTO') THEN 9 ELSE 1 END,
           k.tomadorservico, ec.contingencia = 1,
           emi.codigo, emi.inscricaoestadual, em.nome, emi.endereco, emi.numeroendereco, emi.complemento, emi.bairro,
           emi.codigoibgecidade::text, emi.cidade, lpad(emi.cep::text, 8, '0'), emi.uf, 3,
           rem.codigo, rem.inscricaoestadual, rem.razaosocial, rem.nomefantasia, rem.fone, rem.email, rem.endereco, rem.numeroendereco,
           rem.complemento, rem.bairro, rem.codigoibgecidade::text, rem.cidade, lpad(rem.cep::text, 8, '0'), rem.uf, '1058', 'BRASIL',
           des.codigo, des.inscricaoestadual, des.razaosocial, des.fone, des.email, des.endereco, des.numeroendereco, des.complemento,
           des.bairro, des.codigoibgecidade::text, des.cidade, lpad(des.cep::text, 8, '0'), des.uf, '1058', 'BRASIL',
           k.valortotalprestacao, k.valortotalprestacao, COALESCE(k.valoricms, 0),
           CASE WHEN COALESCE(k.percaliquotaicms, 0) > 0 THEN 'ICMS00' ELSE 'ICMS45' END,
           CASE WHEN COALESCE(k.percaliquotaicms, 0) > 0 THEN '00' ELSE '40' END,
           k.valorbasecalculoicms, k.percaliquotaicms, k.valoricms,
           k.valortotalmercadoria, k.naturezamercadoria, k.peso, '01', 'PESO BRUTO',
           emi.numerorntrc, ec.numeroserialcertificadodigital, CASE WHEN ec.contingencia = 1 THEN 2 END, ec.servicovirtualcontingencia
      FROM documentoeletronicolote_documento d
      JOIN conhecimento k ON k.grupo = d.grupo AND k.empresa = d.empresa AND k.filial = d.filialdocumento AND k.unidade = d.unidadedocumento
                         AND k.diferenciadornumero = d.diferenciadornumerodocumento AND k.serie = d.seriedocumento AND k.numero = d.numerosequenciadocumento
      JOIN filial f ON f.grupo = k.grupo AND f.empresa = k.empresa AND f.codigo = k.filial
      JOIN empresa em ON em.grupo = k.grupo AND em.codigo = k.empresa
      JOIN empresa_configuracao ec ON ec.grupo = k.grupo AND ec.empresa = k.empresa
      LEFT JOIN estado e ON e.sigla = f.uf AND e.pais = COALESCE(f.pais, 'BRA')
      LEFT JOIN cadastro emi ON emi.codigo = f.cnpj
      LEFT JOIN cadastro rem ON rem.codigo = k.remetente
      LEFT JOIN cadastro des ON des.codigo = k.destinatario
      LEFT JOIN cadastro tom ON tom.codigo = CASE k.tomadorservico WHEN 0 THEN k.remetente ELSE k.destinatario END
      LEFT JOIN aboutjetclass a ON true
     WHERE d.grupo = p_grupo AND d.empresa = p_empresa AND d.uf = p_uf AND d.tipodocumento = p_tipodocumento AND d.numerolote = p_numerolote
     ORDER BY d.sequencia;
$$;

-- Retorno da SEFAZ ao lote: grava em cada documento do lote (ou só no da chave) o status, o motivo e o protocolo.
-- Documento autorizado (100) ou evento registrado (135, 136): situação 3; rejeitado: situação 4. Lote: situação 3 (processado).
-- Duplicidade (204) pede a consulta de cada documento pela chave. Devolve os documentos do lote em JSON.
CREATE FUNCTION fnc_documentoeletronicolote_processar_retornows(p_grupo integer, p_empresa integer, p_uf text, p_tipodocumento integer,
    p_numerolote bigint, p_chaveacesso text, p_cstatlote integer, p_xmotivolote text, p_dhrecbto timestamp, p_cstat integer, p_xmotivo text,
    p_numeroprotocolo bigint, p_hashprotocolo text, p_jsonassinaturaamazon text, p_numeroidentificadorsephaz text)
RETURNS TABLE (erro boolean, mensagem text, situacaodocumento integer, sincronizarporchaveacesso boolean, jsdocumentos text)
LANGUAGE plpgsql AS $$
DECLARE
    v_cstat integer := COALESCE(p_cstat, p_cstatlote);
    v_motivo text := COALESCE(p_xmotivo, p_xmotivolote);
    v_situacao integer := CASE WHEN COALESCE(p_cstat, p_cstatlote) IN (100, 135, 136) THEN 3 ELSE 4 END;
    v_documentos text;
BEGIN
    PERFORM 1 FROM documentoeletronicolote l
     WHERE l.grupo = p_grupo AND l.empresa = p_empresa AND l.uf = p_uf AND l.tipodocumento = p_tipodocumento AND l.numerolote = p_numerolote;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('Processo Abortado! Lote %s não encontrado.', p_numerolote), NULL::integer, false, NULL::text;
        RETURN;
    END IF;

    UPDATE documentoeletronicolote_documento d
       SET situacao = v_situacao, codigostatus = v_cstat, motivo = v_motivo,
           chaveacesso = COALESCE(p_chaveacesso, d.chaveacesso),
           numeroprotocolo = CASE WHEN v_situacao = 3 THEN p_numeroprotocolo END,
           dtautorizacao = CASE WHEN v_situacao = 3 THEN p_dhrecbto END,
           hashprotocolo = p_hashprotocolo
     WHERE d.grupo = p_grupo AND d.empresa = p_empresa AND d.uf = p_uf AND d.tipodocumento = p_tipodocumento AND d.numerolote = p_numerolote
       AND (p_chaveacesso IS NULL OR d.chaveacesso IS NULL OR d.chaveacesso = p_chaveacesso);

    UPDATE documentoeletronicolote l SET situacao = 3, dtenvio = now(), qtdtentativatransmissao = l.qtdtentativatransmissao + 1
     WHERE l.grupo = p_grupo AND l.empresa = p_empresa AND l.uf = p_uf AND l.tipodocumento = p_tipodocumento AND l.numerolote = p_numerolote;

    IF p_tipodocumento = 143 THEN
        UPDATE documentoeletronicoeventoregistrado ev
           SET situacao = v_situacao, numeroprotocolo = CASE WHEN v_situacao = 3 THEN p_numeroprotocolo END, descricaostatusresposta = v_motivo
          FROM documentoeletronicolote_documento d
         WHERE d.grupo = p_grupo AND d.empresa = p_empresa AND d.uf = p_uf AND d.tipodocumento = 143 AND d.numerolote = p_numerolote
           AND ev.sequencia = d.numerosequenciadocumento;
        UPDATE conhecimento k SET dtcancelamento = p_dhrecbto
          FROM documentoeletronicolote_documento d
          JOIN documentoeletronicoeventoregistrado ev ON ev.sequencia = d.numerosequenciadocumento
         WHERE v_situacao = 3 AND d.grupo = p_grupo AND d.empresa = p_empresa AND d.uf = p_uf AND d.tipodocumento = 143 AND d.numerolote = p_numerolote
           AND ev.documentoeletronicoevento = 110111 AND k.grupo = ev.grupodocumento AND k.empresa = ev.empresadocumento
           AND k.filial = ev.filialdocumento AND k.unidade = ev.unidadedocumento AND k.diferenciadornumero = ev.diferenciadornumerodocumento
           AND k.serie = ev.seriedocumento AND k.numero = ev.numerosequenciadocumento;
    END IF;

    SELECT json_agg(json_build_object('tipodocumento', d.tipodocumento, 'grupo', d.grupo, 'empresa', d.empresa, 'filial', d.filialdocumento,
               'unidade', d.unidadedocumento, 'diferenciadornumero', d.diferenciadornumerodocumento, 'serie', d.seriedocumento,
               'numero', d.numerosequenciadocumento, 'chaveacesso', d.chaveacesso, 'situacao', d.situacao) ORDER BY d.sequencia)::text
      INTO v_documentos
      FROM documentoeletronicolote_documento d
     WHERE d.grupo = p_grupo AND d.empresa = p_empresa AND d.uf = p_uf AND d.tipodocumento = p_tipodocumento AND d.numerolote = p_numerolote;

    RETURN QUERY SELECT false,
        format('Lote %s processado: %s - %s.', p_numerolote, v_cstat, v_motivo),
        v_situacao, p_cstatlote = 204, v_documentos;
END;
$$;

-- Ação depois da autorização do documento: o conhecimento passa a emitido eletronicamente, com a chave autorizada.
CREATE FUNCTION fnc_documentoeletronicolote_documento_processar_acao(p_tipodocumento integer, p_grupo integer, p_empresa integer,
    p_filial integer, p_unidade integer, p_diferenciadornumero integer, p_serie integer, p_numero bigint, p_uf text, p_numerolote bigint,
    p_chaveacesso text)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE conhecimento k SET emissaoeletronica = 1, chaveacessocte = COALESCE(p_chaveacesso, k.chaveacessocte)
     WHERE p_tipodocumento = 6 AND k.grupo = p_grupo AND k.empresa = p_empresa AND k.filial = p_filial AND k.unidade = p_unidade
       AND k.diferenciadornumero = p_diferenciadornumero AND k.serie = p_serie AND k.numero = p_numero;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('Documento %s/%s não encontrado para a ação do lote %s.', p_serie, p_numero, p_numerolote);
        RETURN;
    END IF;
    RETURN QUERY SELECT false, 'Ação executada.';
END;
$$;

-- Integridade para cancelar (p_operacao 1) o documento: o CT-e existe, está autorizado e não está cancelado.
-- Retorna a mensagem do impedimento ou vazio.
CREATE FUNCTION fnc_integridadecancelardeletaralterar(p_tipodocumento integer, p_grupo integer, p_empresa integer, p_filial integer,
    p_unidade integer, p_diferenciadornumero integer, p_serie integer, p_numero integer, p9 text, p10 text, p_operacao integer,
    p_codigousuario integer, p13 text)
RETURNS text LANGUAGE plpgsql AS $$
DECLARE
    k record;
BEGIN
    SELECT c.chaveacessocte, c.dtcancelamento INTO k FROM conhecimento c
     WHERE c.grupo = p_grupo AND c.empresa = p_empresa AND c.filial = p_filial AND c.unidade = p_unidade
       AND c.diferenciadornumero = p_diferenciadornumero AND c.serie = p_serie AND c.numero = p_numero;
    IF NOT FOUND THEN
        RETURN format('CT-e %s série %s não encontrado.', p_numero, p_serie);
    END IF;
    IF k.dtcancelamento IS NOT NULL THEN
        RETURN format('CT-e %s já cancelado em %s.', p_numero, to_char(k.dtcancelamento, 'DD/MM/YYYY HH24:MI'));
    END IF;
    PERFORM 1 FROM documentoeletronicolote_documento d WHERE d.tipodocumento = p_tipodocumento AND d.chaveacesso = k.chaveacessocte AND d.situacao = 3;
    IF NOT FOUND THEN
        RETURN format('CT-e %s não está autorizado.', p_numero);
    END IF;
    RETURN '';
END;
$$;

-- Registro de evento do documento ('I': inclui). p_origem 1 = sistema, 2 = sincronizado da SEFAZ; p_gerarlote 1 = cria o lote
-- do evento (tipo 143) com o evento como documento. p_camposadicionais: JSON com numeroprotocolo e descricaostatusresposta.
CREATE FUNCTION fnc_documentoeletronicoeventoregistrado_processar(p_operacao text, p_tipodocumento integer, p_grupo integer, p_empresa integer,
    p_filial integer, p_unidade integer, p_diferenciadornumero integer, p_serie integer, p_numero integer, p10 text, p_origem integer,
    p_gerarlote integer, p_evento integer, p_descricao text, p_situacao integer, p_ambiente integer, p_dtevento timestamp,
    p_sequenciaevento integer, p_idevento text, p_camposadicionais text)
RETURNS TABLE (erro boolean, mensagem text, sequencia bigint) LANGUAGE plpgsql AS $$
DECLARE
    v_sequencia bigint;
    v_lote bigint;
    v_uf text;
BEGIN
    IF p_operacao <> 'I' THEN
        RETURN QUERY SELECT true, format('Operação %s não homologada.', p_operacao), NULL::bigint;
        RETURN;
    END IF;
    SELECT f.uf INTO v_uf FROM filial f WHERE f.grupo = p_grupo AND f.empresa = p_empresa AND f.codigo = p_filial;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('Filial %s não encontrada.', p_filial), NULL::bigint;
        RETURN;
    END IF;
    PERFORM 1 FROM documentoeletronicoeventoregistrado ev
     WHERE ev.tipodocumento = p_tipodocumento AND ev.grupodocumento = p_grupo AND ev.empresadocumento = p_empresa
       AND ev.filialdocumento = p_filial AND ev.unidadedocumento = p_unidade AND ev.diferenciadornumerodocumento = p_diferenciadornumero
       AND ev.seriedocumento = p_serie AND ev.numerosequenciadocumento = p_numero AND ev.documentoeletronicoevento = p_evento
       AND ev.sequenciaevento = p_sequenciaevento AND ev.situacao = 3;
    IF FOUND THEN
        RETURN QUERY SELECT true, format('Evento %s já registrado para o documento %s.', p_evento, p_numero), NULL::bigint;
        RETURN;
    END IF;

    v_sequencia := fnc_sequence('documentoeletronicoeventoregistrado', NULL, NULL, NULL, NULL, NULL, NULL);
    IF p_gerarlote = 1 THEN
        v_lote := fnc_sequence('documentoeletronicolote', p_grupo::text, p_empresa::text, v_uf, '143', NULL, NULL);
        INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, filial, unidade, versaolayout, situacao)
        SELECT p_grupo, p_empresa, v_uf, 143, v_lote, p_filial, p_unidade, ec.versaolayoutcte, 1
          FROM empresa_configuracao ec WHERE ec.grupo = p_grupo AND ec.empresa = p_empresa;
        INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, filialdocumento,
            unidadedocumento, diferenciadornumerodocumento, seriedocumento, numerosequenciadocumento, situacao)
        VALUES (p_grupo, p_empresa, v_uf, 143, v_lote, 1, p_filial, p_unidade, p_diferenciadornumero, p_serie, v_sequencia, 0);
    END IF;
    INSERT INTO documentoeletronicoeventoregistrado (sequencia, tipodocumento, grupodocumento, empresadocumento, filialdocumento,
        unidadedocumento, diferenciadornumerodocumento, seriedocumento, numerosequenciadocumento, documentoeletronicoevento, sequenciaevento,
        descricaoevento, situacao, ambienteemissao, dtevento, idevento, numerolote, numeroprotocolo, descricaostatusresposta)
    VALUES (v_sequencia, p_tipodocumento, p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero, p_evento,
        p_sequenciaevento, p_descricao, p_situacao, p_ambiente, p_dtevento, p_idevento, v_lote,
        (p_camposadicionais::json ->> 'numeroprotocolo')::bigint, p_camposadicionais::json ->> 'descricaostatusresposta');
    RETURN QUERY SELECT false, format('Evento %s registrado.', p_evento), v_sequencia;
END;
$$;

-- Códigos IBGE das UF (chave de acesso e cUF dos leiautes).
INSERT INTO estado (sigla, codigoibge, pais) VALUES
    ('RO', 11, 'BRA'), ('AC', 12, 'BRA'), ('AM', 13, 'BRA'), ('RR', 14, 'BRA'), ('PA', 15, 'BRA'), ('AP', 16, 'BRA'), ('TO', 17, 'BRA'),
    ('MA', 21, 'BRA'), ('PI', 22, 'BRA'), ('CE', 23, 'BRA'), ('RN', 24, 'BRA'), ('PB', 25, 'BRA'), ('PE', 26, 'BRA'), ('AL', 27, 'BRA'),
    ('SE', 28, 'BRA'), ('BA', 29, 'BRA'), ('MG', 31, 'BRA'), ('ES', 32, 'BRA'), ('RJ', 33, 'BRA'), ('SP', 35, 'BRA'), ('PR', 41, 'BRA'),
    ('SC', 42, 'BRA'), ('RS', 43, 'BRA'), ('MS', 50, 'BRA'), ('MT', 51, 'BRA'), ('GO', 52, 'BRA'), ('DF', 53, 'BRA');

-- Web services do CT-e 4.00 da SEFAZ de SP: o substituto de stubs/Substitutos (SEFAZ/CTe.cs) em 127.0.0.1.
-- servicodocumentoeletronico: 1 recepção síncrona, 2 status do serviço, 3 consulta do protocolo, 4 eventos.
INSERT INTO estado_parametrodocumentoeletronico (pais, sigla, tipodocumento, servicodocumentoeletronico, versaolayout,
    urlwebservicedocumentoeletronicoproducao, urlwebservicedocumentoeletronicohomologacao) VALUES
    ('BRA', 'SP', 6, 1, '4.00', 'http://127.0.0.1:8091/ws/CTeRecepcaoSincV4.asmx', 'http://127.0.0.1:8091/ws/CTeRecepcaoSincV4.asmx'),
    ('BRA', 'SP', 6, 2, '4.00', 'http://127.0.0.1:8091/ws/CTeStatusServicoV4.asmx', 'http://127.0.0.1:8091/ws/CTeStatusServicoV4.asmx'),
    ('BRA', 'SP', 6, 3, '4.00', 'http://127.0.0.1:8091/ws/CTeConsultaV4.asmx', 'http://127.0.0.1:8091/ws/CTeConsultaV4.asmx'),
    ('BRA', 'SP', 6, 4, '4.00', 'http://127.0.0.1:8091/ws/CTeRecepcaoEventoV4.asmx', 'http://127.0.0.1:8091/ws/CTeRecepcaoEventoV4.asmx');
