-- Arquivos (download do SAC, armazenamento), API de documentos (consulta, coleta, ocorrência, cadastros)
-- e API financeira (cobrança no Banco do Brasil).

-- Histórico de cada fatura (faturaRepositorio.GravaHistorico): o que aconteceu no envio ao banco.
CREATE TABLE fatura_historico (
    grupo     integer NOT NULL,
    empresa   integer NOT NULL,
    filial    integer NOT NULL,
    unidade   integer NOT NULL,
    sequencia integer NOT NULL,
    dtinc     timestamp NOT NULL DEFAULT now(),
    historico text NOT NULL
);

-- Custos lançados em cada conhecimento (lidos pela API de documentos).
CREATE TABLE conhecimento_custo (
    grupo                   integer NOT NULL,
    empresa                 integer NOT NULL,
    filial                  integer NOT NULL,
    unidade                 integer NOT NULL,
    diferenciadornumero     integer NOT NULL,
    serie                   integer NOT NULL,
    numero                  integer NOT NULL,
    sequencia               integer NOT NULL,
    dtinc                   timestamp NOT NULL DEFAULT now(),
    tipocusto               integer NOT NULL,
    descricao               text NOT NULL,
    valor                   numeric NOT NULL,
    cnpjcpfcodigofornecedor text,
    observacao              text,
    PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, sequencia)
);

-- Arquivo (ZIP) de uma solicitação de download do SAC, pelo identificador (id) da solicitação, enquanto não expirar.
CREATE FUNCTION fnc_buscadocumentodownload(p_identificador text)
RETURNS TABLE (nomearquivo text, extensao text, conteudoarquivo bytea) LANGUAGE sql AS $$
    SELECT 'Solicitacao_' || id, 'zip', conteudoarquivodownload
    FROM sac_solicitacaodownload
    WHERE id::text = p_identificador AND conteudoarquivodownload IS NOT NULL AND dtexpira >= now();
$$;

-- Documento de um arquivo digital: pktabela guarda a chave "filial-unidade-diferenciadornumero-serie-numero".
CREATE FUNCTION fnc_arquivodigital_retornar(p_sequencia bigint)
RETURNS TABLE (processo text, tipodocumento integer, grupo integer, empresa integer, filial integer, unidade integer,
               diferenciadornumero integer, serie integer, numerosequencia bigint, cnpjcpfcodigoemissor text, dtemissao timestamp)
LANGUAGE sql AS $$
    SELECT 'ARQUIVODIGITAL', 0, a.grupo, a.empresa, k[1]::integer, k[2]::integer, k[3]::integer, k[4]::integer, k[5]::bigint, NULL::text, a.dtarquivo
    FROM arquivodigital a, string_to_array(a.pktabela, '-') k
    WHERE a.sequencia = p_sequencia;
$$;

-- Conhecimentos (CT-e, tipo de documento 57) do grupo e empresa, pelas chaves de acesso ou pelo período de emissão;
-- filial, unidade e tipo de documento 0 não filtram.
CREATE FUNCTION fnc_api_documento(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_dtinicial timestamp,
                                  p_dtfinal timestamp, p_tipodocumento integer, p_chaveacesso text[])
RETURNS TABLE (grupo integer, empresa integer, filial integer, unidade integer, cnpjcpfcodigoemissor text, cnpjcpfcodigo text,
               diferenciadornumero integer, serie integer, numero bigint, tipodocumento text, chaveacesso text, dtemissao timestamp,
               situacaodocumento text, dtcancelamento timestamp, modelo integer, valortotalmercadoria numeric, usuarioemissor text)
