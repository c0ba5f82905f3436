-- Serviços ElteDor4Service (download de DF-e da SEFAZ e NFS-e da Migrate pelo EDIWS), DravoDor (auditoria detalhada),
-- KnLogin (exportação dos embarques alterados) e AverbacaoService: endereços dos web services (os substitutos em
-- 127.0.0.1, stubs/Substitutos), fila de importação de NFS-e, estrutura da auditoria detalhada e a verificação das
-- alterações auditadas que geram um embarque (shipment) a exportar.

INSERT INTO manutencao.gerenciamentoservico (codigoservico, nome, descricao) VALUES
    (6, 'Pelvivio-DFE4Service', 'Serviço para download de xml através da sefaz.'),
    (3, 'AverbacaoService', 'Serviço para averbação de documentos automática.');

INSERT INTO manutencao.gerenciamentoservico_parametro
    (codigoservico, nomeparametro, descricaoparametro, formatoparametro, valorparametro, lista, visivel, agrupador, ordenacao, desabilitarautomaticamente, horasdesabilitarautomaticamente, dtinc)
VALUES
    (6, 'EDIWS_RaizUrl', 'Endereço onde está instalado o EDIWS.', 1, 'http://127.0.0.1:8091/', 2, 1, NULL, 0, 2, 0, now()),
    (6, 'urlWSNFeDistribuicao_Producao', 'Url do webservice de distribução da NFe produção.', 1, 'http://127.0.0.1:8091/NFeDistribuicaoDFe/NFeDistribuicaoDFe.asmx', 2, 1, 'NF-e/CT-e', 0, 2, 0, now()),
    (6, 'urlWSNFeDistribuicao_Homologacao', 'Url do webservice de distribução da NFe homologação.', 1, 'http://127.0.0.1:8091/NFeDistribuicaoDFe/NFeDistribuicaoDFe.asmx', 2, 1, 'NF-e/CT-e', 0, 2, 0, now()),
    (6, 'urlWSCTeDistribuicao_Producao', 'Url do webservice de distribução do CTe produção.', 1, 'http://127.0.0.1:8091/CTeDistribuicaoDFe/CTeDistribuicaoDFe.asmx', 2, 1, 'NF-e/CT-e', 0, 2, 0, now()),
    (6, 'urlWSCTeDistribuicao_Homologacao', 'Url do webservice de distribução do CTe homologação.', 1, 'http://127.0.0.1:8091/CTeDistribuicaoDFe/CTeDistribuicaoDFe.asmx', 2, 1, 'NF-e/CT-e', 0, 2, 0, now()),
    (3, 'UrlAverbacao', 'Endereço onde está instalado o EDIWS Averbação.', 1, 'http://127.0.0.1:8091/', 2, 1, NULL, 0, 2, 0, now());

-- Fila de importação de NFS-e da Migrate: o período consultado de cada pedido entregue ao EDIWS.
ALTER TABLE filaimportacaoxmlnfsemigrate
    ADD COLUMN dtinicial timestamp,
    ADD COLUMN dtfinal   timestamp,
    ADD COLUMN dtinc     timestamp NOT NULL DEFAULT now();

-- Inclui na fila (ação 1) o pedido de importação das NFS-e da filial no período, devolvendo o id que o EDIWS recebe
-- (ImportarXMLNFSeTerceiroMigrate). Um pedido da filial ainda aguardando o EDIWS é devolvido em vez de repetido.
-- p_tipo (1: por período) e p_origem (2: serviço) identificam a chamada do serviço.
CREATE FUNCTION fnc_filaimportacaoxmlnfsemigrate_processar(p_acao integer, p_grupo integer, p_empresa integer, p_filial integer,
    p_tipo integer, p_dtinicial timestamp, p_dtfinal timestamp, p_origem integer)
RETURNS TABLE (erro boolean, mensagem text, id bigint) LANGUAGE plpgsql AS $$
DECLARE
    v_id bigint;
BEGIN
    IF p_acao <> 1 THEN
        RETURN QUERY SELECT true, format('Ação %s não suportada.', p_acao), NULL::bigint;
        RETURN;
    END IF;
    IF p_dtinicial > p_dtfinal THEN
        RETURN QUERY SELECT true, format('Período inválido: %s a %s.', p_dtinicial, p_dtfinal), NULL::bigint;
        RETURN;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM filial_parametro f WHERE f.grupo = p_grupo AND f.empresa = p_empresa AND f.filial = p_filial
                   AND coalesce(f.chavecomunicacaonfse, '') <> '') THEN
        RETURN QUERY SELECT true, format('Filial %s/%s/%s sem chave de comunicação de NFS-e.', p_grupo, p_empresa, p_filial), NULL::bigint;
        RETURN;
    END IF;

    SELECT f.id INTO v_id FROM filaimportacaoxmlnfsemigrate f
     WHERE f.grupo = p_grupo AND f.empresa = p_empresa AND f.filial = p_filial AND f.situacao IN (1, 2)
     ORDER BY f.id LIMIT 1;
    IF v_id IS NULL THEN
        v_id := fnc_sequence('public.filaimportacaoxmlnfsemigrate', NULL, NULL, NULL, NULL, NULL, NULL);
        INSERT INTO filaimportacaoxmlnfsemigrate (id, grupo, empresa, filial, situacao, dtinicial, dtfinal)
        VALUES (v_id, p_grupo, p_empresa, p_filial, 1, p_dtinicial, p_dtfinal);
    END IF;
    RETURN QUERY SELECT false, format('Pedido %s na fila de importação.', v_id), v_id;
