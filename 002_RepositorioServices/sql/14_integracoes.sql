-- Importações e exportações da API: AvaImportacao, Exportacao, IntegracaoEvneRa e IntegracaoAbastecimento.
-- Tabelas sem entidade (lidas e gravadas só pelas funções), as funções fnc_* que essas rotinas chamam e os
-- parâmetros da integração EvneRa (serviço 5), apontados para o substituto em 127.0.0.1 (stubs/Substitutos).

-- Viagem (manifesto) enviada à plataforma de monitoramento e os CT-e que ela leva.
CREATE TABLE viagem (
    grupo                  integer NOT NULL,
    empresa                integer NOT NULL,
    diferenciadornumero    integer NOT NULL,
    numero                 bigint NOT NULL,
    filial                 integer NOT NULL,
    observacao             text,
    dtprevisaosaida        timestamp NOT NULL,
    dtprevisaochegada      timestamp NOT NULL,
    cnpjcpfcodigomotorista text,
    placa                  text,
    PRIMARY KEY (grupo, empresa, diferenciadornumero, numero)
);

CREATE TABLE viagem_documento (
    grupo               integer NOT NULL,
    empresa             integer NOT NULL,
    diferenciadornumero integer NOT NULL,
    numero              bigint NOT NULL,
    filialdocumento     integer NOT NULL,
    unidadedocumento    integer NOT NULL,
    diferenciadordocumento integer NOT NULL,
    seriedocumento      integer NOT NULL,
    numerodocumento     integer NOT NULL,
    PRIMARY KEY (grupo, empresa, diferenciadornumero, numero, filialdocumento, unidadedocumento, diferenciadordocumento, seriedocumento, numerodocumento)
);

-- Ocorrências dos documentos recebidas das plataformas (pedido_interno = grupo-empresa-filial-unidade-diferenciador-série-número do CT-e).
CREATE TABLE ocorrencia_integracaoplataforma (
    grupo               integer NOT NULL,
    empresa             integer NOT NULL,
    filial              integer NOT NULL,
    unidade             integer NOT NULL,
    diferenciadornumero integer NOT NULL,
    serie               integer NOT NULL,
    numero              integer NOT NULL,
    idtipo              integer NOT NULL,
    dthrocorrencia      timestamp NOT NULL,
    plataforma          integer NOT NULL,
    jsonretorno         text,
    dtinc               timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, idtipo, dthrocorrencia)
);

-- Abastecimentos importados das administradoras de cartão (TicketLog).
CREATE TABLE abastecimento_integracao (
    codigotransacao   bigint PRIMARY KEY,
    cnpjestabelecimento text NOT NULL,
    dttransacao       timestamp NOT NULL,
    placa             text NOT NULL,
    matricula         text,
    quilometragem     integer NOT NULL,
    valorlitro        numeric NOT NULL,
    litros            numeric NOT NULL,
    valortotal        numeric NOT NULL,
    dadosadicionais   json,
    dtimportacao      timestamp NOT NULL
);

-- CT-e de cada programação de embarque enviada à EvneRa, com o local de entrega.
CREATE TABLE integracaoevnera_programacaoembarque_cte (
    idintegracao      bigint NOT NULL,
    chavecte          text NOT NULL,
    descricaocte      text,
    cnpjremetente     text NOT NULL,
    destinatariocnpj  text NOT NULL,
    dtinicioentrega   timestamp NOT NULL,
    dtfimentrega      timestamp NOT NULL,
    quantidade        integer NOT NULL,
    peso              numeric NOT NULL,
    PRIMARY KEY (idintegracao, chavecte)
);

-- Menus de exportação EDI: a consulta (com $1 grupo, $2 empresa, $3 usuário) devolve as linhas do arquivo.
CREATE TABLE menu_ediexportacao (
    id          integer PRIMARY KEY,
    grupo       integer NOT NULL,
    empresa     integer NOT NULL,
    descricao   text NOT NULL,
    nomearquivo text NOT NULL,
    consulta    text NOT NULL
);

-- Chave "grupo-empresa-filial-unidade-diferenciador-série-número" de um documento.
CREATE FUNCTION fnc_chavedocumento(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_diferenciadornumero integer, p_serie integer, p_numero bigint)
RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT concat_ws('-', p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero);
$$;

------------------------------------------------------------------------------------------------------------------------
-- EvneRa
------------------------------------------------------------------------------------------------------------------------

-- Cadastros (tipo 0: vínculo 1 motorista, 2 embarcador, 3 transportadora) e veículos (tipo 1) ainda não enviados.
CREATE FUNCTION fnc_integracao_evnera_cadastros_pendente_envio()
RETURNS TABLE (vinculo integer, acao integer, tipocadastro integer, idintegracao bigint) LANGUAGE sql AS $$
    SELECT m.vinculo, m.acao, 0, m.id FROM integracaoevnera_motorista_cliente_fornecedor m WHERE m.situacao <> 2
    UNION ALL
    SELECT 0, v.acao, 1, v.id FROM integracaoevnera_veiculo v WHERE v.situacao <> 2;
