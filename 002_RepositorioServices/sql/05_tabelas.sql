-- Tabelas lidas e gravadas pelas rotinas e pela API (uma por entidade de Repositorio.Entidades.Repositorios).

CREATE TABLE aboutjetclass (
    urlwsimpressao                 text,
    idclientepraxiointegra         bigint,
    usuarioavawsintegracao         text,
    senhaavawsintegracao           text,
    versaosistema                  text,
    releasesistema                 text,
    subreleasesistema              text,
    lcpmanager_url                 text,
    lcpmanager_integrationkey      text,
    urlwspraxiointegra             text,
    dtconsultapraxiointegralicenca timestamp,
    tokenpraxiointegra             text,
    PRIMARY KEY (urlwsimpressao)
);
-- A linha da instalação, que toda instalação tem: o endereço da API (SolreZo.Host.exe); sem cliente, token nem licença.
INSERT INTO aboutjetclass (urlwsimpressao) VALUES ('http://127.0.0.1:8080/SolreZo/');

CREATE TABLE administradorapef_configuracao (
    grupo                                     integer NOT NULL DEFAULT 0,
    empresa                                   integer NOT NULL DEFAULT 0,
    codigo                                    integer NOT NULL DEFAULT 0,
    ambienteemissaopef                        integer NOT NULL DEFAULT 0,
    senhawebservice                           text,
    usuariowebservice                         text,
    numeroserialcertificadodigitalvalepedagio text,
    dtultimaconsultatransacaofinanceira       timestamp,
    PRIMARY KEY (grupo, empresa, codigo)
);

CREATE TABLE administradorapef_situacao (
    codigo                integer NOT NULL DEFAULT 0,
    tipo                  integer NOT NULL DEFAULT 0,
    codigosituacao        text,
    versao                text,
    codigosituacaointerna bigint NOT NULL DEFAULT 0,
    PRIMARY KEY (codigo, tipo, codigosituacao, versao)
);

CREATE TABLE administradorapef_urlwebservice (
    codigo                   bigint NOT NULL DEFAULT 0,
    operacao                 integer NOT NULL DEFAULT 0,
    urlwebserviceproducao    text,
    urlwebservicehomologacao text,
    PRIMARY KEY (codigo, operacao)
);

CREATE TABLE afretamento (
    grupo               integer NOT NULL DEFAULT 0,
    empresa             integer NOT NULL DEFAULT 0,
    filial              integer NOT NULL DEFAULT 0,
    unidade             integer NOT NULL DEFAULT 0,
    diferenciadornumero integer NOT NULL DEFAULT 0,
    numero              integer NOT NULL DEFAULT 0,
    usuarioemissor      bigint NOT NULL DEFAULT 0,
    codigousuario       integer,
    PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, numero)
);

CREATE TABLE apidocumento_retorno (
    envio    text,
    retorno  text,
    operacao text,
    dtinc    timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (envio)
);

