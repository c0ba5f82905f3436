-- ZaldeTor (serviço 14): parâmetros iniciais e funções da fila de documentos eletrônicos e da troca de números.

INSERT INTO manutencao.gerenciamentoservico (codigoservico, nome, descricao)
VALUES (14, 'Pelvivio-E', 'Serviço processamento de documentos automáticos. Processar Numeracao e Transmitir para sistemas externos.');

INSERT INTO manutencao.gerenciamentoservico_parametro
    (codigoservico, nomeparametro, descricaoparametro, formatoparametro, valorparametro, lista, visivel, agrupador, ordenacao, desabilitarautomaticamente, horasdesabilitarautomaticamente, dtinc)
VALUES (14, 'EDIWS_RaizUrl', 'Endereço onde está instalado o EDIWS.', 1, 'http://127.0.0.1:8091/', 2, 1, NULL, 0, 2, 0, now());

-- Documento de origem de cada tipo (6 CT-e, 8 recibo, 10 NFS-e, 12 NF-e, 13 CRT, 23 manifesto, 24 afretamento):
-- tabela, coluna do diferenciador e coluna do número. Números a partir de 1.000.000 são provisórios.
CREATE FUNCTION fnc_documento_origem(p_tipodocumento integer, OUT tabela text, OUT diferenciador text, OUT numero text)
LANGUAGE sql IMMUTABLE AS $$
    SELECT t, d, n FROM (VALUES (6, 'conhecimento', 'diferenciadornumero', 'numero'), (8, 'recibo', 'diferenciadornumero', 'numero'),
        (10, 'notafiscalservico', 'diferenciadornumero', 'numero'), (12, 'notafiscalsaida', 'diferenciadornumero', 'numero'),
        (13, 'crt', 'diferenciadorsequencia', 'sequencia'), (23, 'manifesto', 'diferenciadornumero', 'numero'),
        (24, 'afretamento', 'diferenciadornumero', 'numero')) v (tipo, t, d, n)
     WHERE tipo = p_tipodocumento;
$$;

-- O documento do tipo existe na unidade (tabela de fnc_documento_origem).
CREATE FUNCTION fnc_documento_existe(p_tipodocumento integer, p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
    p_diferenciadornumero integer, p_numero bigint)
RETURNS boolean LANGUAGE plpgsql AS $$
DECLARE
    o record := fnc_documento_origem(p_tipodocumento);
    v_existe boolean;
BEGIN
    EXECUTE format('SELECT EXISTS (SELECT 1 FROM %I WHERE grupo = $1 AND empresa = $2 AND filial = $3 AND unidade = $4 AND %I = $5 AND %I = $6)',
                   o.tabela, o.diferenciador, o.numero)
       INTO v_existe USING p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_numero;
    RETURN v_existe;
END;
$$;

-- Monta um lote com até p_qtd documentos pendentes de transmissão (emissaoeletronica = 2) da filial que ainda não estão
-- em lote: CT-e (6) ou NF-e (12); o CT-e 4.00 vai um por lote (o envio à SEFAZ não aceita lote). Com p_somentetipoinclusao,
-- só os dos tipos de inclusão da lista do ZaldeTor (TipoInclusaoCTe / TipoInclusaoNFe). Sem documentos, não retorna linhas.
CREATE FUNCTION fnc_documentoeletronicolote_buscarlote(p_tipodocumento integer, p_grupo integer, p_empresa integer, p_filial integer,
    p_qtd integer, p_dias integer, p_somentetipoinclusao boolean)
RETURNS TABLE (erro boolean, mensagem text, numerolote bigint, grupo integer, empresa integer, uf text, tipodocumento integer)
LANGUAGE plpgsql AS $$
DECLARE
    v_uf text;
    v_versao text;
    v_lote bigint;
    v_tipos integer[];