$$;

CREATE FUNCTION fnc_integracao_evnera_mot_cli_for_select(p_id bigint)
RETURNS TABLE (jsoncadastro text) LANGUAGE sql AS $$
    SELECT json_build_array(CASE m.vinculo
        WHEN 1 THEN json_build_object('cpfMotorista', c.codigo, 'nomeMotorista', c.razaosocial)
        WHEN 2 THEN json_build_object('nomeEmbarcador', coalesce(c.nomefantasia, c.razaosocial), 'cnpjEmbarcador', c.codigo, 'razaoSocialEmbarcador', c.razaosocial,
            'ddiEmbarcador', '55', 'dddEmbarcador', c.dddcelular, 'celularEmbarcador', c.celularsemddd, 'estadoEmbarcador', c.uf, 'cidadeEmbarcador', c.cidade,
            'bairroEmbarcador', c.bairro, 'enderecoEmbarcador', c.endereco, 'complementoEmbarcador', c.complemento, 'cepEmbarcador', c.cep::text,
            'nomeFantasiaEmbarcador', c.nomefantasia)
        ELSE json_build_object('cnpjTransportadora', c.codigo, 'razaoSocialTransportadora', c.razaosocial) END)::text
    FROM integracaoevnera_motorista_cliente_fornecedor m
    LEFT JOIN LATERAL (SELECT * FROM cadastro WHERE codigo = m.cnpjcpfcodigo LIMIT 1) c ON true
    WHERE m.id = p_id;
$$;

-- O veículo vai com o CNPJ do seu proprietário como transportadora.
CREATE FUNCTION fnc_integracao_evnera_veiculo_select(p_id bigint)
RETURNS TABLE (jsonveiculo text) LANGUAGE sql AS $$
    SELECT json_build_array(json_build_object('placaVeiculo', i.placa, 'cnpjTransportadora', v.proprietario))::text
    FROM integracaoevnera_veiculo i LEFT JOIN veiculo v ON v.placa = i.placa
    WHERE i.id = p_id;
$$;

CREATE FUNCTION fnc_integracao_evnera_coleta_select(p_id bigint)
RETURNS TABLE (erro boolean, mensagem text, chavedocumento text, cnpjremetente text, cnpjtransportadora text, cpfmotorista text,
               numeropedidocoleta bigint, seriepedidocoleta text, datahoracoleta timestamp, horainicialclientecoletar text,
               horafinalclientecoletar text, especiemercadoria text, quantidade integer, razaodestinatario text, endercodestinatario text,
               numerodestinatario text, complementodestinatario text, cidadedestinatario text, ufdestinatario text, bairrodestinatario text,
               trajeto text, datahoraentregaprevista timestamp, naturezamercadoria text, metragemcubica numeric, peso numeric,
               pesoliquido numeric, pesocubado numeric, valormercadoria numeric, qtdpallets integer, qtdajudantes integer,
               nomeembarcador text, veiculocoleta text, codigoembarcador text)
LANGUAGE plpgsql AS $$
DECLARE
    v_integracao integracaoevnera_coleta;
    v_coleta coleta;
