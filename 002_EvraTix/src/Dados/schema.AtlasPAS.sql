-- Banco AtlasPAS: o sistema de administração de fundos que o REC lê e ajusta. As tabelas são as
-- que o código nomeia (Carteira, Cotista, TabelaCotistaAgenteMercado, AgenteMercado, Pessoa,
-- usuario, ExecucaoRobo, LogIntegracao, StatusIntegracao) e as que as consultas *PAS devolvem
-- (conta corrente, classe de cota, posição da carteira, outros ativos e suas operações), com as
-- colunas das classes em que as linhas são lidas. Os códigos (IdCarteira, IdAgente, ...) são os
-- do próprio PAS, gravados sem IDENTITY.

CREATE TABLE [Carteira] (
    [IdCarteira] int NOT NULL PRIMARY KEY,
    [Nome] nvarchar(max) NULL,
    [Apelido] nvarchar(max) NULL,
    [DataInicioCota] datetime NULL,
    [DataDia] datetime NULL,
    [NomeMoeda] nvarchar(max) NULL,
    [CodigoISOMoeda] nvarchar(max) NULL,
    [IdIndiceBenchmark] int NULL,
    [IdAgenteAdministrador] int NULL,
    [IdAgenteGestor] int NULL,
    [IdGrupoProcessamento] int NULL,
    [IdPessoa] int NULL,
    [Status] nvarchar(max) NULL,
    [Cpfcnpj] nvarchar(max) NULL,
    [Indice] int NULL,
    [DescricaoIndice] nvarchar(max) NULL,
    [IdClasseCota] int NULL,
    [IdSerieCota] int NULL
);
GO

CREATE TABLE [AgenteMercado] (
    [IdAgente] int NOT NULL PRIMARY KEY,
    [Nome] nvarchar(max) NULL,
    [Cnpj] nvarchar(max) NULL,
    [FuncaoAgenteAutonomoInvestimento] char(1) NULL
);
GO

CREATE TABLE [Cotista] (
    [IdCotista] int NOT NULL PRIMARY KEY,
    [Nome] nvarchar(max) NULL,
    [Cpfcnpj] nvarchar(max) NULL
);
GO

CREATE TABLE [TabelaCotistaAgenteMercado] (
    [IdCotista] int NOT NULL,
    [IdAgente] int NOT NULL,
    PRIMARY KEY ([IdCotista], [IdAgente])
);
GO

CREATE TABLE [Pessoa] (
    [IdPessoa] int NOT NULL PRIMARY KEY,
    [Nome] nvarchar(max) NULL,
    [Cpfcnpj] nvarchar(max) NULL
);
GO

CREATE TABLE [usuario] (
    [idUsuario] int NOT NULL PRIMARY KEY,
    [idGrupo] int NULL,
    [Nome] nvarchar(max) NULL,
    [Login] nvarchar(max) NULL,
    [Senha] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [StatusAtivo] char(1) NULL
);
GO

-- Log.GravarParametrizacao insere sem lista de colunas: ('1', DataHora, Executar,
-- PeriodicidadeMinutos, Emails).
CREATE TABLE [ExecucaoRobo] (
    [IdExecucaoRobo] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdUsuario] int NOT NULL,
    [DataHora] datetime NOT NULL,
    [Executar] bit NOT NULL,
    [PeriodicidadeMinutos] int NULL,
    [Emails] nvarchar(max) NULL
);
GO

-- Log.LogIntegracao insere sem lista de colunas: (Data, Tipo, MensagemErro, StackTrace,
-- MensagemPadrao).
CREATE TABLE [LogIntegracao] (
    [IdLogIntegracao] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Data] datetime NOT NULL,
    [Tipo] nvarchar(max) NULL,
    [MensagemErro] nvarchar(max) NULL,
    [StackTrace] nvarchar(max) NULL,
    [MensagemPadrao] nvarchar(max) NULL
);
GO

-- Log.LogRobo insere sem lista de colunas: (Data, Status, MotivoFalha).
CREATE TABLE [StatusIntegracao] (
    [IdStatusIntegracao] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Data] datetime NOT NULL,
    [Status] bit NOT NULL,
    [MotivoFalha] nvarchar(max) NULL
);
GO

