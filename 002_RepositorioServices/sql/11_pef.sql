-- Pagamento eletrônico de frete (PEF) e adiantamento de frota própria junto às administradoras (GPS/Pamcard, Target,
-- Extratta): dados do contrato lidos pelas funções fnc_pef_adiantamento_frotapropria_select*, endereços dos web services
-- das administradoras (os substitutos em 127.0.0.1, stubs/Substitutos) e a tradução das situações de pagamento.

-- Dados do contrato de frete que só as funções abaixo leem.
ALTER TABLE pagamentoeletronicofrete
    ADD COLUMN veiculo                          text,
    ADD COLUMN carreta1                         text,
    ADD COLUMN carreta2                         text,
    ADD COLUMN carreta3                         text,
    ADD COLUMN categoriaveiculo                 text,
    ADD COLUMN cnpjcpfcodigomotorista           text,
    ADD COLUMN cnpjcpfcodigoremetente           text,
    ADD COLUMN cnpjcpfcodigodestinatario        text,
    ADD COLUMN cnpjcpfcodigopagadorfrete        text,
    ADD COLUMN cnpjcpfcodigofavorecidoadiantamento text,
    ADD COLUMN numerocartaoadiantamento         text,
    ADD COLUMN documentoviagem                  text,
    ADD COLUMN observacao                       text,
    ADD COLUMN dtprevisaosaida                  timestamp,
    ADD COLUMN dtprevisaochegada                timestamp,
    ADD COLUMN paisorigem                       text,
    ADD COLUMN uforigem                         text,
    ADD COLUMN cidadeorigem                     text,
    ADD COLUMN paisdestino                      text,
    ADD COLUMN ufdestino                        text,
    ADD COLUMN cidadedestino                    text,
    ADD COLUMN valortotalfrete                  numeric(15,2) NOT NULL DEFAULT 0,
    ADD COLUMN valortotalinss                   numeric(15,2) NOT NULL DEFAULT 0,
    ADD COLUMN valortotalirrf                   numeric(15,2) NOT NULL DEFAULT 0,
    ADD COLUMN valortotalsestsenat              numeric(15,2) NOT NULL DEFAULT 0,
    ADD COLUMN pesototalcarga                   numeric(15,3) NOT NULL DEFAULT 0,
    ADD COLUMN integracao                       integer NOT NULL DEFAULT 1,   -- 1 cartão do favorecido, 2 somente condutor
    ADD COLUMN tipoefetivacao                   integer NOT NULL DEFAULT 1,   -- 1 automática, 2 manual
    ADD COLUMN roteirizarvalepedagio            integer NOT NULL DEFAULT 2,
    ADD COLUMN caminhovalepedagio               text,
    ADD COLUMN idavoltavalepedagio              integer NOT NULL DEFAULT 2;

ALTER TABLE contaapagar
    ADD COLUMN valor        numeric(15,2) NOT NULL DEFAULT 0,
    ADD COLUMN dtvencimento timestamp;

ALTER TABLE pagamentoeletronicofrete_parcela
    ADD COLUMN tipocalculo            integer NOT NULL DEFAULT 0,   -- 0 adiantamento, 1 complemento, 2 saldo
    ADD COLUMN tipoefetivacao         integer NOT NULL DEFAULT 1,   -- 1 automática, 2 manual
    ADD COLUMN situacao               integer NOT NULL DEFAULT 1,   -- situação interna: 1 pendente, 3 paga, 4 cancelada
    ADD COLUMN situacaoadministradora text;

-- Documentos (CT-e, NF-e, ...) transportados na viagem do contrato.
CREATE TABLE pagamentoeletronicofrete_documento (
    grupo                    integer NOT NULL,
    empresa                  integer NOT NULL,
    sequencia                bigint NOT NULL,
    sequenciadocumento       integer NOT NULL,
    tipodocumento            integer NOT NULL DEFAULT 0,   -- 0 CT-e, 1 NF-e, 2 NFS-e, 3 NF avulsa
    serie                    integer NOT NULL DEFAULT 0,
    numero                   text,
    peso                     numeric(15,3) NOT NULL DEFAULT 0,
    valormercadoria          numeric(15,2) NOT NULL DEFAULT 0,
    quantidade               integer,
    codigonaturezamercadoria bigint NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, sequencia, sequenciadocumento)
);