CREATE TABLE armazenamentosincronizacao (
    id                                 bigint NOT NULL DEFAULT 0,
    situacao                           integer NOT NULL DEFAULT 0,
    idarquivobinario                   bigint,
    idarquivodigital                   bigint,
    mensagemretorno                    text,
    dtprocessamento                    timestamp NOT NULL DEFAULT now(),
    excluirarquivo                     integer NOT NULL DEFAULT 0,
    idconfiguracaoarmazenamentoorigem  bigint NOT NULL DEFAULT 0,
    idconfiguracaoarmazenamentodestino bigint NOT NULL DEFAULT 0,
    idtipoarquivobinario               integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE arquivobinario (
    id                          bigint NOT NULL DEFAULT 0,
    grupo                       integer NOT NULL DEFAULT 0,
    empresa                     integer NOT NULL DEFAULT 0,
    filial                      integer NOT NULL DEFAULT 0,
    unidade                     integer NOT NULL DEFAULT 0,
    diferenciadornumero         integer NOT NULL DEFAULT 0,
    serie                       integer NOT NULL DEFAULT 0,
    numerosequencia             integer,
    numerosequenciaitem         bigint NOT NULL DEFAULT 0,
    numerosequenciaitemitem     bigint NOT NULL DEFAULT 0,
    tipodocumento               integer,
    tipoarquivo                 integer NOT NULL DEFAULT 0,
    dtinc                       timestamp NOT NULL DEFAULT now(),
    filialdigitado              text,
    unidadedigitado             text,
    nomearquivo                 text,
    extensao                    text,
    tamanho                     integer,
    conteudoarquivo             bytea,
    idconfiguracaoarmazenamento bigint NOT NULL DEFAULT 0,
    caminhoarmazenamento        text,
    processo                    text,
    tipoarmazenamento           integer,
    cnpjcpfcodigoemissor        text,
    dtemissao                   timestamp,
    observacao                  text,
    tipoinclusao                integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE arquivodigital (
    sequencia          bigint NOT NULL DEFAULT 0,
    nometabela         text,
    pktabela           text,
    padrao             integer NOT NULL DEFAULT 0,
    grupo              integer NOT NULL DEFAULT 0,
    empresa            integer NOT NULL DEFAULT 0,
    nomearquivo        text,
    arquivo            bytea,
    tipoarquivodigital integer NOT NULL DEFAULT 0,
    dtarquivo          timestamp NOT NULL DEFAULT now(),
    idarquivobinario   bigint NOT NULL DEFAULT 0,
    observacao         text,
    PRIMARY KEY (sequencia)
);

CREATE TABLE arquivoedi_documento (
    id                        bigint NOT NULL DEFAULT 0,
    idarquivoedi_importado    bigint NOT NULL DEFAULT 0,
    pk                        text,
    valortotal                numeric,
    cnpjcpfcodigoremetente    text,
    cnpjcpfcodigodestinatario text,
    cnpjcpfcodigotomador      text,
    cnpjcpfcodigoexpedidor    text,
    tipocadastro              integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE arquivoedi_importado (
    id                   bigint NOT NULL DEFAULT 0,
    identificadorarquivo text,
    cnpjcpfcodigofornecedor text,
    dtinc                timestamp NOT NULL DEFAULT now(),
    situacaoimportado    integer NOT NULL DEFAULT 0,
    dtimportado          timestamp NOT NULL DEFAULT now(),
    excluido             integer NOT NULL DEFAULT 0,
    nomearquivo          text,
    idimportacaoedi      bigint,
    usuariomarkimportar  integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE arquivoedi_prefatura (
    id                     bigint NOT NULL DEFAULT 0,
    idarquivoedi_importado bigint NOT NULL DEFAULT 0,
    pk                     text,
    vinculocliente         integer NOT NULL DEFAULT 0,
    dtemissao              timestamp,
    seriedocumento         integer NOT NULL DEFAULT 0,
    numerodocumento        integer NOT NULL DEFAULT 0,
    dtemissaodocumento     timestamp,
    chaveacessodocumento   text,
    PRIMARY KEY (id)
);

CREATE TABLE arquivoedi_prefatura_item (
    id                     bigint NOT NULL DEFAULT 0,
    idarquivoedi_importado bigint NOT NULL DEFAULT 0,
    pk                     text,
    fk                     text,
    situacaoimportado      integer NOT NULL DEFAULT 0,
    grupo                  integer NOT NULL DEFAULT 0,
    empresa                integer NOT NULL DEFAULT 0,
    dtemissaonotafiscal    timestamp,
    serienotafiscal        text,
    numeronotafiscal       integer NOT NULL DEFAULT 0,
    chaveacessonfe         text,
    valorfretecliente      numeric NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE auditoriadetalhe_controle (
    tabela          text,
    ultimasequencia bigint NOT NULL DEFAULT 0,
    modificado      boolean NOT NULL DEFAULT false,
    ativo           boolean NOT NULL DEFAULT false,
    schematabela    text,
    PRIMARY KEY (tabela)
);

CREATE TABLE avacorpi_empresa_configuracao (
    grupo             integer NOT NULL DEFAULT 0,
    empresa           integer NOT NULL DEFAULT 0,
    tokenacessoupdocs text,
    PRIMARY KEY (grupo, empresa)
);

CREATE TABLE averbacaoseguro (
    sequencia                     bigint NOT NULL DEFAULT 0,
    tipodocumento                 integer,
    dtemissaodocumento            timestamp NOT NULL DEFAULT now(),
    dtinc                         timestamp NOT NULL DEFAULT now(),
    situacao                      integer NOT NULL DEFAULT 0,
    xmlretorno                    text,
    grupo                         integer NOT NULL DEFAULT 0,
    empresa                       integer NOT NULL DEFAULT 0,
    filialdocumento               integer,
    unidadedocumento              integer,
    diferenciadornumerodocumento  integer,
    seriedocumento                integer,
    numerodocumento               integer,
    evento                        integer NOT NULL DEFAULT 0,
    qtdtentativatransmissao       integer NOT NULL DEFAULT 0,
    usuarioemissor                integer NOT NULL DEFAULT 0,
    cnpjcpfcodigoemissordocumento text,
    PRIMARY KEY (empresa, grupo, sequencia)
);

CREATE TABLE averbacaoseguro_listaerro (
    servicoreprocessarerro   integer NOT NULL DEFAULT 0,
    codigoerroadministradora text,
    PRIMARY KEY (codigoerroadministradora)
);

CREATE TABLE banco_conta_cedente (
    grupo                       integer NOT NULL DEFAULT 0,
    empresa                     integer NOT NULL DEFAULT 0,
    banco                       integer NOT NULL DEFAULT 0,
    agencia                     text NOT NULL,
    conta                       text NOT NULL,
    codigocedente               text NOT NULL,
    modalidadecobranca          text NOT NULL,
    codigoconvenio              text,
    idcadastrointegracao        bigint NOT NULL DEFAULT 0,
    codigooperacao              text,
    codigocarteira              text,
    instrucaoprotesto           text,
    tipodocumento               text,
    gerarnuerodocumentocomposto integer,
    codigodesconto              text,
    percentualvalordesconto     numeric,
    codigojurosmora             text,
    PRIMARY KEY (grupo, empresa, banco, agencia, conta, codigocedente, modalidadecobranca)
);

CREATE TABLE blob_empresa (
    grupo   integer NOT NULL DEFAULT 0,
    codigo  bigint NOT NULL DEFAULT 0,
    arquivo bytea,
    PRIMARY KEY (grupo, codigo)
);

CREATE TABLE cadastro (
    numero                     bigint,
    codigo                     text,
    tipo                       integer,
    inscricaoestadual          text,
    uf                         text,
    razaosocial                text,
    codigointegracao           text,
    codigosistemaexterno       text,
    endereco                   text,
    complemento                text,
    numeroendereco             text,
    codigoibgecidade           integer,
    cidade                     text,
    bairro                     text,
    fone                       text,
    email                      text,
    identidade                 text,
    idOrgaoExpedidorIdentidade bigint,
    sexo                       integer NOT NULL DEFAULT 0,
    celularsemddd              text,
    dddcelular                 text,
    nomemae                    text,
    nomepai                    text,
    dtnascimento               timestamp,
    nomefantasia               text,
    orgaoexpedicaoidentidade   text,
    numerorntrc                text,
    inscricaoinss              text,
    fonesemddd                 text,
    dddfone                    text,
    ufexpedicaoidentidade      text,
    cep                        bigint,
    pais                       text,
    latitude                   numeric,
    longitude                  numeric,
    PRIMARY KEY (codigo)
);

CREATE TABLE cadastro_cartao (
    numero         bigint NOT NULL DEFAULT 0,
    cnpjcpfcodigo  text,
    administradora integer NOT NULL DEFAULT 0,
    padrao         integer NOT NULL DEFAULT 0,
    ativoinativo   integer NOT NULL DEFAULT 0,
    utilizacao     integer NOT NULL DEFAULT 0,
    PRIMARY KEY (numero)
);

CREATE TABLE cadastro_continua (
    cnpjcpfcodigo                     text,
    numeroregistrocarteirahabilitacao text,
    categoriacarteirahabilitacao      text,
    dtvencimentocarteirahabilitacao   text,
    PRIMARY KEY (cnpjcpfcodigo)
);

CREATE TABLE cadastro_vinculo (
    grupo         integer NOT NULL DEFAULT 0,
    empresa       integer NOT NULL DEFAULT 0,
    cnpjcpfcodigo text,
    vinculo       integer NOT NULL DEFAULT 0,
    funcionario   integer NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, cnpjcpfcodigo, vinculo)
);

CREATE TABLE cadastro_vinculo_wms_programacaoinventariorotativo_agendamento (
    sequencia              integer NOT NULL DEFAULT 0,
    dthoraagendamento      timestamp NOT NULL DEFAULT now(),
    dtprocessamento        timestamp,
    gerarinventario        integer NOT NULL DEFAULT 0,
    grupo                  integer NOT NULL DEFAULT 0,
    empresa                integer NOT NULL DEFAULT 0,
    filial                 integer NOT NULL DEFAULT 0,
    unidade                integer NOT NULL DEFAULT 0,
    cnpjcpfcodigo          text,
    vinculo                text,
    diferenciadorsequencia text,
    sequenciaagendamento   text,
    PRIMARY KEY (sequencia)
);

CREATE TABLE cadastrointegracao (
    id                       bigint NOT NULL DEFAULT 0,
    cnpj                     text,
    processo                 integer NOT NULL DEFAULT 0,
    ambiente                 integer NOT NULL DEFAULT 0,
    tipointegracao           integer NOT NULL DEFAULT 0,
    usuario                  text,
    senha                    text,
    token                    text,
    dttokenexpira            timestamp,
    wsoauth2accesstokenurl   text,
    wsoauth2clientid         text,
    wsoauth2clientsecret     text,
    abastecimentotipoproduto text,
    grupo                    integer NOT NULL DEFAULT 0,
    empresa                  integer NOT NULL DEFAULT 0,
    applicationkey           text,
    filial                   integer NOT NULL DEFAULT 0,
    unidade                  integer NOT NULL DEFAULT 0,
    descricao                text,
    wstipoautenticacao       integer NOT NULL DEFAULT 0,
    wsoauth2granttype        integer NOT NULL DEFAULT 0,
    wsoauth2scope            text,
    codigotransportadora     text,
    PRIMARY KEY (id)
);

CREATE TABLE cidade_parametro (
    pais       text,
    uf         text,
    nome       text,
    codigoibge integer,
    PRIMARY KEY (pais, uf, nome)
);

CREATE TABLE coleta (
    grupo                     integer NOT NULL DEFAULT 0,
    empresa                   integer NOT NULL DEFAULT 0,
    filial                    integer NOT NULL DEFAULT 0,
    unidade                   integer NOT NULL DEFAULT 0,
    diferenciadornumero       integer NOT NULL DEFAULT 0,
    serie                     integer NOT NULL DEFAULT 0,
    numero                    integer NOT NULL DEFAULT 0,
    situacao                  integer NOT NULL DEFAULT 0,
    semaforo                  integer NOT NULL DEFAULT 0,
    dtcancelamento            timestamp,
    dtemissao                 timestamp,
    dtbloqueadoservico        timestamp,
    dtinc                     timestamp NOT NULL DEFAULT now(),
    veiculo                   text,
    carreta1                  text,
    carreta2                  text,
    carreta3                  text,
    motorista                 text,
    cnpjcpfcodigoremetente    text,
    cnpjcpfcodigodestinatario text,
    dtcoleta                  timestamp,
    dtentregaprevista         timestamp,
    especie                   text,
    quantidade                integer NOT NULL DEFAULT 0,
    peso                      numeric NOT NULL DEFAULT 0,
    valormercadoria           numeric NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

CREATE TABLE configuracaoarmazenamento (
    id                      bigint NOT NULL DEFAULT 0,
    tipoarmazenamento       integer NOT NULL DEFAULT 0,
    emailcontaservico       text,
    emailcontaprincipal     text,
    contagoogleworkspace    integer NOT NULL DEFAULT 2,
    senhacertificadodigital text,
    certificadodigital      bytea,
    diretorioprincipal      text,
    configuracaovalidada    integer NOT NULL DEFAULT 0,
    iddiretorioprincipal    text,
    caminhoarmazenamento    text,
    PRIMARY KEY (id)
);

CREATE TABLE conhecimento (
    grupo                     integer NOT NULL DEFAULT 0,
    empresa                   integer NOT NULL DEFAULT 0,
    filial                    integer NOT NULL DEFAULT 0,
    unidade                   integer NOT NULL DEFAULT 0,
    diferenciadornumero       integer NOT NULL DEFAULT 0,
    serie                     integer NOT NULL DEFAULT 0,
    numero                    integer NOT NULL DEFAULT 0,
    remetente                 text,
    destinatario              text,
    cnpjcpfcodigopagadorfrete text,
    codigousuario             integer,
    chaveacessocte            text,
    emissaoeletronica         integer NOT NULL DEFAULT 0,
    tipoinclusao              integer NOT NULL DEFAULT 0,
    usuarioemissor            integer,
    tipodocumento             integer,
    dtcancelamento            timestamp,
    dtemissao                 timestamp,
    naturezaoperacao          integer,
    tomadorservico            integer NOT NULL DEFAULT 0,
    valortotalprestacao       numeric,
    valorbasecalculoicms      numeric,
    percaliquotaicms          numeric,
    valoricms                 numeric,
    valortotalmercadoria      numeric,
    naturezamercadoria        text,
    peso                      numeric,
    PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

CREATE TABLE conhecimento_documentoanterior (
    sequencia            integer NOT NULL DEFAULT 0,
    grupo                integer NOT NULL DEFAULT 0,
    empresa              integer NOT NULL DEFAULT 0,
    filial               integer NOT NULL DEFAULT 0,
    unidade              integer NOT NULL DEFAULT 0,
    diferenciadornumero  integer NOT NULL DEFAULT 0,
    serie                integer NOT NULL DEFAULT 0,
    numero               bigint NOT NULL DEFAULT 0,
    cnpjcpfcodigoemissor text,
    tipoemissao          integer NOT NULL DEFAULT 0,
    modelo               text,
    seriedocumento       text,
    subseriedocumento    text,
    numerodocumento      text,
    dtemissao            timestamp,
    chaveacesso          text,
    PRIMARY KEY (sequencia)
);

CREATE TABLE conhecimento_notafiscal (
    grupo                                      integer NOT NULL DEFAULT 0,
    empresa                                    integer NOT NULL DEFAULT 0,
    filial                                     integer NOT NULL DEFAULT 0,
    unidade                                    integer NOT NULL DEFAULT 0,
    diferenciadornumero                        integer NOT NULL DEFAULT 0,
    serie                                      integer NOT NULL DEFAULT 0,
    numero                                     bigint NOT NULL DEFAULT 0,
    chaveacessonfe                             text,
    modelo                                     text,
    numeronotafiscal                           bigint NOT NULL DEFAULT 0,
    sequencianotafiscal                        text,
    numeroromaneio                             text,
    numeropedido                               text,
    serienotafiscal                            text,
    dtemissao                                  timestamp,
    valorbasecalculoicms                       numeric,
    valoricms                                  numeric,
    valorbasecalculoicmssubstituicaotributaria numeric,
    valoricmssubstituicaotributaria            numeric,
    valorproduto                               numeric,
    valormercadoria                            numeric,
    peso                                       numeric,
    naturezaoperacao                           integer,
    descricaooutros                            text,
    PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

CREATE TABLE conhecimento_notafiscal_ocorrencia (
    sequencia           integer NOT NULL DEFAULT 0,
    grupo               integer NOT NULL DEFAULT 0,
    empresa             integer NOT NULL DEFAULT 0,
    filial              integer NOT NULL DEFAULT 0,
    unidade             integer NOT NULL DEFAULT 0,
    diferenciadornumero integer NOT NULL DEFAULT 0,
    serie               integer NOT NULL DEFAULT 0,
    numero              integer,
    sequencianotafiscal text,
    ocorrencia          integer NOT NULL DEFAULT 0,
    numeronotafiscal    bigint NOT NULL DEFAULT 0,
    filialdigitado      text,
    unidadedigitado     text,
    codigomotivo        integer NOT NULL DEFAULT 0,
    recebedor           text,
    dtocorrencia        timestamp,
    observacao          text,
    PRIMARY KEY (sequencia)
);

CREATE TABLE contaapagar (
    grupo               integer NOT NULL DEFAULT 0,
    empresa             integer NOT NULL DEFAULT 0,
    filial              integer NOT NULL DEFAULT 0,
    unidade             integer NOT NULL DEFAULT 0,
    sequencia           bigint NOT NULL DEFAULT 0,
    sequenciapef        bigint,
    idparcelapef        bigint NOT NULL DEFAULT 0,
    tipodocumentoorigem integer NOT NULL DEFAULT 0,
    usuariomark         integer,
    PRIMARY KEY (grupo, empresa, filial, unidade, sequencia)
);

CREATE TABLE conteudoemail_configuracao (
    tipodocumento             integer NOT NULL DEFAULT 0,
    idconteudoemailfinalidade integer NOT NULL DEFAULT 0,
    conteudoemail             text,
    PRIMARY KEY (tipodocumento, idconteudoemailfinalidade)
);

CREATE TABLE cotacaoeletronica_proposta (
    id                             bigint NOT NULL DEFAULT 0,
    grupo                          integer NOT NULL DEFAULT 0,
    empresa                        integer NOT NULL DEFAULT 0,
    filial                         integer NOT NULL DEFAULT 0,
    unidade                        integer NOT NULL DEFAULT 0,
    codigopedido                   text,
    diferenciadornumeroordemcompra integer NOT NULL DEFAULT 0,
    numeroordemcompra              bigint,
    dtentrega                      timestamp,
    situacaoentregaportal          integer NOT NULL DEFAULT 1,
    qtdtentativasentregaautomatico integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE crt (
    sequencia              integer NOT NULL DEFAULT 0,
    grupo                  integer NOT NULL DEFAULT 0,
    empresa                integer NOT NULL DEFAULT 0,
    filial                 integer NOT NULL DEFAULT 0,
    unidade                integer NOT NULL DEFAULT 0,
    diferenciadorsequencia integer NOT NULL DEFAULT 0,
    codigousuario          integer,
    usuarioemissor         integer,
    tipoinclusao integer NOT NULL DEFAULT 0,
    dtemissao timestamp,
    PRIMARY KEY (sequencia)
);

CREATE TABLE desacordoprestacaoservico (
    id          bigint NOT NULL DEFAULT 0,
    chaveacesso text,
    PRIMARY KEY (id)
);

CREATE TABLE despesaoperacional (
    id               bigint NOT NULL DEFAULT 0,
    grupo            integer NOT NULL DEFAULT 0,
    empresa          integer NOT NULL DEFAULT 0,
    filialdocumento  integer NOT NULL DEFAULT 0,
    unidadedocumento integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE documentoeletronicoeventoregistrado (
    sequencia                    bigint NOT NULL DEFAULT 0,
    tipodocumento                integer NOT NULL DEFAULT 0,
    grupodocumento               integer NOT NULL DEFAULT 0,
    empresadocumento             integer NOT NULL DEFAULT 0,
    filialdocumento              integer NOT NULL DEFAULT 0,
    unidadedocumento             integer NOT NULL DEFAULT 0,
    diferenciadornumerodocumento integer NOT NULL DEFAULT 0,
    seriedocumento               integer NOT NULL DEFAULT 0,
    numerosequenciadocumento     bigint NOT NULL DEFAULT 0,
    documentoeletronicoevento    integer NOT NULL DEFAULT 0,
    sequenciaevento              integer NOT NULL DEFAULT 0,
    descricaoevento              text,
    situacao                     integer NOT NULL DEFAULT 0,
    ambienteemissao              integer NOT NULL DEFAULT 0,
    dtevento                     timestamp,
    idevento                     text,
    numerolote                   bigint,
    numeroprotocolo              bigint,
    descricaostatusresposta      text,
    hash                         text,
    datahash                     timestamp,
    tipoinclusao integer NOT NULL DEFAULT 0,
    PRIMARY KEY (sequencia)
);

CREATE TABLE documentoeletronicolote (
    grupo                   integer NOT NULL DEFAULT 0,
    empresa                 integer NOT NULL DEFAULT 0,
    uf                      text,
    tipodocumento           integer NOT NULL DEFAULT 0,
    numerolote              bigint NOT NULL DEFAULT 0,
    filial                  integer NOT NULL DEFAULT 0,
    unidade                 integer NOT NULL DEFAULT 0,
    versaolayout            text,
    situacao                integer NOT NULL DEFAULT 0,
    numeroreciboentrega     bigint NOT NULL DEFAULT 0,
    qtdtentativatransmissao integer NOT NULL DEFAULT 0,
    dtinc                   timestamp NOT NULL DEFAULT now(),
    dtenvio                 timestamp,
    PRIMARY KEY (grupo, empresa, uf, tipodocumento, numerolote)
);

CREATE TABLE documentoeletronicolote_documento (
    grupo                         integer NOT NULL DEFAULT 0,
    empresa                       integer NOT NULL DEFAULT 0,
    uf                            text,
    tipodocumento                 integer NOT NULL DEFAULT 0,
    numerolote                    bigint NOT NULL DEFAULT 0,
    sequencia                     integer NOT NULL DEFAULT 0,
    filialdocumento               integer NOT NULL DEFAULT 0,
    unidadedocumento              integer NOT NULL DEFAULT 0,
    cnpjcpfcodigoemissordocumento text,
    diferenciadornumerodocumento  integer NOT NULL DEFAULT 0,
    seriedocumento                integer NOT NULL DEFAULT 0,
    dtemissaodocumento            timestamp,
    numerosequenciadocumento      bigint NOT NULL DEFAULT 0,
    chaveacesso                   text,
    situacao                      integer NOT NULL DEFAULT 0,
    codigostatus                  integer,
    motivo                        text,
    numeroprotocolo               bigint,
    dtautorizacao                 timestamp,
    hashprotocolo                 text,
    sincronizarsefaz              integer NOT NULL DEFAULT 0,
    dtinc                         timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (grupo, empresa, uf, tipodocumento, numerolote, sequencia)
);

CREATE TABLE dratevioi_empresa_configuracao (
    grupo              integer NOT NULL DEFAULT 0,
    empresa            integer NOT NULL DEFAULT 0,
    tokenacessoservico text,
    tokenacessoupdocs  text,
    chaveacessosim     text,
    PRIMARY KEY (grupo, empresa)
);

CREATE TABLE ediautomatico (
    grupo                    integer NOT NULL DEFAULT 0,
    empresa                  integer NOT NULL DEFAULT 0,
    sequencia                integer NOT NULL DEFAULT 0,
    tipo                     integer NOT NULL DEFAULT 0,
    cnpjcpfcodigo            text,
    nomerelatorio            text,
    nomearquivo              text,
    diretorioexportacao      text,
    sequenciainicialcliente  integer,
    nomeodbcalternativo      text,
    nomedatabasealternativo  text,
    usuarioodbcalternativo   text,
    senhaodbcalternativo     text,
    emaildestinatario        text,
    emailretorno             text,
    assuntoemail             text,
    textoemail               text,
    servidorftpdestinatario  text,
    usuarioftpdestinatario   text,
    senhaftpdestinatario     text,
    eliminararquivoaposenvio integer NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, sequencia)
);

CREATE TABLE ediautomatico_log (
    grupo                integer NOT NULL DEFAULT 0,
    empresa              integer NOT NULL DEFAULT 0,
    sequencia            integer NOT NULL DEFAULT 0,
    sequenciaprogramacao integer NOT NULL DEFAULT 0,
    sequencialog         integer NOT NULL DEFAULT 0,
    dtprogramacao        timestamp NOT NULL DEFAULT now(),
    situacaoarquivo      integer NOT NULL DEFAULT 0,
    situacaoemail        integer NOT NULL DEFAULT 0,
    situacaoftp          integer NOT NULL DEFAULT 0,
    nomearquivo          text,
    PRIMARY KEY (grupo, empresa, sequencia, sequenciaprogramacao)
);

CREATE TABLE ediautomatico_programacao_parametro (
    grupo                integer NOT NULL DEFAULT 0,
    empresa              integer NOT NULL DEFAULT 0,
    sequencia            integer NOT NULL DEFAULT 0,
    sequenciaprogramacao integer NOT NULL DEFAULT 0,
    nomeparametro        text,
    tipo                 integer,
    valorparametro       text,
    tipodata             integer NOT NULL DEFAULT 0,
    quantidadedias       integer NOT NULL DEFAULT 0,
    mascaradata          text,
    PRIMARY KEY (grupo, empresa, sequencia, sequenciaprogramacao, nomeparametro)
);

CREATE TABLE ediimportacao (
    id                   bigint NOT NULL DEFAULT 0,
    idcadastrointegracao bigint,
    PRIMARY KEY (id)
);

CREATE TABLE ediprogramacao (
    sequencia                 integer NOT NULL DEFAULT 0,
    ativoinativo              integer NOT NULL DEFAULT 0,
    origemimportacao          integer NOT NULL DEFAULT 0,
    tipoimportacao            integer NOT NULL DEFAULT 0,
    idimportacaoedi           bigint NOT NULL DEFAULT 0,
    cnpjcpfcodigo             text,
    diretorioorigemimportacao text,
    usuarioftpimportacao      text,
    senhaftpimportacao        text,
    portaftpimportacao        text,
    caminhopastaftp           text,
    mascaraarquivo            text,
    diretoriodestino          text,
    diretoriobackup           text,
    PRIMARY KEY (sequencia)
);

CREATE TABLE ediprogramacao_log (
    id                      bigserial,
    sequenciaediprogramacao integer NOT NULL DEFAULT 0,
    nomearquivo             text,
    situacao                integer NOT NULL DEFAULT 0,
    mensagem                text,
    dtinc                   timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (id)
);

CREATE TABLE editipo (
    grupo                        integer NOT NULL DEFAULT 0,
    empresa                      integer NOT NULL DEFAULT 0,
    codigo                       integer NOT NULL DEFAULT 0,
    delimitadorvalores           text,
    estruturadados               integer,
    removercabecalho             integer,
    incluiridentificadorregistro integer NOT NULL DEFAULT 0,
    tipo                         text,
    PRIMARY KEY (grupo, empresa, codigo)
);

CREATE TABLE editipo_registro (
    grupo          integer NOT NULL DEFAULT 0,
    empresa        integer NOT NULL DEFAULT 0,
    codigo         integer NOT NULL DEFAULT 0,
    sequencia      integer NOT NULL DEFAULT 0,
    codigoregistro text,
    PRIMARY KEY (grupo, empresa, codigo, sequencia)
);

CREATE TABLE editipo_registro_campo (
    grupo                 integer NOT NULL DEFAULT 0,
    empresa               integer NOT NULL DEFAULT 0,
    codigo                integer NOT NULL DEFAULT 0,
    sequencia             integer NOT NULL DEFAULT 0,
    numerocampo           integer NOT NULL DEFAULT 0,
    descricao             text,
    identificadorregistro integer NOT NULL DEFAULT 0,
    tipocamposql          integer NOT NULL DEFAULT 0,
    posicaoinicial        integer,
    posicaofinal          integer,
    mascara               text,
    formatardecimal       integer NOT NULL DEFAULT 0,
    precisaodecimal       integer,
    obrigatorio           integer NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, codigo, sequencia, numerocampo)
);

CREATE TABLE embarque_shipment (
    sequencia   integer NOT NULL DEFAULT 0,
    situacaoxml integer NOT NULL DEFAULT 0,
    PRIMARY KEY (sequencia)
);

CREATE TABLE embarque_tabela (
    ativo                    boolean NOT NULL DEFAULT false,
    ordemexecucao            integer NOT NULL DEFAULT 0,
    tabela                   text,
    ultimasequenciaauditoria bigint NOT NULL DEFAULT 0,
    PRIMARY KEY (tabela)
);

CREATE TABLE empresa_configuracao (
    grupo                                    integer NOT NULL DEFAULT 0,
    empresa                                  integer NOT NULL DEFAULT 0,
    chaveacessowebservicedocumentoeletronico text,
    importacaoxmlsefaz                       integer NOT NULL DEFAULT 2,
    numeroserialcertificadodigital           text,
    tokengerenciadoradocumentalveiculo       text,
    gerenciadoradocumentalveiculo            integer,
    idcadastrointegracaoinfracao             bigint,
    enderecoservidorproxy                    text,
    portaservidorproxy                       integer NOT NULL DEFAULT 0,
    usuarioservidorproxy                     text,
    senhaservidorproxy                       text,
    prazocteaguardandoprocessarchaveacesso   integer NOT NULL DEFAULT 0,
    versaolayoutcte                          text,
    ambienteemissao                          integer NOT NULL DEFAULT 0,
    contingencia                             integer NOT NULL DEFAULT 0,
    servicovirtualcontingencia               text,
    PRIMARY KEY (grupo, empresa)
);

CREATE TABLE estado (
    sigla      text,
    codigoibge integer,
    pais       text,
    PRIMARY KEY (pais, sigla)
);

CREATE TABLE estado_parametrodocumentoeletronico (
    pais                                        text,
    sigla                                       text,
    tipodocumento                               integer NOT NULL DEFAULT 0,
    servicodocumentoeletronico                  integer NOT NULL DEFAULT 0,
    versaolayout                                text,
    urlwebservicedocumentoeletronicoproducao    text,
    urlwebservicedocumentoeletronicohomologacao text,
    PRIMARY KEY (pais, sigla, tipodocumento, servicodocumentoeletronico, versaolayout)
);

CREATE TABLE exportacaoarquivo (
    grupo                            integer,
    empresa                          integer,
    filial                           integer,
    unidade                          integer,
    diferenciadornumero              integer NOT NULL DEFAULT 0,
    serie                            integer NOT NULL DEFAULT 0,
    situacao                         integer,
    emailidmensagem                  text,
    dtenvio                          timestamp,
    numerotentativaenvio             bigint,
    tipoenvio                        integer NOT NULL DEFAULT 0,
    usuarioinclusao                  integer,
    tipodocumento                    integer,
    dtemissao                        timestamp,
    numerosequencia                  bigint,
    descricao                        text,
    bloqueado                        integer NOT NULL DEFAULT 0,
    envioarquivook                   integer NOT NULL DEFAULT 0,
    wstipoclient                     integer NOT NULL DEFAULT 0,
    dtinc                            timestamp NOT NULL DEFAULT now(),
    emaildestinatario                text,
    emailretorno                     text,
    emailassunto                     text,
    emailconteudo                    text,
    emailtipo                        integer NOT NULL DEFAULT 0,
    emailcopiaoculta                 text,
    emailcopia                       text,
    dtalt                            timestamp NOT NULL DEFAULT now(),
    cnpjcpfcodigo                    text,
    diretorioexportacao              text,
    ftpservidor                      text,
    ftpcaminhopasta                  text,
    ftpporta                         text,
    ftptipoconexao                   integer NOT NULL DEFAULT 0,
    ftpusuario                       text,
    ftpsenha                         text,
    idcadastrointegracao             bigint,
    wssenha                          text,
    ftphabilitarssl                  integer,
    ftpmodocriptografia              text,
    wsurlenvio                       text,
    wsresourseenvio                  text,
    wsusuario                        text,
    wsidarquivobinariocertificado    bigint,
    wssenhacertificado               text,
    wscodigoidentificadorcertificado text,
    wsmetodoenvio                    integer,
    wstipoconteudo                   integer,
    wstipoconteudoretorno            integer,
    wstipoautenticacao               integer NOT NULL DEFAULT 0,
    id                               bigint NOT NULL DEFAULT 0,
    emailenviaurlanexo               integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE exportacaoarquivo_arquivobinario (
    id                  bigint NOT NULL DEFAULT 0,
    idexportacaoarquivo bigint NOT NULL DEFAULT 0,
    situacao            integer NOT NULL DEFAULT 0,
    tipoarquivo         integer NOT NULL DEFAULT 0,
    tipoarmazenamento   integer NOT NULL DEFAULT 0,
    conteudoarquivo     bytea,
    nomearquivo         text,
    extensao            text,
    tamanho             integer,
    dtinc               timestamp NOT NULL DEFAULT now(),
    idarquivobinario    bigint,
    PRIMARY KEY (id)
);

CREATE TABLE exportacaoarquivo_log (
    idexportacaoarquivo bigint NOT NULL DEFAULT 0,
    mensagem            text,
    dtinc               timestamp NOT NULL DEFAULT now()
);

CREATE TABLE exportacaoarquivo_parametro (
    id                  bigint NOT NULL DEFAULT 0,
    nome                text,
    valor               text,
    idexportacaoarquivo bigint NOT NULL DEFAULT 0,
    dtinc               timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (id)
);

CREATE TABLE exportacaoarquivo_sslprotocols (
    idexportacaoarquivo bigint NOT NULL DEFAULT 0,
    idsslprotocols      integer NOT NULL DEFAULT 0,
    PRIMARY KEY (idexportacaoarquivo, idsslprotocols)
);

CREATE TABLE exportacaodocumento (
    id               bigint NOT NULL DEFAULT 0,
    sequenciaarquivo integer NOT NULL DEFAULT 0,
    grupo            integer NOT NULL DEFAULT 0,
    empresa          integer NOT NULL DEFAULT 0,
    filial           integer NOT NULL DEFAULT 0,
    unidade          integer NOT NULL DEFAULT 0,
    descricao        text,
    nomearquivo      text,
    idrelatorio      bigint NOT NULL DEFAULT 0,
    tipoexportacao   integer NOT NULL DEFAULT 0,
    geraedi          integer NOT NULL DEFAULT 0,
    tipoarquivo      text,
    sequenciacliente integer,
    sequenciainicialcliente integer,
    cnpjcpfcodigo    text,
    usuarioinclusao  integer,
    odbcalternativonome text,
    odbcalternativoporta text,
    odbcalternativonomedatabase text,
    odbcalternativousuario text,
    odbcalternativosenha text,
    ativoinativo     integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE exportacaodocumento_destino (
    wstipoautenticacao     integer NOT NULL DEFAULT 0,
    wstokenvalidade        timestamp NOT NULL DEFAULT now(),
    wsoauth2granttype      integer NOT NULL DEFAULT 0,
    wsoauth2accesstokenurl text,
    wsoauth2clientid       text,
    wsoauth2clientsecret   text,
    wsoauth2scope          text,
    wssenha                text,
    id                     bigint NOT NULL DEFAULT 0,
    idexportacaodocumento  bigint NOT NULL DEFAULT 0,
    tipodestino            integer NOT NULL DEFAULT 0,
    emailassunto           text,
    emailtexto             text,
    emailmodoenvioanexo    integer NOT NULL DEFAULT 0,
    emaildestinatario      text,
    emailretorno           text,
    diretoriodestino       text,
    ftpservidor            text,
    ftpcaminhopasta        text,
    ftpporta               text,
    ftptipoconexao         integer NOT NULL DEFAULT 0,
    ftpusuario             text,
    ftpsenha               text,
    ftphabilitarssl        integer,
    ftpmodocriptografia    text,
    wsurlenvio             text,
    wsresourseenvio        text,
    wsusuario              text,
    wsidarquivobinariocertificado bigint,
    wssenhacertificado     text,
    wscodigoidentificadorcertificado text,
    wsmetodoenvio          integer,
    wstipoconteudo         integer,
    wstipoconteudoretorno  integer,
    wstipoclient           integer,
    ativoinativo           integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE exportacaodocumento_destino_horario_status (
    idexportacaoarquivo          bigint,
    nomearquivo                  text,
    idrelatorio                  bigint NOT NULL DEFAULT 0,
    idrelatorioupload            bigint NOT NULL DEFAULT 0,
    urllatromi                   text,
    grupoloteexportacaoedi       integer,
    empresaloteexportacaoedi     integer,
    idloteexportacaoedi          bigint,
    regerar                      integer NOT NULL DEFAULT 0,
    dthoraexecucaoregeracao      timestamp NOT NULL DEFAULT now(),
    dtalt                        timestamp NOT NULL DEFAULT now(),
    situacaoarquivo              integer NOT NULL DEFAULT 0,
    visualizado                  integer NOT NULL DEFAULT 0,
    mensagemerro                 text,
    idexportacaodocumentodestino bigint NOT NULL DEFAULT 0,
    idexportacaodocumentohorario bigint NOT NULL DEFAULT 0,
    dthoraexecucao               timestamp,
    dtinc                        timestamp NOT NULL DEFAULT now(),
    id                           bigint NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE exportacaodocumento_destino_horario_status_parametro (
    idexportdocdesthorstat bigint NOT NULL DEFAULT 0,
    nome                   text,
    valor                  text,
    PRIMARY KEY (idexportdocdesthorstat, nome)
);

CREATE TABLE exportacaodocumento_destino_parametro (
    id                           bigint NOT NULL DEFAULT 0,
    idexportacaodocumentodestino bigint NOT NULL DEFAULT 0,
    nomeparametro                text,
    valorparametro               text,
    tipoparametro                integer,
    tipodata                     integer,
    quantidadedias               integer,
    mascaradata                  text,
    PRIMARY KEY (id)
);

CREATE TABLE exportacaodocumento_horario_parametro (
    idexportacaodocumentohorario bigint NOT NULL DEFAULT 0,
    nomeparametro                text,
    valorparametro               text,
    tipoparametro                integer,
    tipodata                     integer,
    quantidadedias               integer,
    mascaradata                  text,
    PRIMARY KEY (idexportacaodocumentohorario, nomeparametro)
);

CREATE TABLE fatura (
    sequencia                          integer NOT NULL DEFAULT 0,
    grupo                              integer NOT NULL DEFAULT 0,
    empresa                            integer NOT NULL DEFAULT 0,
    filial                             integer NOT NULL DEFAULT 0,
    unidade                            integer NOT NULL DEFAULT 0,
    cliente                            text,
    grupodocumentoorigem               text,
    empresadocumentoorigem             text,
    filialdocumentoorigem              text,
    unidadedocumentoorigem             text,
    diferenciadornumerodocumentoorigem text,
    seriedocumentoorigem               text,
    numerosequenciadocumentoorigem     text,
    composicao                         integer NOT NULL DEFAULT 0,
    dtcancelamento                     timestamp,
    codigousuario                      bigint NOT NULL DEFAULT 0,
    nossonumero                        text,
    banco                              integer,
    tipodocumentofaturado              integer,
    diferenciadornumero                integer,
    dtemissao                          timestamp,
    posicaocnab                        integer NOT NULL DEFAULT 0,
    numero                             bigint NOT NULL DEFAULT 0,
    agencia                            text,
    conta                              text,
    codigocedente                      text,
    modalidadecobranca                 text,
    dtvencimento                       timestamp,
    valorimpressao                     numeric,
    diasprotesto                       integer,
    valordescontosconcedidos           numeric,
    valordiarioatraso                  numeric,
    percentualmulta                    numeric,
    valorportebancario                 numeric,
    dtdesconto                         timestamp,
    percentualjuros                    numeric,
    PRIMARY KEY (grupo, empresa, filial, unidade, sequencia)
);

CREATE TABLE fatura_baixalote (
    id               bigint NOT NULL DEFAULT 0,
    codigousuario    integer,
    grupo            integer NOT NULL DEFAULT 0,
    empresa          integer NOT NULL DEFAULT 0,
    filialdocumento  integer NOT NULL DEFAULT 0,
    unidadedocumento integer NOT NULL DEFAULT 0,
    filial           integer NOT NULL DEFAULT 0,
    unidade          integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE filacancelamento (
    sequencia           bigserial,
    tipodocumento       integer NOT NULL DEFAULT 0,
    grupo               integer NOT NULL DEFAULT 0,
    empresa             integer NOT NULL DEFAULT 0,
    filial              integer NOT NULL DEFAULT 0,
    unidade             integer NOT NULL DEFAULT 0,
    cnpjcpfcodigo       text,
    diferenciadornumero integer NOT NULL DEFAULT 0,
    serie               integer NOT NULL DEFAULT 0,
    numero              integer NOT NULL DEFAULT 0,
    chaveacesso         text,
    justificativa       text,
    codigousuario       integer NOT NULL DEFAULT 0,
    situacao            integer NOT NULL DEFAULT 0,
    mensagem            text,
    dtinc               timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (sequencia)
);

CREATE TABLE filadespesaoperacional (
    iddespesaoperacional bigint NOT NULL DEFAULT 0,
    usuariocodigo        integer NOT NULL DEFAULT 0,
    PRIMARY KEY (iddespesaoperacional)
);

CREATE TABLE filaexecucaoscript (
    id                   bigint NOT NULL DEFAULT 0,
    situacao             integer NOT NULL DEFAULT 0,
    dtprocessar          timestamp NOT NULL DEFAULT now(),
    identificadorthread  text,
    idprocesso           bigint NOT NULL DEFAULT 0,
    ordemexecucao        integer NOT NULL DEFAULT 0,
    bloquearproximo      integer NOT NULL DEFAULT 0,
    sqlcommand           text,
    tentativasrealizadas integer NOT NULL DEFAULT 0,
    quantidadetentativas integer NOT NULL DEFAULT 0,
    tempoexecucao        interval NOT NULL DEFAULT interval '0',
    dtexecucao           timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (id)
);

CREATE TABLE filaexecucaoscript_log (
    id                   bigint NOT NULL DEFAULT 0,
    idfilaexecucaoscript bigint NOT NULL DEFAULT 0,
    mensagem             text,
    tipolog              integer NOT NULL DEFAULT 0,
    dtinc                timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (id)
);

CREATE TABLE filaimportacaoxmlnfsemigrate (
    id       bigint NOT NULL DEFAULT 0,
    grupo    integer NOT NULL DEFAULT 0,
    empresa  integer NOT NULL DEFAULT 0,
    filial   integer NOT NULL DEFAULT 0,
    situacao integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE filaxmldistribuicao (
    sequencia              bigint NOT NULL DEFAULT 0,
    tipo                   integer NOT NULL DEFAULT 0,
    situacao               integer NOT NULL DEFAULT 0,
    situacaoenviodiretorio integer NOT NULL DEFAULT 0,
    situacaoenvioftp       integer NOT NULL DEFAULT 0,
    situacaopdf            integer NOT NULL DEFAULT 0,
    tipodocumento          integer,
    grupo                  integer,
    empresa                integer,
    filial                 integer,
    unidade                integer,
    diferenciadornumero    integer,
    serie                  integer,
    numero                 integer,
    chaveacesso            text,
    cnpjcpfcodigoemissor   text,
    uf                     text,
    numerolote             bigint,
    sequenciaevento        bigint,
    pastadestino           text,
    mensagemretorno        text,
    PRIMARY KEY (sequencia)
);

CREATE TABLE filial (
    grupo        integer NOT NULL DEFAULT 0,
    empresa      integer NOT NULL DEFAULT 0,
    codigo       integer NOT NULL DEFAULT 0,
    cnpj         text,
    ativoinativo integer NOT NULL DEFAULT 0,
    pais         text,
    uf           text,
    matriz       integer NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, codigo)
);

CREATE TABLE filial_configuracao (
    grupo                   integer NOT NULL DEFAULT 0,
    empresa                 integer NOT NULL DEFAULT 0,
    filial                  integer NOT NULL DEFAULT 0,
    ultimonsucte            text,
    ultimonsu               text,
    dtultimaconsultanfedfe4 timestamp,
    mensagemretornonfedfe4  text,
    PRIMARY KEY (grupo, empresa, filial)
);

CREATE TABLE filial_parametro (
    grupo                integer NOT NULL DEFAULT 0,
    empresa              integer NOT NULL DEFAULT 0,
    filial               integer NOT NULL DEFAULT 0,
    chavecomunicacaonfse text,
    PRIMARY KEY (grupo, empresa, filial)
);

CREATE TABLE fiscal_data (
    tax     text,
    invoice text,
    PRIMARY KEY (tax)
);

CREATE TABLE gerarcoletaautomatico (
    id                        bigint NOT NULL DEFAULT 0,
    situacao                  integer NOT NULL DEFAULT 0,
    dtinc                     timestamp NOT NULL DEFAULT now(),
    grupo                     integer NOT NULL DEFAULT 0,
    empresa                   integer NOT NULL DEFAULT 0,
    filial                    integer NOT NULL DEFAULT 0,
    unidade                   integer NOT NULL DEFAULT 0,
    chaveacesso               text,
    codigousuario             bigint NOT NULL DEFAULT 0,
    mensagemretorno           text,
    acaoexecutada             integer NOT NULL DEFAULT 0,
    grupocoleta               integer NOT NULL DEFAULT 0,
    empresacoleta             integer NOT NULL DEFAULT 0,
    filialcoleta              integer NOT NULL DEFAULT 0,
    unidadecoleta             integer NOT NULL DEFAULT 0,
    diferenciadornumerocoleta integer NOT NULL DEFAULT 0,
    seriecoleta               integer NOT NULL DEFAULT 0,
    numerocoleta              bigint NOT NULL DEFAULT 0,
    dtprocessado              timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (id)
);

CREATE TABLE gerardocumentoautomatico (
    sequencia                     integer NOT NULL DEFAULT 0,
    tipodocumento                 integer,
    agrupador                     integer NOT NULL DEFAULT 0,
    grupo                         integer,
    empresa                       integer,
    filial                        integer,
    unidade                       integer,
    diferenciadornumero           integer,
    serie                         integer,
    numero                        integer,
    usuariocodigoemissor          integer NOT NULL DEFAULT 0,
    gerarconhecimento             integer NOT NULL DEFAULT 0,
    gerarnotafiscalservico        integer NOT NULL DEFAULT 0,
    gerarredespachorecebido       integer NOT NULL DEFAULT 0,
    gerarcrt                      integer NOT NULL DEFAULT 0,
    gerarrecibo                   integer NOT NULL DEFAULT 0,
    gerarprogramacaoembarquevazio integer NOT NULL DEFAULT 0,
    dtinc                         timestamp NOT NULL DEFAULT now(),
    origem                        integer NOT NULL DEFAULT 0,
    dratevioi                     integer NOT NULL DEFAULT 0,
    chaveacesso                   text,
    gerartransporte               integer NOT NULL DEFAULT 0,
    gerarmic                      integer NOT NULL DEFAULT 0,
    gerarprogramacaoembarque      integer NOT NULL DEFAULT 0,
    gerardocumentoapartirxmlmdfe  integer NOT NULL DEFAULT 0,
    gerarmanifesto                integer NOT NULL DEFAULT 0,
    gerarmdfe                     integer NOT NULL DEFAULT 0,
    gerarredespacho               integer NOT NULL DEFAULT 0,
    PRIMARY KEY (sequencia)
);

CREATE TABLE gerardocumentoautomatico_coleta (
    sequencia           integer NOT NULL DEFAULT 0,
    grupo               integer NOT NULL DEFAULT 0,
    empresa             integer NOT NULL DEFAULT 0,
    filial              integer NOT NULL DEFAULT 0,
    unidade             integer NOT NULL DEFAULT 0,
    diferenciadornumero integer NOT NULL DEFAULT 0,
    serie               integer NOT NULL DEFAULT 0,
    numero              integer NOT NULL DEFAULT 0,
    PRIMARY KEY (sequencia)
);

CREATE TABLE gerardocumentoautomatico_controleemissao (
    sequencia     integer NOT NULL DEFAULT 0,
    tipodocumento integer NOT NULL DEFAULT 0,
    PRIMARY KEY (sequencia, tipodocumento)
);

CREATE TABLE gerardocumentoautomatico_manifesto (
    sequencia           integer NOT NULL DEFAULT 0,
    grupo               integer NOT NULL DEFAULT 0,
    empresa             integer NOT NULL DEFAULT 0,
    filial              integer NOT NULL DEFAULT 0,
    unidade             integer NOT NULL DEFAULT 0,
    diferenciadornumero integer NOT NULL DEFAULT 0,
    serie               integer NOT NULL DEFAULT 0,
    numero              integer NOT NULL DEFAULT 0,
    PRIMARY KEY (sequencia, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

CREATE TABLE gerardocumentoautomatico_pef (
    grupo               integer NOT NULL DEFAULT 0,
    empresa             integer NOT NULL DEFAULT 0,
    sequenciapef        bigint NOT NULL DEFAULT 0,
    tentativatransmitir integer NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, sequenciapef)
);

CREATE TABLE gerardocumentoautomatico_pregerenciamentorisco (
    id                           bigint NOT NULL DEFAULT 0,
    grupo                        integer,
    empresa                      integer,
    filial                       integer,
    unidade                      integer,
    codigousuario                integer NOT NULL DEFAULT 0,
    qtdtentativatransmissaopregr integer NOT NULL DEFAULT 0,
    situacao                     integer NOT NULL DEFAULT 0,
    dtinc                        timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (id)
);

CREATE TABLE gerardocumentoautomatico_valepedagio (
    sequencia              bigint NOT NULL DEFAULT 0,
    grupo                  integer NOT NULL DEFAULT 0,
    empresa                integer NOT NULL DEFAULT 0,
    filial                 integer NOT NULL DEFAULT 0,
    unidade                integer NOT NULL DEFAULT 0,
    diferenciadorsequencia integer NOT NULL DEFAULT 0,
    sequenciadocumento     integer NOT NULL DEFAULT 0,
    situacao               integer NOT NULL DEFAULT 0,
    dtinc                  timestamp NOT NULL DEFAULT now(),
    tentativatransmitir    integer NOT NULL DEFAULT 0,
    PRIMARY KEY (sequencia, grupo, empresa, filial, unidade, diferenciadorsequencia, sequenciadocumento)
);

CREATE TABLE gerenciadoradocumentalveiculo (
    id            bigint NOT NULL DEFAULT 0,
    codigorenavam text,
    dtbase        timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (id)
);

CREATE TABLE gerenciadoradocumentalveiculo_dpvat (
    id                              bigint NOT NULL DEFAULT 0,
    idgerenciadoradocumentalveiculo integer NOT NULL DEFAULT 0,
    dtvencimento                    timestamp NOT NULL DEFAULT now(),
    valor                           numeric NOT NULL DEFAULT 0,
    dtbase                          timestamp NOT NULL DEFAULT now(),
    dtinc                           timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (id)
);

CREATE TABLE gerenciadoradocumentalveiculo_ipva (
    id                              bigint NOT NULL DEFAULT 0,
    valorcota                       numeric NOT NULL DEFAULT 0,
    vencimentocota                  timestamp NOT NULL DEFAULT now(),
    valorcotaunica                  numeric NOT NULL DEFAULT 0,
    vencimentocotaunica             timestamp NOT NULL DEFAULT now(),
    valorcotaunicasemdesconto       numeric NOT NULL DEFAULT 0,
    vencimentocotaunicasemdesconto  timestamp NOT NULL DEFAULT now(),
    dtinc                           timestamp NOT NULL DEFAULT now(),
    idgerenciadoradocumentalveiculo integer NOT NULL DEFAULT 0,
    dtbase                          timestamp NOT NULL DEFAULT now(),
    numerocota                      integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE gerenciadoradocumentalveiculo_log (
    grupo         integer NOT NULL DEFAULT 0,
    empresa       integer NOT NULL DEFAULT 0,
    codigo        text,
    origem        integer NOT NULL DEFAULT 0,
    placa         text,
    codigorenavam text,
    mensagem      text,
    dtinc         timestamp NOT NULL DEFAULT now(),
    jsonenvio     text,
    jsonretorno   text,
    PRIMARY KEY (grupo, empresa, codigo)
);

CREATE TABLE gerenciadorarisco_configuracao (
    id                       integer NOT NULL DEFAULT 0,
    grupo                    integer NOT NULL DEFAULT 0,
    empresa                  integer NOT NULL DEFAULT 0,
    idgerenciadorarisco      integer NOT NULL DEFAULT 0,
    importardadosauxiliares  integer NOT NULL DEFAULT 0,
    usuariogerenciadorarisco bigint NOT NULL DEFAULT 0,
    senhagerenciadorarisco   text,
    PRIMARY KEY (id)
);

CREATE TABLE gerenciadoratemperatura (
    id        bigint NOT NULL DEFAULT 0,
    descricao text,
    PRIMARY KEY (id)
);

CREATE TABLE gerenciadoratemperatura_configuracao (
    id    bigint NOT NULL DEFAULT 0,
    token text,
    PRIMARY KEY (id)
);

CREATE TABLE gerenciamentorisco (
    sequencia                 integer NOT NULL DEFAULT 0,
    grupodocumentoorigem      integer,
    empresadocumentoorigem    integer,
    filialdocumentoorigem     integer,
    unidadedocumentoorigem    integer,
    usuariocodigoinclusao     integer NOT NULL DEFAULT 0,
    qtdtentativatransmissaogr integer NOT NULL DEFAULT 0,
    situacao                  integer NOT NULL DEFAULT 0,
    dtcancelamento            timestamp,
    dtencerramento            timestamp,
    dtemissao                 timestamp NOT NULL DEFAULT now(),
    encerrarautomaticamente   integer NOT NULL DEFAULT 0,
    dtinc                     timestamp,
    tipoemissao               integer NOT NULL DEFAULT 0,
    tipoinclusao              integer NOT NULL DEFAULT 0,
    PRIMARY KEY (sequencia)
);

CREATE TABLE gerenciamentotemperatura (
    id                             bigint NOT NULL DEFAULT 0,
    grupo                          integer NOT NULL DEFAULT 0,
    empresa                        integer NOT NULL DEFAULT 0,
    placa                          text,
    numerogerenciamentotemperatura text,
    dtencerramentoviagem           timestamp,
    situacao                       integer NOT NULL DEFAULT 0,
    dtalt                          timestamp,
    dtautorizacao                  timestamp,
    idgerenciadoratemperatura      integer NOT NULL DEFAULT 0,
    qtdtentativatransmissao        integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE gerenciamentotemperatura_evento (
    id                         bigint NOT NULL DEFAULT 0,
    idgerenciamentotemperatura bigint NOT NULL DEFAULT 0,
    situacao                   integer NOT NULL DEFAULT 0,
    tipoevento                 integer NOT NULL DEFAULT 0,
    dtautorizacao              timestamp NOT NULL DEFAULT now(),
    dtalt                      timestamp NOT NULL DEFAULT now(),
    qtdtentativatransmissao    integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE gerenciamentotemperatura_xml (
    id                         bigint NOT NULL DEFAULT 0,
    idgerenciamentotemperatura bigint NOT NULL DEFAULT 0,
    metodo                     text,
    jsonxmlenvio               text,
    jsonxmlretorno             text,
    mensagemretornodetalhada   text,
    idcarga                    text,
    dtinc                      timestamp NOT NULL DEFAULT now(),
    dtalt                      timestamp,
    PRIMARY KEY (id)
);

CREATE TABLE grupo (
    codigo       bigint NOT NULL DEFAULT 0,
    ativoinativo integer NOT NULL DEFAULT 0,
    PRIMARY KEY (codigo)
);

CREATE TABLE importacaoedi (
    id                             bigint NOT NULL DEFAULT 0,
    gerartabelaarquivoediimportado integer NOT NULL DEFAULT 0,
    grupo                          integer NOT NULL DEFAULT 0,
    empresa                        integer NOT NULL DEFAULT 0,
    codigoeditipo                  integer NOT NULL DEFAULT 0,
    usuarioinclusao                integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE importacaoedi_campo_tabela (
    id                       bigint NOT NULL DEFAULT 0,
    grupo                    integer NOT NULL DEFAULT 0,
    empresa                  integer NOT NULL DEFAULT 0,
    editipo                  integer NOT NULL DEFAULT 0,
    idimportacaoedi          bigint NOT NULL DEFAULT 0,
    editipo_registro         integer NOT NULL DEFAULT 0,
    sequenciacampo           integer,
    ordemquebra              integer,
    valor                    text,
    camponome                text,
    tipooperacao             integer NOT NULL DEFAULT 0,
    removercaracteres        text,
    utilizarquebraespecifica integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE importacaoedi_campo_tabela_valor (
    grupo                      integer NOT NULL DEFAULT 0,
    empresa                    integer NOT NULL DEFAULT 0,
    idimportacaoedicampotabela bigint NOT NULL DEFAULT 0,
    valorarquivo               text,
    valorgravar                text,
    PRIMARY KEY (idimportacaoedicampotabela, valorarquivo)
);

CREATE TABLE importacaoedi_quebra (
    grupo            integer NOT NULL DEFAULT 0,
    empresa          integer NOT NULL DEFAULT 0,
    editipo          integer NOT NULL DEFAULT 0,
    idimportacaoedi  bigint NOT NULL DEFAULT 0,
    ordem            integer NOT NULL DEFAULT 0,
    editipo_registro integer NOT NULL DEFAULT 0,
    tabelanome       text,
    PRIMARY KEY (idimportacaoedi, ordem)
);

CREATE TABLE integracaocyvelor (
    id                  bigserial,
    num_pedido          bigint NOT NULL,
    remetente           text,
    destinatario        text,
    dtentrega           timestamp,
    dtinc               timestamp NOT NULL DEFAULT now(),
    grupo               integer,
    empresa             integer,
    filial              integer,
    unidade             integer,
    diferenciadornumero integer,
    serie               integer,
    numero              integer,
    PRIMARY KEY (id)
);

CREATE TABLE integracaocyvelor_retorno (
    id                 bigserial,
    idintegsilv        bigint NOT NULL,
    acao               text,
    fl_proc_id         bigint NOT NULL DEFAULT 0,
    situacao           integer NOT NULL DEFAULT 0,
    dtinc              timestamp NOT NULL DEFAULT now(),
    retornows          text,
    mensagemimportacao text,
    PRIMARY KEY (id)
);

CREATE TABLE integracaoevnera_coleta (
    id                  bigint NOT NULL DEFAULT 0,
    situacao            integer NOT NULL DEFAULT 0,
    mensagemretorno     text,
    jsonenvio           text,
    jsonretorno         text,
    dtalt               timestamp NOT NULL DEFAULT now(),
    grupo               integer NOT NULL DEFAULT 0,
    empresa             integer NOT NULL DEFAULT 0,
    filial              integer NOT NULL DEFAULT 0,
    unidade             integer NOT NULL DEFAULT 0,
    diferenciadornumero integer NOT NULL DEFAULT 0,
    serie               integer NOT NULL DEFAULT 0,
    numero              integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE integracaoevnera_motorista_cliente_fornecedor (
    id                      bigint NOT NULL DEFAULT 0,
    acao                    integer NOT NULL DEFAULT 0,
    vinculo                 integer NOT NULL DEFAULT 0,
    situacao                integer NOT NULL DEFAULT 0,
    mensagemretorno         text,
    jsonenvio               text,
    jsonretorno             text,
    qtdtentativatransmissao integer NOT NULL DEFAULT 0,
    dtalt                   timestamp NOT NULL DEFAULT now(),
    cnpjcpfcodigo           text,
    PRIMARY KEY (id)
);

CREATE TABLE integracaoevnera_programacaoembarque (
    id                               integer NOT NULL DEFAULT 0,
    qtdtentativatransmissao          integer NOT NULL DEFAULT 0,
    situacao                         integer NOT NULL DEFAULT 0,
    mensagemretorno                  text,
    jsonenvio                        text,
    jsonretorno                      text,
    dtalt                            timestamp NOT NULL DEFAULT now(),
    grupo                            integer NOT NULL DEFAULT 0,
    empresa                          integer NOT NULL DEFAULT 0,
    diferenciadorprogramacaoembarque integer NOT NULL DEFAULT 0,
    numeroprogramacaoembarque        bigint NOT NULL DEFAULT 0,
    idintegracaoevneracoleta         bigint NOT NULL DEFAULT 0,
    cnpjcpfcodigomotorista           text,
    placa                            text,
    PRIMARY KEY (id)
);

CREATE TABLE integracaoevnera_veiculo (
    id                      bigint NOT NULL DEFAULT 0,
    acao                    integer NOT NULL DEFAULT 0,
    situacao                integer NOT NULL DEFAULT 0,
    mensagemretorno         text,
    jsonenvio               text,
    jsonretorno             text,
    qtdtentativatransmissao integer NOT NULL DEFAULT 0,
    dtalt                   timestamp NOT NULL DEFAULT now(),
    placa                   text,
    PRIMARY KEY (id)
);

CREATE TABLE integracaofusion_carga (
    id                        bigint NOT NULL DEFAULT 0,
    situacao                  integer NOT NULL DEFAULT 0,
    situacaoconfirmacaofusion integer NOT NULL DEFAULT 0,
    dtvinculacao              timestamp NOT NULL DEFAULT now(),
    numerovinculado           integer NOT NULL DEFAULT 0,
    qtdtentativatransmissao   integer NOT NULL DEFAULT 0,
    grupo                     integer NOT NULL DEFAULT 0,
    empresa                   integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE integracaofusion_configuracao (
    grupo             integer NOT NULL DEFAULT 0,
    empresa           integer NOT NULL DEFAULT 0,
    urlwebservice     text,
    usuariowebservice text,
    senhawebservice   text,
    PRIMARY KEY (grupo, empresa)
);

CREATE TABLE integracaofusion_entrega (
    id                      bigint NOT NULL DEFAULT 0,
    situacaointegracao      integer NOT NULL DEFAULT 0,
    dtinc                   timestamp NOT NULL DEFAULT now(),
    qtdtentativatransmissao integer NOT NULL DEFAULT 0,
    grupo                   integer NOT NULL DEFAULT 0,
    empresa                 integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE integracaomercadolivre (
    id                       bigint NOT NULL DEFAULT 0,
    grupo                    integer NOT NULL DEFAULT 0,
    empresa                  integer NOT NULL DEFAULT 0,
    filial                   integer NOT NULL DEFAULT 0,
    idcadastrointegracao     bigint NOT NULL DEFAULT 0,
    situacao                 integer NOT NULL DEFAULT 0,
    tipooperacao             integer NOT NULL DEFAULT 0,
    handlingunit             bigint NOT NULL DEFAULT 0,
    proximaconsulta          text,
    channel                  text,
    facilityid               text,
    dtenvio                  timestamp,
    mensagemerro             text,
    situacaovinculodocumento integer NOT NULL DEFAULT 0,
    qtdtentativatransmissao  integer NOT NULL DEFAULT 0,
    dtalt                    timestamp,
    PRIMARY KEY (id)
);

CREATE TABLE integracaomercadolivre_detalhe (
    id                  bigserial,
    idintegmerclivre    bigint NOT NULL DEFAULT 0,
    idshipment          bigint NOT NULL DEFAULT 0,
    trackingnumber      text,
    peso                numeric NOT NULL DEFAULT 0,
    status              text,
    situacaodownloadxml integer NOT NULL DEFAULT 0,
    chaveacesso         text,
    mensagemretorno     text,
    dtinc               timestamp NOT NULL DEFAULT now(),
    dtalt               timestamp,
    PRIMARY KEY (id)
);

CREATE TABLE integracaomercadolivre_detalhedocumento (
    id                      bigserial,
    idintegmerclivre        bigint NOT NULL DEFAULT 0,
    idintegmerclivredet     bigint NOT NULL DEFAULT 0,
    chaveacesso             text,
    situacaodownloadxml     integer NOT NULL DEFAULT 0,
    tax_type                text,
    urldownloadxml          text,
    mensagemretorno         text,
    qtdtentativatransmissao integer NOT NULL DEFAULT 0,
    dtinc                   timestamp NOT NULL DEFAULT now(),
    dtalt                   timestamp,
    PRIMARY KEY (id)
);

CREATE TABLE integracaomotoristamedsegsenior (
    id              bigserial,
    cnpjcpfcodigo   text,
    tipochecagem    integer NOT NULL DEFAULT 0,
    dtliberacao     timestamp NOT NULL DEFAULT now(),
    situacaoenvio   integer NOT NULL DEFAULT 1,
    mensagemretorno text,
    dtenvio         timestamp,
    dtinc           timestamp NOT NULL DEFAULT now(),
    dtalt           timestamp NOT NULL DEFAULT now(),
    xmlenvio        text,
    xmlretorno      text,
    PRIMARY KEY (id)
);

CREATE TABLE integracaopneu_configuracao (
    id               bigint NOT NULL DEFAULT 0,
    idintegracaopneu integer NOT NULL DEFAULT 0,
    urlwebservice    text,
    token            text,
    PRIMARY KEY (id)
);

CREATE TABLE integracaovblog_retorno (
    id           bigserial,
    tipoconsulta integer NOT NULL DEFAULT 0,
    nsuconsulta  text,
    xmlenvio     text,
    xmlretorno   text,
    dtinc        timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (id)
);

CREATE TABLE integracaoviagem (
    id                   bigint NOT NULL DEFAULT 0,
    idcadastrointegracao bigint NOT NULL DEFAULT 0,
    grupo                integer NOT NULL DEFAULT 0,
    empresa              integer NOT NULL DEFAULT 0,
    diferenciadornumero  integer NOT NULL DEFAULT 0,
    numero               bigint NOT NULL DEFAULT 0,
    tipodocumento        text,
    idviagemexterno      text,
    PRIMARY KEY (id)
);

CREATE TABLE integracaoxmlemitidoterceiro_documento (
    id                     integer NOT NULL,
    tipodocumento          integer NOT NULL DEFAULT 0,
    grupo                  integer NOT NULL DEFAULT 0,
    empresa                integer NOT NULL DEFAULT 0,
    filial                 integer NOT NULL DEFAULT 0,
    unidade                integer NOT NULL DEFAULT 0,
    usuarioemissor         integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE integracaoxmlemitidoterceiro_xml (
    id                                 integer NOT NULL DEFAULT 0,
    idsessao                           text,
    somentedocumentonaoconsultadohbsis integer NOT NULL DEFAULT 0,
    grupo                              integer NOT NULL DEFAULT 0,
    empresa                            integer NOT NULL DEFAULT 0,
    filial                             integer NOT NULL DEFAULT 0,
    senha                              text,
    tipointegracao                     integer NOT NULL DEFAULT 0,
    ativo                              integer NOT NULL DEFAULT 0,
    importarxml                        integer NOT NULL DEFAULT 0,
    ambienteemissao                    integer NOT NULL DEFAULT 0,
    urlwebserviceproducao              text,
    urlwebservicehomologacao           text,
    consultardataespecifica            integer NOT NULL DEFAULT 0,
    dtdataespecifica                   timestamp,
    PRIMARY KEY (id)
);

CREATE TABLE logemailenviado (
    sequencia              bigint NOT NULL DEFAULT 0,
    dtinc                  timestamp NOT NULL DEFAULT now(),
    grupo                  integer NOT NULL DEFAULT 0,
    empresa                integer NOT NULL DEFAULT 0,
    filial                 integer,
    unidade                integer,
    diferenciadornumero    integer,
    serie                  integer,
    numerosequencia        bigint NOT NULL DEFAULT 0,
    cnpjcpfcodigo          text,
    emailsdestinatarios    text,
    emailretorno           text,
    titulo                 text,
    texto                  text,
    prioridade             integer NOT NULL DEFAULT 0,
    usuarioinclusao        integer NOT NULL DEFAULT 0,
    dtenvio                timestamp,
    situacao               integer NOT NULL DEFAULT 0,
    tipoemail              integer NOT NULL DEFAULT 0,
    tipodocumento          integer NOT NULL DEFAULT 0,
    identificadordocumento text,
    finalidadeemail        smallint NOT NULL DEFAULT 0,
    PRIMARY KEY (sequencia)
);

CREATE TABLE logemailenviado_anexo (
    sequencia       bigint NOT NULL DEFAULT 0,
    nomearquivo     text,
    conteudoarquivo bytea,
    PRIMARY KEY (sequencia, nomearquivo)
);

CREATE TABLE loteexportacaoedi (
    sequencia                 bigint NOT NULL DEFAULT 0,
    grupo                     integer NOT NULL DEFAULT 0,
    empresa                   integer NOT NULL DEFAULT 0,
    sequenciaediautomatico    integer,
    sequenciaediautomaticolog integer,
    filial                    integer NOT NULL DEFAULT 0,
    unidade                   integer NOT NULL DEFAULT 0,
    usuarioinclusao           integer NOT NULL DEFAULT 0,
    nomearquivo               text,
    origem                    smallint NOT NULL DEFAULT 0,
    tipoarquivo               text,
    tipogeracao               smallint NOT NULL DEFAULT 0,
    situacao                  smallint NOT NULL DEFAULT 0,
    dtinc                     timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (sequencia)
);

CREATE TABLE manifestacaodestinatario (
    sequencia               integer NOT NULL DEFAULT 0,
    grupo                   integer NOT NULL DEFAULT 0,
    empresa                 integer NOT NULL DEFAULT 0,
    filial                  integer NOT NULL DEFAULT 0,
    chaveacesso             text,
    unidade                 integer,
    efetuadordownloadxml    integer NOT NULL DEFAULT 0,
    qtdtentativadownloadxml integer NOT NULL DEFAULT 0,
    PRIMARY KEY (sequencia)
);

CREATE TABLE manifestacaodestinatario_parametro (
    grupo                                     integer NOT NULL DEFAULT 0,
    empresa                                   integer NOT NULL DEFAULT 0,
    filial                                    integer NOT NULL DEFAULT 0,
    unidadeimportacaonotafiscalentrada        integer,
    notafiscalentradaautomaticousuarioemissor integer,
    notafiscalentradaautomatico               integer NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, filial)
);

CREATE TABLE manifesto (
    grupo               integer NOT NULL DEFAULT 0,
    empresa             integer NOT NULL DEFAULT 0,
    filial              integer NOT NULL DEFAULT 0,
    unidade             integer NOT NULL DEFAULT 0,
    diferenciadornumero integer NOT NULL DEFAULT 0,
    serie               integer NOT NULL DEFAULT 0,
    numero              integer NOT NULL DEFAULT 0,
    codigousuario       integer,
    dtcancelamento      timestamp,
    numeroafretamento   bigint,
    pagamentoeletronicofrete       integer NOT NULL DEFAULT 0,
    filialafretamento              integer,
    unidadeafretamento             integer,
    diferenciadornumeroafretamento integer,
    tipoinclusao integer NOT NULL DEFAULT 0,
    dtemissao timestamp,
    PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

CREATE TABLE manifesto_composicao (
    grupo                        integer NOT NULL DEFAULT 0,
    empresa                      integer NOT NULL DEFAULT 0,
    numero                       bigint NOT NULL DEFAULT 0,
    tipodocumento                integer NOT NULL DEFAULT 0,
    filialdocumento              integer,
    unidadedocumento             integer,
    diferenciadornumerodocumento integer,
    seriedocumento               integer,
    numerodocumento              integer,
    PRIMARY KEY (grupo, empresa, numero)
);

CREATE TABLE manifestoeletronico (
    grupo                   integer NOT NULL DEFAULT 0,
    empresa                 integer NOT NULL DEFAULT 0,
    filial                  integer NOT NULL DEFAULT 0,
    unidade                 integer NOT NULL DEFAULT 0,
    diferenciadornumero     integer NOT NULL DEFAULT 0,
    serie                   integer NOT NULL DEFAULT 0,
    numero                  integer NOT NULL DEFAULT 0,
    chaveacessomdfe         text,
    codigousuario           bigint NOT NULL DEFAULT 0,
    tipoinclusao            integer NOT NULL DEFAULT 0,
    usuarioemissor          integer,
    tipodocumento           integer,
    placa                   text,
    encerrarautomaticamente integer NOT NULL DEFAULT 0,
    dtencerramento          timestamp,
    dtinc                   timestamp NOT NULL DEFAULT now(),
    dtcancelamento          timestamp,
    PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

CREATE TABLE marcaveiculo (
    codigo    text,
    descricao text,
    PRIMARY KEY (codigo)
);

CREATE TABLE marcaveiculo_modelo (
    codigo       text,
    marcaveiculo text,
    descricao    text,
    PRIMARY KEY (marcaveiculo, codigo)
);

CREATE TABLE notafiscalsaida (
    grupo                integer NOT NULL DEFAULT 0,
    empresa              integer NOT NULL DEFAULT 0,
    filial               integer NOT NULL DEFAULT 0,
    unidade              integer NOT NULL DEFAULT 0,
    cnpjcpfcodigoemissor text,
    diferenciadornumero  integer NOT NULL DEFAULT 0,
    serie                integer NOT NULL DEFAULT 0,
    numero               integer NOT NULL DEFAULT 0,
    cnpjcpfcodigo        text,
    chaveacessonfe       text,
    emissaoeletronica    integer NOT NULL DEFAULT 0,
    codigousuario        bigint NOT NULL DEFAULT 0,
    tipoinclusao         integer NOT NULL DEFAULT 0,
    usuarioemissor       integer,
    tipodocumento        integer,
    dtemissao            timestamp,
    dtcancelamento       timestamp,
    PRIMARY KEY (grupo, empresa, filial, unidade, cnpjcpfcodigoemissor, diferenciadornumero, serie, numero)
);

CREATE TABLE notafiscalservico (
    grupo                   integer NOT NULL DEFAULT 0,
    empresa                 integer NOT NULL DEFAULT 0,
    filial                  integer NOT NULL DEFAULT 0,
    unidade                 integer NOT NULL DEFAULT 0,
    diferenciadornumero     integer NOT NULL DEFAULT 0,
    serie                   integer NOT NULL DEFAULT 0,
    numero                  integer NOT NULL DEFAULT 0,
    emissaoeletronica       integer NOT NULL DEFAULT 0,
    codigousuario           integer,
    cnpjcpfcodigo           text,
    usuarioemissor          integer,
    situacaonfse            integer NOT NULL DEFAULT 0,
    qtdtentativatransmissao integer NOT NULL DEFAULT 0,
    tipoinclusao integer NOT NULL DEFAULT 0,
    dtemissao timestamp,
    PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

CREATE TABLE ocorrencia_filaemail (
    id                                  bigint NOT NULL DEFAULT 0,
    situacaoemail                       integer NOT NULL DEFAULT 0,
    dtinc                               timestamp NOT NULL DEFAULT now(),
    tipodocumentoorigem                 integer NOT NULL DEFAULT 0,
    emailconteudo                       text,
    emailassunto                        text,
    filialdocumentoorigem               integer NOT NULL DEFAULT 0,
    unidadedocumentoorigem              integer NOT NULL DEFAULT 0,
    diferenciadornumerodocumentoorigem  integer NOT NULL DEFAULT 0,
    seriedocumentoorigem                integer NOT NULL DEFAULT 0,
    dtemissaodocumentoorigem            timestamp,
    numerosequenciadocumentoorigem      bigint NOT NULL DEFAULT 0,
    emaildestinatario                   text,
    emailretorno                        text,
    emailcopiaoculta                    text,
    emailcopia                          text,
    enviarcomprovante                   integer NOT NULL DEFAULT 0,
    compactararquivo                    integer NOT NULL DEFAULT 0,
    idexportacaoarquivo                 bigint,
    logenvio                            text,
    cnpjcpfcodigoemissordocumentoorigem text,
    filialdigitadodocumentoorigem       integer,
    unidadedigitadodocumentoorigem      integer,
    sequenciadocumentoorigem            integer,
    grupomanifesto                      integer,
    empresamanifesto                    integer,
    filialmanifesto                     integer,
    unidademanifesto                    integer,
    diferenciadornumeromanifesto        integer,
    seriemanifesto                      integer,
    numerosequenciamanifesto            bigint,
    dtocorrencia                        timestamp,
    grupo                               integer NOT NULL DEFAULT 0,
    empresa                             integer NOT NULL DEFAULT 0,
    ocorrencia                          integer NOT NULL DEFAULT 0,
    grupodocumentoorigem                integer NOT NULL DEFAULT 0,
    empresadocumentoorigem              integer NOT NULL DEFAULT 0,
    numeronotafiscaldocumentoorigem     bigint,
    PRIMARY KEY (id)
);

CREATE TABLE ocorrencia_filaemail_arquivobinario (
    idocorrencia_filaemail bigint NOT NULL DEFAULT 0,
    idarquivobinario       bigint NOT NULL DEFAULT 0,
    PRIMARY KEY (idocorrencia_filaemail, idarquivobinario)
);

CREATE TABLE orgaoexpedidoridentidade (
    id        bigint NOT NULL DEFAULT 0,
    descricao text,
    PRIMARY KEY (id)
);

CREATE TABLE pagamentoeletronicofrete (
    grupo                    integer NOT NULL DEFAULT 0,
    empresa                  integer NOT NULL DEFAULT 0,
    sequencia                bigint NOT NULL DEFAULT 0,
    administradorapef        integer,
    idviagemadministradora   text,
    filial                   integer NOT NULL DEFAULT 0,
    codigousuario            integer NOT NULL DEFAULT 0,
    unidade                  integer,
    dratevioi                integer NOT NULL DEFAULT 0,
    numerociot               text,
    dtencerramento           timestamp,
    encerrarautomaticamente  integer NOT NULL DEFAULT 0,
    qtdtentativaencerramento integer NOT NULL DEFAULT 0,
    dtinc                    timestamp,
    PRIMARY KEY (grupo, empresa, sequencia)
);

CREATE TABLE pagamentoeletronicofrete_arquivo (
    grupo            integer NOT NULL DEFAULT 0,
    empresa          integer NOT NULL DEFAULT 0,
    sequencia        bigint NOT NULL DEFAULT 0,
    sequenciaarquivo bigint NOT NULL DEFAULT 0,
    operacao         integer NOT NULL DEFAULT 0,
    arquivoenvio     text,
    arquivoretorno   text,
    tipoarquivo      integer NOT NULL DEFAULT 0,
    dtinc            timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (grupo, empresa, sequencia, sequenciaarquivo)
);

CREATE TABLE pagamentoeletronicofrete_parcela (
    grupo                   integer NOT NULL DEFAULT 0,
    empresa                 integer NOT NULL DEFAULT 0,
    sequencia               bigint NOT NULL DEFAULT 0,
    numerodocumentoorigem   bigint NOT NULL DEFAULT 0,
    idparcelaadministradora text,
    protocolopagamento      text,
    PRIMARY KEY (grupo, empresa, sequencia, numerodocumentoorigem)
);

CREATE TABLE pagamentoeletronicofrete_retorno (
    grupo                         integer NOT NULL DEFAULT 0,
    empresa                       integer NOT NULL DEFAULT 0,
    sequencia                     bigint NOT NULL DEFAULT 0,
    sequenciaretorno              bigint NOT NULL DEFAULT 0,
    operacao                      integer NOT NULL DEFAULT 0,
    codigoretornoadministradora   bigint,
    mensagemretornoadministradora text,
    situacao                      integer NOT NULL DEFAULT 0,
    dtinc                         timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (grupo, empresa, sequencia, sequenciaretorno)
);

CREATE TABLE pais (
    codigo             text,
    codigobancocentral bigint,
    nome               text,
    PRIMARY KEY (codigo)
);

CREATE TABLE preexportacaoarquivo (
    id                    bigint NOT NULL DEFAULT 0,
    situacao              integer NOT NULL DEFAULT 0,
    dtinc                 timestamp NOT NULL DEFAULT now(),
    grupo                 integer NOT NULL DEFAULT 0,
    empresa               integer NOT NULL DEFAULT 0,
    filial                integer NOT NULL DEFAULT 0,
    unidade               integer NOT NULL DEFAULT 0,
    diferenciadornumero   integer NOT NULL DEFAULT 0,
    serie                 integer NOT NULL DEFAULT 0,
    numerosequencia       bigint,
    cnpjcpfcodigo         text,
    dtemissao             timestamp,
    usuarioinclusao       integer NOT NULL DEFAULT 0,
    emailassunto          text,
    descricao             text,
    tipoenvio             integer NOT NULL DEFAULT 0,
    emaildestinatario     text,
    emailretorno          text,
    emailconteudo         text,
    emailcopiaoculta      text,
    emailcopia            text,
    diretorioexportacao   text,
    ftpservidor           text,
    ftpcaminhopasta       text,
    ftpporta              text,
    ftptipoconexao        text,
    ftpusuario            text,
    ftpsenha              text,
    agruparpdf            integer NOT NULL DEFAULT 0,
    compactar             integer NOT NULL DEFAULT 0,
    identificadordownload text,
    idexportacaoarquivo   bigint,
    dtalt                 timestamp NOT NULL DEFAULT now(),
    tipodocumento         integer NOT NULL DEFAULT 0,
    enviarurl             integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE preexportacaoarquivo_composicao (
    id                     bigint NOT NULL DEFAULT 0,
    tipodocumento          integer NOT NULL DEFAULT 0,
    emissaoeletronica      integer NOT NULL DEFAULT 0,
    grupo                  integer,
    empresa                integer,
    filial                 integer,
    unidade                integer,
    diferenciadornumero    integer,
    serie                  integer,
    numerosequencia        bigint,
    chaveacesso            text,
    idrelatorio_upload     bigint,
    idrelatorio            bigint,
    parametro              text,
    tipodocumentogerar     integer NOT NULL DEFAULT 0,
    idpreexportacaoarquivo bigint NOT NULL DEFAULT 0,
    situacao               integer NOT NULL DEFAULT 0,
    tipoarmazenamento      integer NOT NULL DEFAULT 0,
    dtgeracaodocumento     timestamp NOT NULL DEFAULT now(),
    observacao             text,
    idarquivobinariopdf    bigint,
    idarquivobinariotext   bigint,
    idarquivobinarioxml    bigint,
    PRIMARY KEY (id)
);

CREATE TABLE preexportacaoarquivo_composicao_arquivo (
    id                         bigint NOT NULL DEFAULT 0,
    idpreexportacaoarquivocomp bigint NOT NULL DEFAULT 0,
    nomearquivo                text,
    conteudoarquivo            bytea,
    extensao                   text,
    tamanho                    integer NOT NULL DEFAULT 0,
    dtinc                      timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (id)
);

CREATE TABLE processarconhecimento (
    id                  bigserial PRIMARY KEY,
    grupo               integer NOT NULL DEFAULT 0,
    empresa             integer NOT NULL DEFAULT 0,
    filial              integer NOT NULL DEFAULT 0,
    unidade             integer NOT NULL DEFAULT 0,
    diferenciadornumero integer NOT NULL DEFAULT 0,
    serie               integer NOT NULL DEFAULT 0,
    numero              integer NOT NULL DEFAULT 0,
    operacao            integer NOT NULL DEFAULT 0
);

CREATE TABLE produtodistribuicao (
    id          integer NOT NULL DEFAULT 0,
    nome        text,
    ativo       integer NOT NULL DEFAULT 0,
    dtinc       timestamp NOT NULL DEFAULT now(),
    tipolicenca integer NOT NULL DEFAULT 0,
    PRIMARY KEY (id)
);

CREATE TABLE produtodistribuicao_licenca (
    id         bigint NOT NULL DEFAULT 0,
    idproddist integer NOT NULL DEFAULT 0,
    filial     integer,
    grupo       integer,
    empresa     integer,
    token      text,
    situacao   integer NOT NULL DEFAULT 0,
    validade   timestamp NOT NULL DEFAULT now(),
    dtinc      timestamp NOT NULL DEFAULT now(),
    dtalt      timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (id)
);

CREATE TABLE rastreadora_configuracao (
    id                     bigint NOT NULL DEFAULT 0,
    grupo                  integer NOT NULL DEFAULT 0,
    empresa                integer NOT NULL DEFAULT 0,
    idrastreadora          integer NOT NULL DEFAULT 0,
    tiposervidorintegracao integer NOT NULL DEFAULT 0,
    hostbancodados         text,
    nomebancodados         text,
    filapositronposicao    text,
    usuario                text,
    senha                  text,
    PRIMARY KEY (id)
);

CREATE TABLE rastreadora_conta (
    id               bigint NOT NULL DEFAULT 0,
    idrastcfg        bigint NOT NULL DEFAULT 0,
    codigoconta      text,
    codigointegracao text,
    PRIMARY KEY (id)
);

CREATE TABLE rastreadora_urlwebservice (
    idrastreadora integer NOT NULL DEFAULT 0,
    urlproducao   text,
    PRIMARY KEY (idrastreadora)
);

CREATE TABLE rastreadora_veiculo (
    idrastcfg        bigint NOT NULL DEFAULT 0,
    idrastcta        bigint NOT NULL DEFAULT 0,
    numeroantena     text,
    codigointegracao text,
    PRIMARY KEY (idrastcfg, idrastcta, numeroantena)
);

CREATE TABLE recibo (
    grupo               integer NOT NULL DEFAULT 0,
    empresa             integer NOT NULL DEFAULT 0,
    filial              integer NOT NULL DEFAULT 0,
    unidade             integer NOT NULL DEFAULT 0,
    diferenciadornumero integer NOT NULL DEFAULT 0,
    serie               integer NOT NULL DEFAULT 0,
    numero              integer NOT NULL DEFAULT 0,
    usuarioemissor      integer,
    codigousuario       integer,
    tipoinclusao integer NOT NULL DEFAULT 0,
    dtemissao timestamp,
    PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero)
);

CREATE TABLE reinf_declaracao (
    grupo                   integer NOT NULL DEFAULT 0,
    empresa                 integer NOT NULL DEFAULT 0,
    qtdtentativatransmissao integer NOT NULL DEFAULT 0,
    idreinfdeclaracao       bigint NOT NULL DEFAULT 0,
    usuarioinclusao         bigint NOT NULL DEFAULT 0,
    versao                  integer NOT NULL DEFAULT 1,
    situacao                integer NOT NULL DEFAULT 1,
    PRIMARY KEY (idreinfdeclaracao)
);

CREATE TABLE sac_solicitacaodownload (
    id       bigint NOT NULL DEFAULT 0,
    dtexpira timestamp NOT NULL DEFAULT now(),
    situacao integer NOT NULL DEFAULT 0,
    conteudoarquivodownload bytea,
    PRIMARY KEY (id)
);

CREATE TABLE sac_solicitacaodownloaddocumento (
    id                             bigint,
    situacaoxml                    integer NOT NULL DEFAULT 0,
    situacaoxmlcancelamento        integer NOT NULL DEFAULT 0,
    situacaopdf                    integer NOT NULL DEFAULT 0,
    situacaofatura                 integer NOT NULL DEFAULT 0,
    idsolicitacao                  bigint NOT NULL DEFAULT 0,
    tipodocumento                  integer NOT NULL DEFAULT 0,
    grupo                          integer NOT NULL DEFAULT 0,
    empresa                        integer NOT NULL DEFAULT 0,
    filial                         integer NOT NULL DEFAULT 0,
    unidade                        integer NOT NULL DEFAULT 0,
    diferenciadornumero            integer,
    serie                          integer,
    numero                         bigint,
    chaveacesso                    text,
    nomearquivoxml                 text,
    conteudoarquivoxml             text,
    nomearquivoxmlcancelamento     text,
    conteudoarquivoxmlcancelamento text,
    cnpjcpfcodigoemissor           text,
    nomearquivopdfdocumento        text,
    conteudoarquivopdfdocumento    bytea,
    sequenciafatura                integer,
    filialfatura                   integer NOT NULL DEFAULT 0,
    unidadefatura                  integer NOT NULL DEFAULT 0,
    diferenciadornumerofatura      text,
    numerofatura                   bigint,
    nomearquivopdffatura           text,
    conteudoarquivopdffatura       bytea,
    cnpjcpfcodigopagadorfrete      text,
    PRIMARY KEY (id)
);

CREATE TABLE sac_solicitacaodownloadlog (
    id                       bigint NOT NULL DEFAULT 0,
    idsolicitacaodownload    bigint NOT NULL DEFAULT 0,
    idsolicitacaodownloaddoc bigint,
    tipolog                  integer NOT NULL DEFAULT 0,
    mensagem                 text,
    lido                     integer NOT NULL DEFAULT 0,
    dtinc                    timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (id)
);

CREATE TABLE servicovirtualcontingencia_servico (
    codigo                                      text,
    tipodocumento                               integer NOT NULL DEFAULT 0,
    servicodocumentoeletronico                  integer NOT NULL DEFAULT 0,
    versaolayout                                text,
    urlwebservicedocumentoeletronicoproducao    text,
    urlwebservicedocumentoeletronicohomologacao text,
    PRIMARY KEY (codigo, tipodocumento, servicodocumentoeletronico, versaolayout)
);

CREATE TABLE tipodocumento (
    codigo    integer NOT NULL,
    descricao text,
    PRIMARY KEY (codigo)
);

CREATE TABLE tipointegracao (
    id                       integer NOT NULL DEFAULT 0,
    urlwebserviceproducao    text,
    urlwebservicehomologacao text,
    PRIMARY KEY (id)
);

CREATE TABLE tipoveiculo (
    codigo          bigint NOT NULL DEFAULT 0,
    tracao          integer NOT NULL DEFAULT 0,
    quantidadeeixos integer,
    PRIMARY KEY (codigo)
);

CREATE TABLE unidade (
    grupo             integer NOT NULL DEFAULT 0,
    empresa           integer NOT NULL DEFAULT 0,
    filial            integer NOT NULL DEFAULT 0,
    codigo            integer NOT NULL DEFAULT 0,
    nomecontaemail    text,
    senhacontaemail   text,
    servidorsmtp      text,
    servidorsmtpporta text,
    email             text,
    autenticacaossl   integer NOT NULL DEFAULT 0,
    autenticacaosmtp  integer NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, filial, codigo)
);

CREATE TABLE unidade_parametro (
    grupo                                       integer NOT NULL DEFAULT 0,
    empresa                                     integer NOT NULL DEFAULT 0,
    filial                                      integer NOT NULL DEFAULT 0,
    unidade                                     integer NOT NULL DEFAULT 0,
    tipodocumento                               integer NOT NULL DEFAULT 0,
    layoutdocumento                             text,
    emitirdocumentoeletronico                   integer NOT NULL DEFAULT 0,
    contingenciadocumentoeletronico             integer NOT NULL DEFAULT 0,
    modalidadecontingencia                      integer,
    quantidadedocumentosloteemissaocontingencia integer,
    quantidadedocumentosloteemissaonormal       integer,
    utilizarseriedistinta                       integer NOT NULL DEFAULT 0,
    seriepadrao                                 integer,
    imprimirafretamentoaposdocumento            integer NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, filial, unidade, tipodocumento)
);

CREATE TABLE unidade_sslprotocols (
    grupo          integer NOT NULL DEFAULT 0,
    empresa        integer NOT NULL DEFAULT 0,
    filial         integer NOT NULL DEFAULT 0,
    unidade        integer NOT NULL DEFAULT 0,
    idsslprotocols integer NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, filial, unidade, idsslprotocols)
);

CREATE TABLE url (
    idcadastrointegracao bigint NOT NULL DEFAULT 0,
    tipo                 integer NOT NULL DEFAULT 0,
    ambiente             integer NOT NULL DEFAULT 0,
    urlws                text,
    PRIMARY KEY (idcadastrointegracao, tipo, ambiente)
);

CREATE TABLE valepedagio (
    grupo                  integer NOT NULL DEFAULT 0,
    empresa                integer NOT NULL DEFAULT 0,
    filial                 integer NOT NULL DEFAULT 0,
    unidade                integer NOT NULL DEFAULT 0,
    diferenciadorsequencia integer NOT NULL DEFAULT 0,
    sequencia              integer NOT NULL DEFAULT 0,
    usuarioemissor         bigint NOT NULL DEFAULT 0,
    vinculadopef           integer NOT NULL DEFAULT 0,
    situacaointerno        integer NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, filial, unidade, diferenciadorsequencia, sequencia)
);

CREATE TABLE valepedagio_parametro (
    grupo                             integer NOT NULL DEFAULT 0,
    empresa                           integer NOT NULL DEFAULT 0,
    filial                            integer NOT NULL DEFAULT 0,
    unidade                           integer NOT NULL DEFAULT 0,
    liberarvalepedagioautomaticamente integer NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, filial, unidade)
);

CREATE TABLE veiculo (
    placa                   text,
    codigocontarastreadora  text,
    numeroantena            text,
    cnpjcpfcodigorastreador text,
    tipofrota               integer NOT NULL DEFAULT 0,
    ativoinativo            integer NOT NULL DEFAULT 0,
    codigorenavam           text,
    proprietario            text,
    numerochassi            text,
    anofabricacao           text,
    anomodelo               text,
    marcaveiculo            text,
    modeloveiculo           text,
    tipoveiculo             bigint NOT NULL DEFAULT 0,
    numerofrota             text,
    cidadeemplacamento      text,
    paisemplacamento        text,
    ufemplacamento          text,
    PRIMARY KEY (placa)
);

CREATE TABLE veiculo_integracao (
    placa     text,
    integrado integer NOT NULL DEFAULT 0,
    PRIMARY KEY (placa)
);

CREATE TABLE xmlcancelamentorecebido (
    chaveacesso text,
    conteudoxml text,
    dtinc       timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (chaveacesso)
);

CREATE TABLE xmldistribuicaodfe (
    chaveacesso   text,
    tipoevento    text,
    conteudoxml   text,
    nsu           text,
    tipodocumento integer NOT NULL DEFAULT 0,
    cnpjcpf       text,
    nomeschema    text,
    versaolayout  text,
    dtinc         timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (cnpjcpf, nsu)
);

CREATE TABLE xmldistribuicaodfe_retorno (
    grupo         integer NOT NULL DEFAULT 0,
    empresa       integer NOT NULL DEFAULT 0,
    filial        integer NOT NULL DEFAULT 0,
    tipodocumento integer NOT NULL DEFAULT 0,
    nsuconsulta   text,
    xmlenvio      text,
    xmlretorno    text,
    dtinc         timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (grupo, empresa, filial, dtinc)
);

CREATE TABLE xmldocumentoeletronico (
    grupo                         integer NOT NULL DEFAULT 0,
    empresa                       integer NOT NULL DEFAULT 0,
    filial                        integer NOT NULL DEFAULT 0,
    sequencia                     bigint NOT NULL DEFAULT 0,
    tipodocumento                 integer NOT NULL DEFAULT 0,
    chaveacesso                   text,
    dtcancelamento                timestamp,
    dtalt                         timestamp NOT NULL DEFAULT now(),
    numeroprotocolocancelamento   bigint,
    motivocancelamento            text,
    cancelardocumentoidee         integer NOT NULL DEFAULT 0,
    dtinc                         timestamp NOT NULL DEFAULT now(),
    cnpjcpfcodigoemissor          text,
    versaolayout                  text,
    conteudoxml                   text,
    tipoinclusao                  integer NOT NULL DEFAULT 0,
    operacao                      integer NOT NULL DEFAULT 0,
    geradodocumentoidee           integer NOT NULL DEFAULT 0,
    cnpjcpfcodigoseguradora       text,
    nomeseguradora                text,
    numeroapoliceseguradora       text,
    protocoloaverbacaoseguradora  text,
    emissaoterceiro               integer NOT NULL DEFAULT 0,
    quantidadetentativaimportacao integer NOT NULL DEFAULT 0,
    PRIMARY KEY (grupo, empresa, filial, sequencia)
);

CREATE TABLE xmldocumentoeletronicocancelamento (
    grupo           integer NOT NULL DEFAULT 0,
    empresa         integer NOT NULL DEFAULT 0,
    uf              text,
    tipodocumento   integer NOT NULL DEFAULT 0,
    numerolote      bigint NOT NULL DEFAULT 0,
    id              bigint NOT NULL DEFAULT 0,
    sequencia       bigint NOT NULL DEFAULT 0,
    chaveacesso     text,
    dtcancelamento  timestamp,
    numeroprotocolo bigint,
    xmlenvio        text,
    xmlretorno      text,
    dtinc           timestamp NOT NULL DEFAULT now(),
    dtalt           timestamp,
    PRIMARY KEY (grupo, empresa, uf, tipodocumento, numerolote)
);

CREATE TABLE xmldocumentoeletronicolote (
    grupo                   integer NOT NULL DEFAULT 0,
    empresa                 integer NOT NULL DEFAULT 0,
    uf                      text,
    tipodocumento           integer NOT NULL DEFAULT 0,
    numerolote              bigint NOT NULL DEFAULT 0,
    xmlenvio                text,
    xmlretornoprocessamento text,
    dtinc                   timestamp NOT NULL DEFAULT now(),
    dtalt                   timestamp,
    PRIMARY KEY (grupo, empresa, uf, tipodocumento, numerolote)
);

CREATE TABLE xmldocumentoeletronicolote_documento (
    grupo                         integer NOT NULL DEFAULT 0,
    empresa                       integer NOT NULL DEFAULT 0,
    uf                            text,
    tipodocumento                 integer NOT NULL DEFAULT 0,
    numerolote                    bigint NOT NULL DEFAULT 0,
    sequencia                     integer NOT NULL DEFAULT 0,
    filialdocumento               integer NOT NULL DEFAULT 0,
    unidadedocumento              integer NOT NULL DEFAULT 0,
    cnpjcpfcodigoemissordocumento text,
    diferencidornumerodocumento   integer NOT NULL DEFAULT 0,
    seriedocumento                integer NOT NULL DEFAULT 0,
    dtemissaodocumento            timestamp,
    numerosequenciadocumento      bigint NOT NULL DEFAULT 0,
    xmldocumento                  text,
    PRIMARY KEY (grupo, empresa, uf, tipodocumento, numerolote, sequencia)
);

CREATE TABLE xmldownload (
    grupo       integer NOT NULL DEFAULT 0,
    empresa     integer NOT NULL DEFAULT 0,
    filial      integer NOT NULL DEFAULT 0,
    situacao    integer NOT NULL DEFAULT 0,
    chaveacesso text,
    mensagem    text,
    dtalt       timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (grupo, empresa, filial)
);

CREATE TABLE xmlemissaonotafiscalentrada (
    sequencia       integer NOT NULL DEFAULT 0,
    codigousuario   bigint NOT NULL DEFAULT 0,
    chaveacesso     text,
    situacaoexcluir integer NOT NULL DEFAULT 0,
    mensagem        text,
    dtinc           timestamp NOT NULL DEFAULT now(),
    situacaoemissao integer NOT NULL DEFAULT 0,
    PRIMARY KEY (sequencia)
);

CREATE TABLE xmlintegracaovblog (
    id                      bigserial,
    chaveacessocte          text,
    downloadxmlnfe          integer NOT NULL DEFAULT 0,
    enviarctesubcontratacao integer NOT NULL DEFAULT 0,
    dtinc                   timestamp NOT NULL DEFAULT now(),
    dtalt                   timestamp,
    PRIMARY KEY (id)
);

