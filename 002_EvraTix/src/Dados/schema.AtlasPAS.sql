-- Banco AtlasPAS: o sistema de administração de fundos que o REC lê e ajusta. As tabelas são as
-- que o código nomeia (Carteira, Cotista, TabelaCotistaAgenteMercado, AgenteMercado, Pessoa,
-- usuario, ExecucaoRobo, LogIntegracao, StatusIntegracao) e as que as consultas *PAS devolvem
-- (conta corrente, classe de cota, posição da carteira, outros ativos e suas operações), com as
-- colunas das classes em que as linhas são lidas. As exportações de cotistas (Exportacao,
-- Importacao, IntegracaoPessoa) leem também a posição e as operações dos cotistas, suas contas
-- externas, co-titulares e o cadastro completo da pessoa (endereços, e-mails, telefones). Os
-- códigos (IdCarteira, IdAgente, ...) são os do próprio PAS, gravados sem IDENTITY.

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
    [Cpfcnpj] nvarchar(max) NULL,
    [CriadoEm] datetime NULL DEFAULT (getdate())
);
GO

CREATE TABLE [TabelaCotistaAgenteMercado] (
    [IdCotista] int NOT NULL,
    [IdAgente] int NOT NULL,
    PRIMARY KEY ([IdCotista], [IdAgente])
);
GO

-- Cadastro de pessoas (CadastrarPessoa, AtualizarPessoa: PessoaModel). DataCadatro é o nome que o
-- PAS usa.
CREATE TABLE [Pessoa] (
    [IdPessoa] int NOT NULL PRIMARY KEY,
    [Nome] nvarchar(max) NULL,
    [Cpfcnpj] nvarchar(max) NULL,
    [Apelido] nvarchar(max) NULL,
    [Tipo] int NULL,
    [DataCadatro] datetime NULL,
    [DataUltimaAlteracao] datetime NULL,
    [IdAgenteDistribuidor] int NULL,
    [EstadoCivil] int NULL,
    [Sexo] nvarchar(max) NULL,
    [DataNascimento] datetime NULL,
    [Profissao] nvarchar(max) NULL,
    [CodigoInterface] nvarchar(max) NULL,
    [FiliacaoNomePai] nvarchar(max) NULL,
    [FiliacaoNomeMae] nvarchar(max) NULL,
    [UFNaturalidade] nvarchar(max) NULL,
    [PessoaPoliticamenteExposta] nvarchar(max) NULL,
    [IdPerfilInvestidor] int NULL,
    [SituacaoLegal] int NULL,
    [PessoaVinculada] nvarchar(max) NULL,
    [NaturezaJuridica] int NULL,
    [TipoRenda] nvarchar(max) NULL,
    [IndicadorFatca] nvarchar(max) NULL,
    [GiinTin] nvarchar(max) NULL,
    [JustificativaGiin] nvarchar(max) NULL,
    [CnaeDivisao] int NULL,
    [CnaeGrupo] int NULL,
    [CnaeClasse] int NULL,
    [CnaeSubClasse] int NULL,
    [Nacionalidade] int NULL,
    [OffShore] nvarchar(max) NULL,
    [DataVencimentoCadastro] datetime NULL,
    [AlertaCadastro] nvarchar(max) NULL,
    [EmailAlerta] nvarchar(max) NULL,
    [IdGrupoEconomico] int NULL,
    [RegimeEspecialTributacao] nvarchar(max) NULL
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

-- Endereços, e-mails e telefones da pessoa (CadastrarEndereco, CadastrarEmail, CadastrarTelefone:
-- EnderecoModel, EmailModel, TelefoneModel; Endereco da exportação do cadastro de cotistas).
CREATE TABLE [PessoaEndereco] (
    [IdEndereco] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdPessoa] int NOT NULL,
    [RecebeCorrespondencia] nvarchar(max) NULL,
    [Endereco] nvarchar(max) NULL,
    [Numero] nvarchar(max) NULL,
    [Complemento] nvarchar(max) NULL,
    [Bairro] nvarchar(max) NULL,
    [Cidade] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [UF] nvarchar(max) NULL,
    [Pais] nvarchar(max) NULL,
    [TipoEndereco] nvarchar(max) NULL,
    [CodigoMunicipio] int NULL
);
GO