BEGIN
    SELECT * INTO v_integracao FROM integracaoevnera_coleta WHERE id = p_id;
    SELECT * INTO v_coleta FROM coleta c WHERE (c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero)
        = (v_integracao.grupo, v_integracao.empresa, v_integracao.filial, v_integracao.unidade, v_integracao.diferenciadornumero, v_integracao.serie, v_integracao.numero);
    IF v_coleta.numero IS NULL THEN
        RETURN QUERY SELECT true, format('Coleta da integração %s não encontrada.', p_id), NULL::text, NULL::text, NULL::text, NULL::text, 0::bigint, NULL::text,
            NULL::timestamp, NULL::text, NULL::text, NULL::text, 0, NULL::text, NULL::text, NULL::text, NULL::text, NULL::text, NULL::text, NULL::text, NULL::text,
            NULL::timestamp, NULL::text, 0::numeric, 0::numeric, 0::numeric, 0::numeric, 0::numeric, 0, 0, NULL::text, NULL::text, NULL::text;
        RETURN;
    END IF;
    IF v_coleta.dtcancelamento IS NOT NULL THEN
        RETURN QUERY SELECT true, format('Coleta %s cancelada em %s.', fnc_chavedocumento(v_coleta.grupo, v_coleta.empresa, v_coleta.filial, v_coleta.unidade,
            v_coleta.diferenciadornumero, v_coleta.serie, v_coleta.numero), v_coleta.dtcancelamento), NULL::text, NULL::text, NULL::text, NULL::text, 0::bigint, NULL::text,
            NULL::timestamp, NULL::text, NULL::text, NULL::text, 0, NULL::text, NULL::text, NULL::text, NULL::text, NULL::text, NULL::text, NULL::text, NULL::text,
            NULL::timestamp, NULL::text, 0::numeric, 0::numeric, 0::numeric, 0::numeric, 0::numeric, 0, 0, NULL::text, NULL::text, NULL::text;
        RETURN;
    END IF;
    RETURN QUERY
    SELECT false, NULL::text,
           fnc_chavedocumento(v_coleta.grupo, v_coleta.empresa, v_coleta.filial, v_coleta.unidade, v_coleta.diferenciadornumero, v_coleta.serie, v_coleta.numero),
           v_coleta.cnpjcpfcodigoremetente, f.cnpj, v_coleta.motorista, v_coleta.numero::bigint, v_coleta.serie::text, v_coleta.dtcoleta,
           NULL::text, NULL::text, v_coleta.especie, v_coleta.quantidade, d.razaosocial, d.endereco, NULL::text, d.complemento, d.cidade, d.uf, d.bairro,
           NULL::text, v_coleta.dtentregaprevista, NULL::text, 0::numeric, v_coleta.peso, v_coleta.peso, v_coleta.peso, v_coleta.valormercadoria, 0, 0,
           r.razaosocial, v_coleta.veiculo, v_coleta.cnpjcpfcodigoremetente
    FROM (SELECT 1) x
    LEFT JOIN filial f ON f.grupo = v_coleta.grupo AND f.empresa = v_coleta.empresa AND f.codigo = v_coleta.filial
    LEFT JOIN LATERAL (SELECT * FROM cadastro WHERE codigo = v_coleta.cnpjcpfcodigodestinatario LIMIT 1) d ON true
    LEFT JOIN LATERAL (SELECT * FROM cadastro WHERE codigo = v_coleta.cnpjcpfcodigoremetente LIMIT 1) r ON true;
END;
$$;

-- A programação de embarque sai da coleta já integrada; as entregas agrupam os CT-e por remetente e destinatário.
CREATE FUNCTION fnc_integracao_evnera_programacaoembarque_select(p_id integer)
RETURNS TABLE (chavedocumentocoleta text, erro boolean, mensagem text, chavedocumento text, numeropedidocoleta bigint, seriepedidocoleta text,
               numeroprogramacaoembarque bigint, diferenciadorprogramacaoembarque text, cpfmotorista text, placaveiculo text,
               cnpjtransportadora text, jsonentregas text, jsonctes text)
LANGUAGE sql AS $$
    SELECT fnc_chavedocumento(c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero),
           c.id IS NULL,
           CASE WHEN c.id IS NULL THEN format('A programação de embarque %s não tem coleta integrada.', p_id) END,
           concat_ws('-', p.grupo, p.empresa, p.diferenciadorprogramacaoembarque, p.numeroprogramacaoembarque),
           c.numero::bigint, c.serie::text, p.numeroprogramacaoembarque, p.diferenciadorprogramacaoembarque::text,
           p.cnpjcpfcodigomotorista, p.placa, f.cnpj,
           (SELECT json_agg(json_build_object('destinatarioCnpj', e.destinatariocnpj, 'dataInicioEntrega', to_char(e.inicio, 'YYYY-MM-DD'),
                'horaInicioEntrega', to_char(e.inicio, 'HH24:MI'), 'dataFimEntrega', to_char(e.fim, 'YYYY-MM-DD'), 'horaFimEntrega', to_char(e.fim, 'HH24:MI'),
                'quantida', e.quantidade::text, 'peso', e.peso::text, 'cnpjRemetente', e.cnpjremetente))::text
            FROM (SELECT t.cnpjremetente, t.destinatariocnpj, min(t.dtinicioentrega) inicio, max(t.dtfimentrega) fim, sum(t.quantidade) quantidade, sum(t.peso) peso
                  FROM integracaoevnera_programacaoembarque_cte t WHERE t.idintegracao = p.id GROUP BY t.cnpjremetente, t.destinatariocnpj) e),
           (SELECT json_agg(json_build_object('cnpjremetente', t.cnpjremetente, 'destinatariocnpj', t.destinatariocnpj, 'descricaocte', t.descricaocte, 'chavecte', t.chavecte))::text
            FROM integracaoevnera_programacaoembarque_cte t WHERE t.idintegracao = p.id)
    FROM (SELECT p_id AS id) x
    LEFT JOIN integracaoevnera_programacaoembarque p ON p.id = x.id
    LEFT JOIN integracaoevnera_coleta c ON c.id = p.idintegracaoevneracoleta
    LEFT JOIN filial f ON f.grupo = c.grupo AND f.empresa = c.empresa AND f.codigo = c.filial;
