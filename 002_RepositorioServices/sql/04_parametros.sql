-- Parâmetros iniciais da API SolreZo (serviço 33): o EDIWS é o substituto em 127.0.0.1 (stubs/Substitutos).

INSERT INTO manutencao.gerenciamentoservico (codigoservico, nome, descricao) VALUES (33, 'SolreZo', 'API REST SolreZo.');

INSERT INTO manutencao.gerenciamentoservico_parametro
    (codigoservico, nomeparametro, descricaoparametro, formatoparametro, valorparametro, lista, visivel, agrupador, ordenacao, desabilitarautomaticamente, horasdesabilitarautomaticamente, dtinc)
VALUES (33, 'URLEDIWS', 'Endereço raiz onde está instalado o EDIWS (terminado em /).', 1, 'http://127.0.0.1:8091/', 2, 1, 'EDIWS', 0, 2, 0, now());
