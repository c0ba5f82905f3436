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
-- número) e o evento é gravado como as ocorrências das plataformas (ocorrencia_integracaoplataforma).
CREATE SCHEMA dratevioi;
CREATE FUNCTION dratevioi.fnc_ocorrencia_processar_integracaofusion(p_usuario integer, p_grupo integer, p_empresa integer, p_seqpedidoerp text,
    p_tipo text, p_datahora text, p_p7 integer, p_p8 integer, p_json text)
RETURNS TABLE (erro boolean, mensagem text) LANGUAGE sql AS $$
    SELECT * FROM fnc_ocorrencia_processar_integracaoplataforma(p_usuario, p_grupo, p_empresa, p_seqpedidoerp, p_tipo::integer, p_datahora, p_p7, p_p8, p_json);
$$;
