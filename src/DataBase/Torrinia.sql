-- Schema do banco de dados do Torrinia (MariaDB): apenas as tabelas e colunas usadas pelos DAOs
CREATE TABLE IF NOT EXISTS Empresa (
    CodEmpr INT AUTO_INCREMENT PRIMARY KEY,
    NReduzEmpr VARCHAR(100) NOT NULL,
    QtdUsers INT NOT NULL DEFAULT 0,
    DtHrCadEmpr DATETIME NULL
);

CREATE TABLE IF NOT EXISTS Funcionario (
    CodFunc INT AUTO_INCREMENT PRIMARY KEY,
    NomeFunc VARCHAR(100) NOT NULL,
    CodEmpr INT NOT NULL
);

CREATE TABLE IF NOT EXISTS Usuario (
    CodUsuario INT AUTO_INCREMENT PRIMARY KEY,
    CodFunc INT NOT NULL,
    CodPerfil INT NOT NULL
);

CREATE TABLE IF NOT EXISTS Cliente (
    CodCli INT AUTO_INCREMENT PRIMARY KEY,
    NReduzCli VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS TipoCliente (
    CodTipoCliente INT AUTO_INCREMENT PRIMARY KEY,
    NomeTipoCliente VARCHAR(100) NOT NULL,
    FlagAtivoTipoCliente TINYINT(1) NOT NULL DEFAULT 1,
    DtHrCadTipoCliente DATETIME NULL,
    CodEmpr INT NOT NULL
);

CREATE TABLE IF NOT EXISTS TarefaMotivo (
    CodTarefaMotivo INT AUTO_INCREMENT PRIMARY KEY,
    Descricao VARCHAR(200) NOT NULL,
    CodEmpr INT NOT NULL,
    Ativo TINYINT(1) NOT NULL DEFAULT 1,
    DtCreate DATETIME NULL,
    DtUpdate DATETIME NULL
);

-- FlagFinalizadaTarefa é INT: o relatório compara o texto "0"/"1"
CREATE TABLE IF NOT EXISTS Tarefa (
    CodTarefa INT AUTO_INCREMENT PRIMARY KEY,
    DescricaoTarefa VARCHAR(500) NOT NULL,
    CodCli INT NOT NULL,
    FlagFinalizadaTarefa INT NOT NULL DEFAULT 0,
    DtHrCadTarefa DATETIME NULL,
    DtHrCheckIn DATETIME NULL,
    DtHrCheckOut DATETIME NULL,
    DescricaoServico VARCHAR(500) NULL,
    CodFunc INT NOT NULL,
    Observacoes VARCHAR(500) NULL,
    CodEmpr INT NOT NULL,
    StatusTarefa INT NOT NULL DEFAULT 0,
    CodTarefaMotivo INT NOT NULL DEFAULT 0,
    Distancia DOUBLE NULL -- distância em metros entre o check-in e o cliente
);

CREATE TABLE IF NOT EXISTS TipoDespesa (
    CodTipoDespesa INT AUTO_INCREMENT PRIMARY KEY,
    NomeDespesa VARCHAR(100) NOT NULL
);

-- FlagAutorizado e Pago são INT: o relatório compara o texto "0"/"1"
CREATE TABLE IF NOT EXISTS ReembolsoDespesa (
    CodReembolsoDespesa INT AUTO_INCREMENT PRIMARY KEY,
    CodFunc INT NOT NULL,
    CodTipoDespesa INT NOT NULL,
    DtHrCadReembolsoDespesa DATETIME NOT NULL,
    FlagAutorizado INT NOT NULL DEFAULT 0,
    Pago INT NULL,
    ValorDespesa DECIMAL(10,2) NULL
);
