-- FensaBex (serviço 10, GerarDocumentoAutomatico): geração automática dos documentos pedidos em gerardocumentoautomatico
-- (CT-e, manifesto, MDF-e, programação de embarque com rotograma, transporte, afretamento, MIC, redespacho, gerenciamento
-- de risco, PEF), notas fiscais de entrada (MD-e, fila de emissão, WMS), coleta do XML recebido, baixa de fatura em lote,
-- faturamento da despesa operacional e o log da emissão automática. Os documentos eletrônicos gerados ficam pendentes de
-- transmissão (documentoeletronicolote, gerenciamentorisco, pagamentoeletronicofrete) para o ZaldeTor e o EDIWS.
-- Valores de gerar*: 1 pedido, 2 gerado. Tipos de documento: 6 CT-e, 23 manifesto, 133 PEF, 142 MDF-e, 159 gerenciamento
-- de risco, 172 despesa operacional, 200 programação de embarque, 201 transporte, 202 afretamento, 203 MIC.

-- Dados do registro de geração que só as funções abaixo leem.
ALTER TABLE gerardocumentoautomatico
    ADD COLUMN IF NOT EXISTS gerarafretamento        integer NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS gerarpef                integer NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS gerargerenciamentorisco integer NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS veiculo                 text,
    ADD COLUMN IF NOT EXISTS cnpjcpfcodigomotorista  text;

ALTER TABLE despesaoperacional
    ADD COLUMN IF NOT EXISTS cliente         text,
    ADD COLUMN IF NOT EXISTS valor           numeric(15,2) NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS dtvencimento    timestamp,
    ADD COLUMN IF NOT EXISTS sequenciafatura integer,
    ADD COLUMN IF NOT EXISTS dtinc           timestamp NOT NULL DEFAULT now();

ALTER TABLE fatura_baixalote
    ADD COLUMN IF NOT EXISTS situacao        integer NOT NULL DEFAULT 1,   -- 1 pendente, 2 processado, 3 erro
    ADD COLUMN IF NOT EXISTS mensagem        text,
    ADD COLUMN IF NOT EXISTS dtprocessamento timestamp;

ALTER TABLE fatura
    ADD COLUMN IF NOT EXISTS dtliquidacao             timestamp,
    ADD COLUMN IF NOT EXISTS valorliquidado           numeric(15,2),
    ADD COLUMN IF NOT EXISTS codigousuarioliquidacao  integer;

ALTER TABLE manifestacaodestinatario
    ADD COLUMN IF NOT EXISTS situacaonotafiscalentrada integer NOT NULL DEFAULT 1,   -- 1 pendente, 2 gerada
    ADD COLUMN IF NOT EXISTS dtinc                     timestamp NOT NULL DEFAULT now();

ALTER TABLE gerenciamentorisco
    ADD COLUMN IF NOT EXISTS diferenciadornumerodocumentoorigem integer,
    ADD COLUMN IF NOT EXISTS seriedocumentoorigem               integer,
    ADD COLUMN IF NOT EXISTS numerodocumentoorigem              bigint;

-- Faturas de cada lote de baixa, com o valor a liquidar.
CREATE TABLE fatura_baixalote_fatura (
    idbaixalote     bigint NOT NULL,
    sequenciafatura integer NOT NULL,
    valorbaixa      numeric(15,2) NOT NULL,
    PRIMARY KEY (idbaixalote, sequenciafatura)
);