CREATE TABLE [PessoaEmail] (
    [IdEmail] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdPessoa] int NOT NULL,
    [Email] nvarchar(max) NULL
);
GO

CREATE TABLE [PessoaTelefone] (
    [IdTelefone] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdPessoa] int NOT NULL,
    [DDI] nvarchar(max) NULL,
    [DDD] nvarchar(max) NULL,
    [Numero] nvarchar(max) NULL,
    [Ramal] nvarchar(max) NULL,
    [TipoTelefone] int NULL
);
GO

-- Contas bancárias externas do cotista (ContaExterna, ImportarCotistaCC).
CREATE TABLE [ContaExterna] (
    [IdContaExterna] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCotista] int NOT NULL,
    [Banco] nvarchar(max) NULL,
    [Agencia] nvarchar(max) NULL,
    [Conta] nvarchar(max) NULL,
    [DigitoConta] nvarchar(max) NULL
);
GO

-- Co-titulares do cotista: pessoas do cadastro (CotistaCoTitular).
CREATE TABLE [CotistaCoTitular] (
    [IdCotista] int NOT NULL,
    [IdPessoa] int NOT NULL,
    PRIMARY KEY ([IdCotista], [IdPessoa])
);
GO

-- Posição diária do cotista por nota de aplicação (PosicaoCotista da exportação de posição).
CREATE TABLE [PosicaoCotista] (
    [IdPosicao] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataPosicao] datetime NOT NULL,
    [IdCotista] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdNota] int NOT NULL,
    [DataAplicacao] datetime NULL,
    [ValorAplicacao] decimal(18,2) NULL,
    [CotaAplicacao] decimal(28,12) NULL,
    [CotaDia] decimal(28,12) NULL,
    [Quantidade] decimal(28,12) NULL,
    [ValorCorrigido] decimal(18,2) NULL,
    [ValorBruto] decimal(18,2) NULL,
    [DataUltimoResgateIR] datetime NULL,
    [ValorUltimoResgateIR] decimal(18,2) NULL,
    [ValorCorrigidoPerformance] decimal(18,2) NULL,
    [ValorIR] decimal(18,2) NULL,
    [ValorIOF] decimal(18,2) NULL,
    [Benchmark] nvarchar(max) NULL,
    [ValorPerformance] decimal(18,2) NULL,
    [ValorTaxaAdministracao] decimal(18,2) NULL,
    [ValorResgate] decimal(18,2) NULL,
    [DataInicioPerformance] datetime NULL,
    [CotaPerformance] decimal(28,12) NULL,
    [CodigoDistribuidor] int NULL,
    [NomeDistribuidor] nvarchar(max) NULL,
    [CodigoOperador] int NULL,
    [NomeOperador] nvarchar(max) NULL
);
GO

-- Aplicações e resgates do cotista (MovimentacaoCotista da exportação de movimentação; TipoOperacao é
-- o código numérico do PAS: 1 aplicação, 2 resgate bruto, ...).
CREATE TABLE [OperacaoCotista] (
    [IdOperacao] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataOperacao] datetime NOT NULL,
    [IdCotista] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdNota] int NOT NULL,
    [IdNotaAplicacao] int NULL,
    [TipoOperacao] int NOT NULL,
    [DataLiquidacaoFisica] datetime NULL,
    [DataLiquidacaoFinanceira] datetime NULL,
    [ValorBruto] decimal(18,2) NULL,
    [ValorIR] decimal(18,2) NULL,
    [ValorIOF] decimal(18,2) NULL,
    [ValorPerformance] decimal(18,2) NULL,
    [Quantidade] decimal(28,12) NULL,
    [CotaOperacao] decimal(28,12) NULL,
    [ValorLiquido] decimal(18,2) NULL,
    [Benchmark] nvarchar(max) NULL,
    [DataInicioPerformance] datetime NULL,
    [CotaInicioPerformance] decimal(28,12) NULL,
    [CodigoDistribuidor] int NULL,
    [NomeDistribuidor] nvarchar(max) NULL,
    [CodigoOperador] int NULL,
    [NomeOperador] nvarchar(max) NULL
);
GO
