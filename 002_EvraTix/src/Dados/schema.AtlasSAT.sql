-- Banco AtlasSAT: domínios dos layouts (AtlasSatContext / RepositorioSat<SATDominio>), log de
-- login (InsertLoginLog, ConsultarLoginLog), log de informações (InsertLogInfoSAT), configuração
-- por cliente (CriarAtualizarChaveConfig), dias não úteis (ConsultaDiasNaoUteisSAT, DatasNegocio) e
-- configurações por sistema e cliente (ConfiguracaoSistemaNegocio).

CREATE TABLE [SATDominio] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Sistema] uniqueidentifier NOT NULL,
    [TipoArquivo] uniqueidentifier NOT NULL,
    [NomeCampo] nvarchar(max) NULL,
    [ValorOrigem] nvarchar(max) NULL,
    [ValorSaida] nvarchar(max) NULL,
    [Observacao] nvarchar(max) NULL
);
GO

CREATE TABLE [LoginLog] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginUsuario] nvarchar(max) NULL,
    [DataInsercao] datetime NOT NULL,
    [Cliente] nvarchar(max) NULL,
    [NomeAplicacao] nvarchar(max) NULL,
    [Produto] nvarchar(max) NULL
);
GO

CREATE TABLE [LogInfoSAT] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [NomeAplicacao] nvarchar(max) NULL,
    [TipoLog] nvarchar(max) NULL,
    [Descricao] nvarchar(max) NULL,
    [Erro] nvarchar(max) NULL,
    [StackTrace] nvarchar(max) NULL,
    [DataInsercao] datetime NOT NULL
);
GO

CREATE TABLE [Configuracao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [GuidCliente] uniqueidentifier NOT NULL,
    [Chave] nvarchar(max) NULL,
    [Valor] nvarchar(max) NULL,
    [Conteudo] nvarchar(max) NULL
);
GO

CREATE TABLE [DiaNaoUtil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Data] datetime NOT NULL,
    [Descricao] nvarchar(max) NULL
);
GO

CREATE TABLE [ConfiguracaoSistema] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Sistema] nvarchar(max) NULL,
    [Cliente] nvarchar(max) NULL,
    [Chave] nvarchar(max) NULL,
    [Valor] nvarchar(max) NULL,
    [Ativo] bit NOT NULL
);
GO
