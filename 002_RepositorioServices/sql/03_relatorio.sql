-- Relatórios (impressão pelo WebRPT).

CREATE TABLE tipopapelimpressora (
    id          integer PRIMARY KEY,
    nome        varchar(100) NOT NULL,
    customizado integer NOT NULL DEFAULT 2,
    largura     numeric(10,2) NOT NULL,
    altura      numeric(10,2) NOT NULL
);

CREATE TABLE relatorio (
    id                   bigint PRIMARY KEY,
    nomerelatorio        varchar(200) NOT NULL,
    tipopapelimpressora  integer REFERENCES tipopapelimpressora,
    tipoarquivoimpressao integer NOT NULL DEFAULT 1,
    orientacao           integer NOT NULL DEFAULT 0,
    autor                integer NOT NULL DEFAULT 2
);

CREATE TABLE relatorio_upload (
    id              bigint PRIMARY KEY,
    idrelatorio     bigint NOT NULL REFERENCES relatorio,
    conteudoarquivo bytea,
    query           text
);

CREATE TABLE relatorio_upload_parametro (
    idrelatorioupload bigint NOT NULL REFERENCES relatorio_upload,
    sequencia         integer NOT NULL,
    nomeparametro     varchar(200) NOT NULL,
    tipoparametro     integer NOT NULL,
    prompttext        varchar(500),
    opcoes            text,
    valordefault      text,
    valorparametro    text,
    PRIMARY KEY (idrelatorioupload, sequencia)
);

CREATE TABLE ocorrencia_emailconfiguracao (
    grupo               integer NOT NULL,
    empresa             integer NOT NULL,
    ocorrencia          integer NOT NULL,
    tipodocumentoorigem integer NOT NULL,
    ativoinativo        integer NOT NULL DEFAULT 1,
    dtinativo           timestamp,
    emailquery          text,
    PRIMARY KEY (grupo, empresa, ocorrencia, tipodocumentoorigem)
);
