-- Dados de exemplo do que a BLL não cadastra; apaga antes todos os dados para começar de um estado conhecido
TRUNCATE TABLE Empresa; TRUNCATE TABLE Funcionario; TRUNCATE TABLE Usuario; TRUNCATE TABLE Cliente; TRUNCATE TABLE TipoCliente;
TRUNCATE TABLE TarefaMotivo; TRUNCATE TABLE Tarefa; TRUNCATE TABLE TipoDespesa; TRUNCATE TABLE ReembolsoDespesa;

INSERT INTO Empresa (CodEmpr, NReduzEmpr, QtdUsers, DtHrCadEmpr) VALUES
    (1, 'Torrinia Serviços', 5, '2026-01-10 09:00:00'),
    (2, 'Alfa & Cia', 2, '2026-06-20 14:00:00');

-- Perfis: 1 gestor, 2 técnico
INSERT INTO Funcionario (CodFunc, NomeFunc, CodEmpr) VALUES
    (1, 'Ana Gestora', 1), (2, 'Bruno Técnico', 1), (3, 'Carla Técnica', 1), (4, 'Davi Souza', 2);
INSERT INTO Usuario (CodFunc, CodPerfil) VALUES (1, 1), (2, 2), (3, 2), (4, 1);

INSERT INTO Cliente (CodCli, NReduzCli) VALUES (1, 'Mercado Central'), (2, 'Padaria <Sol>');

INSERT INTO TipoDespesa (CodTipoDespesa, NomeDespesa) VALUES (1, 'Combustível'), (2, 'Alimentação');

INSERT INTO ReembolsoDespesa (CodFunc, CodTipoDespesa, DtHrCadReembolsoDespesa, FlagAutorizado, Pago, ValorDespesa) VALUES
    (2, 1, '2026-11-03 10:00:00', 1, 1, 120.50),
    (2, 2, '2026-11-04 12:30:00', 0, NULL, 35.00),
    (3, 1, '2026-11-05 08:15:00', 1, 0, 80.00),
    (4, 2, '2026-11-06 13:00:00', 1, 1, 42.00);
