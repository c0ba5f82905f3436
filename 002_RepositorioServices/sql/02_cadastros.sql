-- Cadastros gerais.

CREATE TABLE empresa (
    grupo  integer NOT NULL,
    codigo integer NOT NULL,
    nome   varchar(200) NOT NULL,
    PRIMARY KEY (grupo, codigo)
);