LANGUAGE sql AS $$
    SELECT c.grupo, c.empresa, c.filial, c.unidade, f.cnpj, c.cnpjcpfcodigopagadorfrete, c.diferenciadornumero, c.serie, c.numero,
           '57', c.chaveacessocte, c.dtemissao, CASE WHEN c.dtcancelamento IS NULL THEN 'AUTORIZADO' ELSE 'CANCELADO' END,
           c.dtcancelamento, 57,
           (SELECT coalesce(sum(n.valormercadoria), 0) FROM conhecimento_notafiscal n
             WHERE (n.grupo, n.empresa, n.filial, n.unidade, n.diferenciadornumero, n.serie, n.numero)
                 = (c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero)),
           c.usuarioemissor::text
    FROM conhecimento c
    LEFT JOIN filial f ON (f.grupo, f.empresa, f.codigo) = (c.grupo, c.empresa, c.filial)
    WHERE c.grupo = p_grupo AND c.empresa = p_empresa
      AND (p_filial = 0 OR c.filial = p_filial) AND (p_unidade = 0 OR c.unidade = p_unidade)
      AND (p_tipodocumento IN (0, 57))
      AND (CASE WHEN coalesce(cardinality(p_chaveacesso), 0) > 0 THEN c.chaveacessocte = ANY (p_chaveacesso)
                ELSE c.dtemissao >= p_dtinicial AND c.dtemissao < p_dtfinal + interval '1 day' END)
    ORDER BY c.dtemissao, c.numero;
$$;

-- Custos do conhecimento.
CREATE FUNCTION fnc_api_documento_custos(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
                                         p_diferenciadornumero integer, p_serie integer, p_numero bigint, p_tipodocumento text)