BEGIN
    IF p_tipodocumento NOT IN (6, 12) THEN
        RETURN QUERY SELECT true, format('Tipo de documento %s não homologado para a montagem de lotes.', p_tipodocumento),
            NULL::bigint, p_grupo, p_empresa, NULL::text, p_tipodocumento;
        RETURN;
    END IF;
    SELECT array_agg(p.valorparametro::integer) INTO v_tipos FROM manutencao.gerenciamentoservico_parametro_lista p
     WHERE p.codigoservico = 14 AND p.nomeparametro = CASE p_tipodocumento WHEN 6 THEN 'TipoInclusaoCTe' ELSE 'TipoInclusaoNFe' END;
    SELECT CASE WHEN p_tipodocumento = 6 THEN ec.versaolayoutcte END INTO v_versao
      FROM empresa_configuracao ec WHERE ec.grupo = p_grupo AND ec.empresa = p_empresa;

    CREATE TEMP TABLE IF NOT EXISTS tmp_lote_documento (filial integer, unidade integer, cnpj text, diferenciador integer, serie integer,
        numero bigint, chave text, dtemissao timestamp) ON COMMIT DROP;
    TRUNCATE tmp_lote_documento;
    IF p_tipodocumento = 6 THEN
        INSERT INTO tmp_lote_documento
        SELECT k.filial, k.unidade, f.cnpj, k.diferenciadornumero, k.serie, k.numero, k.chaveacessocte, k.dtemissao
          FROM conhecimento k JOIN filial f ON f.grupo = k.grupo AND f.empresa = k.empresa AND f.codigo = k.filial
         WHERE k.grupo = p_grupo AND k.empresa = p_empresa AND k.filial = p_filial AND k.emissaoeletronica = 2 AND k.chaveacessocte IS NOT NULL
           AND k.dtemissao >= now() - make_interval(days => p_dias) AND (NOT p_somentetipoinclusao OR k.tipoinclusao = ANY(v_tipos))
           AND NOT EXISTS (SELECT 1 FROM documentoeletronicolote_documento d WHERE d.tipodocumento = 6 AND d.chaveacesso = k.chaveacessocte)
         ORDER BY k.numero LIMIT CASE WHEN v_versao = '4.00' THEN 1 ELSE p_qtd END;
    ELSE
        INSERT INTO tmp_lote_documento
        SELECT n.filial, n.unidade, n.cnpjcpfcodigoemissor, n.diferenciadornumero, n.serie, n.numero, n.chaveacessonfe, n.dtemissao
          FROM notafiscalsaida n
         WHERE n.grupo = p_grupo AND n.empresa = p_empresa AND n.filial = p_filial AND n.emissaoeletronica = 2 AND n.chaveacessonfe IS NOT NULL
           AND n.dtemissao >= now() - make_interval(days => p_dias) AND (NOT p_somentetipoinclusao OR n.tipoinclusao = ANY(v_tipos))
           AND NOT EXISTS (SELECT 1 FROM documentoeletronicolote_documento d WHERE d.tipodocumento = 12 AND d.chaveacesso = n.chaveacessonfe)
         ORDER BY n.numero LIMIT p_qtd;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM tmp_lote_documento) THEN
        RETURN;
    END IF;

    SELECT f.uf INTO v_uf FROM filial f WHERE f.grupo = p_grupo AND f.empresa = p_empresa AND f.codigo = p_filial;
    v_lote := fnc_sequence('documentoeletronicolote', p_grupo::text, p_empresa::text, v_uf, p_tipodocumento::text, NULL, NULL);
    INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, filial, unidade, versaolayout, situacao)
    SELECT p_grupo, p_empresa, v_uf, p_tipodocumento, v_lote, p_filial, min(t.unidade), v_versao, 1 FROM tmp_lote_documento t;
    INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, filialdocumento, unidadedocumento,
        cnpjcpfcodigoemissordocumento, diferenciadornumerodocumento, seriedocumento, dtemissaodocumento, numerosequenciadocumento, chaveacesso, situacao)
    SELECT p_grupo, p_empresa, v_uf, p_tipodocumento, v_lote, row_number() OVER (ORDER BY t.numero), t.filial, t.unidade, t.cnpj, t.diferenciador,
           t.serie, t.dtemissao, t.numero, t.chave, 1
      FROM tmp_lote_documento t;

    RETURN QUERY SELECT false, format('Lote %s montado.', v_lote), v_lote, p_grupo, p_empresa, v_uf, p_tipodocumento;
END;
$$;

-- Lote do CT-e (fila de CT-e 2.00 por filial): o lote em que o CT-e já está ou um lote novo, pendente, só com ele.
CREATE FUNCTION fnc_cte_documentoeletronicolote_insert(p_tipodocumento integer, p_grupo integer, p_empresa integer, p_filial integer,
    p_unidade integer, p_diferenciadornumero integer, p_serie integer, p_numero integer, p9 integer, p10 integer, p11 integer)
RETURNS TABLE (erro boolean, mensagem text, numerolote bigint, tipodocumento integer, grupo integer, empresa integer, uf text)
LANGUAGE plpgsql AS $$
DECLARE
    k record;
    v_uf text;
    v_lote bigint;
