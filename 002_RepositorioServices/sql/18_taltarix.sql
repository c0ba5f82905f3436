-- TaltaRix (serviço 35): filas de exportação de arquivos e documentos, e-mail de ocorrências, sessões do Latromi e
-- controle de usuários do banco.

-- Os arquivos das exportações são gravados pelas rotinas sem id: o banco dá o próximo.
CREATE SEQUENCE exportacaoarquivo_arquivobinario_id_seq;

CREATE TRIGGER trg_exportacaoarquivo_arquivobinario_id BEFORE INSERT ON exportacaoarquivo_arquivobinario
    FOR EACH ROW EXECUTE FUNCTION fnc_trg_id_sequencia();

-- Horários (hora do dia) em que cada exportação de documento é gerada e enviada aos seus destinos.
CREATE TABLE exportacaodocumento_horario (
    id                    bigint PRIMARY KEY,
    idexportacaodocumento bigint NOT NULL,
    horaexecucao          time NOT NULL,
    ativoinativo          integer NOT NULL DEFAULT 1
);

-- Sessões de usuário do Latromi LCP Manager importadas pelo TaltaRix.
CREATE TABLE usuario_sessaolatromi (
    idsessao text PRIMARY KEY,
    usuario  text NOT NULL,
    dtinicio timestamp NOT NULL,
    dtfim    timestamp,
    ativo    integer NOT NULL DEFAULT 1
);

-- Registros de exportação de arquivo a enviar: novos (situação vazia, como as rotinas os gravam), pendentes (1), com erro
-- (3) ou a verificar (4), não bloqueados, com menos de 5 tentativas e incluídos a partir de p_dtinclusao; p_limite > 0
-- limita a quantidade.
CREATE FUNCTION fnc_exportacaoarquivo_buscaregistro_tipoenvio(p_grupo integer, p_empresa integer, p_idregistropai bigint,
    p_tipoenvio integer, p_dtinclusao timestamp, p_limite integer)
RETURNS TABLE (grupo integer, empresa integer, filial integer, unidade integer, id bigint, tipoenvio integer, registropai integer,
    ftpservidor text, ftpusuario text, ftpsenha text, ftpporta text, ftpcaminhopasta text, ftptipoconexao integer,
    ftphabilitarssl integer, ftpmodocriptografia text, diretorioexportacao text,
    wsurlenvio text, wstipoconteudo integer, wsmetodoenvio integer, wsresourseenvio text, wstipoautenticacao integer, wssenha text,
    wsusuario text, wsidarquivobinariocertificado bigint, wssenhacertificado text, wstipoclient integer,
    emaildestinatario text, emailassunto text, emailenviaurlanexo integer, obrigatorioanexoemail integer, emailconteudo text,
    emailtipo integer, emailcopia text, emailcopiaoculta text, emailretorno text)
LANGUAGE sql AS $$
    SELECT coalesce(e.grupo, 0), coalesce(e.empresa, 0), coalesce(e.filial, 0), coalesce(e.unidade, 0), e.id, e.tipoenvio, 2,
           e.ftpservidor, e.ftpusuario, e.ftpsenha, e.ftpporta, e.ftpcaminhopasta, e.ftptipoconexao,
           coalesce(e.ftphabilitarssl, 2), e.ftpmodocriptografia, e.diretorioexportacao,
           e.wsurlenvio, coalesce(e.wstipoconteudo, 0), coalesce(e.wsmetodoenvio, 0), e.wsresourseenvio, e.wstipoautenticacao, e.wssenha,
           e.wsusuario, e.wsidarquivobinariocertificado, e.wssenhacertificado, e.wstipoclient,
           e.emaildestinatario, e.emailassunto, e.emailenviaurlanexo, 2, e.emailconteudo,
           e.emailtipo, e.emailcopia, e.emailcopiaoculta, e.emailretorno
      FROM exportacaoarquivo e
     WHERE p_idregistropai IS NULL
       AND coalesce(e.situacao, 1) IN (1, 3, 4)
       AND e.bloqueado <> 1
       AND coalesce(e.numerotentativaenvio, 0) < 5
       AND e.dtinc >= p_dtinclusao
       AND (p_tipoenvio IS NULL OR e.tipoenvio = p_tipoenvio)
       AND (p_grupo IS NULL OR e.grupo = p_grupo)
       AND (p_empresa IS NULL OR e.empresa = p_empresa)
     ORDER BY e.id
     LIMIT CASE WHEN p_limite > 0 THEN p_limite END
$$;