-- Contas da carteira (ConsultaContaCorrentePAS: DadosContaCorrentePAS).
CREATE TABLE [ContaCorrente] (
    [IdConta] int NOT NULL PRIMARY KEY,
    [IdCarteira] int NOT NULL,
    [CodigoBanco] nvarchar(max) NULL,
    [NomeBanco] nvarchar(max) NULL,
    [CodigoAgencia] nvarchar(max) NULL,
    [NomeAgencia] nvarchar(max) NULL,
    [Conta] nvarchar(max) NULL,
    [DigitoConta] nvarchar(max) NULL
);
GO

-- Classe de cota da carteira (ConsultaClasseCotaCarteira: ClasseCotaPAS).
CREATE TABLE [ClasseCota] (
    [IdClasseCota] int NOT NULL PRIMARY KEY,
    [IdCliente] int NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Cpfcnpj] nvarchar(max) NULL,
    [Descricao] nvarchar(max) NULL,
    [TipoClasse] nvarchar(max) NULL
);
GO

-- Posição diária da carteira: patrimônio e cota (PosicaoCarteiraDia, PosicaoListaCarteiraDia,
-- BuscarDadosCarteiraLegado: DadosCarteiraLegado).
CREATE TABLE [PosicaoCarteira] (
    [IdPosicaoCarteira] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteira] int NOT NULL,
    [Data] datetime NOT NULL,
    [Patrimonio] decimal(18,2) NOT NULL,
    [ValorCota] decimal(28,12) NOT NULL,
    [ValorCotaLiquida] decimal(28,12) NOT NULL,
    [QuantidadeCotas] decimal(28,12) NOT NULL,
    [SaldoCC] decimal(18,2) NOT NULL,
    [CPR12Meses] decimal(18,2) NOT NULL,
    [Captacao] decimal(18,2) NOT NULL,
    [Resgate] decimal(18,2) NOT NULL,
    [DespesasUlt30Dias] decimal(18,2) NOT NULL,
    [DespesasUlt12Meses] decimal(18,2) NOT NULL,
    [AtivosLiquidos] decimal(18,2) NOT NULL,
    [TipoSerie] nvarchar(max) NULL
);
GO

-- Títulos de outros ativos (renda fixa e demais ativos) em carteira, por data (AtivosCarteiraPas,
-- ConsultaDemaisAtivosPas*: DemaisAtivosPAS, ConsultaPosicaoAtualAtivosPAS,
-- ConsultaConciliacaoResumoPAS).
CREATE TABLE [PosicaoOutrosAtivos] (
    [IdPosicaoOutrosAtivos] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Data] datetime NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdPapel] int NOT NULL,
    [Papel] nvarchar(max) NULL,
    [IdTitulo] int NOT NULL,
    [Descricao] nvarchar(max) NULL,
    [DataEmissao] datetime NULL,
    [DataVencimento] datetime NULL,
    [DataCompra] datetime NULL,
    [Quantidade] decimal(28,12) NOT NULL,
    [ValorBruto] decimal(18,2) NOT NULL,
    [Status] nvarchar(max) NULL,
    [IdIndice] int NULL,
    [Indice] nvarchar(max) NULL,
    [Percentual] decimal(18,8) NULL
);
GO

-- Operações de compra e venda desses títulos (ConsultaDemaisAtivosPasOperacoes*:
-- DemaisAtivosOperacoesPAS; LimpaIntegracoes, AjustaIntegracoes, SetContaCorrentePAS*).
CREATE TABLE [OperacaoOutrosAtivos] (
    [IdOperacao] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteira] int NOT NULL,
    [IdTitulo] int NOT NULL,
    [IdConta] int NULL,
    [DataOperacao] datetime NOT NULL,
    [DataLiquidacao] datetime NULL,
    [Quantidade] decimal(28,12) NOT NULL,
    [ValorBruto] decimal(18,2) NOT NULL,
    [TipoOperacao] nvarchar(max) NULL,
    [Contraparte] nvarchar(max) NULL,
    [CadastradoRec] bit NOT NULL,
    [GuidRec] uniqueidentifier NULL
);
GO
