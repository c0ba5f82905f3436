-- Exemplo do README (FensaBex): empresa 1702/1 com filial em GO e um registro pendente de cada tipo que o serviço processa.
-- NF-e recebidas 1 a 7 (xmldocumentoeletronico, tipo 12) do fornecedor de Goiânia para capitais de Cidades.cs; a NF-e 8 só no
-- XML do WMS. Registros de geração automática: 170201 (coleta 601: CT-e das NF-e 1 e 2, transporte, MIC e programação de
-- embarque com rotograma), 170202 (carregamento da NF-e 3: CT-e do XML, manifesto, MDF-e, redespacho, afretamento,
-- gerenciamento de risco e PEF, em turnos seguidos) e 170203 (CT-e da NF-e 4 do cliente).
DELETE FROM empresa WHERE grupo = 1702; DELETE FROM filial WHERE grupo = 1702; DELETE FROM coleta WHERE grupo = 1702;
DELETE FROM xmldocumentoeletronico WHERE grupo = 1702; DELETE FROM gerarcoletaautomatico WHERE grupo = 1702;
DELETE FROM gerardocumentoautomatico WHERE grupo = 1702; DELETE FROM manifestacaodestinatario WHERE grupo = 1702;
DELETE FROM manifestacaodestinatario_parametro WHERE grupo = 1702; DELETE FROM xmlemissaonotafiscalentrada WHERE sequencia IN (170201, 170202);
DELETE FROM xmlimportacaoautomaticawms WHERE grupo = 1702; DELETE FROM fatura WHERE grupo = 1702; DELETE FROM fatura_baixalote WHERE grupo = 1702;
DELETE FROM fatura_baixalote_fatura WHERE idbaixalote = 170201; DELETE FROM despesaoperacional WHERE grupo = 1702;
DELETE FROM filadespesaoperacional WHERE iddespesaoperacional = 170201; DELETE FROM filaexecucaoscript WHERE idprocesso = 170201;

INSERT INTO empresa (grupo, codigo, nome) VALUES (1702, 1, 'TRANSPORTES EXEMPLO FENSABEX');
INSERT INTO filial (grupo, empresa, codigo, cnpj, ativoinativo, pais, uf, matriz) VALUES (1702, 1, 1, '21010001000197', 1, 'BRA', 'GO', 1);

INSERT INTO xmldocumentoeletronico (grupo, empresa, filial, sequencia, tipodocumento, chaveacesso, operacao, conteudoxml)
SELECT 1702, 1, 1, i, 12, c, 1, format('<nfeProc xmlns="http://www.portalfiscal.inf.br/nfe" versao="4.00"><NFe><infNFe Id="NFe%s" versao="4.00">'
       || '<ide><serie>1</serie><nNF>%s</nNF><dhEmi>2026-03-02T10:00:00-03:00</dhEmi></ide>'
       || '<emit><CNPJ>33044455000168</CNPJ><enderEmit><xMun>GOIANIA</xMun><UF>GO</UF></enderEmit></emit>'
       || '<dest><CNPJ>45997418000153</CNPJ><enderDest><xMun>%s</xMun><UF>%s</UF></enderDest></dest>'
       || '<total><ICMSTot><vNF>%s.00</vNF><vFrete>%s.00</vFrete></ICMSTot></total><transp><vol><pesoB>%s.500</pesoB></vol></transp>'
       || '</infNFe></NFe></nfeProc>', c, 1702000 + i, (ARRAY['CAMPO GRANDE', 'CUIABA', 'BRASILIA', 'SAO PAULO', 'CURITIBA', 'BELO HORIZONTE', 'SALVADOR'])[i],
       (ARRAY['MS', 'MT', 'DF', 'SP', 'PR', 'MG', 'BA'])[i], 1000 * i, 100 * i, 200 * i)
  FROM generate_series(1, 7) i, LATERAL (SELECT '5226033304445500016855001' || lpad((1702000 + i)::text, 9, '0') || '1' || lpad(i::text, 8, '0') || '0' AS c) k;

INSERT INTO coleta (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, situacao, dtemissao) VALUES (1702, 1, 1, 1, 0, 1, 601, 1, now());
INSERT INTO gerarcoletaautomatico (id, situacao, grupo, empresa, filial, unidade, chaveacesso, codigousuario, acaoexecutada, grupocoleta, empresacoleta,
    filialcoleta, unidadecoleta, diferenciadornumerocoleta, seriecoleta, numerocoleta)
SELECT 170200 + i, 2, 1702, 1, 1, 1, chaveacesso, 7, 1, 1702, 1, 1, 1, 0, 1, 601 FROM xmldocumentoeletronico, generate_series(1, 2) i WHERE grupo = 1702 AND sequencia = i;
-- NF-e 5: XML recebido, a coleta a gerar
INSERT INTO gerarcoletaautomatico (id, situacao, grupo, empresa, filial, unidade, chaveacesso, codigousuario)
SELECT 170203, 1, 1702, 1, 1, 1, chaveacesso, 7 FROM xmldocumentoeletronico WHERE grupo = 1702 AND sequencia = 5;

INSERT INTO gerardocumentoautomatico (sequencia, tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, usuariocodigoemissor,
    origem, dratevioi, chaveacesso, veiculo, cnpjcpfcodigomotorista, gerarconhecimento, gerartransporte, gerarprogramacaoembarque, gerarmic, gerarmanifesto,
    gerarmdfe, gerarredespacho, gerarafretamento, gerargerenciamentorisco, gerarpef)