$$;

------------------------------------------------------------------------------------------------------------------------
-- Exportação: viagem (Comprovei), fatura (Belnenor), XML AconKN e arquivo EDI do menu
------------------------------------------------------------------------------------------------------------------------

CREATE FUNCTION fnc_envioviagem_retornadados(p_grupo integer, p_empresa integer, p_diferenciadornumero integer, p_numero bigint, p_tipodocumento text)
RETURNS TABLE (numero bigint, observacao text, dtprevisaosaida timestamp, dtprevisaochegada timestamp, filial_cnpj text, empresa_nome text,
               motorista_cnpjcpf text, motorista_razaosocial text, motorista_carteirahabilitacao text,
               motorista_dtvencimentocarteirahabilitacao timestamp, placa text, origens text, destinos text)
LANGUAGE sql AS $$
    SELECT v.numero, v.observacao, v.dtprevisaosaida, v.dtprevisaochegada, f.cnpj, e.nome, v.cnpjcpfcodigomotorista, m.razaosocial,
           cc.numeroregistrocarteirahabilitacao, cc.dtvencimentocarteirahabilitacao::timestamp, v.placa, NULL::text, NULL::text
    FROM viagem v
    LEFT JOIN filial f ON f.grupo = v.grupo AND f.empresa = v.empresa AND f.codigo = v.filial
    LEFT JOIN empresa e ON e.grupo = v.grupo AND e.codigo = v.empresa
    LEFT JOIN LATERAL (SELECT * FROM cadastro WHERE codigo = v.cnpjcpfcodigomotorista LIMIT 1) m ON true
    LEFT JOIN cadastro_continua cc ON cc.cnpjcpfcodigo = v.cnpjcpfcodigomotorista
    WHERE v.grupo = p_grupo AND v.empresa = p_empresa AND v.diferenciadornumero = p_diferenciadornumero AND v.numero = p_numero;
$$;

CREATE FUNCTION fnc_envioviagem_retornadados_documentos(p_grupo integer, p_empresa integer, p_diferenciadornumero integer, p_numero bigint, p_tipodocumento text)
RETURNS TABLE (cnpjcpfcodigoclientecoletaentrega text, conhecimento_chaveacesso text, tipodocumento_identificacaolivrofiscal text,
               conhecimento_serie text, conhecimento_numero text, conhecimento_destinatario text, cnpjcpfcodigoemissordocumento text,
               cnpj_transportador text, identificador_documento text, conhecimento_dtemissao timestamp, itens text)
LANGUAGE sql AS $$
    SELECT c.destinatario, c.chaveacessocte, 'CTE', c.serie::text, c.numero::text, c.destinatario, f.cnpj, f.cnpj,
           fnc_chavedocumento(c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero), c.dtemissao, NULL::text
    FROM viagem_documento d
    JOIN conhecimento c ON c.grupo = d.grupo AND c.empresa = d.empresa AND c.filial = d.filialdocumento AND c.unidade = d.unidadedocumento
                       AND c.diferenciadornumero = d.diferenciadordocumento AND c.serie = d.seriedocumento AND c.numero = d.numerodocumento
    LEFT JOIN filial f ON f.grupo = c.grupo AND f.empresa = c.empresa AND f.codigo = c.filial
    WHERE d.grupo = p_grupo AND d.empresa = p_empresa AND d.diferenciadornumero = p_diferenciadornumero AND d.numero = p_numero
    ORDER BY c.filial, c.unidade, c.serie, c.numero;
$$;

-- Itens da fatura para a Belnenor: o CT-e de origem, com o código da transportadora do cadastro de integração (processo 15).
CREATE FUNCTION fnc_enviarfatura_retornadados(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_sequencia integer)
RETURNS TABLE (numeroprefatura bigint, dataprefatura timestamp, numerofatura bigint, datavencfatura timestamp, datafatura timestamp,
               codtranspmatriz text, codtranspemit text, modelodocfiscal text, numerodocfiscal bigint, seriedocfiscal text, datadocfiscal timestamp,
               chavecte text, doctransporte text, difvalorfrete text, valorfrete numeric, aliquotaicms numeric, baseicms text, valoricms numeric,
               aliquotaicmsst numeric, ivaicmsst text, baseicmsst text, valoricmsst numeric, aliquotapis numeric, basepis text, valorpis numeric,
               aliquotacofins numeric, basecofins text, valorcofins numeric, aliquotaiss numeric, baseiss text, valoriss numeric)