END
$$;

-- Auditoria detalhada: o gatilho de cada tabela auditada copia o registro alterado para autoria_copia.registro;
-- o serviço DravoDor (fnc_autoria_detalhe) transforma cada cópia em linhas de auditoriadetalhe, uma por campo, com a
-- sequência seguinte da tabela (auditoriadetalhe_controle.ultimasequencia).
CREATE SCHEMA autoria_copia;

CREATE TABLE autoria_copia.registro (
    sequencia       bigserial PRIMARY KEY,
    schematabela    text NOT NULL,
    tabela          text NOT NULL,
    operacao        char(1) NOT NULL,
    dadosanteriores jsonb,
    dadosnovos      jsonb,
    comandosql      text,
    usuario         text NOT NULL DEFAULT current_user,
    processado      boolean NOT NULL DEFAULT false,
    dtinc           timestamp NOT NULL DEFAULT clock_timestamp()
);

CREATE TABLE auditoriadetalhe (
    schematabela  text NOT NULL,
    tabela        text NOT NULL,
    sequencia     bigint NOT NULL,
    campo         text NOT NULL,
    operacao      char(1) NOT NULL,
    chave         jsonb,
    valoranterior text,
    valornovo     text,
    comandosql    text,
    usuario       text,
    dtalteracao   timestamp NOT NULL,
    dtinc         timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (tabela, sequencia, campo)
);

CREATE FUNCTION fnc_autoria_copiar()
RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO autoria_copia.registro (schematabela, tabela, operacao, dadosanteriores, dadosnovos, comandosql)
    VALUES (TG_TABLE_SCHEMA, TG_TABLE_NAME, left(TG_OP, 1),
            CASE WHEN TG_OP <> 'INSERT' THEN to_jsonb(OLD) END,
            CASE WHEN TG_OP <> 'DELETE' THEN to_jsonb(NEW) END,
            current_query());
    RETURN NULL;
END
$$;

-- Refaz o gatilho de auditoria da tabela (criado quando a tabela está ativa em auditoriadetalhe_controle, retirado
-- quando não está) e desmarca a tabela como modificada.
CREATE FUNCTION fnc_atualizar_esquema_auditoria(p_tabela text, p_schematabela text)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    v_nome  text := format('%I.%I', coalesce(p_schematabela, 'public'), p_tabela);
    v_ativo boolean;
BEGIN
    IF to_regclass(v_nome) IS NULL THEN
        RETURN QUERY SELECT true, format('Tabela %s não existe, estrutura de auditoria não atualizada.', v_nome);
        RETURN;
    END IF;
    SELECT c.ativo INTO v_ativo FROM auditoriadetalhe_controle c WHERE c.tabela = p_tabela;
    EXECUTE format('DROP TRIGGER IF EXISTS trg_autoria_copia ON %s', v_nome);
    IF v_ativo THEN
        EXECUTE format('CREATE TRIGGER trg_autoria_copia AFTER INSERT OR UPDATE OR DELETE ON %s FOR EACH ROW EXECUTE FUNCTION fnc_autoria_copiar()', v_nome);
    END IF;
    UPDATE auditoriadetalhe_controle c SET modificado = false WHERE c.tabela = p_tabela;
    RETURN QUERY SELECT false, format('Auditoria da tabela %s %s.', v_nome, CASE WHEN v_ativo THEN 'ativada' ELSE 'desativada' END);
END
$$;

-- Gera a auditoria detalhada de um lote de cópias pendentes da tabela: cada cópia recebe a sequência seguinte e uma
-- linha por campo (inclusão e exclusão: todos os campos; alteração: os campos alterados), com a chave primária do
-- registro. p_sequencia é a sequência de onde o serviço continua (a função segue auditoriadetalhe_controle);
-- p_atualizarcontrole grava a última sequência no controle; p_excluircopia exclui as cópias replicadas (senão ficam
-- marcadas como processadas); p_gravarcomandosql guarda o comando SQL que originou a alteração. Devolve a
-- sequência de onde continuar, ou 0 quando não restam cópias pendentes.
CREATE FUNCTION fnc_autoria_detalhe(p_sequencia bigint, p_tabela text, p_atualizarcontrole boolean, p_excluircopia boolean,
    p_gravarcomandosql boolean, p_schematabela text)
