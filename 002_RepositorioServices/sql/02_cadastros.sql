-- Cadastros gerais.

CREATE TABLE empresa (
    grupo        integer NOT NULL,
    codigo       integer NOT NULL,
    nome         varchar(200) NOT NULL,
    cnpj         varchar(14),
    ativoinativo integer NOT NULL DEFAULT 1,
    PRIMARY KEY (grupo, codigo)
);