-- Documentos gerados a partir de cada registro de geração automática.
CREATE TABLE gerardocumentoautomatico_documento (
    sequencia           integer NOT NULL,
    tipodocumento       integer NOT NULL,
    grupo               integer NOT NULL,
    empresa             integer NOT NULL,
    filial              integer NOT NULL DEFAULT 0,
    unidade             integer NOT NULL DEFAULT 0,
    diferenciadornumero integer NOT NULL DEFAULT 0,
    serie               integer NOT NULL DEFAULT 0,
    numero              bigint NOT NULL,
    dtinc               timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (sequencia, tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

-- Log da emissão automática (LogIncluir.GravarLogDocumentoAutomatico).
CREATE TABLE gerardocumentoautomatico_log (
    id                     bigserial PRIMARY KEY,
    sequencia              bigint NOT NULL,
    rotinaemissao          integer NOT NULL,
    codigoservico          integer NOT NULL,
    tipolog                integer NOT NULL,
    rotina                 text,
    mensagem               text,
    codigousuario          integer,
    tipodocumento          integer,
    grupo                  integer,
    empresa                integer,
    filial                 integer,
    unidade                integer,
    diferenciadornumero    integer,
    serie                  integer,
    numero                 bigint,
    cnpjcpfcodigoemissor   text,
    dtemissao              timestamp,
    dtinc                  timestamp NOT NULL DEFAULT now()
);

CREATE TABLE notafiscalentrada (
    grupo           integer NOT NULL,
    empresa         integer NOT NULL,
    filial          integer NOT NULL,
    unidade         integer NOT NULL,
    cnpjcpfcodigo   text NOT NULL,
    serie           integer NOT NULL,
    numero          bigint NOT NULL,
    chaveacesso     text NOT NULL UNIQUE,
    dtemissao       timestamp,
    valortotal      numeric(15,2),
    tipoinclusao    integer NOT NULL,   -- 1 manifestação do destinatário / fila de emissão, 2 WMS
    codigousuario   integer,
    dtinc           timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (grupo, empresa, filial, unidade, cnpjcpfcodigo, serie, numero)
);

-- XML recebidos para a importação automática do WMS.
CREATE TABLE xmlimportacaoautomaticawms (
    id           bigint PRIMARY KEY,
    grupo        integer NOT NULL,
    empresa      integer NOT NULL,
    filial       integer NOT NULL,
    unidade      integer NOT NULL,
    chaveacesso  text,
    conteudoxml  text,
    situacao     integer NOT NULL DEFAULT 1,   -- 1 pendente, 2 importado, 3 erro
    mensagem     text,
    dtinc        timestamp NOT NULL DEFAULT now()
);

CREATE TABLE programacaoembarque (
    grupo               integer NOT NULL,
    empresa             integer NOT NULL,
    diferenciadornumero integer NOT NULL DEFAULT 0,
    numero              integer NOT NULL,
    veiculo             text,
    codigousuario       integer,
    dtinc               timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (grupo, empresa, diferenciadornumero, numero)
);

CREATE TABLE transporte (
    grupo               integer NOT NULL,
    empresa             integer NOT NULL,
    diferenciadornumero integer NOT NULL DEFAULT 0,
    numero              integer NOT NULL,
    filial              integer NOT NULL,
    unidade             integer NOT NULL,
    codigousuario       integer,
    dtinc               timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (grupo, empresa, diferenciadornumero, numero)
);

-- Manifesto Internacional de Carga do transporte.
CREATE TABLE mic (
    grupo               integer NOT NULL,
    empresa             integer NOT NULL,
    numero              integer NOT NULL,
    numerotransporte    integer NOT NULL,
    codigousuario       integer,
    dtinc               timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (grupo, empresa, numero)
);

-- Rotograma do veículo numa programação de embarque: as entregas, a ordem do roteirizador e a cerca eletrônica.
CREATE TABLE rotograma (
    grupo              integer NOT NULL,
    empresa            integer NOT NULL,
    veiculo            text NOT NULL,
    sequencia          integer NOT NULL,
    entregas           text NOT NULL,
    entregasotimizadas text,
    cercaeletronica    text,
    dtinc              timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (grupo, empresa, veiculo, sequencia)
);

-- Endereços dos serviços de roteirização e de cerca eletrônica (o substituto de stubs/Substitutos em 127.0.0.1).
CREATE TABLE rotograma_parametro (
    id                     integer PRIMARY KEY,
    urlotimizacaoentregas  text NOT NULL,
    urlcercaeletronica     text NOT NULL,
    raiocercaeletronicakm  numeric NOT NULL DEFAULT 5
);

INSERT INTO rotograma_parametro VALUES (1, 'http://127.0.0.1:8091/Roteirizador/OtimizarEntregas', 'http://127.0.0.1:8091/Roteirizador/CercaEletronica', 5);

CREATE FUNCTION fnc_gerardocumentoautomatico_log_processar(p_sequencia bigint, p_rotinaemissao integer, p_codigoservico integer, p_tipolog integer,
    p_rotina text, p_mensagem text, p_usuario integer, p_tipodocumento integer, p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
    p_diferenciadornumero integer, p_serie integer, p_numero bigint, p_cnpjcpfcodigoemissor text, p_dtemissao timestamp)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO gerardocumentoautomatico_log (sequencia, rotinaemissao, codigoservico, tipolog, rotina, mensagem, codigousuario, tipodocumento,
        grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, cnpjcpfcodigoemissor, dtemissao)
    VALUES (p_sequencia, p_rotinaemissao, p_codigoservico, p_tipolog, p_rotina, p_mensagem, p_usuario, p_tipodocumento,
        p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero, p_cnpjcpfcodigoemissor, p_dtemissao);
$$;

-- Dígito verificador (módulo 11) da chave de acesso de 43 dígitos.
CREATE FUNCTION fnc_chaveacesso_dv(p_chave text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN s % 11 < 2 THEN 0 ELSE 11 - s % 11 END
      FROM (SELECT sum(substr(p_chave, i, 1)::integer * (2 + (length(p_chave) - i) % 8)) AS s FROM generate_series(1, length(p_chave)) i) t;
$$;

-- Chave de acesso do documento (modelo 57 CT-e, 58 MDF-e) da filial, emissão normal.
CREATE FUNCTION fnc_gerardocumentoautomatico_chaveacesso(p_grupo integer, p_empresa integer, p_filial integer, p_modelo integer, p_serie integer, p_numero integer)
RETURNS text LANGUAGE sql AS $$
    SELECT c || fnc_chaveacesso_dv(c)
      FROM (SELECT lpad(e.codigoibge::text, 2, '0') || to_char(now(), 'YYMM') || lpad(f.cnpj, 14, '0') || p_modelo || lpad(p_serie::text, 3, '0')
                   || lpad(p_numero::text, 9, '0') || '1' || lpad(p_numero::text, 8, '0') AS c
              FROM filial f JOIN estado e ON e.pais = 'BRA' AND e.sigla = f.uf
             WHERE f.grupo = p_grupo AND f.empresa = p_empresa AND f.codigo = p_filial) t;
$$;

-- Dados da NF-e do XML (nfeProc ou NFe).
CREATE FUNCTION fnc_gerardocumentoautomatico_nfexml(p_xml text)
RETURNS TABLE (chaveacesso text, remetente text, destinatario text, serie integer, numero bigint, dtemissao timestamp, valor numeric, valorfrete numeric,
               peso numeric, cidadeorigem text, uforigem text, cidadedestino text, ufdestino text) LANGUAGE sql AS $$
    SELECT substr(x[1], 4), x[2], x[3], x[4]::integer, x[5]::bigint, left(x[6], 19)::timestamp, x[7]::numeric, coalesce(x[8], '0')::numeric,
           coalesce(x[9], '0')::numeric, x[10], x[11], x[12], x[13]
      FROM (SELECT ARRAY(SELECT (xpath(c.caminho, p_xml::xml, ARRAY[ARRAY['n', 'http://www.portalfiscal.inf.br/nfe']]))[1]::text
                           FROM unnest(ARRAY['//n:infNFe/@Id', '(//n:emit/n:CNPJ|//n:emit/n:CPF)/text()', '(//n:dest/n:CNPJ|//n:dest/n:CPF)/text()',
                                             '//n:ide/n:serie/text()', '//n:ide/n:nNF/text()', '//n:ide/n:dhEmi/text()', '//n:ICMSTot/n:vNF/text()',
                                             '//n:ICMSTot/n:vFrete/text()', '//n:transp/n:vol/n:pesoB/text()', '//n:enderEmit/n:xMun/text()',
                                             '//n:enderEmit/n:UF/text()', '//n:enderDest/n:xMun/text()', '//n:enderDest/n:UF/text()'])
                                WITH ORDINALITY AS c(caminho, ordem)
                          ORDER BY c.ordem) AS x) t;
$$;

-- Gera o CT-e da NF-e (remetente, destinatário, valores e peso do XML; frete do vFrete com ICMS de 12%) na filial/unidade e o deixa
-- no lote pendente de transmissão (documentoeletronicolote, situação 0). A NF-e já em CT-e não cancelado do mesmo tipo de inclusão
-- (1 normal, 3 redespacho) é recusada.
CREATE FUNCTION fnc_gerardocumentoautomatico_gerarcte(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_chavenfe text,
    p_usuario integer, p_sequencia integer, p_tipoinclusao integer)
RETURNS TABLE (erro boolean, mensagem text, serie integer, numero integer, dtemissao timestamp, cnpjcpfcodigoemissor text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE
    n        record;
    v_uf     text;
    v_cnpj   text;
    v_numero integer;
    v_chave  text;
    v_lote   bigint;
    v_cte    text;
BEGIN
    SELECT format('%s/%s', k.serie, k.numero) INTO v_cte
      FROM conhecimento_notafiscal c JOIN conhecimento k ON (k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero)
                                                          = (c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero)
     WHERE c.chaveacessonfe = p_chavenfe AND k.dtcancelamento IS NULL AND k.tipoinclusao = p_tipoinclusao;
    IF v_cte IS NOT NULL THEN
        RETURN QUERY SELECT true, format('NF-e %s já consta no CT-e %s.', p_chavenfe, v_cte), NULL::integer, NULL::integer, NULL::timestamp, NULL::text;
        RETURN;
    END IF;
    SELECT x.* INTO n FROM xmldocumentoeletronico d, fnc_gerardocumentoautomatico_nfexml(d.conteudoxml) x
     WHERE d.tipodocumento = 12 AND d.chaveacesso = p_chavenfe ORDER BY d.dtinc DESC LIMIT 1;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('XML da NF-e %s não recebido.', p_chavenfe), NULL::integer, NULL::integer, NULL::timestamp, NULL::text;
        RETURN;
    END IF;
    SELECT f.uf, f.cnpj INTO v_uf, v_cnpj FROM filial f WHERE f.grupo = p_grupo AND f.empresa = p_empresa AND f.codigo = p_filial;
    IF v_cnpj IS NULL THEN
        RETURN QUERY SELECT true, format('Filial %s/%s/%s não cadastrada.', p_grupo, p_empresa, p_filial), NULL::integer, NULL::integer, NULL::timestamp, NULL::text;
        RETURN;
    END IF;

    v_numero := fnc_sequence('public.conhecimento', p_grupo::text, p_empresa::text, p_filial::text, NULL, NULL, NULL);
    v_chave := fnc_gerardocumentoautomatico_chaveacesso(p_grupo, p_empresa, p_filial, 57, 1, v_numero);
    INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, remetente, destinatario, cnpjcpfcodigopagadorfrete,
        codigousuario, chaveacessocte, tipoinclusao, usuarioemissor, tipodocumento, dtemissao, tomadorservico, valortotalprestacao, valorbasecalculoicms,
        percaliquotaicms, valoricms, valortotalmercadoria, naturezamercadoria, peso)
    VALUES (p_grupo, p_empresa, p_filial, p_unidade, 0, 1, v_numero, n.remetente, n.destinatario, n.remetente, p_usuario, v_chave, p_tipoinclusao, p_usuario, 6,
        now(), 0, n.valorfrete, n.valorfrete, 12, round(n.valorfrete * 0.12, 2), n.valor, 'DIVERSOS', n.peso);
    INSERT INTO conhecimento_notafiscal (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessonfe, modelo, numeronotafiscal,
        serienotafiscal, dtemissao, valormercadoria, peso)
    VALUES (p_grupo, p_empresa, p_filial, p_unidade, 0, 1, v_numero, p_chavenfe, '55', n.numero, n.serie::text, n.dtemissao, n.valor, n.peso);

    v_lote := fnc_sequence('documentoeletronicolote', p_grupo::text, p_empresa::text, v_uf, '6', NULL, NULL);
    INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, filial, unidade, versaolayout, situacao)
    VALUES (p_grupo, p_empresa, v_uf, 6, v_lote, p_filial, p_unidade, '4.00', 1);
    INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, filialdocumento, unidadedocumento,
        cnpjcpfcodigoemissordocumento, diferenciadornumerodocumento, seriedocumento, dtemissaodocumento, numerosequenciadocumento, chaveacesso, situacao)
    VALUES (p_grupo, p_empresa, v_uf, 6, v_lote, 1, p_filial, p_unidade, v_cnpj, 0, 1, now(), v_numero, v_chave, 0);

    INSERT INTO gerardocumentoautomatico_documento (sequencia, tipodocumento, grupo, empresa, filial, unidade, serie, numero)
    VALUES (p_sequencia, 6, p_grupo, p_empresa, p_filial, p_unidade, 1, v_numero);
    RETURN QUERY SELECT false, format('CT-e %s/%s gerado da NF-e %s, lote %s.', 1, v_numero, p_chavenfe, v_lote), 1, v_numero, now()::timestamp, v_cnpj;
END;
$$;

-- CT-e das NF-e recebidas para a coleta (gerarcoletaautomatico importado para ela nos p_diacorte dias antes da coleta), até
-- p_qtd por chamada (xmlpendente: ainda há NF-e). Sem NF-e pendente, o registro passa a gerado (gerarconhecimento 2).
CREATE FUNCTION fnc_gerar_cte_apartir_coleta(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_diferenciadornumero integer,
    p_serie integer, p_numero integer, p_filialemissora integer, p_unidadeemissora integer, p_usuario integer, p_sequencia integer, p_diacorte integer, p_qtd integer)
RETURNS TABLE (erro boolean, geradoconhecimento boolean, mensagem text, exceptioncontext text, tipolog integer, tipodocumento integer, grupo integer,
               empresa integer, filial integer, unidade integer, diferenciadornumero integer, serie integer, numero bigint, cnpjcpfcodigoemissor text,
               dtemissao timestamp, mensagemaviso text, xmlpendente boolean) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    c        record;
    r        record;
    v_chaves text[];
    v_falhas integer := 0;
BEGIN
    SELECT * INTO c FROM coleta k WHERE (k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero)
                                      = (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero);
    IF NOT FOUND OR c.dtcancelamento IS NOT NULL THEN
        RETURN QUERY SELECT true, false, format('Coleta %s %s.', p_numero, CASE WHEN FOUND THEN 'cancelada' ELSE 'não encontrada' END), NULL::text, 2, 27,
            p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero::bigint, NULL::text, NULL::timestamp, NULL::text, false;
        RETURN;
    END IF;

    v_chaves := ARRAY(SELECT g.chaveacesso FROM gerarcoletaautomatico g
                       WHERE (g.grupocoleta, g.empresacoleta, g.filialcoleta, g.unidadecoleta, g.diferenciadornumerocoleta, g.seriecoleta, g.numerocoleta)
                           = (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero::bigint)
                         AND g.situacao = 2 AND g.dtinc >= c.dtinc - make_interval(days => p_diacorte)
                         AND NOT EXISTS (SELECT 1 FROM conhecimento_notafiscal n JOIN conhecimento k ON (k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero)
                                               = (n.grupo, n.empresa, n.filial, n.unidade, n.diferenciadornumero, n.serie, n.numero)
                                          WHERE n.chaveacessonfe = g.chaveacesso AND k.dtcancelamento IS NULL AND k.tipoinclusao = 1)
                       ORDER BY g.id);
    IF cardinality(v_chaves) = 0 AND NOT EXISTS (SELECT 1 FROM gerardocumentoautomatico_documento d WHERE d.sequencia = p_sequencia AND d.tipodocumento = 6) THEN
        RETURN QUERY SELECT true, false, format('Coleta %s sem NF-e recebida para gerar o CT-e.', p_numero), NULL::text, 2, 27,
            p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero::bigint, NULL::text, NULL::timestamp, NULL::text, false;
        RETURN;
    END IF;

    FOR i IN 1 .. least(cardinality(v_chaves), p_qtd) LOOP
        SELECT * INTO r FROM fnc_gerardocumentoautomatico_gerarcte(p_grupo, p_empresa, p_filialemissora, p_unidadeemissora, v_chaves[i], p_usuario, p_sequencia, 1) x;
        v_falhas := v_falhas + CASE WHEN r.erro THEN 1 ELSE 0 END;
        RETURN QUERY SELECT r.erro, NOT r.erro, r.mensagem, NULL::text, CASE WHEN r.erro THEN 2 ELSE 1 END, 6, p_grupo, p_empresa, p_filialemissora,
            p_unidadeemissora, 0, r.serie, r.numero::bigint, r.cnpjcpfcodigoemissor, r.dtemissao, NULL::text, cardinality(v_chaves) > p_qtd AND NOT r.erro;
    END LOOP;

    IF cardinality(v_chaves) <= p_qtd AND v_falhas = 0 THEN
        UPDATE gerardocumentoautomatico g SET gerarconhecimento = 2 WHERE g.sequencia = p_sequencia;
    END IF;
END;
$$;

-- CT-e da NF-e do cliente (a chave de acesso do registro, tipo 138).
CREATE FUNCTION fnc_gerar_cte_apartir_notafiscalclientexml(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_numero integer,
    p_filialemissora integer, p_unidadeemissora integer, p_usuario integer, p_sequencia integer)
RETURNS TABLE (erro boolean, geradoconhecimento boolean, mensagem text, exceptioncontext text, grupo integer, empresa integer, filial integer,
               unidade integer, diferenciadornumero integer, serie integer, numero bigint) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    r record;
BEGIN
    SELECT * INTO r FROM fnc_gerardocumentoautomatico_gerarcte(p_grupo, p_empresa, p_filialemissora, p_unidadeemissora,
        (SELECT g.chaveacesso FROM gerardocumentoautomatico g WHERE g.sequencia = p_sequencia), p_usuario, p_sequencia, 1) x;
    IF NOT r.erro THEN
        UPDATE gerardocumentoautomatico g SET gerarconhecimento = 2 WHERE g.sequencia = p_sequencia;
    END IF;
    RETURN QUERY SELECT r.erro, NOT r.erro, r.mensagem, NULL::text, p_grupo, p_empresa, p_filialemissora, p_unidadeemissora, 0, r.serie, r.numero::bigint;
END;
$$;

-- CT-e da NF-e recebida pela chave de acesso (registro de origem 2, XML).
CREATE FUNCTION fnc_gerar_cte_apartir_xml(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_chaveacesso text,
    p_usuario integer, p_sequencia integer)
RETURNS TABLE (erro boolean, mensagem text, exceptioncontext text, grupo integer, empresa integer, filial integer, unidade integer,
               diferenciadornumero integer, serie integer, numero bigint) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    r record;
BEGIN
    SELECT * INTO r FROM fnc_gerardocumentoautomatico_gerarcte(p_grupo, p_empresa, p_filial, p_unidade, p_chaveacesso, p_usuario, p_sequencia, 1) x;
    IF r.erro THEN
        RETURN QUERY SELECT true, r.mensagem, NULL::text, NULL::integer, NULL::integer, NULL::integer, NULL::integer, NULL::integer, NULL::integer, NULL::bigint;
        RETURN;
    END IF;
    UPDATE gerardocumentoautomatico g SET gerarconhecimento = 2 WHERE g.sequencia = p_sequencia;
    RETURN QUERY SELECT false, r.mensagem, NULL::text, p_grupo, p_empresa, p_filial, p_unidade, 0, r.serie, r.numero::bigint;
END;
$$;

-- Cálculo do ICMS dos CT-e do registro ainda sem ele (base = valor da prestação, alíquota do CT-e ou 12%), até p_qtd por chamada
-- (docpendente: ainda há CT-e). Os parâmetros 3 a 10 (tipo de documento e chave de um CT-e) restringem a um documento.
CREATE FUNCTION fnc_gerardocumentoautomatico_processar_conhecimentocalcular(p_usuario integer, p_sequencia integer, p_tipodocumento integer,
    p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_diferenciadornumero integer, p_serie integer, p_numero integer, p_qtd integer)
RETURNS TABLE (erro boolean, grupo integer, empresa integer, filial integer, unidade integer, diferenciadornumero integer, serie integer, numero integer,
               mensagem text, exceptioncontext text, mensagemaviso text, docpendente boolean) LANGUAGE sql AS $$
    WITH pendentes AS (
        SELECT k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero, k.valortotalprestacao, count(*) OVER () AS total
          FROM gerardocumentoautomatico_documento d
          JOIN conhecimento k ON (k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero)
                               = (d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero)
         WHERE d.sequencia = p_sequencia AND d.tipodocumento = 6 AND k.valoricms IS NULL AND k.dtcancelamento IS NULL
           AND (p_numero IS NULL OR (k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero)
                                  = (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero))
         ORDER BY k.numero LIMIT p_qtd),
    calculados AS (
        UPDATE conhecimento k SET valorbasecalculoicms = k.valortotalprestacao, percaliquotaicms = coalesce(k.percaliquotaicms, 12),
               valoricms = round(k.valortotalprestacao * coalesce(k.percaliquotaicms, 12) / 100, 2)
          FROM pendentes p
         WHERE (k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero)
             = (p.grupo, p.empresa, p.filial, p.unidade, p.diferenciadornumero, p.serie, p.numero)
        RETURNING k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero, k.valortotalprestacao, p.total)
    SELECT c.valortotalprestacao IS NULL, c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero,
           CASE WHEN c.valortotalprestacao IS NULL THEN format('CT-e %s sem valor da prestação para o cálculo.', c.numero) ELSE format('CT-e %s calculado.', c.numero) END,
           NULL::text, NULL::text, c.total > p_qtd
      FROM calculados c;
$$;

-- Manifesto do carregamento com os CT-e gerados do registro; o registro passa a manifesto gerado (gerarmanifesto 2).
CREATE FUNCTION fnc_gerardocumentoautomatico_processar_manifesto(p_usuario integer, p_sequencia integer)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    g        gerardocumentoautomatico;
    v_numero integer;
BEGIN
    SELECT * INTO g FROM gerardocumentoautomatico x WHERE x.sequencia = p_sequencia;
    IF NOT EXISTS (SELECT 1 FROM gerardocumentoautomatico_documento d WHERE d.sequencia = p_sequencia AND d.tipodocumento = 6) THEN
        RETURN QUERY SELECT true, format('Carregamento %s sem CT-e gerado para o manifesto.', p_sequencia);
        RETURN;
    END IF;
    v_numero := fnc_sequence('public.manifesto', g.grupo::text, g.empresa::text, g.filial::text, NULL, NULL, NULL);
    INSERT INTO manifesto (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, codigousuario)
    VALUES (g.grupo, g.empresa, g.filial, g.unidade, 0, 1, v_numero, p_usuario);
    INSERT INTO gerardocumentoautomatico_manifesto VALUES (p_sequencia, g.grupo, g.empresa, g.filial, g.unidade, 0, 1, v_numero);
    INSERT INTO gerardocumentoautomatico_documento (sequencia, tipodocumento, grupo, empresa, filial, unidade, serie, numero)
    VALUES (p_sequencia, 23, g.grupo, g.empresa, g.filial, g.unidade, 1, v_numero);
    UPDATE gerardocumentoautomatico x SET gerarmanifesto = 2, tipodocumento = 23 WHERE x.sequencia = p_sequencia;
    RETURN QUERY SELECT false, format('Manifesto %s gerado.', v_numero);
END;
$$;

-- MDF-e (tipo 142, modelo 58) do manifesto ou transporte, pendente de transmissão no lote; o registro passa a MDF-e gerado
-- quando todos os seus manifestos e transportes têm MDF-e.
CREATE FUNCTION fnc_gerar_mdfe(p_tipodocumento integer, p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
    p_diferenciadornumero integer, p_serie integer, p_numero integer, p_chaveacesso text, p_usuario integer, p_sequencia integer)
RETURNS TABLE (erro boolean, mensagem text, exceptioncontext text) LANGUAGE plpgsql AS $$
DECLARE
    v_uf    text;
    v_chave text;
    v_lote  bigint;
BEGIN
    IF p_tipodocumento = 23 AND NOT EXISTS (SELECT 1 FROM manifesto m WHERE (m.grupo, m.empresa, m.filial, m.unidade, m.diferenciadornumero, m.serie, m.numero)
                                                = (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero) AND m.dtcancelamento IS NULL) THEN
        RETURN QUERY SELECT true, format('Manifesto %s não encontrado ou cancelado.', p_numero), NULL::text;
        RETURN;
    END IF;
    IF EXISTS (SELECT 1 FROM manifestoeletronico m WHERE (m.grupo, m.empresa, m.filial, m.unidade, m.diferenciadornumero, m.serie, m.numero)
                   = (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero)) THEN
        RETURN QUERY SELECT true, format('MDF-e do documento %s já gerado.', p_numero), NULL::text;
        RETURN;
    END IF;
    SELECT f.uf INTO v_uf FROM filial f WHERE f.grupo = p_grupo AND f.empresa = p_empresa AND f.codigo = p_filial;
    v_chave := coalesce(p_chaveacesso, fnc_gerardocumentoautomatico_chaveacesso(p_grupo, p_empresa, p_filial, 58, p_serie, p_numero));
    INSERT INTO manifestoeletronico (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessomdfe, codigousuario, tipoinclusao, usuarioemissor, tipodocumento)
    VALUES (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero, v_chave, p_usuario, 1, p_usuario, 142);
    v_lote := fnc_sequence('documentoeletronicolote', p_grupo::text, p_empresa::text, v_uf, '142', NULL, NULL);
    INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, filial, unidade, versaolayout, situacao)
    VALUES (p_grupo, p_empresa, v_uf, 142, v_lote, p_filial, p_unidade, '3.00', 1);
    INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, filialdocumento, unidadedocumento,
        cnpjcpfcodigoemissordocumento, diferenciadornumerodocumento, seriedocumento, dtemissaodocumento, numerosequenciadocumento, chaveacesso, situacao)
    SELECT p_grupo, p_empresa, v_uf, 142, v_lote, 1, p_filial, p_unidade, f.cnpj, p_diferenciadornumero, p_serie, now(), p_numero, v_chave, 0
      FROM filial f WHERE f.grupo = p_grupo AND f.empresa = p_empresa AND f.codigo = p_filial;
    INSERT INTO gerardocumentoautomatico_documento (sequencia, tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
    VALUES (p_sequencia, 142, p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero);
    UPDATE gerardocumentoautomatico x SET gerarmdfe = 2
     WHERE x.sequencia = p_sequencia
       AND NOT EXISTS (SELECT 1 FROM gerardocumentoautomatico_documento d WHERE d.sequencia = p_sequencia AND d.tipodocumento IN (23, 201)
                          AND NOT EXISTS (SELECT 1 FROM manifestoeletronico m WHERE (m.grupo, m.empresa, m.filial, m.unidade, m.diferenciadornumero, m.serie, m.numero)
                                              = (d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero::integer)));
    RETURN QUERY SELECT false, format('MDF-e %s gerado no lote %s.', v_chave, v_lote), NULL::text;
END;
$$;

-- MDF-e dos manifestos e transportes do registro que ainda não o têm.
CREATE FUNCTION fnc_gerardocumentoautomatico_processar_mdfe(p_usuario integer, p_sequencia integer)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    d record;
    r record;
    v_mensagens text[] := '{}';
    v_erro boolean := false;
BEGIN
    FOR d IN SELECT * FROM gerardocumentoautomatico_documento x WHERE x.sequencia = p_sequencia AND x.tipodocumento IN (23, 201)
              AND NOT EXISTS (SELECT 1 FROM manifestoeletronico m WHERE (m.grupo, m.empresa, m.filial, m.unidade, m.diferenciadornumero, m.serie, m.numero)
                                  = (x.grupo, x.empresa, x.filial, x.unidade, x.diferenciadornumero, x.serie, x.numero::integer)) LOOP
        SELECT * INTO r FROM fnc_gerar_mdfe(d.tipodocumento, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero::integer,
                                            NULL, p_usuario, p_sequencia);
        v_erro := v_erro OR r.erro;
        v_mensagens := v_mensagens || r.mensagem;
    END LOOP;
    IF cardinality(v_mensagens) = 0 THEN
        RETURN QUERY SELECT true, format('Registro %s sem manifesto ou transporte para o MDF-e.', p_sequencia);
        RETURN;
    END IF;
    RETURN QUERY SELECT v_erro, array_to_string(v_mensagens, ' ');
END;
$$;

-- MDF-e importado do XML (chave de acesso do registro, xml em xmldocumentoeletronico tipo 142): o manifesto eletrônico é incluído
-- já autorizado; sem o XML, ou com o MDF-e já incluído, volta erro.
CREATE FUNCTION fnc_manifestoeletronico_importarxml_gerarmdfe(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
    p_usuario integer, p_chaveacesso text, p_sequencia integer)
RETURNS TABLE (erro boolean, chaveacesso text, mensagem text, encerradotrocatrajeto integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    v_chave text := coalesce(p_chaveacesso, (SELECT g.chaveacesso FROM gerardocumentoautomatico g WHERE g.sequencia = p_sequencia));
BEGIN
    IF NOT EXISTS (SELECT 1 FROM xmldocumentoeletronico x WHERE x.tipodocumento = 142 AND x.chaveacesso = v_chave) THEN
        RETURN QUERY SELECT true, v_chave, format('XML do MDF-e %s não importado.', v_chave), 0;
        RETURN;
    END IF;
    IF EXISTS (SELECT 1 FROM manifestoeletronico m WHERE m.chaveacessomdfe = v_chave) THEN
        RETURN QUERY SELECT true, v_chave, format('MDF-e %s já incluído.', v_chave), 0;
        RETURN;
    END IF;
    INSERT INTO manifestoeletronico (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessomdfe, codigousuario, tipoinclusao, usuarioemissor, tipodocumento)
    VALUES (p_grupo, p_empresa, p_filial, p_unidade, 0, substr(v_chave, 23, 3)::integer, substr(v_chave, 26, 9)::integer, v_chave, p_usuario, 2, p_usuario, 142);
    INSERT INTO gerardocumentoautomatico_documento (sequencia, tipodocumento, grupo, empresa, filial, unidade, serie, numero)
    VALUES (p_sequencia, 142, p_grupo, p_empresa, p_filial, p_unidade, substr(v_chave, 23, 3)::integer, substr(v_chave, 26, 9)::bigint);
    UPDATE gerardocumentoautomatico g SET gerarmdfe = 2 WHERE g.sequencia = p_sequencia;
    RETURN QUERY SELECT false, v_chave, format('MDF-e %s importado.', v_chave), 0;
END;
$$;

-- Programação de embarque da coleta do registro. Com o veículo do registro e NF-e recebidas para a coleta, monta o rotograma
-- (origem e destinos das NF-e) e pede o seu cálculo (camposadicionais); o registro fica em 6 (rotograma pendente, controle de
-- emissão do tipo 200) até o serviço gravar o rotograma, ou passa a gerado (2).
CREATE FUNCTION fnc_gerardocumentoautomatico_processar_programacaoembarque(p_usuario integer, p_sequencia integer)
RETURNS TABLE (erro boolean, numeroprogramacaoembarque bigint, mensagem text, grupo integer, empresa integer, diferenciadorprogramacaoembarque integer,
               camposadicionais text) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    g          gerardocumentoautomatico;
    v_numero   integer;
    v_entregas json;
BEGIN
    SELECT * INTO g FROM gerardocumentoautomatico x WHERE x.sequencia = p_sequencia;
    IF NOT EXISTS (SELECT 1 FROM coleta c WHERE (c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero)
                       = (g.grupo, g.empresa, g.filial, g.unidade, g.diferenciadornumero, g.serie, g.numero) AND c.dtcancelamento IS NULL) THEN
        RETURN QUERY SELECT true, NULL::bigint, format('Coleta %s não encontrada ou cancelada.', g.numero), NULL::integer, NULL::integer, NULL::integer, NULL::text;
        RETURN;
    END IF;
    v_numero := fnc_sequence('public.programacaoembarque', g.grupo::text, g.empresa::text, NULL, NULL, NULL, NULL);
    INSERT INTO programacaoembarque (grupo, empresa, diferenciadornumero, numero, veiculo, codigousuario) VALUES (g.grupo, g.empresa, 0, v_numero, g.veiculo, p_usuario);
    INSERT INTO gerardocumentoautomatico_documento (sequencia, tipodocumento, grupo, empresa, numero) VALUES (p_sequencia, 200, g.grupo, g.empresa, v_numero);

    SELECT json_build_object('origem', json_build_object('cidade', min(n.cidadeorigem), 'uf', min(n.uforigem)),
                             'entregas', json_agg(json_build_object('documento', n.chaveacesso, 'cidade', n.cidadedestino, 'uf', n.ufdestino) ORDER BY a.id))
      INTO v_entregas
      FROM gerarcoletaautomatico a
      JOIN xmldocumentoeletronico d ON d.tipodocumento = 12 AND d.chaveacesso = a.chaveacesso,
           fnc_gerardocumentoautomatico_nfexml(d.conteudoxml) n
     WHERE (a.grupocoleta, a.empresacoleta, a.filialcoleta, a.unidadecoleta, a.diferenciadornumerocoleta, a.seriecoleta, a.numerocoleta)
         = (g.grupo, g.empresa, g.filial, g.unidade, g.diferenciadornumero, g.serie, g.numero::bigint) AND a.situacao = 2
    HAVING count(*) > 0;
    IF g.veiculo IS NULL OR v_entregas IS NULL OR NOT EXISTS (SELECT 1 FROM rotograma_parametro) THEN
        UPDATE gerardocumentoautomatico x SET gerarprogramacaoembarque = 2 WHERE x.sequencia = p_sequencia;
        RETURN QUERY SELECT false, v_numero::bigint, format('Programação de embarque %s gerada.', v_numero), g.grupo, g.empresa, 0, NULL::text;
        RETURN;
    END IF;
    INSERT INTO rotograma (grupo, empresa, veiculo, sequencia, entregas) VALUES (g.grupo, g.empresa, g.veiculo, v_numero, v_entregas::text);
    INSERT INTO gerardocumentoautomatico_controleemissao VALUES (p_sequencia, 200);
    UPDATE gerardocumentoautomatico x SET gerarprogramacaoembarque = 6 WHERE x.sequencia = p_sequencia;
    RETURN QUERY SELECT false, v_numero::bigint, format('Programação de embarque %s gerada, rotograma a calcular.', v_numero), g.grupo, g.empresa, 0,
        json_build_object('calcularrotograma', true, 'roteirizarrotograma', true, 'gruporotograma', g.grupo, 'empresarotograma', g.empresa,
                          'veiculorotograma', g.veiculo, 'sequenciarotograma', v_numero)::text;
END;
$$;

-- Roteirização do rotograma: 'E' devolve o endereço do roteirizador e as entregas a ordenar; 'I' grava a ordem devolvida por ele.
CREATE FUNCTION fnc_rotograma_processar_otimizacaoentregas(p_acao text, p_tipo integer, p_grupo integer, p_empresa integer, p_veiculo text,
    p_sequencia integer, p_retorno text, p_roteirizar boolean DEFAULT true)
RETURNS TABLE (erro boolean, mensagem text, enderecows text, documentos text) LANGUAGE plpgsql AS $$
DECLARE
    r rotograma;
BEGIN
    SELECT * INTO r FROM rotograma x WHERE (x.grupo, x.empresa, x.veiculo, x.sequencia) = (p_grupo, p_empresa, p_veiculo, p_sequencia);
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('Rotograma %s do veículo %s não encontrado.', p_sequencia, p_veiculo), NULL::text, NULL::text;
    ELSIF p_acao = 'E' THEN
        RETURN QUERY SELECT false, NULL::text, p.urlotimizacaoentregas, r.entregas FROM rotograma_parametro p ORDER BY p.id LIMIT 1;
    ELSIF p_acao = 'I' AND json_typeof(p_retorno::json -> 'entregas') = 'array' THEN
        UPDATE rotograma x SET entregasotimizadas = p_retorno WHERE (x.grupo, x.empresa, x.veiculo, x.sequencia) = (p_grupo, p_empresa, p_veiculo, p_sequencia);
        RETURN QUERY SELECT false, 'Entregas roteirizadas.'::text, NULL::text, NULL::text;
    ELSE
        RETURN QUERY SELECT true, format('Ação %s ou retorno do roteirizador inválido.', p_acao), NULL::text, NULL::text;
    END IF;
END;
$$;

-- Cerca eletrônica do rotograma: 'E' devolve o endereço do serviço e o percurso (origem e entregas na ordem roteirizada, raio da cerca);
-- 'I' grava a cerca devolvida.
CREATE FUNCTION fnc_rotograma_processar_jsoncercaeletronica(p_acao text, p_tipo integer, p_grupo integer, p_empresa integer, p_filial integer,
    p_unidade integer, p_veiculo text, p_sequencia integer, p_retorno text)
RETURNS TABLE (erro boolean, mensagem text, enderecows text, percursotrajeto text) LANGUAGE plpgsql AS $$
DECLARE
    r rotograma;
BEGIN
    SELECT * INTO r FROM rotograma x WHERE (x.grupo, x.empresa, x.veiculo, x.sequencia) = (p_grupo, p_empresa, p_veiculo, p_sequencia);
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('Rotograma %s do veículo %s não encontrado.', p_sequencia, p_veiculo), NULL::text, NULL::text;
    ELSIF p_acao = 'E' THEN
        RETURN QUERY SELECT false, NULL::text, p.urlcercaeletronica,
               json_build_object('raiokm', p.raiocercaeletronicakm, 'pontos',
                   (SELECT json_agg(e.ponto) FROM (SELECT r.entregas::json -> 'origem' AS ponto
                                                   UNION ALL
                                                   SELECT json_array_elements(coalesce(r.entregasotimizadas, r.entregas)::json -> 'entregas')) e))::text
          FROM rotograma_parametro p ORDER BY p.id LIMIT 1;
    ELSIF p_acao = 'I' AND json_typeof(p_retorno::json -> 'cercas') = 'array' THEN
        UPDATE rotograma x SET cercaeletronica = p_retorno WHERE (x.grupo, x.empresa, x.veiculo, x.sequencia) = (p_grupo, p_empresa, p_veiculo, p_sequencia);
        RETURN QUERY SELECT false, 'Cerca eletrônica gravada.'::text, NULL::text, NULL::text;
    ELSE
        RETURN QUERY SELECT true, format('Ação %s ou retorno da cerca eletrônica inválido.', p_acao), NULL::text, NULL::text;
    END IF;
END;
$$;

-- Transporte da coleta do registro (tipo 201); registro com transporte já gerado volta erro com o número dele.
CREATE FUNCTION fnc_gerardocumentoautomatico_processar_transporte(p_usuario integer, p_sequencia integer)
RETURNS TABLE (erro boolean, numerotransporte bigint, mensagem text, grupo integer, empresa integer, diferenciadortransporte integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    g        gerardocumentoautomatico;
    v_numero bigint;
BEGIN
    SELECT * INTO g FROM gerardocumentoautomatico x WHERE x.sequencia = p_sequencia;
    SELECT d.numero INTO v_numero FROM gerardocumentoautomatico_documento d WHERE d.sequencia = p_sequencia AND d.tipodocumento = 201;
    IF v_numero IS NOT NULL THEN
        RETURN QUERY SELECT true, v_numero, format('Transporte %s já gerado para o registro %s.', v_numero, p_sequencia), g.grupo, g.empresa, 0;
        RETURN;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM coleta c WHERE (c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero)
                       = (g.grupo, g.empresa, g.filial, g.unidade, g.diferenciadornumero, g.serie, g.numero) AND c.dtcancelamento IS NULL) THEN
        RETURN QUERY SELECT true, NULL::bigint, format('Coleta %s não encontrada ou cancelada.', g.numero), NULL::integer, NULL::integer, NULL::integer;
        RETURN;
    END IF;
    v_numero := fnc_sequence('public.transporte', g.grupo::text, g.empresa::text, NULL, NULL, NULL, NULL);
    INSERT INTO transporte (grupo, empresa, diferenciadornumero, numero, filial, unidade, codigousuario) VALUES (g.grupo, g.empresa, 0, v_numero, g.filial, g.unidade, p_usuario);
    INSERT INTO gerardocumentoautomatico_documento (sequencia, tipodocumento, grupo, empresa, filial, unidade, numero)
    VALUES (p_sequencia, 201, g.grupo, g.empresa, g.filial, g.unidade, v_numero);
    UPDATE gerardocumentoautomatico x SET gerartransporte = 2 WHERE x.sequencia = p_sequencia;
    RETURN QUERY SELECT false, v_numero, format('Transporte %s gerado.', v_numero), g.grupo, g.empresa, 0;
END;
$$;

-- Afretamento (tipo 202) dos manifestos do registro.
CREATE FUNCTION fnc_gerardocumentoautomatico_processar_afretamento(p_usuario integer, p_sequencia integer)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    m        record;
    v_numero integer;
BEGIN
    SELECT x.* INTO m FROM gerardocumentoautomatico_manifesto x JOIN manifesto k USING (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
     WHERE x.sequencia = p_sequencia AND k.dtcancelamento IS NULL AND k.numeroafretamento IS NULL LIMIT 1;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('Registro %s sem manifesto a afretar.', p_sequencia);
        RETURN;
    END IF;
    v_numero := fnc_sequence('public.afretamento', NULL, NULL, NULL, NULL, NULL, NULL);
    INSERT INTO afretamento (unidade, diferenciadornumero, numero, usuarioemissor, codigousuario) VALUES (m.unidade, 0, v_numero, p_usuario, p_usuario);
    UPDATE manifesto k SET numeroafretamento = v_numero
      FROM gerardocumentoautomatico_manifesto x
     WHERE x.sequencia = p_sequencia AND (k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero)
         = (x.grupo, x.empresa, x.filial, x.unidade, x.diferenciadornumero, x.serie, x.numero) AND k.dtcancelamento IS NULL;
    INSERT INTO gerardocumentoautomatico_documento (sequencia, tipodocumento, grupo, empresa, filial, unidade, numero)
    VALUES (p_sequencia, 202, m.grupo, m.empresa, m.filial, m.unidade, v_numero);
    UPDATE gerardocumentoautomatico x SET gerarafretamento = 2 WHERE x.sequencia = p_sequencia;
    RETURN QUERY SELECT false, format('Afretamento %s gerado.', v_numero);
END;
$$;

-- MIC (tipo 203) do transporte do registro.
CREATE FUNCTION fnc_gerardocumentoautomatico_processar_mic(p_usuario integer, p_sequencia integer)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    t        record;
    v_numero integer;
BEGIN
    SELECT * INTO t FROM gerardocumentoautomatico_documento d WHERE d.sequencia = p_sequencia AND d.tipodocumento = 201;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('Registro %s sem transporte para o MIC.', p_sequencia);
        RETURN;
    END IF;
    v_numero := fnc_sequence('public.mic', t.grupo::text, t.empresa::text, NULL, NULL, NULL, NULL);
    INSERT INTO mic (grupo, empresa, numero, numerotransporte, codigousuario) VALUES (t.grupo, t.empresa, v_numero, t.numero, p_usuario);
    INSERT INTO gerardocumentoautomatico_documento (sequencia, tipodocumento, grupo, empresa, numero) VALUES (p_sequencia, 203, t.grupo, t.empresa, v_numero);
    UPDATE gerardocumentoautomatico x SET gerarmic = 2 WHERE x.sequencia = p_sequencia;
    RETURN QUERY SELECT false, format('MIC %s gerado do transporte %s.', v_numero, t.numero);
END;
$$;

-- Gerenciamento de risco (tipo 159) do documento, pendente de envio à gerenciadora (situação 1); documento com gerenciamento
-- não cancelado é recusado. p_tipo: 1 consulta; p_tipoinclusao: 2 documento automático.
CREATE FUNCTION fnc_gerenciamentorisco_incluir(p_tipo integer, p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
    p_diferenciadornumero integer, p_serie integer, p_numero integer, p_usuario integer, p_sequencia integer, p_tipoinclusao integer)
RETURNS TABLE (erro boolean, mensagem text, exceptioncontext text) LANGUAGE plpgsql AS $$
DECLARE
    v_gr bigint;
BEGIN
    SELECT g.sequencia INTO v_gr FROM gerenciamentorisco g
     WHERE (g.grupodocumentoorigem, g.empresadocumentoorigem, g.filialdocumentoorigem, g.unidadedocumentoorigem, g.diferenciadornumerodocumentoorigem,
            g.seriedocumentoorigem, g.numerodocumentoorigem) = (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero::bigint)
       AND g.dtcancelamento IS NULL;
    IF v_gr IS NOT NULL THEN
        RETURN QUERY SELECT true, format('Documento %s já tem o gerenciamento de risco %s.', p_numero, v_gr), NULL::text;
        RETURN;
    END IF;
    v_gr := fnc_sequence('public.gerenciamentorisco', NULL, NULL, NULL, NULL, NULL, NULL);
    INSERT INTO gerenciamentorisco (sequencia, grupodocumentoorigem, empresadocumentoorigem, filialdocumentoorigem, unidadedocumentoorigem,
        diferenciadornumerodocumentoorigem, seriedocumentoorigem, numerodocumentoorigem, usuariocodigoinclusao, situacao, tipoemissao, tipoinclusao, dtinc)
    VALUES (v_gr, p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero, p_usuario, 1, p_tipo, p_tipoinclusao, now());
    INSERT INTO gerardocumentoautomatico_documento (sequencia, tipodocumento, grupo, empresa, numero) VALUES (p_sequencia, 159, p_grupo, p_empresa, v_gr);
    UPDATE gerardocumentoautomatico x SET gerargerenciamentorisco = 2 WHERE x.sequencia = p_sequencia;
    RETURN QUERY SELECT false, format('Gerenciamento de risco %s incluído para o documento %s.', v_gr, p_numero), NULL::text;
END;
$$;

-- Gerenciamento de risco de cada manifesto e transporte do registro.
CREATE FUNCTION fnc_gerardocumentoautomatico_processar_gerenciamentorisco(p_usuario integer, p_sequencia integer)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY SELECT r.erro, r.mensagem
      FROM gerardocumentoautomatico_documento d,
           fnc_gerenciamentorisco_incluir(1, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero::integer, p_usuario, p_sequencia, 2) r
     WHERE d.sequencia = p_sequencia AND d.tipodocumento IN (23, 201);
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('Registro %s sem manifesto ou transporte para o gerenciamento de risco.', p_sequencia);
    END IF;
END;
$$;

-- Contrato de frete (PEF, tipo 133) com o veículo e o motorista do registro e o frete e peso dos seus CT-e, pendente de transmissão
-- (sem CIOT) para o ZaldeTor.
CREATE FUNCTION fnc_gerardocumentoautomatico_processar_pef(p_usuario integer, p_sequencia integer)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    g        gerardocumentoautomatico;
    v_numero bigint;
BEGIN
    SELECT * INTO g FROM gerardocumentoautomatico x WHERE x.sequencia = p_sequencia;
    IF EXISTS (SELECT 1 FROM gerardocumentoautomatico_documento d WHERE d.sequencia = p_sequencia AND d.tipodocumento = 133) THEN
        RETURN QUERY SELECT true, format('Contrato de frete do registro %s já gerado.', p_sequencia);
        RETURN;
    END IF;
    IF g.veiculo IS NULL OR g.cnpjcpfcodigomotorista IS NULL THEN
        RETURN QUERY SELECT true, format('Registro %s sem veículo ou motorista para o contrato de frete.', p_sequencia);
        RETURN;
    ELSIF NOT EXISTS (SELECT 1 FROM gerardocumentoautomatico_documento d WHERE d.sequencia = p_sequencia AND d.tipodocumento = 6) THEN
        RETURN QUERY SELECT true, format('Registro %s sem CT-e gerado para o contrato de frete.', p_sequencia);
        RETURN;
    END IF;
    v_numero := fnc_sequence('public.pagamentoeletronicofrete', g.grupo::text, g.empresa::text, NULL, NULL, NULL, NULL);
    INSERT INTO pagamentoeletronicofrete (grupo, empresa, sequencia, filial, unidade, codigousuario, dratevioi, dtinc, veiculo, cnpjcpfcodigomotorista,
        valortotalfrete, pesototalcarga)
    SELECT g.grupo, g.empresa, v_numero, g.filial, g.unidade, p_usuario, g.dratevioi, now(), g.veiculo, g.cnpjcpfcodigomotorista,
           coalesce(sum(k.valortotalprestacao), 0), coalesce(sum(k.peso), 0)
      FROM gerardocumentoautomatico_documento d
      JOIN conhecimento k ON (k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero)
                           = (d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero)
     WHERE d.sequencia = p_sequencia AND d.tipodocumento = 6;
    INSERT INTO gerardocumentoautomatico_documento (sequencia, tipodocumento, grupo, empresa, filial, unidade, numero)
    VALUES (p_sequencia, 133, g.grupo, g.empresa, g.filial, g.unidade, v_numero);
    UPDATE gerardocumentoautomatico x SET gerarpef = 2 WHERE x.sequencia = p_sequencia;
    RETURN QUERY SELECT false, format('Contrato de frete %s gerado.', v_numero);
END;
$$;

-- CT-e de redespacho (tipo de inclusão 3) das NF-e dos CT-e do registro.
CREATE FUNCTION fnc_gerardocumentoautomatico_processar_redespacho(p_usuario integer, p_sequencia integer)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    c           record;
    r           record;
    v_mensagens text[] := '{}';
    v_erro      boolean := false;
BEGIN
    FOR c IN SELECT n.grupo, n.empresa, n.filial, n.unidade, n.chaveacessonfe
               FROM gerardocumentoautomatico_documento d
               JOIN conhecimento k ON (k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero)
                                    = (d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero)
               JOIN conhecimento_notafiscal n ON (n.grupo, n.empresa, n.filial, n.unidade, n.diferenciadornumero, n.serie, n.numero)
                                               = (k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero)
              WHERE d.sequencia = p_sequencia AND d.tipodocumento = 6 AND k.tipoinclusao = 1 AND k.dtcancelamento IS NULL LOOP
        SELECT * INTO r FROM fnc_gerardocumentoautomatico_gerarcte(c.grupo, c.empresa, c.filial, c.unidade, c.chaveacessonfe, p_usuario, p_sequencia, 3) x;
        v_erro := v_erro OR r.erro;
        v_mensagens := v_mensagens || r.mensagem;
    END LOOP;
    IF cardinality(v_mensagens) = 0 THEN
        RETURN QUERY SELECT true, format('Registro %s sem CT-e para o redespacho.', p_sequencia);
        RETURN;
    END IF;
    IF NOT v_erro THEN
        UPDATE gerardocumentoautomatico x SET gerarredespacho = 2 WHERE x.sequencia = p_sequencia;
    END IF;
    RETURN QUERY SELECT v_erro, array_to_string(v_mensagens, ' ');
END;
$$;

-- Nota fiscal de entrada da NF-e destinada à filial (p_acao 'BUSCAR': busca o XML recebido e inclui a nota na unidade); a
-- manifestação da chave passa a nota gerada. Nota já incluída volta erro com o número dela; sem o XML, erro sem número.
CREATE FUNCTION fnc_dratevioi_notafiscalentrada_buscarxml(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_chaveacesso text,
    p_usuario integer, p_acao text, p_sequencia integer)
RETURNS TABLE (numero bigint, mensagem text, erro boolean, exceptioncontext text, grupo integer, empresa integer, serie integer, cnpjcpfcodigo text,
               dtemissao timestamp) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    e notafiscalentrada;
    n record;
BEGIN
    IF p_acao <> 'BUSCAR' THEN
        RETURN QUERY SELECT NULL::bigint, format('Ação %s não suportada.', p_acao), true, NULL::text, p_grupo, p_empresa, NULL::integer, NULL::text, NULL::timestamp;
        RETURN;
    END IF;
    SELECT * INTO e FROM notafiscalentrada x WHERE x.chaveacesso = p_chaveacesso;
    IF FOUND THEN
        UPDATE manifestacaodestinatario m SET situacaonotafiscalentrada = 2 WHERE m.chaveacesso = p_chaveacesso;
        RETURN QUERY SELECT e.numero, format('Nota fiscal de entrada %s da NF-e %s já incluída.', e.numero, p_chaveacesso), true, NULL::text, e.grupo, e.empresa,
            e.serie, e.cnpjcpfcodigo, e.dtemissao;
        RETURN;
    END IF;
    SELECT x.* INTO n FROM xmldocumentoeletronico d, fnc_gerardocumentoautomatico_nfexml(d.conteudoxml) x
     WHERE d.tipodocumento = 12 AND d.chaveacesso = p_chaveacesso ORDER BY d.dtinc DESC LIMIT 1;
    IF NOT FOUND THEN
        RETURN QUERY SELECT NULL::bigint, format('XML da NF-e %s não recebido.', p_chaveacesso), true, NULL::text, p_grupo, p_empresa, NULL::integer, NULL::text, NULL::timestamp;
        RETURN;
    END IF;
    INSERT INTO notafiscalentrada (grupo, empresa, filial, unidade, cnpjcpfcodigo, serie, numero, chaveacesso, dtemissao, valortotal, tipoinclusao, codigousuario)
    VALUES (p_grupo, p_empresa, p_filial, p_unidade, n.remetente, n.serie, n.numero, p_chaveacesso, n.dtemissao, n.valor, 1, p_usuario);
    UPDATE manifestacaodestinatario m SET situacaonotafiscalentrada = 2 WHERE m.chaveacesso = p_chaveacesso;
    RETURN QUERY SELECT n.numero, format('Nota fiscal de entrada %s incluída.', n.numero), false, NULL::text, p_grupo, p_empresa, n.serie, n.remetente, n.dtemissao;
END;
$$;

-- Filial que recebeu a NF-e (a do XML recebido) e a unidade de importação das notas de entrada dela (ou 1).
CREATE FUNCTION fnc_chaveacesso_buscargefu(p_chaveacesso text)
RETURNS TABLE (erro boolean, mensagem text, grupo integer, empresa integer, filial integer, unidade integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
    RETURN QUERY SELECT false, NULL::text, d.grupo, d.empresa, d.filial, coalesce(p.unidadeimportacaonotafiscalentrada, 1)
      FROM xmldocumentoeletronico d
      LEFT JOIN manifestacaodestinatario_parametro p ON (p.grupo, p.empresa, p.filial) = (d.grupo, d.empresa, d.filial)
     WHERE d.tipodocumento = 12 AND d.chaveacesso = p_chaveacesso
     ORDER BY d.dtinc DESC LIMIT 1;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('XML da NF-e %s não recebido por nenhuma filial.', p_chaveacesso), NULL::integer, NULL::integer, NULL::integer, NULL::integer;
    END IF;
END;
$$;

-- Exclusão pedida na fila de emissão: exclui a nota fiscal de entrada da chave; a fila passa a excluída (3).
CREATE FUNCTION fnc_xmlemissaonotafiscalentrada_processar_exclusao(p_usuario bigint, p_sequencia integer)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    v_chave  text := (SELECT x.chaveacesso FROM xmlemissaonotafiscalentrada x WHERE x.sequencia = p_sequencia);
    v_numero bigint;
BEGIN
    DELETE FROM notafiscalentrada e WHERE e.chaveacesso = v_chave RETURNING e.numero INTO v_numero;
    IF v_numero IS NULL THEN
        RETURN QUERY SELECT true, format('Nota fiscal de entrada da NF-e %s não encontrada.', v_chave);
        RETURN;
    END IF;
    UPDATE xmlemissaonotafiscalentrada x SET situacaoexcluir = 3, mensagem = format('Nota fiscal de entrada %s excluída pelo usuário %s.', v_numero, p_usuario)
     WHERE x.sequencia = p_sequencia;
    RETURN QUERY SELECT false, format('Nota fiscal de entrada %s excluída.', v_numero);
END;
$$;

-- XML do WMS pendentes de importação da empresa (filial, unidade e chave restringem quando informados).
CREATE FUNCTION fnc_xmlimportacaoautomaticawms_verificapendencia(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_chaveacesso text)
RETURNS TABLE (id bigint, chaveacesso text) LANGUAGE sql AS $$
    SELECT x.id, x.chaveacesso FROM xmlimportacaoautomaticawms x
     WHERE x.grupo = p_grupo AND x.empresa = p_empresa AND x.situacao = 1 AND x.filial = coalesce(p_filial, x.filial)
       AND x.unidade = coalesce(p_unidade, x.unidade) AND (p_chaveacesso IS NULL OR x.chaveacesso = p_chaveacesso)
     ORDER BY x.id;
$$;

-- Importa o XML do WMS como nota fiscal de entrada (tipo de inclusão 2): importado (2) ou erro (3) com a mensagem.
CREATE FUNCTION fnc_xmlimportacaoautomaticawms_importar(p_id bigint, p_usuario integer)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    w   xmlimportacaoautomaticawms;
    n   record;
    v_m text;
BEGIN
    SELECT * INTO w FROM xmlimportacaoautomaticawms x WHERE x.id = p_id;
    SELECT x.* INTO n FROM fnc_gerardocumentoautomatico_nfexml(w.conteudoxml) x;
    IF n.chaveacesso IS NULL OR n.chaveacesso <> coalesce(w.chaveacesso, n.chaveacesso) THEN
        v_m := format('XML %s sem NF-e ou de outra chave de acesso.', p_id);
    ELSIF EXISTS (SELECT 1 FROM notafiscalentrada e WHERE e.chaveacesso = n.chaveacesso) THEN
        v_m := format('NF-e %s já importada.', n.chaveacesso);
    ELSE
        INSERT INTO notafiscalentrada (grupo, empresa, filial, unidade, cnpjcpfcodigo, serie, numero, chaveacesso, dtemissao, valortotal, tipoinclusao, codigousuario)
        VALUES (w.grupo, w.empresa, w.filial, w.unidade, n.remetente, n.serie, n.numero, n.chaveacesso, n.dtemissao, n.valor, 2, p_usuario);
        UPDATE xmlimportacaoautomaticawms x SET situacao = 2, chaveacesso = n.chaveacesso, mensagem = format('Nota fiscal %s importada.', n.numero) WHERE x.id = p_id;
        RETURN QUERY SELECT false, format('Nota fiscal %s importada do XML %s.', n.numero, p_id);
        RETURN;
    END IF;
    UPDATE xmlimportacaoautomaticawms x SET situacao = 3, mensagem = v_m WHERE x.id = p_id;
    RETURN QUERY SELECT true, v_m;
END;
$$;

-- Liquidação das faturas do lote de baixa (pendente, da empresa): todas ou nenhuma; fatura inexistente, de outra empresa, cancelada
-- ou já liquidada recusa o lote (situação 3, com a mensagem).
CREATE FUNCTION fnc_fatura_baixalote_processar(p_operacao text, p_usuario integer, p_grupo integer, p_empresa integer, p_filial integer,
    p_unidade integer, p_id bigint)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    v_situacao integer := (SELECT l.situacao FROM fatura_baixalote l WHERE l.id = p_id AND l.grupo = p_grupo AND l.empresa = p_empresa);
    v_m        text;
    v_qtd      integer;
BEGIN
    IF p_operacao <> 'LIQUIDACAO' THEN
        RETURN QUERY SELECT true, format('Operação %s não suportada.', p_operacao);
        RETURN;
    ELSIF v_situacao IS DISTINCT FROM 1 THEN
        RETURN QUERY SELECT true, format('Lote de baixa %s %s.', p_id, CASE WHEN v_situacao IS NULL THEN 'não encontrado' ELSE 'já processado' END);
        RETURN;
    END IF;
    SELECT string_agg(format('Fatura %s %s.', i.sequenciafatura,
                      CASE WHEN f.sequencia IS NULL OR (f.grupo, f.empresa) <> (p_grupo, p_empresa) THEN 'não encontrada na empresa'
                           WHEN f.dtcancelamento IS NOT NULL THEN 'cancelada' ELSE 'já liquidada' END), ' ' ORDER BY i.sequenciafatura),
           count(*)
      INTO v_m, v_qtd
      FROM fatura_baixalote_fatura i LEFT JOIN fatura f ON f.sequencia = i.sequenciafatura
     WHERE i.idbaixalote = p_id AND (f.sequencia IS NULL OR (f.grupo, f.empresa) <> (p_grupo, p_empresa) OR f.dtcancelamento IS NOT NULL OR f.dtliquidacao IS NOT NULL);
    IF v_qtd = 0 AND NOT EXISTS (SELECT 1 FROM fatura_baixalote_fatura i WHERE i.idbaixalote = p_id) THEN
        v_m := format('Lote de baixa %s sem faturas.', p_id);
    END IF;
    IF v_m IS NOT NULL THEN
        UPDATE fatura_baixalote l SET situacao = 3, mensagem = v_m, dtprocessamento = now() WHERE l.id = p_id;
        RETURN QUERY SELECT true, v_m;
        RETURN;
    END IF;
    UPDATE fatura f SET dtliquidacao = now(), valorliquidado = i.valorbaixa, codigousuarioliquidacao = p_usuario
      FROM fatura_baixalote_fatura i WHERE i.idbaixalote = p_id AND f.sequencia = i.sequenciafatura;
    GET DIAGNOSTICS v_qtd = ROW_COUNT;
    v_m := format('Lote de baixa %s: %s fatura(s) liquidada(s) pela filial %s/%s.', p_id, v_qtd, p_filial, p_unidade);
    UPDATE fatura_baixalote l SET situacao = 2, mensagem = v_m, dtprocessamento = now() WHERE l.id = p_id;
    RETURN QUERY SELECT false, v_m;
END;
$$;

-- Fatura (tipo de documento faturado 172) da despesa operacional da fila, na filial/unidade do documento; a despesa sai da fila.
-- Despesa já faturada sai da fila com erro; sem cliente ou valor fica na fila.
CREATE FUNCTION fnc_despesaoperacional_processar_servico(p_usuario integer, p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_id bigint)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    d       despesaoperacional;
    v_fatura integer;
BEGIN
    SELECT * INTO d FROM despesaoperacional x WHERE x.id = p_id AND x.grupo = p_grupo AND x.empresa = p_empresa;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, format('Despesa operacional %s não encontrada na empresa %s/%s.', p_id, p_grupo, p_empresa);
        RETURN;
    ELSIF d.sequenciafatura IS NOT NULL THEN
        DELETE FROM filadespesaoperacional f WHERE f.iddespesaoperacional = p_id;
        RETURN QUERY SELECT true, format('Despesa operacional %s já faturada na fatura %s.', p_id, d.sequenciafatura);
        RETURN;
    ELSIF d.cliente IS NULL OR d.valor <= 0 THEN
        RETURN QUERY SELECT true, format('Despesa operacional %s sem cliente ou valor a faturar.', p_id);
        RETURN;
    END IF;
    v_fatura := fnc_sequence('public.fatura', NULL, NULL, NULL, NULL, NULL, NULL);
    INSERT INTO fatura (sequencia, grupo, empresa, filial, unidade, cliente, codigousuario, tipodocumentofaturado, diferenciadornumero, dtemissao,
        numero, dtvencimento, valorimpressao)
    VALUES (v_fatura, p_grupo, p_empresa, p_filial, p_unidade, d.cliente, p_usuario, 172, 0, now(), v_fatura, coalesce(d.dtvencimento, now() + interval '30 days'), d.valor);
    UPDATE despesaoperacional x SET sequenciafatura = v_fatura WHERE x.id = p_id;
    DELETE FROM filadespesaoperacional f WHERE f.iddespesaoperacional = p_id;
    RETURN QUERY SELECT false, format('Fatura %s gerada da despesa operacional %s.', v_fatura, p_id);
END;
$$;

-- Coleta do XML de NF-e recebido: a NF-e já vinculada a uma coleta não cancelada volta essa coleta (ação 2); senão inclui a coleta
-- na filial/unidade (ação 1). Sem o XML, erro sem número.
CREATE FUNCTION fnc_coleta_processar_importarxml(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_chaveacesso text,
    p_usuario bigint, p_id bigint)
RETURNS TABLE (erro boolean, mensagem text, exceptioncontext text, numero bigint, acaoexecutada integer, grupo integer, empresa integer, filial integer,
               unidade integer, diferenciadornumero integer, serie integer) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
DECLARE
    c        record;
    v_numero integer;
BEGIN
    IF NOT EXISTS (SELECT 1 FROM xmldocumentoeletronico d WHERE d.tipodocumento = 12 AND d.chaveacesso = p_chaveacesso) THEN
        RETURN QUERY SELECT true, format('XML da NF-e %s não recebido.', p_chaveacesso), NULL::text, NULL::bigint, NULL::integer,
            NULL::integer, NULL::integer, NULL::integer, NULL::integer, NULL::integer, NULL::integer;
        RETURN;
    END IF;
    SELECT k.* INTO c FROM gerarcoletaautomatico g
      JOIN coleta k ON (k.grupo, k.empresa, k.filial, k.unidade, k.diferenciadornumero, k.serie, k.numero)
                     = (g.grupocoleta, g.empresacoleta, g.filialcoleta, g.unidadecoleta, g.diferenciadornumerocoleta, g.seriecoleta, g.numerocoleta::integer)
     WHERE g.chaveacesso = p_chaveacesso AND g.id <> p_id AND g.numerocoleta <> 0 AND k.dtcancelamento IS NULL
     LIMIT 1;
    IF FOUND THEN
        RETURN QUERY SELECT false, format('NF-e %s vinculada à coleta %s.', p_chaveacesso, c.numero), NULL::text, c.numero::bigint, 2,
            c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie;
        RETURN;
    END IF;
    v_numero := fnc_sequence('public.coleta', p_grupo::text, p_empresa::text, p_filial::text, NULL, NULL, NULL);
    INSERT INTO coleta (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, situacao, dtemissao)
    VALUES (p_grupo, p_empresa, p_filial, p_unidade, 0, 1, v_numero, 1, now());
    RETURN QUERY SELECT false, format('Coleta %s incluída da NF-e %s pelo usuário %s.', v_numero, p_chaveacesso, p_usuario), NULL::text, v_numero::bigint, 1,
        p_grupo, p_empresa, p_filial, p_unidade, 0, 1;
END;
$$;
