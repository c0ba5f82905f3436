-- Google Maps (geocodificação e rotas), rastreadoras (Sascar, Autotrac), gerenciamento de temperatura (Neokohm) e
-- pendências de IPVA/DPVAT (Smartec). Os endereços iniciais são os dos substitutos (stubs/Substitutos) em 127.0.0.1:8091.

-- Configuração da API do Google: chave e endereços das APIs Geocode e Directions (sem /xml ou /json no fim).
CREATE TABLE googleapigeocode (
    id                     integer PRIMARY KEY,
    ativo                  integer NOT NULL DEFAULT 1,
    urlgoogleapigeocode    text NOT NULL,
    urlgoogleapidirections text NOT NULL,
    chaveapigoogle         text,
    qtdconsulta            bigint NOT NULL DEFAULT 0,
    dtultimaconsulta       timestamp
);

INSERT INTO googleapigeocode (id, urlgoogleapigeocode, urlgoogleapidirections)
VALUES (1, 'http://127.0.0.1:8091/maps.googleapis.com/maps/api/geocode', 'http://127.0.0.1:8091/maps.googleapis.com/maps/api/directions');

-- A configuração ativa, ou erro quando não há nenhuma.
CREATE FUNCTION fnc_googleapigeocode_retornar(p_nomeservicowindows integer, p_incluirlogchamada integer, p_exibirexcecaoservico integer)
RETURNS TABLE (erro boolean, mensagem text, idgoogleapigeocode integer, urlgoogleapigeocode text, chaveapigoogle text, urlgoogleapidirections text)
LANGUAGE sql AS $$
    (SELECT false, NULL::text, g.id, g.urlgoogleapigeocode, g.chaveapigoogle, g.urlgoogleapidirections
       FROM googleapigeocode g WHERE g.ativo = 1 ORDER BY g.id LIMIT 1)
    UNION ALL
    SELECT true, 'Processo Abortado! Nenhuma configuração ativa do Google APIGeocode.', NULL, NULL, NULL, NULL
     WHERE NOT EXISTS (SELECT 1 FROM googleapigeocode WHERE ativo = 1);
$$;

-- Conta uma consulta feita com a configuração.
CREATE FUNCTION fnc_googleapigeocode_processar(p_nomeservicowindows integer, p_incluirlogchamada integer, p_exibirexcecaoservico integer,
    p_idgoogleapigeocode integer, p_nomeservico text, p_nomemetodo text, p_chaveapigoogle text, p_nomemaquina text)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE googleapigeocode SET qtdconsulta = qtdconsulta + 1, dtultimaconsulta = now() WHERE id = p_idgoogleapigeocode;
    IF FOUND THEN
        RETURN QUERY SELECT false, NULL::text;
    ELSE
        RETURN QUERY SELECT true, 'Processo Abortado! Configuração ' || p_idgoogleapigeocode || ' do Google APIGeocode não encontrada.';
    END IF;
END $$;

-- Rastreadoras: endereço do web service de cada uma (1 Autotrac, 4 Sascar).
INSERT INTO rastreadora_urlwebservice (idrastreadora, urlproducao) VALUES
    (1, 'http://127.0.0.1:8091/aticapi.autotrac-online.com.br'),
    (4, 'http://127.0.0.1:8091/sasintegra.sascar.com.br/SasIntegra/SasIntegraWSService');

-- Senha nova a ativar na Sascar (atualizarSenha) antes da próxima consulta.
ALTER TABLE rastreadora_configuracao ADD COLUMN novasenha text;

-- Macros dos teclados da rastreadora, como a rastreadora as devolveu na última consulta (ativo = 1).
CREATE TABLE rastreadora_macro (
    idrastreadora integer NOT NULL,
    idmacro       integer NOT NULL,
    nome          text,
    ativo         integer NOT NULL DEFAULT 1,
    dtalt         timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (idrastreadora, idmacro)
);

-- Dados de acesso à Sascar: endereço, usuário e senhas da configuração e o proxy da empresa.
CREATE FUNCTION fnc_geradados_macrorastreadora(p_grupo integer, p_empresa integer, p_idrastreadora integer)
RETURNS TABLE (erro boolean, mensagem text, urlproducao text, usuario text, senha text, novasenha text, enderecoservidorproxy text,
    portaservidorproxy integer, usuarioservidorproxy text, senhaservidorproxy text, idrastreadoraconfiguracao integer)
LANGUAGE sql AS $$
    SELECT false, NULL::text, u.urlproducao, c.usuario, c.senha, c.novasenha, e.enderecoservidorproxy,
           e.portaservidorproxy, e.usuarioservidorproxy, e.senhaservidorproxy, c.id::integer
      FROM rastreadora_configuracao c
      LEFT JOIN rastreadora_urlwebservice u ON u.idrastreadora = c.idrastreadora
      LEFT JOIN empresa_configuracao e ON e.grupo = c.grupo AND e.empresa = c.empresa
     WHERE c.grupo = p_grupo AND c.empresa = p_empresa AND c.idrastreadora = p_idrastreadora
    UNION ALL
    SELECT true, 'Configurações da rastreadora ' || p_idrastreadora || ' não encontradas (grupo ' || p_grupo || ', empresa ' || p_empresa || ').',
           NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL
     WHERE NOT EXISTS (SELECT 1 FROM rastreadora_configuracao
                        WHERE grupo = p_grupo AND empresa = p_empresa AND idrastreadora = p_idrastreadora);