LANGUAGE sql AS $$
    SELECT fa.numero, fa.dtemissao, fa.numero, fa.dtvencimento, fa.dtemissao, ci.codigotransportadora, ci.codigotransportadora, '57',
           c.numero::bigint, c.serie::text, c.dtemissao, c.chaveacessocte, c.numero::text, '0', coalesce(fa.valorimpressao, 0),
           0::numeric, coalesce(n.base, 0)::text, coalesce(n.icms, 0), 0::numeric, '0', '0', 0::numeric, 0::numeric, '0', 0::numeric,
           0::numeric, '0', 0::numeric, 0::numeric, '0', 0::numeric
    FROM fatura fa
    JOIN conhecimento c ON c.grupo::text = fa.grupodocumentoorigem AND c.empresa::text = fa.empresadocumentoorigem AND c.filial::text = fa.filialdocumentoorigem
                       AND c.unidade::text = fa.unidadedocumentoorigem AND c.diferenciadornumero::text = fa.diferenciadornumerodocumentoorigem
                       AND c.serie::text = fa.seriedocumentoorigem AND c.numero::text = fa.numerosequenciadocumentoorigem
    LEFT JOIN LATERAL (SELECT ci.codigotransportadora FROM cadastrointegracao ci
                       WHERE ci.processo = 15 AND regexp_replace(ci.cnpj, '[^0-9]', '', 'g') = fa.cliente LIMIT 1) ci ON true
    LEFT JOIN LATERAL (SELECT sum(cn.valorbasecalculoicms) base, sum(cn.valoricms) icms FROM conhecimento_notafiscal cn
                       WHERE cn.grupo = c.grupo AND cn.empresa = c.empresa AND cn.filial = c.filial AND cn.unidade = c.unidade
                         AND cn.diferenciadornumero = c.diferenciadornumero AND cn.serie = c.serie AND cn.numero = c.numero) n ON true
    WHERE fa.grupo = p_grupo AND fa.empresa = p_empresa AND fa.filial = p_filial AND fa.unidade = p_unidade AND fa.sequencia = p_sequencia;
$$;

CREATE FUNCTION fnc_enviarfatura_retornadados_documentos(p_grupo text, p_empresa text, p_filial text, p_unidade text, p_diferenciadornumero text, p_serie text, p_numero text)
RETURNS TABLE (modelo integer, numero bigint, serie integer, dataemissao timestamp, chavenfecte text)
LANGUAGE sql AS $$
    SELECT coalesce(cn.modelo, '55')::integer, cn.numeronotafiscal, cn.serienotafiscal::integer, cn.dtemissao, cn.chaveacessonfe
    FROM conhecimento_notafiscal cn
    WHERE cn.grupo::text = p_grupo AND cn.empresa::text = p_empresa AND cn.filial::text = p_filial AND cn.unidade::text = p_unidade
      AND cn.diferenciadornumero::text = p_diferenciadornumero AND cn.serie::text = p_serie AND cn.numero::text = p_numero
    ORDER BY cn.numeronotafiscal;
$$;

-- XML AconKN de um CT-e: remetente, destinatário e as notas fiscais transportadas.
CREATE FUNCTION fnc_exportacao_aconkn_xml(p_grupo integer, p_empresa integer, p_chaveacesso text)
RETURNS TABLE (erro boolean, mensagem text, xml text) LANGUAGE plpgsql AS $$
DECLARE
    v_cte conhecimento;
BEGIN
    SELECT * INTO v_cte FROM conhecimento c WHERE c.grupo = p_grupo AND c.empresa = p_empresa AND c.chaveacessocte = p_chaveacesso;
    IF v_cte.numero IS NULL THEN
        RETURN QUERY SELECT true, format('CT-e %s não encontrado no grupo %s, empresa %s.', p_chaveacesso, p_grupo, p_empresa), NULL::text;
        RETURN;
    END IF;
    IF v_cte.dtcancelamento IS NOT NULL THEN
        RETURN QUERY SELECT true, format('CT-e %s cancelado.', p_chaveacesso), NULL::text;
        RETURN;
    END IF;
    RETURN QUERY SELECT false, 'Sucesso', xmlelement(name "AconKN",
        xmlelement(name "CTe", xmlattributes(v_cte.chaveacessocte AS "chave", v_cte.serie AS "serie", v_cte.numero AS "numero"),
            xmlelement(name "Remetente", v_cte.remetente),
            xmlelement(name "Destinatario", v_cte.destinatario),
            xmlelement(name "Pagador", v_cte.cnpjcpfcodigopagadorfrete),
            xmlelement(name "NotasFiscais", (SELECT xmlagg(xmlelement(name "NF", xmlattributes(cn.chaveacessonfe AS "chave", cn.numeronotafiscal AS "numero",
                    cn.serienotafiscal AS "serie", cn.valormercadoria AS "valor", cn.peso AS "peso")) ORDER BY cn.numeronotafiscal)
                FROM conhecimento_notafiscal cn
                WHERE cn.grupo = v_cte.grupo AND cn.empresa = v_cte.empresa AND cn.filial = v_cte.filial AND cn.unidade = v_cte.unidade
                  AND cn.diferenciadornumero = v_cte.diferenciadornumero AND cn.serie = v_cte.serie AND cn.numero = v_cte.numero))))::text;