BEGIN
    SELECT c.chaveacessocte, c.dtemissao, f.uf, f.cnpj INTO k FROM conhecimento c JOIN filial f ON f.grupo = c.grupo AND f.empresa = c.empresa AND f.codigo = c.filial
     WHERE c.grupo = p_grupo AND c.empresa = p_empresa AND c.filial = p_filial AND c.unidade = p_unidade
       AND c.diferenciadornumero = p_diferenciadornumero AND c.serie = p_serie AND c.numero = p_numero;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('CT-e %s série %s não encontrado.', p_numero, p_serie), NULL::bigint, p_tipodocumento, p_grupo, p_empresa, NULL::text;
        RETURN;
    END IF;

    SELECT d.numerolote, d.uf INTO v_lote, v_uf FROM documentoeletronicolote_documento d
     WHERE d.tipodocumento = p_tipodocumento AND d.grupo = p_grupo AND d.empresa = p_empresa AND d.filialdocumento = p_filial
       AND d.unidadedocumento = p_unidade AND d.diferenciadornumerodocumento = p_diferenciadornumero AND d.seriedocumento = p_serie
       AND d.numerosequenciadocumento = p_numero
     ORDER BY d.numerolote DESC LIMIT 1;
    IF NOT FOUND THEN
        v_uf := k.uf;
        v_lote := fnc_sequence('documentoeletronicolote', p_grupo::text, p_empresa::text, v_uf, p_tipodocumento::text, NULL, NULL);
        INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, filial, unidade, versaolayout, situacao)
        SELECT p_grupo, p_empresa, v_uf, p_tipodocumento, v_lote, p_filial, p_unidade, ec.versaolayoutcte, 1
          FROM empresa_configuracao ec WHERE ec.grupo = p_grupo AND ec.empresa = p_empresa;
        INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, filialdocumento, unidadedocumento,
            cnpjcpfcodigoemissordocumento, diferenciadornumerodocumento, seriedocumento, dtemissaodocumento, numerosequenciadocumento, chaveacesso, situacao)
        VALUES (p_grupo, p_empresa, v_uf, p_tipodocumento, v_lote, 1, p_filial, p_unidade, k.cnpj, p_diferenciadornumero, p_serie, k.dtemissao,
            p_numero, k.chaveacessocte, 1);
    END IF;
    RETURN QUERY SELECT false, format('CT-e %s no lote %s.', p_numero, v_lote), v_lote, p_tipodocumento, p_grupo, p_empresa, v_uf;
END;
$$;

-- Documentos gerados (rateados) a partir do documento automático para a troca de número: o próprio documento,
-- quando existe e ainda tem número provisório.
CREATE FUNCTION fnc_cte_automatico_ratear(p_tipodocumento integer, p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
    p_diferenciadornumero integer, p_serie integer, p_numero bigint, p_usuario integer)
RETURNS TABLE (erro boolean, efetuarrollback boolean, mensagem text, grupo integer, empresa integer, filial integer, unidade integer,
               diferenciadornumero integer, serie integer, numero bigint, tipolog integer, tipodocumento integer)
LANGUAGE plpgsql AS $$
DECLARE
    o record := fnc_documento_origem(p_tipodocumento);
BEGIN
    IF o.tabela IS NULL THEN
        RETURN QUERY SELECT true, false, format('Tipo de documento %s não homologado para o rateio.', p_tipodocumento), p_grupo, p_empresa,
            p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero, 2, p_tipodocumento;
        RETURN;
    END IF;
    IF NOT fnc_documento_existe(p_tipodocumento, p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_numero) THEN
        RETURN QUERY SELECT true, false, format('Documento %s não encontrado para o rateio.', p_numero), p_grupo, p_empresa, p_filial, p_unidade,
            p_diferenciadornumero, p_serie, p_numero, 2, p_tipodocumento;
        RETURN;
    END IF;
    RETURN QUERY SELECT false, false, format('Documento %s rateado.', p_numero), p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero,
        p_serie, p_numero, CASE WHEN p_numero >= 1000000 THEN 1 ELSE 3 END, p_tipodocumento;
END;
$$;

-- Dados para a impressão (troca do número provisório): a faixa dos números provisórios da unidade, o próximo número
-- definitivo e o CNPJ da filial; o documento que não existe ou já tem número definitivo volta com a mensagem.
CREATE FUNCTION fnc_busca_dados_imprimir(p_tipodocumento integer, p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
    p_diferenciadornumero integer, p_serie integer, p_numero integer, p_cnpjcpfcodigo text, p_dtemissao text, p_operacao text, p12 text,
    p_usuario integer)
RETURNS TABLE (mensagem text, diferenciadornumeropadrao_unidade_parametro integer, cnpjcpfcodigoempresafilial text,
               numeroinicialaserimpresso_tela integer, numerofinalaserimpresso_tela integer, numeroinicial_tela integer,
               numerocontroleformulario_tela integer)
