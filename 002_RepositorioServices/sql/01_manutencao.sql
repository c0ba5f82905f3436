-- Gerenciamento dos serviços: cadastro, parâmetros, log, sequências e limpeza agendada de tabelas (CleanService).

CREATE SCHEMA IF NOT EXISTS manutencao;

CREATE TABLE manutencao.gerenciamentoservico (
    codigoservico      integer PRIMARY KEY,
    nome               varchar(100),
    descricao          varchar(500),
    versao             varchar(50),
    sistemaoperacional varchar(200),
    dtultimaexecucao   timestamp
);

CREATE TABLE manutencao.gerenciamentoservico_parametro (
    codigoservico                   integer NOT NULL REFERENCES manutencao.gerenciamentoservico,
    nomeparametro                   varchar(100) NOT NULL,
    descricaoparametro              varchar(1000),
    formatoparametro                integer NOT NULL,
    valorparametro                  varchar(4000),
    lista                           integer NOT NULL DEFAULT 2,
    visivel                         integer NOT NULL DEFAULT 1,
    agrupador                       varchar(100),
    ordenacao                       integer,
    desabilitarautomaticamente      integer,
    horasdesabilitarautomaticamente integer,
    dtinc                           timestamp,
    dtalt                           timestamp,
    PRIMARY KEY (codigoservico, nomeparametro)
);

CREATE TABLE manutencao.gerenciamentoservico_parametro_lista (
    codigoservico  integer NOT NULL,
    nomeparametro  varchar(100) NOT NULL,
    valorparametro varchar(4000) NOT NULL,
    PRIMARY KEY (codigoservico, nomeparametro, valorparametro),
    FOREIGN KEY (codigoservico, nomeparametro) REFERENCES manutencao.gerenciamentoservico_parametro
);

CREATE SEQUENCE public.logservico_seq;

CREATE TABLE manutencao.logservico (
    sequencia                    bigint PRIMARY KEY,
    codigoservico                integer NOT NULL,
    datahora                     timestamp NOT NULL,
    tipolog                      integer NOT NULL,
    rotina                       varchar(500),
    mensagem                     text,
    contexto                     text,
    tipodocumento                integer,
    grupo                        integer,
    empresa                      integer,
    filial                       integer,
    unidade                      integer,
    diferenciadornumero          integer,
    serie                        integer,
    numerosequencia              bigint,
    cnpjcpfcodigoemissor         varchar(20),
    dtemissao                    timestamp,
    chaveacesso                  varchar(44),
    computador                   varchar(200),
    seq_gerardocumentoautomatico bigint
);

CREATE FUNCTION fnc_gerenciamentoservico_atualizarultimaexecucao(p_codigoservico integer, p_dtultimaexecucao timestamp)
RETURNS void LANGUAGE sql AS $$
    UPDATE manutencao.gerenciamentoservico SET dtultimaexecucao = p_dtultimaexecucao WHERE codigoservico = p_codigoservico;
$$;

-- Próximo código de uma tabela ('schema.tabela') dentro de um agrupamento de até seis valores.
CREATE TABLE manutencao.sequencia (
    tabela       varchar(200) NOT NULL,
    agrupamento  varchar(500) NOT NULL,
    valor        bigint NOT NULL,
    PRIMARY KEY (tabela, agrupamento)
);

CREATE FUNCTION fnc_sequence(p_tabela text, p1 text, p2 text, p3 text, p4 text, p5 text, p6 text)
RETURNS bigint LANGUAGE sql AS $$
    INSERT INTO manutencao.sequencia AS s (tabela, agrupamento, valor)
    VALUES (p_tabela, concat_ws('|', p1, p2, p3, p4, p5, p6), 1)
    ON CONFLICT (tabela, agrupamento) DO UPDATE SET valor = s.valor + 1
    RETURNING valor;
$$;

