-- ZaldeTor (serviço 14), threads de integração: colunas que as filas do PEF leem e os pedidos da cotação eletrônica
-- (99Kote) entregues.

-- Situação do contrato de frete na transmissão (0 não enviado, 1 erro; as demais o EDIWS grava) e o tipo de inclusão
-- que processarSomenteTipoInclusaoEspecifica filtra.
ALTER TABLE pagamentoeletronicofrete
    ADD COLUMN situacao     integer NOT NULL DEFAULT 0,
    ADD COLUMN tipoinclusao integer NOT NULL DEFAULT 0;

-- Valor e vencimento da parcela, que a conta a pagar composta do contrato recebe.
ALTER TABLE pagamentoeletronicofrete_parcela
    ADD COLUMN valor        numeric(15,2) NOT NULL DEFAULT 0,
    ADD COLUMN dtvencimento timestamp;

-- Pedidos do portal de compras (99Kote) cuja mercadoria foi entregue (dtentrega) e que o portal ainda não marcou como
-- entregues (situacaoentregaportal 1; o EDIWS grava 2), até 3 tentativas.
CREATE FUNCTION fnc_cotacaoeletronica_retorna_pedidosentregue()
RETURNS TABLE (grupo integer, empresa integer, idpropostacotacaoeletronica integer, codigopedido text, filial integer, unidade integer,
               diferenciadornumeroordemcompra integer, numeroordemcompra bigint)
LANGUAGE sql STABLE AS $$
    SELECT p.grupo, p.empresa, p.id::integer, p.codigopedido, p.filial, p.unidade, p.diferenciadornumeroordemcompra, p.numeroordemcompra
      FROM cotacaoeletronica_proposta p
     WHERE p.dtentrega IS NOT NULL AND p.codigopedido IS NOT NULL AND p.situacaoentregaportal = 1 AND p.qtdtentativasentregaautomatico < 3
     ORDER BY p.grupo, p.empresa, p.id;
$$;

-- Ocorrências do Fusion (obtemEventos): o pedido ERP é a chave do CT-e (grupo-empresa-filial-unidade-diferenciador-série-
-- número) e o evento, com a data e hora locais, é gravado como as ocorrências das plataformas (ocorrencia_integracaoplataforma).
CREATE SCHEMA dratevioi;
CREATE FUNCTION dratevioi.fnc_ocorrencia_processar_integracaofusion(p_usuario integer, p_grupo integer, p_empresa integer, p_seqpedidoerp text,
    p_tipo text, p_datahora text, p_p7 integer, p_p8 integer, p_json text)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE sql AS $$
    SELECT * FROM fnc_ocorrencia_processar_integracaoplataforma(p_usuario, p_grupo, p_empresa, p_seqpedidoerp, p_tipo::integer,
        (p_datahora::timestamp AT TIME ZONE 'America/Sao_Paulo')::text, p_p7, p_p8, p_json);
$$;

-- Vínculo das NF-e baixadas de uma unidade de manuseio do Mercado Livre às coletas: cada NF-e (modelo 55) ainda sem registro
-- vai para a fila da geração automática de coletas (gerarcoletaautomatico, situação 1), até p_qtd por chamada; docpendente
-- diz se ficaram NF-e para a chamada seguinte.
CREATE FUNCTION fnc_integracaomercadolivre_processar(p_usuario integer, p_id bigint, p_qtd integer)
RETURNS TABLE (erro boolean, mensagem text, docpendente boolean) LANGUAGE plpgsql AS $$
DECLARE
    u          record;
    v_vinculos integer;
    v_restam   integer;
BEGIN
    SELECT * INTO u FROM integracaomercadolivre i WHERE i.id = p_id;
    IF NOT FOUND OR NOT EXISTS (SELECT 1 FROM integracaomercadolivre_detalhedocumento d WHERE d.idintegmerclivre = p_id AND d.situacaodownloadxml = 2
                                   AND substr(d.chaveacesso, 21, 2) = '55') THEN
        RETURN QUERY SELECT true, format('Unidade de manuseio %s sem NF-e baixada para vincular à coleta.', p_id), false;
        RETURN;
    END IF;
    INSERT INTO gerarcoletaautomatico (id, situacao, grupo, empresa, filial, unidade, chaveacesso, codigousuario)
    SELECT fnc_sequence('public.gerarcoletaautomatico', NULL, NULL, NULL, NULL, NULL, NULL), 1, u.grupo, u.empresa, u.filial, 1, n.chaveacesso, p_usuario
      FROM (SELECT DISTINCT d.chaveacesso FROM integracaomercadolivre_detalhedocumento d
             WHERE d.idintegmerclivre = p_id AND d.situacaodownloadxml = 2 AND substr(d.chaveacesso, 21, 2) = '55'
               AND NOT EXISTS (SELECT 1 FROM gerarcoletaautomatico g WHERE g.chaveacesso = d.chaveacesso)
             ORDER BY d.chaveacesso LIMIT greatest(p_qtd, 1)) n;
    GET DIAGNOSTICS v_vinculos = ROW_COUNT;
    SELECT count(DISTINCT d.chaveacesso) INTO v_restam FROM integracaomercadolivre_detalhedocumento d
     WHERE d.idintegmerclivre = p_id AND d.situacaodownloadxml = 2 AND substr(d.chaveacesso, 21, 2) = '55'
       AND NOT EXISTS (SELECT 1 FROM gerarcoletaautomatico g WHERE g.chaveacesso = d.chaveacesso);
    RETURN QUERY SELECT false, format('%s NF-e da unidade de manuseio %s na fila de coletas.', v_vinculos, p_id), v_restam > 0;
END;
$$;