-- Horários de exportação de documento a executar: os horários de hoje já passados que ainda não têm situação no
-- destino, e as situações marcadas para regerar. p_idexportacaodocumento limita a uma exportação.
CREATE FUNCTION fnc_exportacaodocumento_retornar_horarioexecucao(p_idexportacaodocumento bigint)
RETURNS TABLE (regerar integer, idexportacaodocumentodestinohorariostatus bigint, idrelatorio bigint, idrelatorioupload bigint,
    idexportacaodocumentodestino bigint, idexportacaodocumentohorario bigint, datahoraexecucao timestamp,
    grupo integer, empresa integer, filial integer, unidade integer, sequenciacliente integer, sequenciaarquivo integer,
    cnpjcpfcodigo text, sequenciainicialcliente integer, idexportacaodocumento bigint, nomearquivo text, geraedi integer,
    usuarioinclusao integer, tipoarquivo text, odbcalternativonome text, odbcalternativoporta text, odbcalternativonomedatabase text,
    odbcalternativousuario text, odbcalternativosenha text, nomerelatorio text, erro boolean, tipoexportacao integer, descricao text,
    tipodestino integer, emailassunto text, emailtexto text, emailmodoenvioanexo integer, emaildestinatario text, emailretorno text,
    diretoriodestino text, ftpservidor text, ftpcaminhopasta text, ftpporta text, ftptipoconexao integer, ftpusuario text,
    ftpsenha text, ftphabilitarssl integer, ftpmodocriptografia text, wsurlenvio text, wsresourseenvio text, wsusuario text,
    wssenha text, wsidarquivobinariocertificado bigint, wssenhacertificado text, wscodigoidentificadorcertificado text,
    wsmetodoenvio integer, wstipoconteudo integer, wstipoconteudoretorno integer, wstipoclient integer, wstipoautenticacao integer,
    mensagem text, exceptioncontext text)
LANGUAGE sql AS $$
    WITH execucao AS (
        SELECT 2 AS regerar, NULL::bigint AS idstatus, d.id AS iddestino, h.id AS idhorario,
               current_date + h.horaexecucao AS datahora
          FROM exportacaodocumento_horario h
          JOIN exportacaodocumento_destino d ON d.idexportacaodocumento = h.idexportacaodocumento AND d.ativoinativo = 1
         WHERE h.ativoinativo = 1
           AND current_date + h.horaexecucao <= now()
           AND NOT EXISTS (SELECT 1 FROM exportacaodocumento_destino_horario_status s
                            WHERE s.idexportacaodocumentodestino = d.id AND s.idexportacaodocumentohorario = h.id
                              AND s.dthoraexecucao = current_date + h.horaexecucao)
        UNION ALL
        SELECT 1, s.id, s.idexportacaodocumentodestino, s.idexportacaodocumentohorario, s.dthoraexecucao
          FROM exportacaodocumento_destino_horario_status s
         WHERE s.regerar = 1
    )
    SELECT x.regerar, x.idstatus, e.idrelatorio,
           (SELECT max(u.id) FROM relatorio_upload u WHERE u.idrelatorio = e.idrelatorio),
           x.iddestino, x.idhorario, x.datahora,
           e.grupo, e.empresa, e.filial, e.unidade, e.sequenciacliente, e.sequenciaarquivo,
           e.cnpjcpfcodigo, e.sequenciainicialcliente, e.id, e.nomearquivo, e.geraedi,
           e.usuarioinclusao, e.tipoarquivo, e.odbcalternativonome, e.odbcalternativoporta, e.odbcalternativonomedatabase,
           e.odbcalternativousuario, e.odbcalternativosenha, r.nomerelatorio::text, r.id IS NULL, e.tipoexportacao, e.descricao,
           d.tipodestino, d.emailassunto, d.emailtexto, d.emailmodoenvioanexo, d.emaildestinatario, d.emailretorno,
           d.diretoriodestino, d.ftpservidor, d.ftpcaminhopasta, d.ftpporta, d.ftptipoconexao, d.ftpusuario,
           d.ftpsenha, d.ftphabilitarssl, d.ftpmodocriptografia, d.wsurlenvio, d.wsresourseenvio, d.wsusuario,
           d.wssenha, d.wsidarquivobinariocertificado, d.wssenhacertificado, d.wscodigoidentificadorcertificado,
           d.wsmetodoenvio, d.wstipoconteudo, d.wstipoconteudoretorno, d.wstipoclient, d.wstipoautenticacao,
           CASE WHEN r.id IS NULL THEN 'Relatório ' || e.idrelatorio || ' da exportação ' || e.id || ' não encontrado.' END,
           NULL::text
      FROM execucao x
      JOIN exportacaodocumento_destino d ON d.id = x.iddestino
      JOIN exportacaodocumento e ON e.id = d.idexportacaodocumento
      LEFT JOIN relatorio r ON r.id = e.idrelatorio
     WHERE e.ativoinativo = 1
       AND (p_idexportacaodocumento IS NULL OR e.id = p_idexportacaodocumento)
     ORDER BY e.id, x.idhorario, x.iddestino