-- Limpeza agendada: exclui, em lotes, registros com a data do campo anterior aos dias que devem permanecer.
CREATE TABLE agendamentodelecaoregistro (
    sequencia             integer PRIMARY KEY,
    ativoinativo          integer NOT NULL DEFAULT 1,
    nometabela            varchar(200) NOT NULL,
    campodatafiltro       varchar(100) NOT NULL,
    qtddiapermanece       integer NOT NULL,
    qtddelecaoregistro    integer NOT NULL,
    hrexecucaoinicial     timestamp NOT NULL,
    hrexecucaofinal       timestamp NOT NULL,
    executardomingo       integer NOT NULL DEFAULT 2,
    executarsegunda       integer NOT NULL DEFAULT 2,
    executarterca         integer NOT NULL DEFAULT 2,
    executarquarta        integer NOT NULL DEFAULT 2,
    executarquinta        integer NOT NULL DEFAULT 2,
    executarsexta         integer NOT NULL DEFAULT 2,
    executarsabado        integer NOT NULL DEFAULT 2,
    executarvacuumanalyze integer NOT NULL DEFAULT 2,
    executarvacuumfull    integer NOT NULL DEFAULT 2,
    executarreindex       integer NOT NULL DEFAULT 2
);

-- Condições adicionais de um agendamento (campo operador valor), ligadas por AND.
CREATE TABLE agendamentodelecaoregistro_condicao (
    sequencia integer NOT NULL REFERENCES agendamentodelecaoregistro,
    ordem     integer NOT NULL,
    campo     varchar(100) NOT NULL,
    operador  varchar(10) NOT NULL CHECK (operador IN ('=', '<>', '<', '>', '<=', '>=', 'LIKE')),
    valor     varchar(500) NOT NULL,
    PRIMARY KEY (sequencia, ordem)
);

CREATE FUNCTION fnc_agendamentodelecaoregistro_montarcondicao(p_sequencia integer)
RETURNS TABLE (retorno boolean, mensagem text, condicao text) LANGUAGE plpgsql AS $$
DECLARE
    v_tabela   text;
    v_condicao text := '';
    r          record;
BEGIN
    SELECT a.nometabela INTO v_tabela FROM agendamentodelecaoregistro a WHERE a.sequencia = p_sequencia;
    IF NOT FOUND THEN
        RETURN QUERY SELECT false, format('Agendamento %s não encontrado.', p_sequencia), NULL::text;
        RETURN;
    END IF;
    FOR r IN SELECT c.campo, c.operador, c.valor FROM agendamentodelecaoregistro_condicao c WHERE c.sequencia = p_sequencia ORDER BY c.ordem LOOP
        IF NOT EXISTS (SELECT 1 FROM pg_attribute WHERE attrelid = to_regclass(v_tabela) AND attname = r.campo AND NOT attisdropped) THEN
            RETURN QUERY SELECT false, format('O campo %s não existe na tabela %s.', r.campo, v_tabela), NULL::text;
            RETURN;
        END IF;
        v_condicao := v_condicao || CASE WHEN v_condicao = '' THEN '' ELSE ' AND ' END || format('%I %s %L', r.campo, r.operador, r.valor);
    END LOOP;
    RETURN QUERY SELECT true, NULL::text, v_condicao;
END;
$$;

-- p_condicao chega como o chamador a prepara (barras duplicadas); o lote exclui até p_quantidade registros.
CREATE FUNCTION fnc_delecaodinamica_registro(p_tabela text, p_campodata text, p_dias integer, p_quantidade integer, p_condicao text)
RETURNS TABLE (retorno boolean, mensagem text, linhasafetadas integer) LANGUAGE plpgsql AS $$
DECLARE
    v_linhas integer;
    v_condicao text := replace(coalesce(p_condicao, ''), '//', '/');
BEGIN
    EXECUTE format('DELETE FROM %1$s WHERE ctid IN (SELECT ctid FROM %1$s WHERE %2$I < now() - make_interval(days => %3$s)%4$s LIMIT %5$s)',
                   p_tabela::regclass, p_campodata, p_dias,
                   CASE WHEN v_condicao = '' THEN '' ELSE ' AND (' || v_condicao || ')' END, p_quantidade);
    GET DIAGNOSTICS v_linhas = ROW_COUNT;
    RETURN QUERY SELECT true, v_linhas::text, v_linhas;
EXCEPTION WHEN OTHERS THEN
    RETURN QUERY SELECT false, SQLERRM, 0;
END;
$$;