LANGUAGE plpgsql AS $$
DECLARE
    o record := fnc_documento_origem(p_tipodocumento);
    v_existe boolean;
    v_inicial integer;
    v_final integer;
    v_proximo integer;
BEGIN
    IF o.tabela IS NULL THEN
        RETURN QUERY SELECT format('Tipo de documento %s não homologado para a impressão.', p_tipodocumento), NULL::integer, NULL::text,
            NULL::integer, NULL::integer, 0, NULL::integer;
        RETURN;
    END IF;
    EXECUTE format('SELECT EXISTS (SELECT 1 FROM %1$I WHERE grupo = $1 AND empresa = $2 AND filial = $3 AND unidade = $4 AND %2$I = $5 AND %3$I = $6),'
                   || ' min(%3$I) FILTER (WHERE %3$I >= 1000000), max(%3$I) FILTER (WHERE %3$I >= 1000000),'
                   || ' COALESCE(max(%3$I) FILTER (WHERE %3$I < 1000000), 0) + 1'
                   || ' FROM %1$I WHERE grupo = $1 AND empresa = $2 AND filial = $3 AND unidade = $4 AND %2$I = $5', o.tabela, o.diferenciador, o.numero)
       INTO v_existe, v_inicial, v_final, v_proximo USING p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_numero;
    RETURN QUERY SELECT CASE WHEN NOT COALESCE(v_existe, false) THEN format('Documento %s não encontrado.', p_numero)
                             WHEN p_numero < 1000000 THEN format('Documento %s já impresso com o número definitivo.', p_numero) END,
        p_diferenciadornumero, (SELECT f.cnpj FROM filial f WHERE f.grupo = p_grupo AND f.empresa = p_empresa AND f.codigo = p_filial),
        v_inicial, v_final, v_proximo, NULL::integer;
END;
$$;

-- Confere o documento a imprimir: existe, tem número provisório e está na faixa escolhida. Retorna a mensagem do impedimento.
CREATE FUNCTION fnc_verifica_dados_imprimir(p_tipodocumento integer, p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
    p_diferenciadornumero integer, p_serie integer, p_numero integer, p_cnpjcpfcodigo text, p10 text, p_usuario integer, p_inicial integer,
    p_final integer, p_operacao text, p_controleformulario integer, p_numeroinicial integer, p_filtrarsituacao integer)
RETURNS TABLE (mensagem text) LANGUAGE plpgsql AS $$
BEGIN
    IF fnc_documento_origem(p_tipodocumento) IS NULL THEN
        RETURN QUERY SELECT format('Tipo de documento %s não homologado para a impressão.', p_tipodocumento);
        RETURN;
    END IF;
    RETURN QUERY SELECT CASE WHEN NOT fnc_documento_existe(p_tipodocumento, p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_numero) THEN format('Documento %s não encontrado.', p_numero)
                             WHEN p_numero < 1000000 THEN format('Documento %s já impresso com o número definitivo.', p_numero)
                             WHEN p_numero NOT BETWEEN p_inicial AND p_final THEN format('Documento %s fora da faixa %s a %s.', p_numero, p_inicial, p_final) END;
END;
$$;

-- Troca os números provisórios da faixa pelos definitivos seguintes da unidade (a partir do maior número definitivo
-- já usado, nunca abaixo de p_numeroinicial). Retorna a faixa dos números definitivos.
CREATE FUNCTION fnc_troca_numeros_documentos_na_impressao(p_tipodocumento integer, p_grupo integer, p_empresa integer, p_filial integer,
    p_unidade integer, p_diferenciadornumero integer, p_serie integer, p_numero integer, p_cnpjcpfcodigo text, p10 text, p_inicial integer,
    p_final integer, p_usuario integer, p_numeroinicial integer, p_filtrarsituacao integer)
RETURNS TABLE (numeroinicialaserretornado integer, numerofinalaserretornado integer, mensagem text)
LANGUAGE plpgsql AS $$
DECLARE
    o record := fnc_documento_origem(p_tipodocumento);
    v_proximo integer;
    v_quantidade integer;