$$;

-- Conteúdo do e-mail da fila de ocorrências (o texto cadastrado; a posição do veículo vem pela consulta da configuração).
CREATE FUNCTION fnc_ocorrencia_processar_motafilaemail_posicaoveiculo(p_id bigint)
RETURNS text LANGUAGE sql AS $$
    SELECT emailconteudo FROM ocorrencia_filaemail WHERE id = p_id
$$;

-- Sessões do usuário do banco com consulta em andamento: o processo e há quantos minutos a consulta começou.
CREATE FUNCTION fnc_usercontrol(p_usuario text)
RETURNS TABLE (pid text, tempo_conexao integer) LANGUAGE sql AS $$
    SELECT a.pid::text, (extract(epoch FROM now() - a.query_start) / 60)::integer
      FROM pg_stat_activity a
     WHERE a.usename = p_usuario AND a.state = 'active' AND a.pid <> pg_backend_pid()
$$;

-- Grava a sessão do Latromi recebida em JSON (sessionId, userName, start, end).
CREATE FUNCTION fnc_usuario_processar_login(p_login text)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
DECLARE
    v_sessao json := p_login::json;
BEGIN
    IF coalesce(v_sessao->>'sessionId', '') = '' OR coalesce(v_sessao->>'userName', '') = '' THEN
        RETURN QUERY SELECT true, 'Sessão sem identificação ou sem usuário: ' || p_login;
        RETURN;
    END IF;
    INSERT INTO usuario_sessaolatromi (idsessao, usuario, dtinicio, dtfim)
    VALUES (v_sessao->>'sessionId', v_sessao->>'userName', (v_sessao->>'start')::timestamp, nullif(v_sessao->>'end', '')::timestamp)
    ON CONFLICT (idsessao) DO UPDATE SET dtfim = EXCLUDED.dtfim;
    RETURN QUERY SELECT false, NULL::text;
END $$;

-- Encerra as sessões do Latromi cujo fim já passou.
CREATE FUNCTION fnc_usuario_processar_sessao(p_agora timestamp)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE sql AS $$
    WITH encerradas AS (
        UPDATE usuario_sessaolatromi SET ativo = 2 WHERE ativo = 1 AND dtfim <= p_agora RETURNING 1
    )
    SELECT false, (SELECT count(*) FROM encerradas) || ' sessão(ões) encerrada(s).'
$$;

-- Retorno do web service de uma exportação (arquivo de retorno p_idarquivoretorno): registra no log da exportação.
CREATE FUNCTION fnc_exportacaoarquivo_processar_retornows(p_idexportacaoarquivo bigint, p_idarquivoretorno bigint)
RETURNS TABLE (erro boolean, mensagem text, exceptioncontext text) LANGUAGE sql AS $$
    INSERT INTO exportacaoarquivo_log (idexportacaoarquivo, mensagem)
    SELECT p_idexportacaoarquivo, 'Retorno do web service: ' || convert_from(b.conteudoarquivo, 'LATIN1')
      FROM exportacaoarquivo_arquivobinario b
     WHERE b.id = p_idarquivoretorno;
    SELECT false, NULL::text, NULL::text
$$;

-- Parâmetros iniciais do TaltaRix (serviço 35, cadastrado em 14_integracoes.sql): o WebRPT e o EDIWS são os substitutos
-- em 127.0.0.1 (stubs/Substitutos). Os demais parâmetros são criados com o valor padrão na primeira execução.
INSERT INTO manutencao.gerenciamentoservico_parametro
    (codigoservico, nomeparametro, descricaoparametro, formatoparametro, valorparametro, lista, visivel, agrupador, ordenacao, desabilitarautomaticamente, horasdesabilitarautomaticamente, dtinc)
VALUES (35, 'AvaWebRPT_Url', 'Url do WS AvaWebRPT.', 1, 'http://127.0.0.1:8091/dratevio/ediws/WebRPT.asmx', 2, 1, 'Exportação Documento', 0, 2, 0, now()),
       (35, 'EDIWS_RaizUrl', 'Endereço onde está instalado o EDIWS.', 1, 'http://127.0.0.1:8091/', 2, 1, 'Exportação Documento', 0, 2, 0, now())
ON CONFLICT DO NOTHING;