END;
$$;

CREATE FUNCTION fnc_menu_ediexportacao_gerararquivo(p_idmenu integer, p_grupo integer, p_empresa integer, p_usuario integer)
RETURNS TABLE (erro boolean, mensagem text, nomearquivo text, linha text) LANGUAGE plpgsql AS $$
DECLARE
    v_menu menu_ediexportacao;
BEGIN
    SELECT * INTO v_menu FROM menu_ediexportacao m WHERE m.id = p_idmenu AND m.grupo = p_grupo AND m.empresa = p_empresa;
    IF v_menu.id IS NULL THEN
        RETURN QUERY SELECT true, format('Menu de exportação EDI %s não encontrado no grupo %s, empresa %s.', p_idmenu, p_grupo, p_empresa), NULL::text, NULL::text;
        RETURN;
    END IF;
    RETURN QUERY EXECUTE format('SELECT false, NULL::text, %L::text, l::text FROM (%s) q(l)', v_menu.nomearquivo, v_menu.consulta)
        USING p_grupo, p_empresa, p_usuario;
END;
$$;

------------------------------------------------------------------------------------------------------------------------
-- Importação: ocorrências (Comprovei), NOTFIS em XML, pré-fatura (Belnenor) e abastecimentos (TicketLog)
------------------------------------------------------------------------------------------------------------------------

CREATE FUNCTION fnc_ocorrencia_processar_integracaoplataforma(p_plataforma integer, p_grupo integer, p_empresa integer, p_pedidointerno text,
    p_idtipo integer, p_dthrgmt text, p_p7 integer, p_p8 integer, p_jsonretorno text)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    v_chave text[] := string_to_array(p_pedidointerno, '-');
BEGIN
    IF array_length(v_chave, 1) IS DISTINCT FROM 7 OR v_chave[1]::integer <> p_grupo OR v_chave[2]::integer <> p_empresa
       OR NOT EXISTS (SELECT 1 FROM conhecimento c WHERE (c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero)
                      = (p_grupo, p_empresa, v_chave[3]::integer, v_chave[4]::integer, v_chave[5]::integer, v_chave[6]::integer, v_chave[7]::integer)) THEN
        RETURN QUERY SELECT true, format('Documento %s da ocorrência não encontrado.', p_pedidointerno);
        RETURN;
    END IF;
    INSERT INTO ocorrencia_integracaoplataforma (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, idtipo, dthrocorrencia, plataforma, jsonretorno)
    VALUES (p_grupo, p_empresa, v_chave[3]::integer, v_chave[4]::integer, v_chave[5]::integer, v_chave[6]::integer, v_chave[7]::integer, p_idtipo,
            p_dthrgmt::timestamptz AT TIME ZONE 'America/Sao_Paulo', p_plataforma, p_jsonretorno)
    ON CONFLICT DO NOTHING;
    RETURN QUERY SELECT false, 'Ocorrência gravada.'::text;
END;
$$;

-- NOTFIS em XML: <notfis><remetente cnpj=""/><destinatario cnpj=""/><nota serie="" numero="" chave="" valor="" peso=""/>...</notfis>
CREATE FUNCTION fnc_coleta_processar_importacao_arquivoedi_notfis_xml(p_grupo integer, p_empresa integer, p_idimportacaoedi bigint, p_identificador text, p_xml text)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    v_xml xml;
    v_id bigint;
