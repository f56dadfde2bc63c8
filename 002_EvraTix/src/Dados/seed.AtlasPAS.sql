-- Dados iniciais do banco AtlasPAS: a parametrização do robô de integração (desligado).
INSERT INTO [ExecucaoRobo] ([IdUsuario], [DataHora], [Executar], [PeriodicidadeMinutos], [Emails])
VALUES (1, '20260101', 0, 5, NULL);