RETURNS TABLE (proximasequencia bigint) LANGUAGE plpgsql AS $$
DECLARE
    c_lote   CONSTANT integer := 500;
    v_seq    bigint;
    v_chaves text[];
    v_qtd    integer := 0;
    v_linhas integer;
    r        record;
BEGIN
    SELECT c.ultimasequencia INTO v_seq FROM auditoriadetalhe_controle c WHERE c.tabela = p_tabela FOR UPDATE;
    SELECT array_agg(a.attname::text ORDER BY array_position(i.indkey::int2[], a.attnum)) INTO v_chaves
      FROM pg_index i JOIN pg_attribute a ON a.attrelid = i.indrelid AND a.attnum = ANY (i.indkey)
     WHERE i.indrelid = to_regclass(format('%I.%I', p_schematabela, p_tabela)) AND i.indisprimary;

    FOR r IN SELECT * FROM autoria_copia.registro g
              WHERE g.schematabela = p_schematabela AND g.tabela = p_tabela AND NOT g.processado
              ORDER BY g.sequencia LIMIT c_lote LOOP
        v_qtd := v_qtd + 1;
        INSERT INTO auditoriadetalhe (schematabela, tabela, sequencia, campo, operacao, chave, valoranterior, valornovo, comandosql, usuario, dtalteracao)
        SELECT p_schematabela, p_tabela, v_seq + 1, c.campo, r.operacao,
               (SELECT jsonb_object_agg(k, coalesce(r.dadosnovos, r.dadosanteriores) -> k) FROM unnest(v_chaves) k),
               r.dadosanteriores ->> c.campo, r.dadosnovos ->> c.campo,
               CASE WHEN p_gravarcomandosql THEN r.comandosql END, r.usuario, r.dtinc
          FROM jsonb_object_keys(coalesce(r.dadosnovos, r.dadosanteriores)) AS c(campo)
         WHERE r.operacao <> 'U' OR (r.dadosanteriores -> c.campo) IS DISTINCT FROM (r.dadosnovos -> c.campo);
        GET DIAGNOSTICS v_linhas = ROW_COUNT;
        IF v_linhas > 0 THEN
            v_seq := v_seq + 1;
        END IF;
        IF p_excluircopia THEN
            DELETE FROM autoria_copia.registro g WHERE g.sequencia = r.sequencia;
        ELSE
            UPDATE autoria_copia.registro g SET processado = true WHERE g.sequencia = r.sequencia;
        END IF;
    END LOOP;

    IF p_atualizarcontrole THEN
        UPDATE auditoriadetalhe_controle c SET ultimasequencia = v_seq WHERE c.tabela = p_tabela;
    END IF;
    RETURN QUERY SELECT CASE WHEN v_qtd = c_lote THEN greatest(v_seq, 1) ELSE 0 END;
END
$$;

-- KnLogin: coluna da tabela auditada que traz o número do embarque (shipment) que a alteração afeta.
ALTER TABLE embarque_tabela ADD COLUMN campoembarque text;

-- Verifica se a alteração auditada (sequência da tabela) atinge um embarque: com o número do embarque na chave ou nos
-- campos auditados, o embarque entra na fila de exportação do XML (situacaoxml 2, novo) ou, já exportado, volta a ela
-- como alterado (6). Alteração sem embarque não gera exportação.
CREATE FUNCTION fnc_shipment_verifica_condicao(p_sequencia bigint, p_tabela text)
RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    v_campo    text;
    v_embarque text;
    v_situacao integer;
BEGIN
    SELECT t.campoembarque INTO v_campo FROM embarque_tabela t WHERE t.tabela = p_tabela;
    SELECT coalesce(d.chave ->> v_campo, CASE WHEN d.campo = v_campo THEN coalesce(d.valornovo, d.valoranterior) END) INTO v_embarque
      FROM auditoriadetalhe d
     WHERE d.tabela = p_tabela AND d.sequencia = p_sequencia
     ORDER BY (d.chave ? v_campo) DESC, (d.campo = v_campo) DESC
     LIMIT 1;
    IF v_embarque IS NULL OR v_embarque !~ '^\d+$' THEN
        RETURN;
    END IF;

    SELECT s.situacaoxml INTO v_situacao FROM embarque_shipment s WHERE s.sequencia = v_embarque::integer;
    IF NOT FOUND THEN
        INSERT INTO embarque_shipment (sequencia, situacaoxml) VALUES (v_embarque::integer, 2);
    ELSIF v_situacao NOT IN (2, 6) THEN
        UPDATE embarque_shipment s SET situacaoxml = 6 WHERE s.sequencia = v_embarque::integer;
    END IF;
END
$$;