-- O contrato de frete com o que as administradoras pedem: contratante (filial do contrato e a matriz, a filial com o
-- mesmo CNPJ raiz marcada como matriz), veículos e proprietários, motorista, valores, cartão e rota.
CREATE FUNCTION fnc_pef_adiantamento_frotapropria_select(p_grupo integer, p_empresa integer, p_sequenciapef numeric)
RETURNS TABLE (codigoadministradora integer, grupo integer, empresa integer, sequenciapef bigint, filial integer, unidade integer,
               cnpjfilialmatriz text, cnpjfilialcontratante text, razaosocialcontratante text, filialcontratanteexterior integer,
               cnpjcpfcodigoremetente text, cnpjcpfcodigodestinatario text, cnpjcpfcodigopagadorfrete text,
               veiculo text, proprietarioveiculo text, nomeproprietarioveiculo text, numerorntrcproprietarioveiculo text,
               carreta1 text, proprietariocarreta1 text, carreta2 text, proprietariocarreta2 text, carreta3 text, proprietariocarreta3 text,
               categoriaveiculo text, cnpjcpfcodigomotorista text, idviagemadministradora text,
               dtinclusaopagamentoeletronicofrete timestamp, dtprevisaosaida timestamp, dtprevisaochegada timestamp, documentoviagem text,
               valortotalfrete numeric, valortotalinss numeric, valortotalirrf numeric, valortotalsestsenat numeric, pesototalcarga numeric,
               integracao integer, tipoefetivacaopef integer, numerocartaoadiantamento text, cnpjcpfcodigofavorecidoadiantamento text,
               observacao text, codigoibgecidadeorigem integer, paisorigem text, uforigem text, cidadeorigem text,
               codigoibgecidadedestino integer, paisdestino text, ufdestino text, cidadedestino text,
               roteirizarvalepedagio integer, caminhovalepedagio text, idavoltavalepedagio integer)
LANGUAGE sql STABLE AS $$
    SELECT p.administradorapef, p.grupo, p.empresa, p.sequencia, p.filial, p.unidade,
           coalesce((SELECT m.cnpj FROM filial m WHERE m.matriz = 1 AND left(m.cnpj, 8) = left(f.cnpj, 8) ORDER BY m.codigo LIMIT 1), f.cnpj),
           f.cnpj, cf.razaosocial, CASE WHEN coalesce(f.pais, 'BRA') NOT IN ('BR', 'BRA') THEN 1 ELSE 0 END,
           p.cnpjcpfcodigoremetente, p.cnpjcpfcodigodestinatario, p.cnpjcpfcodigopagadorfrete,
           p.veiculo, v.proprietario, cp.razaosocial, cp.numerorntrc,
           p.carreta1, (SELECT c.proprietario FROM veiculo c WHERE c.placa = p.carreta1),
           p.carreta2, (SELECT c.proprietario FROM veiculo c WHERE c.placa = p.carreta2),
           p.carreta3, (SELECT c.proprietario FROM veiculo c WHERE c.placa = p.carreta3),
           p.categoriaveiculo, p.cnpjcpfcodigomotorista, p.idviagemadministradora,
           p.dtinc, p.dtprevisaosaida, p.dtprevisaochegada, p.documentoviagem,
           p.valortotalfrete, p.valortotalinss, p.valortotalirrf, p.valortotalsestsenat, p.pesototalcarga,
           p.integracao, p.tipoefetivacao, p.numerocartaoadiantamento, p.cnpjcpfcodigofavorecidoadiantamento,
           p.observacao,
           (SELECT c.codigoibge FROM cidade_parametro c WHERE c.pais = p.paisorigem AND c.uf = p.uforigem AND c.nome = p.cidadeorigem),
           p.paisorigem, p.uforigem, p.cidadeorigem,
           (SELECT c.codigoibge FROM cidade_parametro c WHERE c.pais = p.paisdestino AND c.uf = p.ufdestino AND c.nome = p.cidadedestino),
           p.paisdestino, p.ufdestino, p.cidadedestino,
           p.roteirizarvalepedagio, p.caminhovalepedagio, p.idavoltavalepedagio
      FROM pagamentoeletronicofrete p
      LEFT JOIN filial f ON f.grupo = p.grupo AND f.empresa = p.empresa AND f.codigo = p.filial
      LEFT JOIN cadastro cf ON cf.codigo = f.cnpj
      LEFT JOIN veiculo v ON v.placa = p.veiculo
      LEFT JOIN cadastro cp ON cp.codigo = v.proprietario
     WHERE p.grupo = p_grupo AND p.empresa = p_empresa AND p.sequencia = p_sequenciapef;