VALUES (170201, 27, 1702, 1, 1, 1, 0, 1, 601, 7, 1, 1, NULL, 'FEN1A23', NULL, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0),
       (170202, 23, 1702, 1, 1, 1, NULL, NULL, NULL, 7, 2, 2, (SELECT chaveacesso FROM xmldocumentoeletronico WHERE grupo = 1702 AND sequencia = 3),
        'FEN1B23', '12345678909', 1, 0, 0, 0, 1, 1, 1, 1, 1, 1),
       (170203, 138, 1702, 1, 1, 1, NULL, NULL, 1702004, 7, 1, 1, (SELECT chaveacesso FROM xmldocumentoeletronico WHERE grupo = 1702 AND sequencia = 4),
        NULL, NULL, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0);

-- Nota fiscal de entrada: NF-e 6 pela manifestação do destinatário; NF-e 7 pela fila de emissão; a exclusão pedida da nota da NF-e 6
INSERT INTO manifestacaodestinatario_parametro (grupo, empresa, filial, unidadeimportacaonotafiscalentrada, notafiscalentradaautomaticousuarioemissor, notafiscalentradaautomatico)
VALUES (1702, 1, 1, 1, 7, 1);
INSERT INTO manifestacaodestinatario (sequencia, grupo, empresa, filial, chaveacesso, efetuadordownloadxml)
SELECT 170201, 1702, 1, 1, chaveacesso, 1 FROM xmldocumentoeletronico WHERE grupo = 1702 AND sequencia = 6;
INSERT INTO xmlemissaonotafiscalentrada (sequencia, codigousuario, chaveacesso, situacaoexcluir, situacaoemissao)
SELECT 170201, 7, chaveacesso, 0, 1 FROM xmldocumentoeletronico WHERE grupo = 1702 AND sequencia = 7
UNION ALL SELECT 170202, 7, chaveacesso, 1, 2 FROM xmldocumentoeletronico WHERE grupo = 1702 AND sequencia = 6;

-- XML do WMS com a NF-e 8
INSERT INTO xmlimportacaoautomaticawms (id, grupo, empresa, filial, unidade, conteudoxml)
SELECT 170201, 1702, 1, 1, 1, replace(replace(conteudoxml, '1702001', '1702008'), '00000001' || right(chaveacesso, 1), '00000008' || right(chaveacesso, 1))
  FROM xmldocumentoeletronico WHERE grupo = 1702 AND sequencia = 1;

-- Baixa em lote da fatura 170201; despesa operacional a faturar; fila de scripts (o segundo falha e é tentado duas vezes)
INSERT INTO fatura (sequencia, grupo, empresa, filial, unidade, numero, valorimpressao) VALUES (170201, 1702, 1, 1, 1, 170201, 980.50);
INSERT INTO fatura_baixalote (id, codigousuario, grupo, empresa, filialdocumento, unidadedocumento, filial, unidade) VALUES (170201, 7, 1702, 1, 1, 1, 1, 1);
INSERT INTO fatura_baixalote_fatura VALUES (170201, 170201, 980.50);
INSERT INTO despesaoperacional (id, grupo, empresa, filialdocumento, unidadedocumento, cliente, valor) VALUES (170201, 1702, 1, 1, 1, '11222333000181', 420);
INSERT INTO filadespesaoperacional VALUES (170201, 7);
INSERT INTO filaexecucaoscript (id, situacao, identificadorthread, idprocesso, ordemexecucao, bloquearproximo, sqlcommand, quantidadetentativas) VALUES
    (170201, 1, 'EXEMPLO', 170201, 1, 0, 'UPDATE coleta SET semaforo = semaforo + 1 WHERE grupo = 1702', 1),
    (170202, 1, 'EXEMPLO', 170201, 2, 0, 'UPDATE coleta SET semaforo = 1 / 0 WHERE grupo = 1702', 2);

-- Serviço 10 com todas as filas ligadas e turnos de 1 minuto
INSERT INTO manutencao.gerenciamentoservico (codigoservico, nome, descricao) VALUES (10, 'FensaBex', 'Serviço para gerar documentos automaticamento.') ON CONFLICT DO NOTHING;
INSERT INTO manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, formatoparametro, valorparametro)
SELECT 10, p, CASE WHEN p LIKE 'Habilitar%' THEN 3 ELSE 2 END, CASE WHEN p LIKE 'Habilitar%' THEN 'true' ELSE '1' END
  FROM unnest(ARRAY['HabilitarImportacaoWms', 'HabilitarFaturaBaixa', 'HabilitarDespesaOperacional', 'HabilitarFilaNotaFiscalEntrada', 'HabilitarFilaProcessamentoFilaScripts',
                    'HabilitarGerarColetaAutomatico', 'TempoPadraoProcessamentoWms', 'TempoPadraoProcessamentoFaturaBaixa', 'TempoPadraoProcessamentoDespesaOperacional',
                    'TempoPadraoProcessamentoFilaNFEntrada', 'TempoPadraoProcessamentoNFEntradaMDe', 'TempoPadraoProcessamentoFilaScripts',
                    'TempoPadraoProcessamentoGerarColetaAutomatico']) p
ON CONFLICT (codigoservico, nomeparametro) DO UPDATE SET valorparametro = excluded.valorparametro;