BEGIN
    IF o.tabela IS NULL THEN
        RETURN QUERY SELECT 0, 0, format('Tipo de documento %s não homologado para a troca de números.', p_tipodocumento);
        RETURN;
    END IF;
    EXECUTE format('SELECT COALESCE(max(%2$I) FILTER (WHERE %2$I < 1000000), 0) + 1 FROM %1$I WHERE grupo = $1 AND empresa = $2 AND filial = $3'
                   || ' AND unidade = $4 AND %3$I = $5', o.tabela, o.numero, o.diferenciador)
       INTO v_proximo USING p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero;
    v_proximo := GREATEST(v_proximo, COALESCE(p_numeroinicial, 1));
    EXECUTE format('UPDATE %1$I t SET %2$I = n.definitivo FROM (SELECT %2$I AS provisorio, $6 + row_number() OVER (ORDER BY %2$I) - 1 AS definitivo'
                   || ' FROM %1$I WHERE grupo = $1 AND empresa = $2 AND filial = $3 AND unidade = $4 AND %3$I = $5 AND %2$I BETWEEN $7 AND $8'
                   || ' AND %2$I >= 1000000) n WHERE t.grupo = $1 AND t.empresa = $2 AND t.filial = $3 AND t.unidade = $4 AND t.%3$I = $5'
                   || ' AND t.%2$I = n.provisorio', o.tabela, o.numero, o.diferenciador)
       USING p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, v_proximo, p_inicial, p_final;
    GET DIAGNOSTICS v_quantidade = ROW_COUNT;
    IF v_quantidade = 0 THEN
        RETURN QUERY SELECT 0, 0, format('Nenhum documento com número provisório entre %s e %s.', p_inicial, p_final);
        RETURN;
    END IF;
    RETURN QUERY SELECT v_proximo, v_proximo + v_quantidade - 1, format('Números %s a %s impressos.', v_proximo, v_proximo + v_quantidade - 1);
END;
$$;

-- Faturas (não canceladas) que têm o documento como origem.
CREATE FUNCTION fnc_busca_faturas_documentos(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_diferenciadornumero integer,
    p_serie integer, p_numero integer, p_tipodocumento integer, p_cnpjcpfcodigo text, p10 text)
RETURNS TABLE (sequencia integer, numero bigint) LANGUAGE sql AS $$
    SELECT f.sequencia, f.numero FROM fatura f
     WHERE f.dtcancelamento IS NULL AND f.tipodocumentofaturado = p_tipodocumento AND f.grupodocumentoorigem = p_grupo::text
       AND f.empresadocumentoorigem = p_empresa::text AND f.filialdocumentoorigem = p_filial::text AND f.unidadedocumentoorigem = p_unidade::text
       AND f.diferenciadornumerodocumentoorigem = p_diferenciadornumero::text AND f.numerosequenciadocumentoorigem = p_numero::text;
$$;

-- Próximo número definitivo do CT-e na unidade.
CREATE FUNCTION fnc_conhecimento_busca_numero(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_diferenciadornumero integer,
    p_serie integer, p_usuario integer, p_numeroinicial integer, p_inicial integer, p_final integer)
RETURNS TABLE (numero integer) LANGUAGE sql AS $$
    SELECT GREATEST(COALESCE(max(k.numero) FILTER (WHERE k.numero < 1000000), 0) + 1, COALESCE(p_numeroinicial, 1))
      FROM conhecimento k
     WHERE k.grupo = p_grupo AND k.empresa = p_empresa AND k.filial = p_filial AND k.unidade = p_unidade AND k.diferenciadornumero = p_diferenciadornumero;
$$;

-- Averbação pendente (situação 1) do documento, uma só por documento e evento.
CREATE FUNCTION fnc_averbacaoseguro_incluir(p_evento integer, p_tipodocumento integer, p_grupo integer, p_empresa integer, p_filial integer,
    p_unidade integer, p_diferenciadornumero integer, p_serie integer, p_numero integer, p_numero_ integer, p_usuario integer, p_tipo integer)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO averbacaoseguro (sequencia, tipodocumento, dtemissaodocumento, dtinc, situacao, grupo, empresa, filialdocumento, unidadedocumento,
        diferenciadornumerodocumento, seriedocumento, numerodocumento, evento, qtdtentativatransmissao, usuarioemissor)
    SELECT fnc_sequence('averbacaoseguro', NULL, NULL, NULL, NULL, NULL, NULL), p_tipodocumento, now(), now(), 1, p_grupo, p_empresa, p_filial,
           p_unidade, p_diferenciadornumero, p_serie, p_numero, p_evento, 0, p_usuario
     WHERE NOT EXISTS (SELECT 1 FROM averbacaoseguro a WHERE a.tipodocumento = p_tipodocumento AND a.grupo = p_grupo AND a.empresa = p_empresa
        AND a.filialdocumento = p_filial AND a.unidadedocumento = p_unidade AND a.diferenciadornumerodocumento = p_diferenciadornumero
        AND a.seriedocumento = p_serie AND a.numerodocumento = p_numero AND a.evento = p_evento);
$$;