$$;

-- Parcelas do contrato (as contas a pagar ligadas a ele), na ordem do id da parcela; p_tipo 1: só as de adiantamento de
-- frota própria (tipodocumentoorigem 51).
CREATE FUNCTION fnc_pef_adiantamento_frotapropria_select_parcelas(p_grupo integer, p_empresa integer, p_sequenciapef numeric, p_tipo integer)
RETURNS TABLE (tipocalculo integer, idparcelapef bigint, valor numeric, dtvencimento timestamp, tipoefetivacaoparcela integer,
               sequencialparcela integer, situacaopefadministradora text, situacaopefinterno integer,
               grupo integer, empresa integer, filial integer, unidade integer, sequenciacontaapagar bigint, idparcelaadministradora bigint)
LANGUAGE sql STABLE AS $$
    SELECT pp.tipocalculo, c.idparcelapef, c.valor, c.dtvencimento, pp.tipoefetivacao,
           (row_number() OVER (ORDER BY c.idparcelapef, c.sequencia))::integer, pp.situacaoadministradora, pp.situacao,
           c.grupo, c.empresa, c.filial, c.unidade, c.sequencia, nullif(pp.idparcelaadministradora, '')::bigint
      FROM contaapagar c
      JOIN pagamentoeletronicofrete_parcela pp
        ON pp.grupo = c.grupo AND pp.empresa = c.empresa AND pp.sequencia = c.sequenciapef AND pp.numerodocumentoorigem = c.sequencia
     WHERE c.grupo = p_grupo AND c.empresa = p_empresa AND c.sequenciapef = p_sequenciapef
       AND (p_tipo <> 1 OR c.tipodocumentoorigem = 51)
     ORDER BY c.idparcelapef, c.sequencia;
$$;

-- Documentos da viagem do contrato.
CREATE FUNCTION fnc_pef_adiantamento_frotapropria_select_documentos(p_grupo integer, p_empresa integer, p_sequenciapef numeric)
RETURNS TABLE (tipodocumento integer, seriesigla integer, numero text, peso numeric, valormercadoria numeric,
               sequencialdocumento text, quantidade integer, codigonaturezamercadoria bigint)
LANGUAGE sql STABLE AS $$
    SELECT d.tipodocumento, d.serie, d.numero, d.peso, d.valormercadoria, d.sequenciadocumento::text, d.quantidade, d.codigonaturezamercadoria
      FROM pagamentoeletronicofrete_documento d
     WHERE d.grupo = p_grupo AND d.empresa = p_empresa AND d.sequencia = p_sequenciapef
     ORDER BY d.sequenciadocumento;
$$;

-- Web services das administradoras (operação 1: integração do adiantamento): os substitutos em 127.0.0.1.
INSERT INTO administradorapef_urlwebservice (codigo, operacao, urlwebserviceproducao, urlwebservicehomologacao) VALUES
    (0,   1, 'http://127.0.0.1:8091/sistemapamcard/services/WSTransacional', 'http://127.0.0.1:8091/sistemapamcard/services/WSTransacional'),
    (173, 1, 'http://127.0.0.1:8091/TMSFrete/v2/FreteTMSService.svc', 'http://127.0.0.1:8091/TMSFrete/v2/FreteTMSService.svc'),
    (2,   1, 'http://127.0.0.1:8091/extratta/api/', 'http://127.0.0.1:8091/extratta/api/');

-- Situação do pagamento na administradora (tipo 2, versão 1.0) para a situação interna da parcela
-- (1 pendente, 3 paga, 4 cancelada). Target: 1 aguardando processamento, 2 processada, 3 cancelada.
-- Extratta: 0 aberto, 1 baixado, 2 aguardando liberação, 3 cancelado.
INSERT INTO administradorapef_situacao (codigo, tipo, codigosituacao, versao, codigosituacaointerna) VALUES
    (173, 2, '1', '1.0', 1), (173, 2, '2', '1.0', 3), (173, 2, '3', '1.0', 4),
    (2,   2, '0', '1.0', 1), (2,   2, '1', '1.0', 3), (2,   2, '2', '1.0', 1), (2, 2, '3', '1.0', 4);