BEGIN
    IF p_xml IS NULL OR NOT xml_is_well_formed_document(p_xml) THEN
        RETURN QUERY SELECT true, 'XML do NOTFIS inválido.'::text;
        RETURN;
    END IF;
    v_xml := p_xml::xml;
    IF (xpath('count(/notfis/nota)', v_xml))[1]::text::integer = 0 THEN
        RETURN QUERY SELECT true, 'NOTFIS sem notas fiscais.'::text;
        RETURN;
    END IF;
    IF EXISTS (SELECT 1 FROM arquivoedi_importado a WHERE a.idimportacaoedi = p_idimportacaoedi AND a.identificadorarquivo = p_identificador) THEN
        RETURN QUERY SELECT false, format('NOTFIS %s já importado.', p_identificador);
        RETURN;
    END IF;
    v_id := fnc_sequence('public.arquivoedi_importado', NULL, NULL, NULL, NULL, NULL, NULL);
    INSERT INTO arquivoedi_importado (id, identificadorarquivo, situacaoimportado, excluido, nomearquivo, idimportacaoedi, usuariomarkimportar)
    VALUES (v_id, p_identificador, 2, 2, p_identificador || '.xml', p_idimportacaoedi, 1);
    INSERT INTO arquivoedi_documento (id, idarquivoedi_importado, pk, valortotal, cnpjcpfcodigoremetente, cnpjcpfcodigodestinatario, tipocadastro)
    SELECT fnc_sequence('public.arquivoedi_documento', NULL, NULL, NULL, NULL, NULL, NULL), v_id,
           (xpath('/nota/@chave', n))[1]::text, (xpath('/nota/@valor', n))[1]::text::numeric,
           (xpath('/notfis/remetente/@cnpj', v_xml))[1]::text, (xpath('/notfis/destinatario/@cnpj', v_xml))[1]::text, 1
    FROM unnest(xpath('/notfis/nota', v_xml)) n;
    RETURN QUERY SELECT false, format('NOTFIS %s importado.', p_identificador);
END;
$$;

-- Cada CT-e da pré-fatura precisa existir no grupo/empresa.
CREATE FUNCTION fnc_arquivoedi_prefatura_processar_vinculo_documento(p_p1 integer, p_idarquivoedi_importado integer, p_grupo integer, p_empresa integer,
    p_p5 integer, p_p6 integer, p_p7 integer, p_p8 integer)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE sql AS $$
    SELECT count(*) > 0, coalesce('CT-e da pré-fatura não encontrado: ' || string_agg(p.chaveacessodocumento, ', '), 'Vínculo feito.')
    FROM arquivoedi_prefatura p
    WHERE p.idarquivoedi_importado = p_idarquivoedi_importado
      AND NOT EXISTS (SELECT 1 FROM conhecimento c WHERE c.grupo = p_grupo AND c.empresa = p_empresa AND c.chaveacessocte = p.chaveacessodocumento);
$$;

-- Gera a fatura do cliente para cada CT-e das pré-faturas importadas (situação 1), com o frete do cliente.
CREATE FUNCTION fnc_prefatura_processar_arquivoedi(p_p1 integer, p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
    p_p6 integer, p_p7 integer, p_p8 integer, p_cnpjcpfcliente text, p_tipodocumentofaturado integer, p_p11 integer)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    v_qtd integer := 0;
    r record;
BEGIN
    FOR r IN SELECT p.id, p.dtemissao, c.*, (SELECT max(i.valorfretecliente) FROM arquivoedi_prefatura_item i
                                              JOIN conhecimento_notafiscal n ON n.chaveacessonfe = i.chaveacessonfe
                                             WHERE i.idarquivoedi_importado = p.idarquivoedi_importado AND n.grupo = c.grupo AND n.empresa = c.empresa
                                               AND n.filial = c.filial AND n.unidade = c.unidade AND n.diferenciadornumero = c.diferenciadornumero
                                               AND n.serie = c.serie AND n.numero = c.numero) AS frete
             FROM arquivoedi_prefatura p
             JOIN arquivoedi_importado a ON a.id = p.idarquivoedi_importado AND a.situacaoimportado = 1
             JOIN conhecimento c ON c.grupo = p_grupo AND c.empresa = p_empresa AND c.chaveacessocte = p.chaveacessodocumento
    LOOP
        INSERT INTO fatura (sequencia, grupo, empresa, filial, unidade, cliente, grupodocumentoorigem, empresadocumentoorigem, filialdocumentoorigem,
                            unidadedocumentoorigem, diferenciadornumerodocumentoorigem, seriedocumentoorigem, numerosequenciadocumentoorigem,
                            tipodocumentofaturado, dtemissao, numero, valorimpressao)
        VALUES (fnc_sequence('public.fatura', NULL, NULL, NULL, NULL, NULL, NULL), p_grupo, p_empresa, p_filial, p_unidade, p_cnpjcpfcliente,
                r.grupo::text, r.empresa::text, r.filial::text, r.unidade::text, r.diferenciadornumero::text, r.serie::text, r.numero::text,
                p_tipodocumentofaturado, coalesce(r.dtemissao, now()), r.id, r.frete);
        v_qtd := v_qtd + 1;
    END LOOP;
    IF v_qtd = 0 THEN
        RETURN QUERY SELECT true, 'Nenhuma pré-fatura pendente com CT-e do grupo e empresa.'::text;
        RETURN;
    END IF;
    RETURN QUERY SELECT false, format('%s fatura(s) gerada(s) para o cliente %s.', v_qtd, p_cnpjcpfcliente);
END;
$$;