$$;

-- Grava uma macro devolvida pela rastreadora; na primeira da consulta, as anteriores ficam inativas.
CREATE FUNCTION fnc_processa_macrosrastreadora(p_idrastreadora integer, p_idmacro integer, p_nome text, p_primeiraexecucao boolean)
RETURNS TABLE (erro boolean) LANGUAGE plpgsql AS $$
BEGIN
    IF p_primeiraexecucao THEN
        UPDATE rastreadora_macro SET ativo = 0, dtalt = now() WHERE idrastreadora = p_idrastreadora;
    END IF;
    INSERT INTO rastreadora_macro (idrastreadora, idmacro, nome) VALUES (p_idrastreadora, p_idmacro, p_nome)
    ON CONFLICT (idrastreadora, idmacro) DO UPDATE SET nome = EXCLUDED.nome, ativo = 1, dtalt = now();
    RETURN QUERY SELECT false;
END $$;

-- A senha nova passa a ser a senha da configuração.
CREATE FUNCTION fnc_atualizasenha_rastreadoraconfiguracao(p_idrastreadoraconfiguracao integer, p_novasenha text)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE rastreadora_configuracao SET senha = p_novasenha, novasenha = NULL WHERE id = p_idrastreadoraconfiguracao;
    IF FOUND THEN
        RETURN QUERY SELECT false, NULL::text;
    ELSE
        RETURN QUERY SELECT true, 'Configuração da rastreadora ' || p_idrastreadoraconfiguracao || ' não encontrada.';
    END IF;
END $$;

-- Eventos recebidos das rastreadoras (posição e valor lido, por exemplo a temperatura do baú).
CREATE TABLE rastreadora_evento (
    grupo                      integer NOT NULL,
    empresa                    integer NOT NULL,
    veiculo                    text NOT NULL,
    codigoevento               text NOT NULL,
    dthoraevento               timestamp NOT NULL,
    latitude                   numeric,
    longitude                  numeric,
    valorevento                numeric,
    idgerenciamentotemperatura bigint,
    dtinc                      timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (veiculo, codigoevento, dthoraevento)
);

-- Registra o evento; o mesmo evento (veículo, código e hora) lido de novo não se repete.
CREATE FUNCTION fnc_rastreadora_processarevento(p_grupo integer, p_empresa integer, p_veiculo text, p_codigoevento text, p_dthoraevento text,
    p_latitude numeric, p_longitude numeric, p_valorevento numeric, p_idgerenciamentotemperatura bigint)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE sql AS $$
    INSERT INTO rastreadora_evento (grupo, empresa, veiculo, codigoevento, dthoraevento, latitude, longitude, valorevento, idgerenciamentotemperatura)
    VALUES (p_grupo, p_empresa, p_veiculo, p_codigoevento, p_dthoraevento::timestamp, p_latitude, p_longitude, p_valorevento, p_idgerenciamentotemperatura)
    ON CONFLICT DO NOTHING;
    SELECT false, NULL::text;
$$;

-- Gerenciadoras de temperatura: 1 Neokohm (o token fica em gerenciadoratemperatura_configuracao, id 1).
INSERT INTO gerenciadoratemperatura (id, descricao) VALUES (1, 'Neokohm');

-- Dados da carga enviados à gerenciadora de temperatura.
ALTER TABLE gerenciamentotemperatura
    ADD COLUMN numcarga       text,
    ADD COLUMN datainicial    timestamp,
    ADD COLUMN datafinal      timestamp,
    ADD COLUMN tempminima     numeric,
    ADD COLUMN tempmaxima     numeric,
    ADD COLUMN temperaturacet numeric,
    ADD COLUMN seca           text NOT NULL DEFAULT 'N',
    ADD COLUMN observacao     text;

-- Cidades de origem (tipo 1) e de destino (tipo 2) da carga.
CREATE TABLE gerenciamentotemperatura_local (
    idgerenciamentotemperatura bigint NOT NULL,
    tipo                       integer NOT NULL CHECK (tipo IN (1, 2)),
    sequencia                  integer NOT NULL,
    cidade                     text NOT NULL,
    uf                         text NOT NULL,
    PRIMARY KEY (idgerenciamentotemperatura, tipo, sequencia)
);

CREATE FUNCTION fnc_gerenciamentotemperatura_locais(p_id bigint, p_tipo integer)
RETURNS text LANGUAGE sql AS $$
    SELECT json_agg(json_build_object('cidade', cidade, 'uf', uf) ORDER BY sequencia)::text
      FROM gerenciamentotemperatura_local WHERE idgerenciamentotemperatura = p_id AND tipo = p_tipo;
$$;