RETURNS TABLE (sequencia integer, dtinc timestamp, tipocusto text, descricao text, valor numeric, cnpjcpfcodigofornecedor text, observacao text)
LANGUAGE sql AS $$
    SELECT sequencia, dtinc, tipocusto::text, descricao, valor, cnpjcpfcodigofornecedor, observacao
    FROM conhecimento_custo
    WHERE (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
        = (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero)
    ORDER BY sequencia;
$$;

-- Itens do conhecimento: as notas fiscais que ele transporta.
CREATE FUNCTION fnc_api_documento_itens(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_diferenciadornumero integer,
                                        p_cnpjcpfcodigo text, p_cnpjcpfcodigoemissor text, p_dtemissao timestamp, p_serie integer,
                                        p_numero bigint, p_tipodocumento text)
RETURNS TABLE (sequencia integer, dtinc timestamp, descricao text, quantidade integer, valorunitario numeric, valordesconto numeric,
               valortotal numeric, cfop text)
LANGUAGE sql AS $$
    SELECT row_number() OVER (ORDER BY n.sequencianotafiscal)::integer, coalesce(n.dtemissao, p_dtemissao),
           'NF ' || n.numeronotafiscal || coalesce(' (chave ' || n.chaveacessonfe || ')', ''), 1,
           coalesce(n.valormercadoria, 0), 0::numeric, coalesce(n.valormercadoria, 0), n.naturezaoperacao::text
    FROM conhecimento_notafiscal n
    WHERE (n.grupo, n.empresa, n.filial, n.unidade, n.diferenciadornumero, n.serie, n.numero)
        = (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero);
$$;

-- Passos da coleta pelo EvneRa: 3 associada (veículo, carretas e motorista), 4 passada, 5 realizada, 6 finalizada.
-- Cada passo confere a situação em que a coleta está; a associação já leva a coleta ao passo pedido (p_acao 1 a 4).
CREATE FUNCTION fnc_evnera_coleta_passo(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer, p_diferenciadornumero integer,
                                        p_serie integer, p_numero integer, p_situacoes integer[], p_situacao integer, p_passo text)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    v_situacao integer;
BEGIN
    SELECT c.situacao INTO v_situacao FROM coleta c
    WHERE (c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero)
        = (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero) AND c.dtcancelamento IS NULL
    FOR UPDATE;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, 'Coleta não encontrada ou cancelada.';
    ELSIF NOT v_situacao = ANY (p_situacoes) THEN
        RETURN QUERY SELECT true, format('Coleta na situação %s não pode ser %s.', v_situacao, p_passo);
    ELSE
        UPDATE coleta c SET situacao = p_situacao
        WHERE (c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero)
            = (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero);
        RETURN QUERY SELECT false, format('Coleta %s.', p_passo);
    END IF;
END $$;

CREATE FUNCTION fnc_evnera_coletaassociacao_processar(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
                                                      p_diferenciadornumero integer, p_serie integer, p_numero integer, p_veiculo text,
                                                      p_carreta1 text, p_carreta2 text, p_carreta3 text, p_motorista text,
                                                      p_acao integer, p_dtemissao timestamp)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
BEGIN
    IF p_acao NOT BETWEEN 1 AND 4 THEN
        RETURN QUERY SELECT true, format('Ação %s inválida.', p_acao);
        RETURN;
    END IF;
    RETURN QUERY SELECT * FROM fnc_evnera_coleta_passo(p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero,
                                                       ARRAY[0, 1, 2], p_acao + 2, 'associada');
    UPDATE coleta c SET veiculo = p_veiculo, carreta1 = p_carreta1, carreta2 = p_carreta2, carreta3 = p_carreta3, motorista = p_motorista
    WHERE (c.grupo, c.empresa, c.filial, c.unidade, c.diferenciadornumero, c.serie, c.numero)
        = (p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero) AND c.situacao = p_acao + 2;
END $$;

CREATE FUNCTION fnc_evnera_coletapassar_processar(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
                                                  p_diferenciadornumero integer, p_serie integer, p_numero integer, p_dtemissao timestamp)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE sql AS $$
    SELECT * FROM fnc_evnera_coleta_passo(p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero, ARRAY[3], 4, 'passada');
$$;

CREATE FUNCTION fnc_evnera_coletarealizar_processar(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
                                                    p_diferenciadornumero integer, p_serie integer, p_numero integer, p_dtemissao timestamp)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE sql AS $$
    SELECT * FROM fnc_evnera_coleta_passo(p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero, ARRAY[3, 4], 5, 'realizada');
$$;

CREATE FUNCTION fnc_evnera_coletafinalizar_processar(p_grupo integer, p_empresa integer, p_filial integer, p_unidade integer,
                                                     p_diferenciadornumero integer, p_serie integer, p_numero integer, p_dtemissao timestamp)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE sql AS $$
    SELECT * FROM fnc_evnera_coleta_passo(p_grupo, p_empresa, p_filial, p_unidade, p_diferenciadornumero, p_serie, p_numero, ARRAY[5], 6, 'finalizada');
$$;

-- Registra a ocorrência nas notas fiscais do CT-e (só na nota da chave p_chaveacessonfe, quando informada).
CREATE FUNCTION fnc_integracao_associarocorrenciadocumento_processar(p_chaveacessocte text, p_chaveacessonfe text, p_ocorrencia integer,
                                                                     p_codigomotivo integer, p_recebedor text, p_dtocorrencia timestamp,
                                                                     p_observacao text, p_anexarcanhoto boolean)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    v_cte     conhecimento%ROWTYPE;
    v_notas   integer;
BEGIN
    SELECT * INTO v_cte FROM conhecimento WHERE chaveacessocte = p_chaveacessocte;
    IF NOT FOUND THEN
        RETURN QUERY SELECT true, 'CT-e não encontrado';
        RETURN;
    ELSIF v_cte.dtcancelamento IS NOT NULL THEN
        RETURN QUERY SELECT true, 'CT-e cancelado';
        RETURN;
    ELSIF p_dtocorrencia > now() THEN
        RETURN QUERY SELECT true, 'Data da ocorrência no futuro';
        RETURN;
    END IF;
    INSERT INTO conhecimento_notafiscal_ocorrencia (sequencia, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero,
                sequencianotafiscal, ocorrencia, numeronotafiscal, filialdigitado, unidadedigitado, codigomotivo, recebedor, dtocorrencia, observacao)
    SELECT (SELECT coalesce(max(sequencia), 0) FROM conhecimento_notafiscal_ocorrencia) + row_number() OVER (),
           n.grupo, n.empresa, n.filial, n.unidade, n.diferenciadornumero, n.serie, n.numero, n.sequencianotafiscal, p_ocorrencia,
           n.numeronotafiscal, n.filial::text, n.unidade::text, p_codigomotivo, p_recebedor, p_dtocorrencia, p_observacao
    FROM conhecimento_notafiscal n
    WHERE (n.grupo, n.empresa, n.filial, n.unidade, n.diferenciadornumero, n.serie, n.numero)
        = (v_cte.grupo, v_cte.empresa, v_cte.filial, v_cte.unidade, v_cte.diferenciadornumero, v_cte.serie, v_cte.numero)
      AND (p_chaveacessonfe IS NULL OR n.chaveacessonfe = p_chaveacessonfe);
    GET DIAGNOSTICS v_notas = ROW_COUNT;
    IF v_notas = 0 THEN
        RETURN QUERY SELECT true, 'CT-e sem notas fiscais';
    ELSE
        RETURN QUERY SELECT false, format('Ocorrência %s registrada em %s nota(s)', p_ocorrencia, v_notas);
    END IF;
END $$;

-- Cadastros recebidos pela API (fornecedor e motorista em cadastro, a CNH em cadastro_continua; veículo em veiculo).
-- Ação I inclui (recusa o que já existe), A altera e C consulta (recusam o que não existe); o retorno é o cadastro gravado.
CREATE FUNCTION fnc_api_cadastro_gravar(p_json jsonb, p_dados text)
RETURNS TABLE (erro boolean, mensagem text, acao text, cnpjcpf text) LANGUAGE plpgsql AS $$
DECLARE
    v_acao    text := upper(p_json->>'acao');
    v_cnpjcpf text := regexp_replace(coalesce(p_json->>'cnpjcpf', ''), '[^0-9]', '', 'g');
    d         jsonb := p_json->p_dados;
    v_existe  boolean;
BEGIN
    IF length(v_cnpjcpf) NOT IN (11, 14) THEN
        RETURN QUERY SELECT true, 'CNPJ/CPF inválido: ' || coalesce(p_json->>'cnpjcpf', ''), v_acao, v_cnpjcpf;
        RETURN;
    END IF;
    v_existe := EXISTS (SELECT 1 FROM cadastro c WHERE c.codigo = v_cnpjcpf);
    IF v_acao = 'I' AND v_existe THEN
        RETURN QUERY SELECT true, 'Cadastro ' || v_cnpjcpf || ' já existe.', v_acao, v_cnpjcpf;
        RETURN;
    ELSIF v_acao IN ('A', 'C') AND NOT v_existe THEN
        RETURN QUERY SELECT true, 'Cadastro ' || v_cnpjcpf || ' não encontrado.', v_acao, v_cnpjcpf;
        RETURN;
    END IF;
    IF v_acao = 'I' THEN
        INSERT INTO cadastro (codigo, tipo) VALUES (v_cnpjcpf, CASE length(v_cnpjcpf) WHEN 11 THEN 1 ELSE 2 END);
    END IF;
    IF v_acao IN ('I', 'A') THEN
        UPDATE cadastro c SET
            razaosocial = coalesce(d->>'razaosocial', c.razaosocial),
            nomefantasia = coalesce(d->>'nomefantasia', c.nomefantasia),
            numerorntrc = coalesce(nullif(coalesce(d->'rntrc'->>'numero', d->>'numerorntrc'), '0'), c.numerorntrc),
            cep = coalesce(nullif(d->'endereco'->>'numerocep', '0')::bigint, c.cep),
            uf = coalesce(d->'endereco'->>'uf', c.uf),
            cidade = coalesce(d->'endereco'->>'cidade', c.cidade),
            bairro = coalesce(d->'endereco'->>'bairro', c.bairro),
            endereco = coalesce(d->'endereco'->>'logradouro', c.endereco),
            numero = coalesce(nullif(d->'endereco'->>'numeroendereco', '0')::bigint, c.numero),
            complemento = coalesce(d->'endereco'->>'complemento', c.complemento),
            fone = coalesce(d->'contato'->>'fone', c.fone),
            email = coalesce(d->'contato'->>'email', c.email),
            inscricaoestadual = coalesce(d->'dadosfiscais'->>'inscricaoestadual', c.inscricaoestadual),
            nomepai = coalesce(d->'pessoafisica'->>'nomepai', c.nomepai),
            nomemae = coalesce(d->'pessoafisica'->>'nomemae', c.nomemae)
        WHERE c.codigo = v_cnpjcpf;
    END IF;
    RETURN QUERY SELECT false, CASE v_acao WHEN 'I' THEN 'Cadastro incluído.' WHEN 'A' THEN 'Cadastro alterado.' ELSE 'Cadastro consultado.' END, v_acao, v_cnpjcpf;
END $$;

CREATE FUNCTION fnc_api_cadastrofornecedor_processar(p_json text)
RETURNS TABLE (erro boolean, mensagem text, acao text, cnpjcpf text, tipocadastro text, razaosocial text, nomefantasia text,
               numerocep bigint, uf text, cidade text, bairro text, logradouro text, complemento text, fone text, email text,
               inscricaoestadual text, nomepai text, nomemae text, numerorntrc text)
LANGUAGE plpgsql AS $$
DECLARE
    g record;
BEGIN
    SELECT * INTO g FROM fnc_api_cadastro_gravar(p_json::jsonb, 'fornecedor');
    RETURN QUERY
    SELECT g.erro, g.mensagem, g.acao, g.cnpjcpf, CASE c.tipo WHEN 1 THEN 'F' WHEN 2 THEN 'J' END, c.razaosocial, c.nomefantasia,
           c.cep, c.uf, c.cidade, c.bairro, c.endereco, c.complemento, c.fone, c.email, c.inscricaoestadual, c.nomepai, c.nomemae, c.numerorntrc
    FROM (SELECT 1) x LEFT JOIN cadastro c ON c.codigo = g.cnpjcpf AND NOT g.erro;
END $$;

CREATE FUNCTION fnc_api_cadastromotorista_processar(p_json text)
RETURNS TABLE (erro boolean, mensagem text, acao text, cnpjcpf text, tipocadastro text, razaosocial text, nomefantasia text,
               numerocep bigint, uf text, cidade text, bairro text, logradouro text, complemento text, fone text, email text,
               nomepai text, nomemae text, numerorntrc text, numeroregistrohabilitacao text, categoriahabilitacao text,
               datavencimentohabilitacao timestamp)
LANGUAGE plpgsql AS $$
DECLARE
    h jsonb := p_json::jsonb->'motorista'->'habilitacao';
    g record;
BEGIN
    SELECT * INTO g FROM fnc_api_cadastro_gravar(p_json::jsonb, 'motorista');
    IF NOT g.erro AND g.acao IN ('I', 'A') AND jsonb_typeof(h) = 'object' THEN
        INSERT INTO cadastro_continua AS t (cnpjcpfcodigo, numeroregistrocarteirahabilitacao, categoriacarteirahabilitacao, dtvencimentocarteirahabilitacao)
        VALUES (g.cnpjcpf, nullif(h->>'numeroregistro', '0'), h->>'categoria',
                to_char(to_timestamp(substring(h->>'datavencimento' FROM '[0-9]+')::bigint / 1000), 'YYYY-MM-DD'))
        ON CONFLICT (cnpjcpfcodigo) DO UPDATE SET numeroregistrocarteirahabilitacao = excluded.numeroregistrocarteirahabilitacao,
               categoriacarteirahabilitacao = excluded.categoriacarteirahabilitacao,
               dtvencimentocarteirahabilitacao = excluded.dtvencimentocarteirahabilitacao;
    END IF;
    RETURN QUERY
    SELECT g.erro, g.mensagem, g.acao, g.cnpjcpf, CASE c.tipo WHEN 1 THEN 'F' WHEN 2 THEN 'J' END, c.razaosocial, c.nomefantasia,
           c.cep, c.uf, c.cidade, c.bairro, c.endereco, c.complemento, c.fone, c.email, c.nomepai, c.nomemae, c.numerorntrc,
           t.numeroregistrocarteirahabilitacao, t.categoriacarteirahabilitacao, t.dtvencimentocarteirahabilitacao::timestamp
    FROM (SELECT 1) x
    LEFT JOIN cadastro c ON c.codigo = g.cnpjcpf AND NOT g.erro
    LEFT JOIN cadastro_continua t ON t.cnpjcpfcodigo = g.cnpjcpf AND NOT g.erro;
END $$;

CREATE FUNCTION fnc_api_cadastroveiculo_processar(p_json text)
RETURNS TABLE (erro boolean, mensagem text, acao text, placa text, ativoinativo boolean, numerofrota text, cnpjcpfproprietario text,
               codigorenavam text, numerochassi text, anofabricacao text, anomodelo text, cidadeemplacamento text, paisemplacamento text,
               ufemplacamento text, cnpjcpfcodigorastreador text)
LANGUAGE plpgsql AS $$
DECLARE
    j        jsonb := p_json::jsonb;
    d        jsonb := j->'veiculo';
    v_acao   text := upper(j->>'acao');
    v_placa  text := upper(regexp_replace(coalesce(j->>'placa', ''), '[^A-Za-z0-9]', '', 'g'));
    v_existe boolean;
BEGIN
    IF v_placa !~ '^[A-Z]{3}[0-9][A-Z0-9][0-9]{2}$' THEN
        RETURN QUERY SELECT true, 'Placa inválida: ' || coalesce(j->>'placa', ''), v_acao, v_placa,
                            NULL::boolean, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL;
        RETURN;
    END IF;
    v_existe := EXISTS (SELECT 1 FROM veiculo v WHERE v.placa = v_placa);
    IF (v_acao = 'I' AND v_existe) OR (v_acao IN ('A', 'C') AND NOT v_existe) THEN
        RETURN QUERY SELECT true, 'Veículo ' || v_placa || CASE WHEN v_existe THEN ' já existe.' ELSE ' não encontrado.' END, v_acao, v_placa,
                            NULL::boolean, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL;
        RETURN;
    END IF;
    IF v_acao = 'I' THEN
        INSERT INTO veiculo (placa, ativoinativo) VALUES (v_placa, 1);
    END IF;
    IF v_acao IN ('I', 'A') THEN
        UPDATE veiculo v SET
            ativoinativo = CASE WHEN d ? 'ativoinativo' THEN CASE WHEN (d->>'ativoinativo')::boolean THEN 1 ELSE 2 END ELSE v.ativoinativo END,
            numerofrota = coalesce(nullif(d->>'numerofrota', '0'), v.numerofrota),
            proprietario = coalesce(d->>'cnpjcpfproprietario', v.proprietario),
            codigorenavam = coalesce(nullif(d->>'codigorenavam', '0'), v.codigorenavam),
            numerochassi = coalesce(nullif(d->>'numerochassi', '0'), v.numerochassi),
            anofabricacao = coalesce(d->>'anofabricacao', v.anofabricacao),
            anomodelo = coalesce(d->>'anomodelo', v.anomodelo),
            cidadeemplacamento = coalesce(d->'emplacamento'->>'cidade', v.cidadeemplacamento),
            paisemplacamento = coalesce(d->'emplacamento'->>'pais', v.paisemplacamento),
            ufemplacamento = coalesce(d->'emplacamento'->>'uf', v.ufemplacamento),
            cnpjcpfcodigorastreador = coalesce(d->'rastreamento'->>'cnpjcpfcodigorastreador', v.cnpjcpfcodigorastreador)
        WHERE v.placa = v_placa;
    END IF;
    RETURN QUERY SELECT false, CASE v_acao WHEN 'I' THEN 'Veículo incluído.' WHEN 'A' THEN 'Veículo alterado.' ELSE 'Veículo consultado.' END,
                        v_acao, v.placa, v.ativoinativo = 1, v.numerofrota, v.proprietario, v.codigorenavam, v.numerochassi, v.anofabricacao,
                        v.anomodelo, v.cidadeemplacamento, v.paisemplacamento, v.ufemplacamento, v.cnpjcpfcodigorastreador
                 FROM veiculo v WHERE v.placa = v_placa;
END $$;

-- Cartões do cadastro (ação C: consulta).
CREATE FUNCTION fnc_api_cadastrocartao_processar(p_acao text, p2 text, p3 text, p4 text, p5 text, p6 text, p_cnpjcpf text, p_json text)
RETURNS TABLE (cartaopadrao text, ativoinativo boolean, cnpjcpfadministradora text, cnpjcpffavorecido text, numerocartao bigint, utilizacao text)
LANGUAGE sql AS $$
    SELECT CASE padrao WHEN 1 THEN 'S' ELSE 'N' END, ativoinativo = 1, administradora::text, cnpjcpfcodigo, numero, utilizacao::text
    FROM cadastro_cartao WHERE cnpjcpfcodigo = p_cnpjcpf AND p_acao = 'C' ORDER BY numero;
$$;

-- Documentos digitalizados do cadastro (arquivos digitais da tabela com pktabela cnpjcpf; ação C: consulta).
CREATE FUNCTION fnc_api_cadastrodocumentodigitalizado_processar(p_acao text, p2 text, p3 text, p4 text, p5 text, p6 text, p_cnpjcpf text,
                                                                p_tabela text, p_json text)
RETURNS TABLE (nomearquivo text, conteudoarquivo text, observacao text, tipoarquivo text)
LANGUAGE sql AS $$
    SELECT nomearquivo, encode(arquivo, 'base64'), observacao, tipoarquivodigital::text
    FROM arquivodigital WHERE nometabela = p_tabela AND pktabela = p_cnpjcpf AND p_acao = 'C' ORDER BY sequencia;
$$;

-- Motoristas que já fizeram coletas com o veículo (ação C: consulta); padrão: o da coleta mais recente.
CREATE FUNCTION fnc_api_cadastroveiculomotorista_processar(p_acao text, p2 text, p3 text, p4 text, p5 text, p6 text, p_placa text, p_json text)
RETURNS TABLE (cnpjcpfmotorista text, ativoinativo boolean, padrao text)
LANGUAGE sql AS $$
    SELECT motorista, true, CASE WHEN row_number() OVER (ORDER BY max(dtinc) DESC) = 1 THEN 'S' ELSE 'N' END
    FROM coleta WHERE veiculo = p_placa AND motorista IS NOT NULL AND p_acao = 'C'
    GROUP BY motorista;
$$;

-- Endereço da API da UpDocs (DocumentoEmitidoTerceiro): o substituto em 127.0.0.1 (stubs/Substitutos).
INSERT INTO manutencao.gerenciamentoservico_parametro
    (codigoservico, nomeparametro, descricaoparametro, formatoparametro, valorparametro, lista, visivel, agrupador, ordenacao, desabilitarautomaticamente, horasdesabilitarautomaticamente, dtinc)
VALUES (33, 'urlUpDocs', 'Endereço da API da UpDocs.', 1, 'http://127.0.0.1:8091/backend/api', 2, 1, 'UpDocs', 0, 2, 0, now());