-- Abastecimento do cartão: o veículo precisa estar cadastrado e a transação não pode repetir.
CREATE FUNCTION fnc_importar_abastecimento_ticketlog(p_cnpjcpfcodigomotorista text, p_nomemotorista text, p_cnpjestabelecimento text, p_dttransacao timestamp,
    p_placa text, p_matricula text, p_numerocartao text, p_hodometro text, p_horimetro text, p_quilometragem integer, p_codigotransacao bigint,
    p_dtimportacao timestamp, p_valorlitro numeric, p_litros numeric, p_valortotal numeric, p_dadosadicionais text)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM veiculo v WHERE v.placa = upper(p_placa)) THEN
        RETURN QUERY SELECT true, format('Veículo %s não cadastrado.', p_placa);
        RETURN;
    END IF;
    IF EXISTS (SELECT 1 FROM abastecimento_integracao a WHERE a.codigotransacao = p_codigotransacao) THEN
        RETURN QUERY SELECT true, format('Transação %s já importada.', p_codigotransacao);
        RETURN;
    END IF;
    INSERT INTO abastecimento_integracao VALUES (p_codigotransacao, p_cnpjestabelecimento, p_dttransacao, upper(p_placa), p_matricula, p_quilometragem,
        p_valorlitro, p_litros, p_valortotal, p_dadosadicionais::json, p_dtimportacao);
    RETURN QUERY SELECT false, 'Abastecimento importado.'::text;
END;
$$;

------------------------------------------------------------------------------------------------------------------------
-- Parâmetros da integração EvneRa (lidos do serviço 5, IDEEService): endereços do substituto
------------------------------------------------------------------------------------------------------------------------

INSERT INTO manutencao.gerenciamentoservico (codigoservico, nome, descricao) VALUES (5, 'IDEEService', 'Importação de documentos e integrações.')
ON CONFLICT DO NOTHING;

INSERT INTO manutencao.gerenciamentoservico_parametro
    (codigoservico, nomeparametro, descricaoparametro, formatoparametro, valorparametro, lista, visivel, agrupador, ordenacao, desabilitarautomaticamente, horasdesabilitarautomaticamente, dtinc)
VALUES (5, 'HabilitarIntegracaoEvneRa', 'Habilita a integração com a EvneRa.', 3, 'true', 2, 1, 'EvneRa', 0, 2, 0, now()),
       (5, 'URLWSEvneRaMotorista', 'Endereço da API de motoristas da EvneRa.', 1, 'http://127.0.0.1:8091/EvneRa/motoristas', 2, 1, 'EvneRa', 1, 2, 0, now()),
       (5, 'URLWSEvneRaEmbarcador', 'Endereço da API de embarcadores da EvneRa.', 1, 'http://127.0.0.1:8091/EvneRa/embarcadores', 2, 1, 'EvneRa', 2, 2, 0, now()),
       (5, 'URLWSEvneRaTransportadora', 'Endereço da API de transportadoras da EvneRa.', 1, 'http://127.0.0.1:8091/EvneRa/transportadoras', 2, 1, 'EvneRa', 3, 2, 0, now()),
       (5, 'URLWSEvneRaColeta', 'Endereço da API de coletas da EvneRa.', 1, 'http://127.0.0.1:8091/EvneRa/coletas', 2, 1, 'EvneRa', 4, 2, 0, now()),
       (5, 'URLWSEvneRaProgramacaoEmbarque', 'Endereço da API de programação de embarque da EvneRa ({0} = chave da coleta).', 1, 'http://127.0.0.1:8091/EvneRa/programacaoembarque?coleta={0}', 2, 1, 'EvneRa', 5, 2, 0, now()),
       (5, 'URLWSEvneRaVeiculo', 'Endereço da API de veículos da EvneRa.', 1, 'http://127.0.0.1:8091/EvneRa/veiculos', 2, 1, 'EvneRa', 6, 2, 0, now());

-- Parâmetros da TaltaRix (serviço 35), cujos log* as importações e exportações usam: o ShortCode da integração Globus é
-- inteiro e o padrão do código é vazio, que não converte.
INSERT INTO manutencao.gerenciamentoservico (codigoservico, nome, descricao) VALUES (35, 'TaltaRix', 'Serviço processamento de EDI de importação e exportação.')
ON CONFLICT DO NOTHING;

INSERT INTO manutencao.gerenciamentoservico_parametro
    (codigoservico, nomeparametro, descricaoparametro, formatoparametro, valorparametro, lista, visivel, agrupador, ordenacao, desabilitarautomaticamente, horasdesabilitarautomaticamente, dtinc)
VALUES (35, 'ProcessarIntegrarCadastroGlobus_ShortCode', 'ShortCode', 2, '0', 2, 1, 'Integração Globus', 0, 2, 0, now())
ON CONFLICT DO NOTHING;