-- Dados para o envio de um gerenciamento à gerenciadora (origens e destinos em JSON).
CREATE FUNCTION fnc_gerenciamentotemperatura_retornadados_enviartemperatura(p_id bigint)
RETURNS TABLE (erro boolean, mensagem text, datafinal timestamp, datainicial timestamp, placa text, numcarga text, tempminima text,
    tempmaxima text, temperaturacet text, seca text, observacao text, origens text, destinos text)
LANGUAGE sql AS $$
    SELECT false, NULL::text, g.datafinal, g.datainicial, g.placa, g.numcarga, g.tempminima::text, g.tempmaxima::text,
           g.temperaturacet::text, g.seca, g.observacao, fnc_gerenciamentotemperatura_locais(g.id, 1), fnc_gerenciamentotemperatura_locais(g.id, 2)
      FROM gerenciamentotemperatura g WHERE g.id = p_id
    UNION ALL
    SELECT true, 'Processo Abortado! Gerenciamento de temperatura ' || p_id || ' não encontrado.', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL
     WHERE NOT EXISTS (SELECT 1 FROM gerenciamentotemperatura WHERE id = p_id);
$$;

-- Dados para atualizar um gerenciamento aprovado; fimcarga quando há evento de encerramento (tipo 2) pendente (situação 1).
CREATE FUNCTION fnc_gerenciamentotemperatura_retornadados_atualizartemperatura(p_id bigint)
RETURNS TABLE (erro boolean, mensagem text, datafinal timestamp, datainicial timestamp, iniciocarga text, fimcarga boolean, placa text, numcarga text,
    tempminima text, tempmaxima text, temperaturacet text, seca text, origens text, destinos text)
LANGUAGE sql AS $$
    SELECT false, NULL::text, g.datafinal, g.datainicial, to_char(g.datainicial, 'DD/MM/YYYY HH24:MI'),
           EXISTS (SELECT 1 FROM gerenciamentotemperatura_evento e WHERE e.idgerenciamentotemperatura = g.id AND e.tipoevento = 2 AND e.situacao = 1),
           g.placa, g.numcarga, g.tempminima::text, g.tempmaxima::text, g.temperaturacet::text, g.seca,
           fnc_gerenciamentotemperatura_locais(g.id, 1), fnc_gerenciamentotemperatura_locais(g.id, 2)
      FROM gerenciamentotemperatura g WHERE g.id = p_id
    UNION ALL
    SELECT true, 'Processo Abortado! Gerenciamento de temperatura ' || p_id || ' não encontrado.', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL
     WHERE NOT EXISTS (SELECT 1 FROM gerenciamentotemperatura WHERE id = p_id);
$$;

-- IPVA e DPVAT devolvidos pela gerenciadora documental: o id de cada registro novo vem de uma sequence (id = 0 na inclusão).
CREATE SEQUENCE gerenciadoradocumentalveiculo_ipva_id_seq;
CREATE SEQUENCE gerenciadoradocumentalveiculo_dpvat_id_seq;

CREATE FUNCTION fnc_trg_id_sequencia() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
    IF NEW.id = 0 THEN
        NEW.id := nextval(TG_TABLE_NAME || '_id_seq');
    END IF;
    RETURN NEW;
END $$;

CREATE TRIGGER trg_id BEFORE INSERT ON gerenciadoradocumentalveiculo_ipva FOR EACH ROW EXECUTE FUNCTION fnc_trg_id_sequencia();
CREATE TRIGGER trg_id BEFORE INSERT ON gerenciadoradocumentalveiculo_dpvat FOR EACH ROW EXECUTE FUNCTION fnc_trg_id_sequencia();

-- IPVA (p_tipo 1; p_indicador 1 cota, 2 cota única com desconto, 3 sem desconto) ou DPVAT (p_tipo 2) já gravado para o
-- Renavam com o vencimento.
CREATE FUNCTION fnc_consulta_ipvadpvat(p_codigorenavam text, p_dtvencimento timestamp, p_tipo integer, p_indicador integer)
RETURNS TABLE (existeipvadpvat boolean, idipvadpvat integer) LANGUAGE plpgsql AS $$
DECLARE
    v_id bigint;
BEGIN
    IF p_tipo = 1 THEN
        SELECT i.id INTO v_id
          FROM gerenciadoradocumentalveiculo_ipva i
          JOIN gerenciadoradocumentalveiculo g ON g.id = i.idgerenciadoradocumentalveiculo
         WHERE g.codigorenavam = p_codigorenavam
           AND CASE p_indicador WHEN 1 THEN i.vencimentocota WHEN 2 THEN i.vencimentocotaunica ELSE i.vencimentocotaunicasemdesconto END = p_dtvencimento
         LIMIT 1;
    ELSE
        SELECT d.id INTO v_id
          FROM gerenciadoradocumentalveiculo_dpvat d
          JOIN gerenciadoradocumentalveiculo g ON g.id = d.idgerenciadoradocumentalveiculo
         WHERE g.codigorenavam = p_codigorenavam AND d.dtvencimento = p_dtvencimento
         LIMIT 1;
    END IF;
    RETURN QUERY SELECT v_id IS NOT NULL, v_id::integer;
END $$;
