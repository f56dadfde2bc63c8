-- Banco AtlasRec. Uma tabela por entidade do AtlasRecContext (nome da classe ou o do [Table], sem
-- plural), com Id IDENTITY vindo de BaseModel e uma coluna por propriedade mapeada: string como
-- nvarchar(max), DateTime como datetime, decimal como decimal(18,2) ou a precisão dada em
-- OnModelCreating; as navegações sem propriedade de chave têm a coluna <Navegação>_Id que o EF
-- espera. Depois delas, as tabelas e a visão lidas só por SQL escrito no código.

CREATE TABLE [DadosRec] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Cnpj] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [DataVencimento] datetime NOT NULL,
    [ValorNominal] decimal(18,2) NOT NULL,
    [CpfCnpjSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [ValorPresente] decimal(18,2) NOT NULL,
    [Endereco] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [DataEmissaoTitulo] datetime NOT NULL,
    [Coobrigacao] nvarchar(max) NULL,
    [CpfCnpjCedente] nvarchar(max) NULL,
    [NFE] nvarchar(max) NULL
);
GO

CREATE TABLE [DadosRecCalculado] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataPos] datetime NOT NULL,
    [IdCarteira] int NOT NULL,
    [Cnpj] nvarchar(max) NULL,
    [CpfCnpjOriginador] nvarchar(max) NULL,
    [NomeOriginador] nvarchar(max) NULL,
    [CNAE] nvarchar(max) NULL,
    [CpfCnpjCedente] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [CpfCnpjSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [TipoNF] nvarchar(max) NULL,
    [NFE] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [Endereco] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [Coobrigacao] nvarchar(max) NULL,
    [DataEmissaoTitulo] datetime NULL,
    [DataAquisicaoTitulo] datetime NULL,
    [DataVencimento] datetime NULL,
    [DataPagamento] datetime NULL,
    [ValorNominal] decimal(18,2) NULL,
    [ValorAquisicao] decimal(18,2) NULL,
    [ValorPresente] decimal(18,2) NULL,
    [DiasUteis] int NULL,
    [DiasCalculados] int NULL,
    [ValorPresenteAtualizado] decimal(18,2) NULL,
    [TaxaAACessao] decimal(28,12) NULL,
    [TaxaAARecebivel] decimal(28,12) NULL,
    [TaxaPeriodo] decimal(28,12) NULL,
    [TaxaDia] decimal(28,12) NULL,
    [ValorDiaDcAtualizado] decimal(18,2) NULL,
    [FaixaPDD] int NULL,
    [ValorPDD] decimal(18,2) NULL,
    [PDD2682] decimal(18,2) NULL,
    [PDD489] decimal(18,2) NULL,
    [NumeroRemessa] nvarchar(max) NULL,
    [RecebivelImplantado] int NULL,
    [Justificativa] nvarchar(max) NULL,
    [ValorNominalMoeda] decimal(18,2) NULL,
    [ValorAquisicaoMoeda] decimal(18,2) NULL,
    [ValorPresenteMoeda] decimal(18,2) NULL,
    [ValorPresenteAtualizadoMoeda] decimal(18,2) NULL,
    [DsMoeda] nvarchar(max) NULL,
    [IdMoeda] int NULL,
    [Cotacao] decimal(18,2) NULL,
    [TipoSacado] int NULL,
    [RaizSacado] nvarchar(max) NULL,
    [StatusRecebivel] nvarchar(max) NULL,
    [IndicePos] int NULL,
    [PcIndice] decimal(18,2) NULL,
    [ModalidadeOperacao] nvarchar(max) NULL
);
GO

CREATE TABLE [PosicaoAProcessar] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataPos] datetime NOT NULL,
    [IdCarteira] int NOT NULL,
    [Cnpj] nvarchar(max) NULL,
    [CpfCnpjOriginador] nvarchar(max) NULL,
    [NomeOriginador] nvarchar(max) NULL,
    [CNAE] nvarchar(max) NULL,
    [CpfCnpjCedente] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [CpfCnpjSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [TipoNF] nvarchar(max) NULL,
    [NFE] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [Endereco] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [Coobrigacao] nvarchar(max) NULL,
    [DataEmissaoTitulo] datetime NULL,
    [DataAquisicaoTitulo] datetime NULL,
    [DataVencimento] datetime NULL,
    [DataPagamento] datetime NULL,
    [ValorNominal] decimal(18,2) NULL,
    [ValorAquisicao] decimal(18,2) NULL,
    [ValorPresente] decimal(18,2) NULL,
    [DiasUteis] int NULL,
    [DiasCalculados] int NULL,
    [ValorPresenteAtualizado] decimal(18,2) NULL,
    [TaxaAACessao] decimal(28,12) NULL,
    [TaxaAARecebivel] decimal(28,12) NULL,
    [TaxaPeriodo] decimal(28,12) NULL,
    [TaxaDia] decimal(28,12) NULL,
    [ValorDiaDcAtualizado] decimal(18,2) NULL,
    [FaixaPDD] int NULL,
    [ValorPDD] decimal(18,2) NULL,
    [PDD2682] decimal(18,2) NULL,
    [PDD489] decimal(18,2) NULL,
    [NumeroRemessa] nvarchar(max) NULL,
    [RecebivelImplantado] int NULL,
    [Justificativa] nvarchar(max) NULL,
    [TipoSacado] int NULL,
    [RaizSacado] nvarchar(max) NULL,
    [StatusRecebivel] nvarchar(max) NULL,
    [ValorNominalMoeda] decimal(18,2) NULL,
    [ValorAquisicaoMoeda] decimal(18,2) NULL,
    [ValorPresenteMoeda] decimal(18,2) NULL,
    [ValorPresenteAtualizadoMoeda] decimal(18,2) NULL,
    [DsMoeda] nvarchar(max) NULL,
    [IdMoeda] int NULL,
    [Cotacao] decimal(18,2) NULL,
    [IndicePos] int NULL,
    [PcIndice] decimal(18,2) NULL,
    -- só o SQL de PosicaoNegocio.AtualizarPosicaoNovosPrecos grava esta coluna
    [InfoComplementar] nvarchar(max) NULL,
    [TipoCompra] nvarchar(max) NULL,
    [DataLiqAgendada] datetime NULL,
    [VlIndiceDia] decimal(28,10) NULL,
    [VlTaxaOpDia] decimal(28,10) NULL,
    [VPATaxaOp] decimal(18,2) NULL
);
GO

CREATE TABLE [Carteira] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CodigoPas] int NOT NULL,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Cnpj] nvarchar(max) NULL,
    [Ativo] bit NOT NULL,
    [MinDC] decimal(18,2) NULL,
    [MaxPDD] decimal(18,2) NULL,
    [Remessa] bit NOT NULL,
    [Retorno] bit NOT NULL,
    [DataInicio] datetime NOT NULL,
    [DataTransferencia] datetime NOT NULL,
    [TipoCarteira] int NOT NULL,
    [TipoCalculoPdd] int NULL,
    [PercentualEsperado] decimal(18,2) NULL,
    [PercentualSubordinacao] decimal(18,2) NULL,
    [DescricaoBenchmarck] nvarchar(max) NULL,
    [TipoTituloVencido] int NOT NULL,
    [DataPosicao] datetime NULL,
    [DataAnterior] datetime NULL,
    [TipoFundoBC] int NOT NULL,
    [CodigoSinacor] nvarchar(max) NULL,
    [HabilitarWorkFlowAprovacao] bit NOT NULL,
    [HabilitarAprovacaoConsultor] bit NULL,
    [HabilitarAprovacaoGestor] bit NOT NULL,
    [HabilitarAprovacaoAdmin] bit NOT NULL,
    [HabilitarAprovacaoCustodiante] bit NOT NULL,
    [HabilitarCriterioElegibilidade] bit NOT NULL,
    [HabilitarElegibilidadeCedente] bit NOT NULL,
    [ElegibilidadeCedente] decimal(18,2) NULL,
    [HabilitarElegibilidadeSacado] bit NOT NULL,
    [ElegibilidadeSacado] decimal(18,2) NULL,
    [HabilitarElegibilidadeInadiplencia] bit NOT NULL,
    [HabilitarElegibilidadePrazoVencimentoMaximo] bit NOT NULL,
    [ElegibilidadePrazoVencimentoMaximo] int NULL,
    [HabilitarElegibilidadePrazoVencimentoMinimo] bit NOT NULL,
    [ElegibilidadePrazoVencimentoMinimo] int NULL,
    [HabilitarElegibilidadeConcentracaoTipoTitulo] bit NOT NULL,
    [ElegibilidadeConcentracaoTipoTitulo] decimal(18,2) NULL,
    [HabilitarElegibilidadeTaxaCessao] bit NOT NULL,
    [ElegibilidadeTaxaCessaoMinima] decimal(18,2) NULL,
    [ElegibilidadeTaxaCessaoMaxima] decimal(18,2) NULL,
    [HabilitarElegibilidadeValorNominalMaximo] bit NOT NULL,
    [ElegibilidadeValorNominalMaximo] decimal(18,2) NULL,
    [HabilitarElegibilidadeValorAquisicaoMaximo] bit NOT NULL,
    [ElegibilidadeValorAquisicaoMaximo] decimal(18,2) NULL,
    [HabilitarElegibilidadeCadastroCedente] bit NOT NULL,
    [HabilitarElegibilidadeCadastroSacado] bit NOT NULL,
    [HabilitarElegibilidadeNumeroDocumento] bit NOT NULL,
    [HabilitarElegibilidadeEspecieEmpresa] bit NOT NULL,
    [HabilitarElegibilidadeEspecieEmpresaStatus] bit NOT NULL,
    [HabilitarElegibilidadeUniaoEstavelEmpresa] bit NOT NULL,
    [HabilitarElegibilidadeUniaoEstavelEmpresaStatus] bit NOT NULL,
    [DataInicioConcentracao] datetime NULL,
    [HabilitarCertificadora] bit NOT NULL,
    [Certificadora] int NOT NULL,
    [HabilitarCertificadoraAutomatica] bit NULL,
    [ValidarAnexoIntegracao] bit NOT NULL,
    [HabilitarRegistradora] bit NOT NULL,
    [Registradora] int NULL,
    [ChaveRegistradora] nvarchar(max) NULL,
    [HabilitarRegistradoraAutomatica] bit NOT NULL,
    [HabilitarElegibilidadeValorAquisicaoMinimo] bit NOT NULL,
    [ElegibilidadeValorAquisicaoMinimo] decimal(18,2) NULL,
    [HabilitarElegibilidadeValorNominalMinimo] bit NOT NULL,
    [ElegibilidadeValorNominalMinimo] decimal(18,2) NULL,
    [ElegibilidadeAceitaTitulosVencido] int NOT NULL,
    [ElegibilidadeAceitaSacadoInadimplente] int NOT NULL,
    [ElegibilidadeAceitaSacadoInadimplenteDias] int NULL,
    [HabilitarElegibilidadeLimiteCreditoVN] bit NOT NULL,
    [HabilitarElegibilidadeLimiteCreditoVPA] bit NOT NULL,
    [BasePeriodo] int NULL,
    [TipoPessoaSacado] int NOT NULL,
    [OrdemRegistroAssinatura] int NULL,
    [Contraparte] int NULL,
    [TokenContraparte] nvarchar(max) NULL,
    [NomeArquivoPoliticaInvestimento] nvarchar(max) NULL,
    [ArquivoPoliticaInvestimento] varbinary(max) NULL,
    [NomeArquivoRegulamento] nvarchar(max) NULL,
    [ArquivoRegulamento] varbinary(max) NULL,
    [CotistaInteresseUnico] int NULL,
    [TipoCarteiraSubordinacao] int NOT NULL,
    [Seq3040] int NULL,
    [UrlApiRec] nvarchar(max) NULL,
    [UsuarioApiRec] nvarchar(max) NULL,
    [SenhaApiRec] nvarchar(max) NULL,
    [IdCarteiraContraParteRec] int NULL,
    [IdConsultor] int NULL,
    [IdAdministrador] int NULL,
    [IdCustodiante] int NULL,
    [IdGestor] int NULL,
    [TokenqCertifica] nvarchar(max) NULL,
    [IdTermoCessao] int NULL,
    [ValorAtual] decimal(18,2) NULL,
    [TipoCarteiraBc] int NULL,
    [MetodologiaApuracaoPerdas] int NULL,
    [ApurarEfeitoVagao] int NOT NULL,
    [DiasBase] int NOT NULL,
    [StopAccrual] int NOT NULL,
    [HabilitarCadastroSacado] bit NOT NULL
);
GO

CREATE TABLE [FaixaPDD] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteira] int NULL,
    [Guid] uniqueidentifier NOT NULL,
    [De] int NOT NULL,
    [Ate] int NOT NULL,
    [Percentual] decimal(18,8) NOT NULL,
    [Ativo] bit NOT NULL,
    [Risco] nvarchar(max) NULL,
    [Rating] nvarchar(max) NULL,
    [RatingSacado] nvarchar(max) NULL,
    [IsGlobal] bit NOT NULL,
    [TipoCalculoPdd] int NOT NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [ModalidadeBc] nvarchar(max) NULL,
    [EfeitoVagaoFaixa] int NOT NULL,
    [Regiao] int NULL,
    [WriteOff] int NOT NULL
);
GO

CREATE TABLE [ResumoPortfolio] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PortFolio] nvarchar(max) NULL,
    [DataResumo] datetime NOT NULL,
    [Descricao] nvarchar(max) NULL
);
GO

CREATE TABLE [Usuario] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Login] nvarchar(max) NULL,
    [Senha] nvarchar(max) NULL,
    [Salt] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [Ativo] bit NOT NULL,
    [Status] int NOT NULL,
    [DataAlteracaoSenha] datetime NOT NULL,
    [TipoUsuario] int NOT NULL,
    [AcessoUsuario] int NOT NULL,
    [PerfilId] int NULL,
    [IdGrupo] int NULL,
    [MenuFixado] bit NOT NULL,
    [IsUsuarioCedente] bit NOT NULL,
    [UserSat] bit NOT NULL,
    [UserMaster] bit NOT NULL,
    [Token] nvarchar(max) NULL
);
GO

CREATE TABLE [DadosParametros] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [RazaoSocial] nvarchar(max) NULL,
    [Cnpj] nvarchar(max) NULL,
    [Logo] varbinary(max) NULL,
    [Disclaimer] nvarchar(max) NULL,
    [ImagemFundo] varbinary(max) NULL,
    [PercentualAlerta] decimal(18,2) NOT NULL,
    [PrazoVencimentoSenha] int NOT NULL,
    [NotificacaoIntegracao] nvarchar(max) NULL,
    [HabilitarNotificacaoIntegracao] bit NULL,
    [UsuarioIntegracao] nvarchar(max) NULL,
    [PsIntegracao] nvarchar(max) NULL
);
GO

CREATE TABLE [DadosTermoCessao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Nome] nvarchar(max) NULL,
    [Clausulas] nvarchar(max) NULL,
    [Logo] varbinary(max) NULL,
    [Padrao] bit NOT NULL,
    [HabilitarDevedor] bit NOT NULL,
    [HabilitarIntervinienteAnuente] bit NOT NULL,
    [HabilitarClausulas] bit NOT NULL,
    [Signatario] bit NOT NULL,
    [SignatarioCedente] bit NOT NULL,
    [SignatarioCessionario] bit NOT NULL,
    [SignatarioDevedorSolitario] bit NOT NULL,
    [SignatarioGestor] bit NOT NULL,
    [SignatarioConsultor] bit NOT NULL,
    [SignatarioTestemunha] bit NOT NULL,
    [Dia] bit NOT NULL,
    [Mes] bit NOT NULL,
    [Ano] bit NOT NULL,
    [ValorTotal] bit NOT NULL,
    [ValorPago] bit NOT NULL,
    [NumeroTermo] bit NOT NULL
);
GO

CREATE TABLE [HeaderRemessa] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdRegistro] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdArquivoRemessa] int NOT NULL,
    [LiteralRemessa] nvarchar(max) NULL,
    [CodigoServico] int NOT NULL,
    [LiteralServico] nvarchar(max) NULL,
    [CodigoOriginador] int NOT NULL,
    [NomeOriginador] nvarchar(max) NULL,
    [NumeroBanco] int NOT NULL,
    [NomeBanco] nvarchar(max) NULL,
    [DataGravacaoArquivo] datetime NOT NULL,
    [IdSistema] nvarchar(max) NULL,
    [NumeroSequencialArquivo] int NOT NULL,
    [NumeroSequencialRegistro] int NOT NULL,
    [CpfCnpjOriginador] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRemessa] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdHeaderRemessa] int NOT NULL,
    [IdRegistro] int NOT NULL,
    [DebitoAutomatico] nvarchar(max) NULL,
    [Coobrigacao] int NOT NULL,
    [CaracteristicaEspecial] int NOT NULL,
    [ModalidadeOperacao] int NOT NULL,
    [ModalidadeOperacaoDesc] nvarchar(max) NULL,
    [NaturezaOperacao] int NOT NULL,
    [OrigemRecurso] int NOT NULL,
    [ClasseRiscoOperacao] nvarchar(max) NULL,
    [Zeros] nvarchar(max) NULL,
    [NumeroControleParticipante] nvarchar(max) NULL,
    [NumeroBanco] int NOT NULL,
    [Zeros2] nvarchar(max) NULL,
    [IdTituloBanco] int NOT NULL,
    [DigitoNumero] nvarchar(max) NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [CondicaoEmissaoPapeletaCobrança] int NOT NULL,
    [IdEmitePapelDebitoAutomatico] nvarchar(max) NULL,
    [DataLiquidacao] datetime NULL,
    [IdOperBanco] nvarchar(max) NULL,
    [IndicadorRateioCredito] nvarchar(max) NULL,
    [EndAvisoDebitoAutomaticoCC] int NOT NULL,
    [Branco] nvarchar(max) NULL,
    [IdOcorrencia] int NOT NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [DataVencimentoTitulo] datetime NULL,
    [ValorTitulo] decimal(18,2) NOT NULL,
    [BancoEncarregadoCobranca] int NOT NULL,
    [AgenciaDepositaria] int NOT NULL,
    [EspecieTitulo] int NOT NULL,
    [Identificacao] nvarchar(max) NULL,
    [DataEmissaoTitulo] datetime NULL,
    [PrimeiraInstrucao] int NOT NULL,
    [SegundaInstrucao] int NOT NULL,
    [TipoPessoaCedente] nvarchar(max) NULL,
    [Zeros3] nvarchar(max) NULL,
    [NumeroTermoCessao] nvarchar(max) NULL,
    [ValorPresenteParcela] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [IdTipoInscricaoSacado] int NOT NULL,
    [NumeroInscricaoSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [EnderecoCompleto] nvarchar(max) NULL,
    [NumeroNotaFiscalDuplicata] nvarchar(max) NULL,
    [NumeroSerieNotaFiscalDuplicata] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [Cedente] nvarchar(max) NULL,
    [ChaveNota] nvarchar(max) NULL,
    [NumeroSequencialRegistro] int NOT NULL,
    [CpfCnpjCedente] nvarchar(max) NULL,
    [CpfCnpjSacado] nvarchar(max) NULL,
    [Aceito] bit NOT NULL
);
GO

CREATE TABLE [HeaderBaixa] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdRegistro] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdArquivoRemessa] int NOT NULL,
    [LiteralRemessa] nvarchar(max) NULL,
    [CodigoServico] int NOT NULL,
    [LiteralServico] nvarchar(max) NULL,
    [CodigoOriginador] int NOT NULL,
    [NomeOriginador] nvarchar(max) NULL,
    [NumeroBanco] int NOT NULL,
    [NomeBanco] nvarchar(max) NULL,
    [DataGravacaoArquivo] datetime NOT NULL,
    [IdSistema] nvarchar(max) NULL,
    [NumeroSequencialArquivo] int NOT NULL,
    [NumeroSequencialRegistro] int NOT NULL
);
GO

CREATE TABLE [ArquivoBaixa] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdHeaderBaixa] int NOT NULL,
    [IdRegistro] int NOT NULL,
    [DebitoAutomatico] nvarchar(max) NULL,
    [Coobrigacao] int NOT NULL,
    [CaracteristicaEspecial] int NOT NULL,
    [ModalidadeOperacao] int NOT NULL,
    [ModalidadeOperacaoDesc] nvarchar(max) NULL,
    [NaturezaOperacao] int NOT NULL,
    [OrigemRecurso] int NOT NULL,
    [ClasseRiscoOperacao] nvarchar(max) NULL,
    [Zeros] nvarchar(max) NULL,
    [NumeroControleParticipante] nvarchar(max) NULL,
    [NumeroBanco] int NOT NULL,
    [Zeros2] nvarchar(max) NULL,
    [IdTituloBanco] int NOT NULL,
    [DigitoNumero] nvarchar(max) NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [CondicaoEmissaoPapeletaCobrança] int NOT NULL,
    [IdEmitePapelDebitoAutomatico] nvarchar(max) NULL,
    [DataLiquidacao] datetime NULL,
    [IdOperBanco] nvarchar(max) NULL,
    [IndicadorRateioCredito] nvarchar(max) NULL,
    [EndAvisoDebitoAutomaticoCC] int NOT NULL,
    [Branco] nvarchar(max) NULL,
    [IdOcorrencia] int NOT NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [DataVencimentoTitulo] datetime NULL,
    [ValorTitulo] decimal(18,2) NOT NULL,
    [BancoEncarregadoCobranca] int NOT NULL,
    [AgenciaDepositaria] int NOT NULL,
    [EspecieTitulo] int NOT NULL,
    [Identificacao] nvarchar(max) NULL,
    [DataEmissaoTitulo] datetime NULL,
    [PrimeiraInstrucao] int NOT NULL,
    [SegundaInstrucao] int NOT NULL,
    [TipoPessoaCedente] nvarchar(max) NULL,
    [Zeros3] nvarchar(max) NULL,
    [NumeroTermoCessao] nvarchar(max) NULL,
    [ValorPresenteParcela] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [IdTipoInscricaoSacado] int NOT NULL,
    [NumeroInscricaoSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [EnderecoCompleto] nvarchar(max) NULL,
    [NumeroNotaFiscalDuplicata] nvarchar(max) NULL,
    [NumeroSerieNotaFiscalDuplicata] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [Cedente] nvarchar(max) NULL,
    [ChaveNota] nvarchar(max) NULL,
    [NumeroSequencialRegistro] int NOT NULL
);
GO

CREATE TABLE [FilaProcessamento] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataProcessamento] datetime NOT NULL,
    [Status] int NOT NULL
);
GO

CREATE TABLE [FilaProcessamento_Carteira] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FilaProcessamentoId] int NOT NULL,
    [CarteiraId] int NOT NULL
);
GO

CREATE TABLE [BaixaManual] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataBaixa] datetime NOT NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Usuario] nvarchar(max) NULL,
    [Quitacao] bit NOT NULL,
    [Boleto] nvarchar(max) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [IdCarteira] int NOT NULL,
    [CpfCnpjSacado] nvarchar(max) NULL
);
GO

CREATE TABLE [UsuarioPermissao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UsuarioId] int NOT NULL,
    [PermissaoId] int NOT NULL
);
GO

CREATE TABLE [HistoricoPDD_TitulosAlterados] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteira] int NOT NULL,
    [DataAlteracao] datetime NOT NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [CpfCnpjSacado] nvarchar(max) NULL,
    [DataVencimentoAnterior] datetime NOT NULL,
    [DataVencimentoNova] datetime NOT NULL,
    [FaixaPDD] int NOT NULL
);
GO

CREATE TABLE [Perfil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Nome] nvarchar(max) NULL,
    [Descricao] nvarchar(max) NULL,
    [Administrador] bit NOT NULL
);
GO

CREATE TABLE [PerfilPermissao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PerfilId] int NOT NULL,
    [PermissaoId] int NOT NULL
);
GO

CREATE TABLE [ModOperacao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CodConcac] int NOT NULL,
    [Dominio] int NOT NULL,
    [DescDominio] nvarchar(max) NULL,
    [Sub] int NOT NULL,
    [DescSub] nvarchar(max) NULL
);
GO

CREATE TABLE [DemaisCarteira] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CodigoPas] int NOT NULL,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Cnpj] nvarchar(max) NULL,
    [Ativo] bit NOT NULL,
    [CarteiraId] int NOT NULL,
    [PercentualEsperado] decimal(18,2) NULL,
    [IdBenchmarck] int NULL,
    [DescricaoBenchmarck] nvarchar(max) NULL
);
GO

CREATE TABLE [Menu] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MenuPrincipal] nvarchar(max) NULL,
    [SubMenu] nvarchar(max) NULL,
    [Path] nvarchar(max) NULL
);
GO

CREATE TABLE [UsuarioMenu] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UsuarioId] int NOT NULL,
    [MenuId] int NOT NULL,
    [Data] datetime NOT NULL
);
GO

CREATE TABLE [ArquivoHeaderBaixaRetRalrotro] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdRegistro] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdArquivoRetorno] int NOT NULL,
    [LiteralRetorno] nvarchar(max) NULL,
    [CodigoServico] nvarchar(max) NULL,
    [LiteralServico] nvarchar(max) NULL,
    [CodigoCedente] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [NumeroBancoCamara] int NOT NULL,
    [NomeBancoExtenso] nvarchar(max) NULL,
    [DataGravacaoArquivo] datetime NOT NULL,
    [Zero] nvarchar(max) NULL,
    [NumeroAvisoBancario] nvarchar(max) NULL,
    [NumeroSequencialArquivo] int NOT NULL,
    [Brancos] nvarchar(max) NULL,
    [DataCredito] datetime NOT NULL,
    [Brancos2] nvarchar(max) NULL,
    [NumeroSequencialRegistro] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoBaixaRetRalrotro] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdRegistro] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [TipoInscricaoEmpresa] nvarchar(max) NULL,
    [NumeroInscricaoEmpresa] nvarchar(max) NULL,
    [Zero] nvarchar(max) NULL,
    [IdentificacaoEmpresaCedenteBanco] nvarchar(max) NULL,
    [NumeroControleParticipante] nvarchar(max) NULL,
    [Zero2] nvarchar(max) NULL,
    [IdentificacaoTituloBanco] nvarchar(max) NULL,
    [UsoBanco] nvarchar(max) NULL,
    [UsoBanco2] nvarchar(max) NULL,
    [IndicadorRateio] nvarchar(max) NULL,
    [Carteira] nvarchar(max) NULL,
    [IdentificacaoOcorrencia] nvarchar(max) NULL,
    [DataOcorrencia] datetime NOT NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [IdentificacaoTitulo] nvarchar(max) NULL,
    [DataVencimento] datetime NOT NULL,
    [ValorTitulo] decimal(18,2) NOT NULL,
    [BancoCobrador] nvarchar(max) NULL,
    [AgenciaCobradora] nvarchar(max) NULL,
    [EspecieTitulo] nvarchar(max) NULL,
    [DespesasCobranca] decimal(18,2) NOT NULL,
    [OutrasDespesas] decimal(18,2) NOT NULL,
    [JurosOperacaoAtraso] decimal(18,2) NOT NULL,
    [ValorPresenteParcela] decimal(18,2) NOT NULL,
    [AbatimentoConcedido] decimal(18,2) NOT NULL,
    [DescontoConcedido] decimal(18,2) NOT NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [JurosMora] decimal(18,2) NOT NULL,
    [OutrosCreditos] decimal(18,2) NOT NULL,
    [Brancos] nvarchar(max) NULL,
    [ConfirmacaoProtesto] nvarchar(max) NULL,
    [DataCredito] datetime NOT NULL,
    [TipoInscricao] nvarchar(max) NULL,
    [NumeroInscricao] nvarchar(max) NULL,
    [Brancos2] nvarchar(max) NULL,
    [MotivoRejeicao] nvarchar(max) NULL,
    [SequencialRenegociacao] nvarchar(max) NULL,
    [DescricaoOcorrencia] nvarchar(max) NULL,
    [NumeroSequencial] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderRemessaRalrotro] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdRegistro] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdArquivoRemessa] int NOT NULL,
    [LiteralRemessa] nvarchar(max) NULL,
    [CodigoServico] nvarchar(max) NULL,
    [LiteralServico] nvarchar(max) NULL,
    [CodigoOriginador] nvarchar(max) NULL,
    [NomeOriginador] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [NomeBanco] nvarchar(max) NULL,
    [DataGravacaoArquivo] datetime NOT NULL,
    [Branco] nvarchar(max) NULL,
    [IdentificacaoSistema] nvarchar(max) NULL,
    [NumeroSequencialArquivo] nvarchar(max) NULL,
    [Branco2] nvarchar(max) NULL,
    [NumeroSequencialRegistro] nvarchar(max) NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [StatusAprovacaoConsultor] nvarchar(max) NULL,
    [UsuarioConsultor] nvarchar(max) NULL,
    [DataConsultor] datetime NULL,
    [JustificativaConsultor] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [DataLiquidacao] datetime NULL,
    [DataIntegracao] datetime NULL,
    [UsuarioIntegracao] nvarchar(max) NULL,
    [StatusIntegracao] nvarchar(max) NULL,
    [ConsultorId] int NULL,
    [DataIntegracaoRegistradora] datetime NULL,
    [UsuarioIntegracaoRegistradora] nvarchar(max) NULL,
    [StatusIntegracaoRegistradora] nvarchar(max) NULL,
    [DescricaoIntegracaoRegistradora] nvarchar(max) NULL,
    [IdIntegracaoRegistradora] nvarchar(max) NULL,
    [ConsultorRegistradoraId] int NULL,
    [DataIntegracaoRecContraparte] datetime NULL,
    [UsuarioIntegracaoRecContraparte] nvarchar(max) NULL,
    [StatusIntegracaoRecContraparte] nvarchar(max) NULL,
    [DescricaoIntegracaoRecContraparte] nvarchar(max) NULL,
    [IdIntegracaoAdministradora] nvarchar(max) NULL,
    [DataIntegracaoAdministradora] datetime NULL,
    [UsuarioIntegracaoAdministradora] nvarchar(max) NULL,
    [StatusIntegracaoAdministradora] nvarchar(max) NULL,
    [DescricaoIntegracaoAdministradora] nvarchar(max) NULL,
    [Liquidado] bit NOT NULL,
    [LinhaArquivo] nvarchar(max) NULL,
    [Trailer] nvarchar(max) NULL,
    [DescricaoIntegracao] nvarchar(max) NULL,
    [StatusAprovacaoCustodiante] nvarchar(max) NULL,
    [UsuarioCustodiante] nvarchar(max) NULL,
    [DataCustodiante] datetime NULL
);
GO

CREATE TABLE [ArquivoRemessaRalrotro] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdRegistro] nvarchar(max) NULL,
    [DebitoAutomatico] nvarchar(max) NULL,
    [Coobrigacao] nvarchar(max) NULL,
    [CaracteristicaEspecial] nvarchar(max) NULL,
    [ModalidadeOperacao] nvarchar(max) NULL,
    [NaturezaOperacao] nvarchar(max) NULL,
    [OrigemRecurso] nvarchar(max) NULL,
    [ClasseRiscoOperacao] nvarchar(max) NULL,
    [Zeros] nvarchar(max) NULL,
    [NumeroControleParticipante] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [Zeros2] nvarchar(max) NULL,
    [IdTituloBanco] nvarchar(max) NULL,
    [DigitoNumero] nvarchar(max) NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [IdEmitePapelDebitoAutomatico] nvarchar(max) NULL,
    [DataLiquidacao] datetime NOT NULL,
    [IdOperBanco] nvarchar(max) NULL,
    [IndicadorRateioCredito] nvarchar(max) NULL,
    [EndAvisoDebitoAutomaticoCC] nvarchar(max) NULL,
    [Branco] nvarchar(max) NULL,
    [IdOcorrencia] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [DataVencimentoTitulo] datetime NOT NULL,
    [ValorTitulo] decimal(18,2) NOT NULL,
    [BancoEncarregadoCobranca] nvarchar(max) NULL,
    [AgenciaDepositaria] nvarchar(max) NULL,
    [EspecieTitulo] nvarchar(max) NULL,
    [Identificacao] nvarchar(max) NULL,
    [DataEmissaoTitulo] datetime NOT NULL,
    [PrimeiraInstrucao] nvarchar(max) NULL,
    [SegundaInstrucao] nvarchar(max) NULL,
    [TipoPessoaCedente] nvarchar(max) NULL,
    [Zeros3] nvarchar(max) NULL,
    [NumeroTermoCessao] nvarchar(max) NULL,
    [ValorPresenteParcela] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [IdTipoInscricaoSacado] nvarchar(max) NULL,
    [NumeroInscricaoSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [EnderecoCompleto] nvarchar(max) NULL,
    [NumeroNotaFiscalDuplicata] nvarchar(max) NULL,
    [NumeroSerieNotaFiscalDuplicata] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [Cedente] nvarchar(max) NULL,
    [ChaveNota] nvarchar(max) NULL,
    [NumeroSequencialRegistro] nvarchar(max) NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [CriteriosAplicados] nvarchar(max) NULL,
    [NomePkcs7] nvarchar(max) NULL,
    [RetornoRegistradora] nvarchar(max) NULL,
    [RetornoRegistradoraErro] nvarchar(max) NULL,
    [RetornoRegistradoraParcela] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [LinhaArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderRetornoRalrotro] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdRegistro] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdArquivoRetorno] int NOT NULL,
    [LiteralRetorno] nvarchar(max) NULL,
    [CodigoServico] nvarchar(max) NULL,
    [LiteralServico] nvarchar(max) NULL,
    [CodigoCedente] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [NumeroBancoCamara] int NOT NULL,
    [NomeBancoExtenso] nvarchar(max) NULL,
    [DataGravacaoArquivo] datetime NOT NULL,
    [Zero] nvarchar(max) NULL,
    [NumeroAvisoBancario] nvarchar(max) NULL,
    [NumeroSequencialArquivo] int NOT NULL,
    [Brancos] nvarchar(max) NULL,
    [DataCredito] datetime NOT NULL,
    [Brancos2] nvarchar(max) NULL,
    [NumeroSequencialRegistro] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRetornoRalrotro] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdRegistro] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [TipoInscricaoEmpresa] nvarchar(max) NULL,
    [NumeroInscricaoEmpresa] nvarchar(max) NULL,
    [Zero] nvarchar(max) NULL,
    [IdentificacaoEmpresaCedenteBanco] nvarchar(max) NULL,
    [NumeroControleParticipante] nvarchar(max) NULL,
    [Zero2] nvarchar(max) NULL,
    [IdentificacaoTituloBanco] nvarchar(max) NULL,
    [UsoBanco] nvarchar(max) NULL,
    [UsoBanco2] nvarchar(max) NULL,
    [IndicadorRateio] nvarchar(max) NULL,
    [Carteira] nvarchar(max) NULL,
    [IdentificacaoOcorrencia] nvarchar(max) NULL,
    [DataOcorrencia] datetime NOT NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [IdentificacaoTitulo] nvarchar(max) NULL,
    [DataVencimento] datetime NOT NULL,
    [ValorTitulo] decimal(18,2) NOT NULL,
    [BancoCobrador] nvarchar(max) NULL,
    [AgenciaCobradora] nvarchar(max) NULL,
    [EspecieTitulo] nvarchar(max) NULL,
    [DespesasCobranca] decimal(18,2) NOT NULL,
    [OutrasDespesas] decimal(18,2) NOT NULL,
    [JurosOperacaoAtraso] decimal(18,2) NOT NULL,
    [ValorPresenteParcela] decimal(18,2) NOT NULL,
    [AbatimentoConcedido] decimal(18,2) NOT NULL,
    [DescontoConcedido] decimal(18,2) NOT NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [JurosMora] decimal(18,2) NOT NULL,
    [OutrosCreditos] decimal(18,2) NOT NULL,
    [Brancos] nvarchar(max) NULL,
    [ConfirmacaoProtesto] nvarchar(max) NULL,
    [DataCredito] datetime NOT NULL,
    [TipoInscricao] nvarchar(max) NULL,
    [NumeroInscricao] nvarchar(max) NULL,
    [Brancos2] nvarchar(max) NULL,
    [MotivoRejeicao] nvarchar(max) NULL,
    [SequencialRenegociacao] nvarchar(max) NULL,
    [DescricaoOcorrencia] nvarchar(max) NULL,
    [NumeroSequencial] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderBaixaRalrotro] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdRegistro] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdArquivoRemessa] int NOT NULL,
    [LiteralRemessa] nvarchar(max) NULL,
    [CodigoServico] nvarchar(max) NULL,
    [LiteralServico] nvarchar(max) NULL,
    [CodigoOriginador] nvarchar(max) NULL,
    [NomeOriginador] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [NomeBanco] nvarchar(max) NULL,
    [DataGravacaoArquivo] datetime NOT NULL,
    [Branco] nvarchar(max) NULL,
    [IdentificacaoSistema] nvarchar(max) NULL,
    [NumeroSequencialArquivo] nvarchar(max) NULL,
    [Branco2] nvarchar(max) NULL,
    [NumeroSequencialRegistro] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoBaixaRalrotro] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdRegistro] nvarchar(max) NULL,
    [DebitoAutomatico] nvarchar(max) NULL,
    [Coobrigacao] nvarchar(max) NULL,
    [CaracteristicaEspecial] nvarchar(max) NULL,
    [ModalidadeOperacao] nvarchar(max) NULL,
    [NaturezaOperacao] nvarchar(max) NULL,
    [OrigemRecurso] nvarchar(max) NULL,
    [ClasseRiscoOperacao] nvarchar(max) NULL,
    [Zeros] nvarchar(max) NULL,
    [NumeroControleParticipante] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [Zeros2] nvarchar(max) NULL,
    [IdTituloBanco] nvarchar(max) NULL,
    [DigitoNumero] nvarchar(max) NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [IdEmitePapelDebitoAutomatico] nvarchar(max) NULL,
    [DataLiquidacao] datetime NOT NULL,
    [IdOperBanco] nvarchar(max) NULL,
    [IndicadorRateioCredito] nvarchar(max) NULL,
    [EndAvisoDebitoAutomaticoCC] nvarchar(max) NULL,
    [Branco] nvarchar(max) NULL,
    [IdOcorrencia] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [DataVencimentoTitulo] datetime NOT NULL,
    [ValorTitulo] decimal(18,2) NOT NULL,
    [BancoEncarregadoCobranca] nvarchar(max) NULL,
    [AgenciaDepositaria] nvarchar(max) NULL,
    [EspecieTitulo] nvarchar(max) NULL,
    [Identificacao] nvarchar(max) NULL,
    [DataEmissaoTitulo] datetime NOT NULL,
    [PrimeiraInstrucao] nvarchar(max) NULL,
    [SegundaInstrucao] nvarchar(max) NULL,
    [TipoPessoaCedente] nvarchar(max) NULL,
    [Zeros3] nvarchar(max) NULL,
    [NumeroTermoCessao] nvarchar(max) NULL,
    [ValorPresenteParcela] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [IdTipoInscricaoSacado] nvarchar(max) NULL,
    [NumeroInscricaoSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [EnderecoCompleto] nvarchar(max) NULL,
    [NumeroNotaFiscalDuplicata] nvarchar(max) NULL,
    [NumeroSerieNotaFiscalDuplicata] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [Cedente] nvarchar(max) NULL,
    [ChaveNota] nvarchar(max) NULL,
    [NumeroSequencialRegistro] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [LinhaArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderRemessaNorrevia] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdRegistro] int NOT NULL,
    [IdArquivoRemessa] int NOT NULL,
    [IdArquivoRemessaExtenso] nvarchar(max) NULL,
    [IdCarteira] int NOT NULL,
    [IdentificacaoServico] nvarchar(max) NULL,
    [IdentificacaoTipoCobranca] nvarchar(max) NULL,
    [Branco] nvarchar(max) NULL,
    [Identificacao] int NOT NULL,
    [NumeroConvenio] nvarchar(max) NULL,
    [IndicadorCalculo] nvarchar(max) NULL,
    [NomeCliente] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [NomeBanco] nvarchar(max) NULL,
    [DataGravacao] datetime NOT NULL,
    [Literal] nvarchar(max) NULL,
    [Versao] nvarchar(max) NULL,
    [CnpjOriginador] nvarchar(max) NULL,
    [Cnpj] nvarchar(max) NULL,
    [Banco] nvarchar(max) NULL,
    [Agencia] nvarchar(max) NULL,
    [ContaCorrente] nvarchar(max) NULL,
    [NumeroTermo] nvarchar(max) NULL,
    [CampoVerificador] nvarchar(max) NULL,
    [TermoCessao1] nvarchar(max) NULL,
    [TermoCessao2] nvarchar(max) NULL,
    [NumeroSequencialArquivo] int NOT NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [StatusAprovacaoConsultor] nvarchar(max) NULL,
    [UsuarioConsultor] nvarchar(max) NULL,
    [DataConsultor] datetime NULL,
    [JustificativaConsultor] nvarchar(max) NULL,
    [StatusAprovacaoCustodiante] nvarchar(max) NULL,
    [UsuarioCustodiante] nvarchar(max) NULL,
    [DataCustodiante] datetime NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [DataLiquidacao] datetime NULL,
    [LinhaArquivo] nvarchar(max) NULL,
    [Trailer] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderRetornoNorrevia] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdRegistro] int NOT NULL,
    [IdArquivoRemessa] int NOT NULL,
    [LiteralRemessa] nvarchar(max) NULL,
    [CodigoServico] nvarchar(max) NULL,
    [LiteralServico] nvarchar(max) NULL,
    [IdCarteira] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [NomeBanco] nvarchar(max) NULL,
    [DataProcessamento] datetime NOT NULL,
    [Zeros] nvarchar(max) NULL,
    [NumeroAvisoBancario] nvarchar(max) NULL,
    [NumeroSequencialOperacao] nvarchar(max) NULL,
    [Versao] nvarchar(max) NULL,
    [Branco] nvarchar(max) NULL,
    [BancoCedente] nvarchar(max) NULL,
    [AgenciaCedente] nvarchar(max) NULL,
    [ContaCorrente] nvarchar(max) NULL,
    [DigitoConta] nvarchar(max) NULL,
    [DataOperacao] datetime NOT NULL,
    [DataLiquidacao] datetime NOT NULL,
    [NumeroSequencialRegistro] int NOT NULL,
    [NomeArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRemessaNorrevia] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdRegistro] int NOT NULL,
    [CodigoCedente] nvarchar(max) NULL,
    [NumeroInscricaoCedente] nvarchar(max) NULL,
    [CodigoBanco] nvarchar(max) NULL,
    [Agencia] nvarchar(max) NULL,
    [DigitoAgencia] nvarchar(max) NULL,
    [ContaCorrente] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [NumeroTituloBanco] nvarchar(max) NULL,
    [TaxaCessao] nvarchar(max) NULL,
    [ChaveIdTitulo] nvarchar(max) NULL,
    [StatusAtivo] nvarchar(max) NULL,
    [Branco] nvarchar(max) NULL,
    [IdOcorrencia] nvarchar(max) NULL,
    [NumeroTItulo] nvarchar(max) NULL,
    [DataVencimento] datetime NOT NULL,
    [ValorPresenteTitulo] decimal(18,2) NOT NULL,
    [CodigoBancoCompensacao] nvarchar(max) NULL,
    [CoobrigacaoCedente] nvarchar(max) NULL,
    [CodigoIdDocumento] nvarchar(max) NULL,
    [DataEmissaoNF] datetime NOT NULL,
    [InstrutucaoProtesto] nvarchar(max) NULL,
    [TaxaMultaBoleto] decimal(18,2) NOT NULL,
    [ImpressaoBoleto] nvarchar(max) NULL,
    [CobrancaBancaria] nvarchar(max) NULL,
    [ValorNominalSacado] decimal(18,2) NOT NULL,
    [MoraAtraso] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [CodigoInscricao] nvarchar(max) NULL,
    [NumeroInscricao] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [Endereco] nvarchar(max) NULL,
    [Cep] nvarchar(max) NULL,
    [NomeCidade] nvarchar(max) NULL,
    [SiglaUF] nvarchar(max) NULL,
    [Cmc7] nvarchar(max) NULL,
    [LastroDocFiscal] nvarchar(max) NULL,
    [BancoCobrador] nvarchar(max) NULL,
    [ContaCobranca] nvarchar(max) NULL,
    [ValorSeguro] decimal(18,2) NOT NULL,
    [Desconto] decimal(18,2) NOT NULL,
    [CnpjEmpresaConsignante] nvarchar(max) NULL,
    [DataNascimento] datetime NOT NULL,
    [NumeroSequencialRegistro] int NOT NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [LinhaArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRetornoNorrevia] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdRegistro] int NOT NULL,
    [TipoInscricaoEmpresa] nvarchar(max) NULL,
    [NumeroInscricaoEmpresa] nvarchar(max) NULL,
    [Zeros] nvarchar(max) NULL,
    [IdCedente] nvarchar(max) NULL,
    [ChaveIdTitulo] nvarchar(max) NULL,
    [IdTituloBancoCobrador] nvarchar(max) NULL,
    [UsoBanco] nvarchar(max) NULL,
    [UsoBanco2] nvarchar(max) NULL,
    [IndicadorRateio] nvarchar(max) NULL,
    [Carteira] int NOT NULL,
    [IdOcorrencia] nvarchar(max) NULL,
    [DataOcorrencia] datetime NOT NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [UsoBanco3] nvarchar(max) NULL,
    [DataVencimento] datetime NOT NULL,
    [ValorTitulo] decimal(18,2) NOT NULL,
    [BancoCobrador] nvarchar(max) NULL,
    [AgenciaCobrador] nvarchar(max) NULL,
    [CodigoIdDocumento] nvarchar(max) NULL,
    [DespesaCobranca] decimal(18,2) NOT NULL,
    [OutrasDespesas] decimal(18,2) NOT NULL,
    [Juros] decimal(18,2) NOT NULL,
    [ValorPresenteTitulo] decimal(18,2) NOT NULL,
    [Abatimento] decimal(18,2) NOT NULL,
    [Desconto] decimal(18,2) NOT NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [JurosPagos] decimal(18,2) NOT NULL,
    [OutrosCreditos] decimal(18,2) NOT NULL,
    [InstucaoProtestos] nvarchar(max) NULL,
    [DataLiquidacao] datetime NOT NULL,
    [TipoInscricaoCedente] nvarchar(max) NULL,
    [NumeroInscricaoCedente] nvarchar(max) NULL,
    [MotivoRejeicao] nvarchar(max) NULL,
    [UsoBanco4] nvarchar(max) NULL,
    [DescricaoOcorrencia] nvarchar(max) NULL,
    [NumeroSequencialRegistro] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRemessaNorreviaL] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdResistroDetalhe] nvarchar(max) NULL,
    [CodigoIdDocumento] nvarchar(max) NULL,
    [NumeroTitulo] nvarchar(max) NULL,
    [Filler] nvarchar(max) NULL,
    [ValorNominal] decimal(18,2) NOT NULL,
    [CodigoInscricao] nvarchar(max) NULL,
    [NumeroInscricao] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [EnderecoCompleto] nvarchar(max) NULL,
    [Cep] nvarchar(max) NULL,
    [NomeCidade] nvarchar(max) NULL,
    [SiglaEstado] nvarchar(max) NULL,
    [NumeroPedido] nvarchar(max) NULL,
    [TipoLastro] nvarchar(max) NULL,
    [DataEmissao] datetime NOT NULL,
    [ValorTotal] decimal(18,2) NOT NULL,
    [DataVencimento] datetime NOT NULL,
    [RatingSacado] nvarchar(max) NULL,
    [CodigoVerificacaoNf] nvarchar(max) NULL,
    [InscricaoMunicipal] nvarchar(max) NULL,
    [CodigoMunicipio] nvarchar(max) NULL,
    [Filler2] nvarchar(max) NULL,
    [IdCupom] nvarchar(max) NULL,
    [NumeroNF] nvarchar(max) NULL,
    [ValorNF] decimal(18,2) NULL,
    [ChaveAcesso] nvarchar(max) NULL,
    [Filler3] nvarchar(max) NULL,
    [NumeroSequencial] nvarchar(max) NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [LinhaArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoBaixaBancoBrasil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdRegistro] int NOT NULL,
    [Zeros] nvarchar(max) NULL,
    [Zeros2] nvarchar(max) NULL,
    [PrefixoAgencia] nvarchar(max) NULL,
    [DigitoVerificadorAgencia] nvarchar(max) NULL,
    [NumeroContaCorrenteCedente] nvarchar(max) NULL,
    [DigitoVerificadorContaCorrente] nvarchar(max) NULL,
    [NumeroConvenioCobrancaCedente] nvarchar(max) NULL,
    [NumeroControleParticipante] nvarchar(max) NULL,
    [NossoNumero] nvarchar(max) NULL,
    [TipoCobranca] nvarchar(max) NULL,
    [TipoCobrancaEspecifico] nvarchar(max) NULL,
    [DiasCalculo] nvarchar(max) NULL,
    [NaturezaRecebimento] nvarchar(max) NULL,
    [PrefixoBoleto] nvarchar(max) NULL,
    [VariacaoCarteira] nvarchar(max) NULL,
    [ContaCaucao] nvarchar(max) NULL,
    [TaxaDesconto] nvarchar(max) NULL,
    [TaxaIOF] nvarchar(max) NULL,
    [Branco] nvarchar(max) NULL,
    [Carteira] nvarchar(max) NULL,
    [Comando] nvarchar(max) NULL,
    [DataLiquidacao] datetime NOT NULL,
    [NumeroBoletoCedente] nvarchar(max) NULL,
    [Branco2] nvarchar(max) NULL,
    [DataVencimento] datetime NOT NULL,
    [ValorBoleto] decimal(18,2) NOT NULL,
    [CodigoBancoRecebedora] nvarchar(max) NULL,
    [PrefixoAgenciaRecebedora] nvarchar(max) NULL,
    [DigitoPrefixoRecebedora] nvarchar(max) NULL,
    [EspecieBoleto] nvarchar(max) NULL,
    [DataCredito] datetime NOT NULL,
    [ValorTarifa] decimal(18,2) NOT NULL,
    [OutrasDepesas] decimal(18,2) NOT NULL,
    [JurosDesconto] decimal(18,2) NOT NULL,
    [IofDesconto] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [DescontoConcedido] decimal(18,2) NOT NULL,
    [ValorRecebido] decimal(18,2) NOT NULL,
    [JurosMora] decimal(18,2) NOT NULL,
    [OutrosRecebimentos] decimal(18,2) NOT NULL,
    [AbatimentoNaoAproveitado] decimal(18,2) NOT NULL,
    [ValorLancamento] decimal(18,2) NOT NULL,
    [IndicativoDebitoCredito] nvarchar(max) NULL,
    [IndicadorValor] nvarchar(max) NULL,
    [ValorAjuste] decimal(18,2) NOT NULL,
    [Branco3] nvarchar(max) NULL,
    [Branco4] nvarchar(max) NULL,
    [Zeros3] nvarchar(max) NULL,
    [Zeros4] nvarchar(max) NULL,
    [Zeros5] nvarchar(max) NULL,
    [Zeros6] nvarchar(max) NULL,
    [Zeros7] nvarchar(max) NULL,
    [Zeros8] nvarchar(max) NULL,
    [IndicativoAutorizacaoLiquidacao] nvarchar(max) NULL,
    [Branco5] nvarchar(max) NULL,
    [CanalPagamentoBoleto] nvarchar(max) NULL,
    [SequencialRegistro] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderBaixaBancoBrasil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdRegistro] int NOT NULL,
    [TipoOperacao] nvarchar(max) NULL,
    [IdTipoOperacao] nvarchar(max) NULL,
    [TipoServico] nvarchar(max) NULL,
    [IdExtenso] nvarchar(max) NULL,
    [Branco] nvarchar(max) NULL,
    [PrefixoAgencia] nvarchar(max) NULL,
    [DigitoVerificadorPrefixoAgencia] nvarchar(max) NULL,
    [NumeroContaCorrente] nvarchar(max) NULL,
    [DigitoVerificadorContaCorrente] nvarchar(max) NULL,
    [Zeros] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [BANCODOBRASIL] nvarchar(max) NULL,
    [DataGravacao] datetime NOT NULL,
    [SequencialRetorno] nvarchar(max) NULL,
    [UsoBB] nvarchar(max) NULL,
    [NumeroConvenio] nvarchar(max) NULL,
    [ComplementoRegistro] nvarchar(max) NULL,
    [NumeroSequencial] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoBaixaItau] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdRegistro] int NOT NULL,
    [IdTipoInscricaoEmpresa] nvarchar(max) NULL,
    [NumeroInscricaoEmpresa] nvarchar(max) NULL,
    [AgenciaConta] nvarchar(max) NULL,
    [ComplementoRegistro] nvarchar(max) NULL,
    [NumeroContaEmpresa] nvarchar(max) NULL,
    [DigitoConferenciaConta] nvarchar(max) NULL,
    [ComplementoRegistro2] nvarchar(max) NULL,
    [IdTituloNaEmpresa] nvarchar(max) NULL,
    [IdTituloNoBanco] nvarchar(max) NULL,
    [ComplementoRegistro3] nvarchar(max) NULL,
    [NumeroCarteira] nvarchar(max) NULL,
    [NossoNumero] nvarchar(max) NULL,
    [DACNossoNumero] nvarchar(max) NULL,
    [Branco] nvarchar(max) NULL,
    [Carteira] nvarchar(max) NULL,
    [IdOcorrencia] nvarchar(max) NULL,
    [DataOcorrenciaBanco] datetime NOT NULL,
    [NumeroDocumentoCobranca] nvarchar(max) NULL,
    [ConfirmacaoNumeroTituloBanco] nvarchar(max) NULL,
    [ComplementoRegistro4] nvarchar(max) NULL,
    [DataVencimentoTitulo] datetime NOT NULL,
    [ValorNominalTitulo] decimal(18,2) NOT NULL,
    [NumeroBancoCamara] nvarchar(max) NULL,
    [AgenciaCobradora] nvarchar(max) NULL,
    [DACAgenciaCobradora] nvarchar(max) NULL,
    [EspecieTitulo] nvarchar(max) NULL,
    [ValorDespesaCobranca] decimal(18,2) NOT NULL,
    [ComplementoRegistro5] nvarchar(max) NULL,
    [ValorIofRecolhido] decimal(18,2) NOT NULL,
    [ValorAbatimentoConcedido] decimal(18,2) NOT NULL,
    [ValorDescontoConcedido] decimal(18,2) NOT NULL,
    [ValorLancadoContaCorrente] decimal(18,2) NOT NULL,
    [ValorMoraMulta] decimal(18,2) NOT NULL,
    [ValorOutrosCreditos] decimal(18,2) NOT NULL,
    [IndicadorBoletoDDA] nvarchar(max) NULL,
    [ComplementoRegistro6] nvarchar(max) NULL,
    [DataCreditoLiquidacao] datetime NOT NULL,
    [CodigoInstrucaoCancelada] nvarchar(max) NULL,
    [ComplementoRegistro7] nvarchar(max) NULL,
    [ComplementoRegistro8] nvarchar(max) NULL,
    [NomePagador] nvarchar(max) NULL,
    [ComplementoRegistro9] nvarchar(max) NULL,
    [RegistrosRejeitados] nvarchar(max) NULL,
    [ComplementoRegistro10] nvarchar(max) NULL,
    [MeioLiquidado] nvarchar(max) NULL,
    [NumeroSequencial] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderBaixaItau] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdRegistro] int NOT NULL,
    [IdArquivoRetorno] nvarchar(max) NULL,
    [IdTipoMovimentoExtenso] nvarchar(max) NULL,
    [IdTipoServico] nvarchar(max) NULL,
    [IdTipoServicoExtenso] nvarchar(max) NULL,
    [AgenciaConta] nvarchar(max) NULL,
    [ComplementoRegistro] nvarchar(max) NULL,
    [ContaCorrenteEmpresa] nvarchar(max) NULL,
    [DigitoContaCorrenteEmpresa] nvarchar(max) NULL,
    [ComplementoRegistro2] nvarchar(max) NULL,
    [EmpresaMae] nvarchar(max) NULL,
    [NumeroBancoCamara] nvarchar(max) NULL,
    [NomeBancoCobrador] nvarchar(max) NULL,
    [DataGeracaoArquivo] datetime NOT NULL,
    [UnidadeDensidade] nvarchar(max) NULL,
    [DensidadeArquivo] nvarchar(max) NULL,
    [NumeroSequencialArquivoRetorno] nvarchar(max) NULL,
    [DataCreditoLancamento] datetime NOT NULL,
    [Complemento3] nvarchar(max) NULL,
    [NumeroSequencial] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [InclusaoManual] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [DataOperacao] datetime NOT NULL,
    [IdCarteira] int NOT NULL,
    [Originador] nvarchar(max) NULL,
    [CnpjOriginador] nvarchar(max) NULL,
    [Cedente] nvarchar(max) NULL,
    [CnpjCedente] nvarchar(max) NULL,
    [Sacado] nvarchar(max) NULL,
    [CnpjSacado] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [NumeroTitulo] nvarchar(max) NULL,
    [IdentificacaoAdicional] nvarchar(max) NULL,
    [ValorNominal] decimal(18,2) NOT NULL,
    [ValorEmissao] decimal(18,2) NOT NULL,
    [ValorAquisicao] decimal(18,2) NOT NULL,
    [DataEmissao] datetime NOT NULL,
    [DataAquisicao] datetime NOT NULL,
    [DataVencimento] datetime NOT NULL,
    [TipoRegistro] int NOT NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [ValorRenegociado] decimal(18,2) NOT NULL,
    [Juros] decimal(18,2) NOT NULL,
    [Mora] decimal(18,2) NOT NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [Comprovante] varbinary(max) NULL
);
GO

CREATE TABLE [Conciliacao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Data] datetime NOT NULL,
    [IdCarteira] int NOT NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [CNPJCedente] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [CNPJSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [ValorNominal] decimal(18,2) NOT NULL,
    [ValorPDD] decimal(18,2) NOT NULL,
    [DataAquisicao] datetime NULL,
    [DataVencimento] datetime NOT NULL,
    [ValorPresente] decimal(18,2) NOT NULL,
    [TaxaCessao] decimal(18,4) NOT NULL,
    [SeuNumero] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoBaixaNorrevia] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdRegistro] nvarchar(max) NULL,
    [CodigoCpfCnpjFavorecido] nvarchar(max) NULL,
    [CpfCnpjFavorecido] nvarchar(max) NULL,
    [CodigoBanco] nvarchar(max) NULL,
    [AgenciaReembolso] nvarchar(max) NULL,
    [DigitoVerificadorAgencia] nvarchar(max) NULL,
    [ContaCorrenteReembolso] nvarchar(max) NULL,
    [NomeCedenteReembolso] nvarchar(max) NULL,
    [NumeroTituloBanco] nvarchar(max) NULL,
    [Filler] nvarchar(max) NULL,
    [ChavaIdTitulo] nvarchar(max) NULL,
    [StatusAtivo] nvarchar(max) NULL,
    [CodigoCarteira] nvarchar(max) NULL,
    [IdOcorrencia] nvarchar(max) NULL,
    [NumeroTituloNfAtribuidaCedente] nvarchar(max) NULL,
    [DataVencimentoTitulo] datetime NOT NULL,
    [ValorEfetivoOperacao] decimal(18,2) NOT NULL,
    [CodigoBancoCamaraCompensacao] nvarchar(max) NULL,
    [PagamentoParcial] nvarchar(max) NULL,
    [Filler2] nvarchar(max) NULL,
    [CodigoIdDocumento] nvarchar(max) NULL,
    [InstritucaoCobranca] nvarchar(max) NULL,
    [Cessionario] nvarchar(max) NULL,
    [Filler3] nvarchar(max) NULL,
    [Filler4] nvarchar(max) NULL,
    [IdDeposito] nvarchar(max) NULL,
    [ValorNominal] decimal(18,2) NOT NULL,
    [Juros] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [CodigoInscricao] nvarchar(max) NULL,
    [CpfCnpjSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [IdDepositoComplementar1] nvarchar(max) NULL,
    [IdDepositoComplementar2] nvarchar(max) NULL,
    [IdDepositoComplementar3] nvarchar(max) NULL,
    [IdDepositoComplementar4] nvarchar(max) NULL,
    [MovimentoEstornado] nvarchar(max) NULL,
    [MovimentoEstornadoParcial] nvarchar(max) NULL,
    [Filler5] nvarchar(max) NULL,
    [SaldoRemanescente] nvarchar(max) NULL,
    [DescricaoTarifaReembolso] nvarchar(max) NULL,
    [Filler6] nvarchar(max) NULL,
    [NumeroSequencial] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderBaixaNorrevia] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteiraImportada] int NOT NULL,
    [IdRegistro] nvarchar(max) NULL,
    [IdArquivoRemessa] nvarchar(max) NULL,
    [IdTipoMovimentoExtenso] nvarchar(max) NULL,
    [IdCarteira] nvarchar(max) NULL,
    [IdTipoServico] nvarchar(max) NULL,
    [IdTipoCobranca] nvarchar(max) NULL,
    [Filler] nvarchar(max) NULL,
    [Identificacao] nvarchar(max) NULL,
    [NumeroConvenio] nvarchar(max) NULL,
    [IndicadorNecessidadeCalculo] nvarchar(max) NULL,
    [Filler2] nvarchar(max) NULL,
    [NomeCliente] nvarchar(max) NULL,
    [NumeroBancoCamara] nvarchar(max) NULL,
    [NomeBanco] nvarchar(max) NULL,
    [DataGravacaoArquivo] datetime NOT NULL,
    [Densidade] nvarchar(max) NULL,
    [LiteralDensidade] nvarchar(max) NULL,
    [Filler3] nvarchar(max) NULL,
    [VersaoLayout] nvarchar(max) NULL,
    [CnpjConsultora] nvarchar(max) NULL,
    [Filler4] nvarchar(max) NULL,
    [Filler5] nvarchar(max) NULL,
    [Filler6] nvarchar(max) NULL,
    [NumeroSequencial] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [DataImportacao] datetime NULL
);
GO

CREATE TABLE [UsuarioCarteira] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdUsuario] int NOT NULL,
    [IdCarteira] int NOT NULL
);
GO

CREATE TABLE [UsuarioCedente] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdUsuario] int NOT NULL,
    [IdCedente] int NOT NULL
);
GO

CREATE TABLE [ArquivoHeaderRemessaSelveren] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdRegistro] int NOT NULL,
    [IdArquivoRemessa] int NOT NULL,
    [LiteralRemessa] nvarchar(max) NULL,
    [CdServico] nvarchar(max) NULL,
    [LiteralServico] nvarchar(max) NULL,
    [CdCliente] nvarchar(max) NULL,
    [NmCedente] nvarchar(max) NULL,
    [NrBcoComp] nvarchar(max) NULL,
    [NmBanco] nvarchar(max) NULL,
    [DtGravacao] datetime NOT NULL,
    [Branco1] nvarchar(max) NULL,
    [IdSistema] int NOT NULL,
    [NrSeqArquivo] int NOT NULL,
    [DtCessao] datetime NOT NULL,
    [Coobrigacao] nvarchar(max) NULL,
    [NatOperacao] nvarchar(max) NULL,
    [Segmento] nvarchar(max) NULL,
    [TipoCalculo] nvarchar(max) NULL,
    [Branco2] nvarchar(max) NULL,
    [NrSeqRegistro] int NOT NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [StatusAprovacaoConsultor] nvarchar(max) NULL,
    [UsuarioConsultor] nvarchar(max) NULL,
    [DataConsultor] datetime NULL,
    [JustificativaConsultor] nvarchar(max) NULL,
    [StatusAprovacaoCustodiante] nvarchar(max) NULL,
    [UsuarioCustodiante] nvarchar(max) NULL,
    [DataCustodiante] datetime NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [DataLiquidacao] datetime NULL
);
GO

CREATE TABLE [ArquivoRemessaSelveren] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdRegistro] int NOT NULL,
    [TipoInscricaoCedente] nvarchar(max) NULL,
    [NrInscCedente] nvarchar(max) NULL,
    [NrContrato] nvarchar(max) NULL,
    [NrParcela] int NOT NULL,
    [TotalParcelas] int NOT NULL,
    [Branco1] nvarchar(max) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [Zeros1] nvarchar(max) NULL,
    [IdTituloBanco] nvarchar(max) NULL,
    [DvNossoNumero] nvarchar(max) NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [DataLiquidacao] datetime NOT NULL,
    [DataObito] datetime NOT NULL,
    [Branco2] nvarchar(max) NULL,
    [CdLoja] nvarchar(max) NULL,
    [CdProduto] nvarchar(max) NULL,
    [CdTipoFinanc] nvarchar(max) NULL,
    [CdSetorSacado] nvarchar(max) NULL,
    [IdOcorrencia] nvarchar(max) NULL,
    [DataVencimento] datetime NOT NULL,
    [ValorTitulo] decimal(18,2) NOT NULL,
    [BancoCobranca] nvarchar(max) NULL,
    [AgDepositaria] nvarchar(max) NULL,
    [SeqNegociacao] int NOT NULL,
    [Branco3] nvarchar(max) NULL,
    [EspecieTitulo] nvarchar(max) NULL,
    [Identificacao] nvarchar(max) NULL,
    [DataEmissao] datetime NOT NULL,
    [PrimeiraInstrucao] nvarchar(max) NULL,
    [SegundaInstrucao] nvarchar(max) NULL,
    [ValorCobradoPorDia] decimal(18,2) NOT NULL,
    [DataLimiteDesconto] datetime NOT NULL,
    [ValorDesconto] decimal(18,2) NOT NULL,
    [ValorPresenteParcela] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [Indice] nvarchar(max) NULL,
    [CorrecaoIndice] decimal(18,2) NOT NULL,
    [TipoInstricaoSacado] nvarchar(max) NULL,
    [NrInscSacado] nvarchar(max) NULL,
    [NmSacado] nvarchar(max) NULL,
    [Endereco] nvarchar(max) NULL,
    [PrimeiraMensagem] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [DataNascimentoSacado] datetime NOT NULL,
    [IdadeSacado] nvarchar(max) NULL,
    [TipoInscricaoAvalista] nvarchar(max) NULL,
    [NrInscAvalista] nvarchar(max) NULL,
    [NmAvalista] nvarchar(max) NULL,
    [ValorFinanciado] decimal(18,2) NOT NULL,
    [MatriculaSacado] nvarchar(max) NULL,
    [CNPJEnte] nvarchar(max) NULL,
    [TipoContrato] nvarchar(max) NULL,
    [TipoAtivo] nvarchar(max) NULL,
    [Branco4] nvarchar(max) NULL,
    [NrSeqRegistro] int NOT NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderBaixaSelveren] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoBaixaSelveren] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [NmArquivo] nvarchar(max) NULL,
    [DataReferencia] datetime NOT NULL,
    [DataEntrada] datetime NOT NULL,
    [DataMovimento] datetime NOT NULL,
    [FeitoEm] datetime NOT NULL,
    [FeitoPor] nvarchar(max) NULL,
    [DataBaixa] datetime NOT NULL,
    [DataLiquidacao] datetime NOT NULL,
    [DataVencimento] datetime NOT NULL,
    [CNPJOperacao] nvarchar(max) NULL,
    [NmFundo] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [CodigoCedente] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [InsricaoSacado] nvarchar(max) NULL,
    [CodigoContrato] nvarchar(max) NULL,
    [CodigoCCB] nvarchar(max) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [NrParcelaLiquidada] int NOT NULL,
    [ValorPresente] decimal(18,2) NOT NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [ValorFace] decimal(18,2) NOT NULL,
    [ValorFaceCorrigido] decimal(18,2) NOT NULL,
    [ValorAquisicao] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [Diferenca] decimal(18,2) NOT NULL,
    [TipoBaixa] nvarchar(max) NULL,
    [DetalheCompra] nvarchar(max) NULL,
    [CodigoProduto] nvarchar(max) NULL,
    [CodigoLoja] nvarchar(max) NULL,
    [CodigoSetorSacado] nvarchar(max) NULL,
    [CodigoTipoFinanciamento] nvarchar(max) NULL,
    [NrNF] nvarchar(max) NULL,
    [CodigoIndice] nvarchar(max) NULL,
    [CodigoBeneficio] nvarchar(max) NULL,
    [IdHeader] int NOT NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoBaixaGarretix] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdRegistro] nvarchar(max) NULL,
    [CCB] nvarchar(max) NULL,
    [Parcela] int NOT NULL,
    [DataPagamento] datetime NOT NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Principal] decimal(18,2) NOT NULL,
    [Juros] decimal(18,2) NOT NULL,
    [MultaMora] decimal(18,2) NOT NULL,
    [Desconto] decimal(18,2) NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [IdHeader] int NOT NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRemessaGarretix] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Originador] nvarchar(max) NULL,
    [Cedente] nvarchar(max) NULL,
    [Emissao] nvarchar(max) NULL,
    [CCB] nvarchar(max) NULL,
    [TipoCCB] nvarchar(max) NULL,
    [Cliente] nvarchar(max) NULL,
    [CpfCnpj] nvarchar(max) NULL,
    [Endereco] nvarchar(max) NULL,
    [Cep] nvarchar(max) NULL,
    [Cidade] nvarchar(max) NULL,
    [Uf] nvarchar(max) NULL,
    [ValorEmprestimo] decimal(18,2) NOT NULL,
    [TaxaJuros] decimal(18,4) NOT NULL,
    [Parcela] decimal(18,2) NOT NULL,
    [Principal] decimal(18,2) NOT NULL,
    [Juros] decimal(18,2) NOT NULL,
    [Iof] decimal(18,2) NOT NULL,
    [Comissao] decimal(18,4) NOT NULL,
    [TotalParcelas] int NULL,
    [Parcela2] int NULL,
    [DataEmissao] datetime NOT NULL,
    [DataVencimento] datetime NOT NULL,
    [DataCompraCCB] datetime NOT NULL,
    [Carencia] int NOT NULL,
    [TaxaAjustada] decimal(18,4) NOT NULL,
    [InformacoesAdicionais1] nvarchar(max) NULL,
    [InformacoesAdicionais2] nvarchar(max) NULL,
    [InformacoesAdicionais3] nvarchar(max) NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [IdHeader] int NOT NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderBaixaGarretix] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderRemessaGarretix] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [DataLiquidacao] datetime NULL
);
GO

CREATE TABLE [ArquivoHeaderCessaoPadraoRec] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [StatusAprovacaoConsultor] nvarchar(max) NULL,
    [UsuarioConsultor] nvarchar(max) NULL,
    [DataConsultor] datetime NULL,
    [JustificativaConsultor] nvarchar(max) NULL,
    [StatusAprovacaoCustodiante] nvarchar(max) NULL,
    [UsuarioCustodiante] nvarchar(max) NULL,
    [DataCustodiante] datetime NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [DataLiquidacao] datetime NULL,
    [DataIntegracaoRegistradora] datetime NULL,
    [UsuarioIntegracaoRegistradora] nvarchar(max) NULL,
    [StatusIntegracaoRegistradora] nvarchar(max) NULL,
    [DescricaoIntegracaoRegistradora] nvarchar(max) NULL,
    [ConsultorRegistradoraId] int NULL,
    [Liquidado] bit NOT NULL
);
GO

CREATE TABLE [ArquivoHeaderBaixaPadraoRec] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [StatusAprovacaoConsultor] nvarchar(max) NULL,
    [UsuarioConsultor] nvarchar(max) NULL,
    [DataConsultor] datetime NULL,
    [JustificativaConsultor] nvarchar(max) NULL,
    [StatusAprovacaoCustodiante] nvarchar(max) NULL,
    [UsuarioCustodiante] nvarchar(max) NULL,
    [DataCustodiante] datetime NULL,
    [NomeArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoPadraoRecBaixa] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [CnpjCarteira] nvarchar(max) NULL,
    [NomeCarteira] nvarchar(max) NULL,
    [CpfCnpjCedente] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [CpfCnpjSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [DataVencimento] datetime NOT NULL,
    [DataPagamento] datetime NOT NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [IdHeader] int NOT NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [TipoBaixa] int NULL
);
GO

CREATE TABLE [ArquivoPadraoRecCessao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [CnpjCarteira] nvarchar(max) NULL,
    [NomeCarteira] nvarchar(max) NULL,
    [CpfCnpjOriginador] nvarchar(max) NULL,
    [NomeOriginador] nvarchar(max) NULL,
    [CpfCnpjCedente] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [CpfCnpjSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [Endereco] nvarchar(max) NULL,
    [Cep] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [Coobrigacao] nvarchar(max) NULL,
    [DataEmissaoTitulo] datetime NOT NULL,
    [DataAquisicaoTitulo] datetime NOT NULL,
    [DataVencimento] datetime NOT NULL,
    [DataPagamento] datetime NOT NULL,
    [ValorNominal] decimal(18,2) NOT NULL,
    [ValorAquisicao] decimal(18,2) NOT NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [IdHeader] int NOT NULL,
    [RetornoRegistradora] nvarchar(max) NULL,
    [RetornoRegistradoraParcela] nvarchar(max) NULL,
    [IndicePos] int NULL,
    [PcIndice] decimal(18,2) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [ModalidadeOperacao] nvarchar(max) NULL,
    [TipoOperacao] int NULL,
    [TitulosSubstituidos] nvarchar(max) NULL,
    [Lastro] nvarchar(max) NULL,
    [InfoComplementar] nvarchar(max) NULL,
    [CriteriosAplicados] nvarchar(max) NULL,
    [TaxaPre] decimal(28,12) NULL
);
GO

CREATE TABLE [Cedente] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [TipoPessoa] int NOT NULL,
    [CpfCnpj] nvarchar(max) NULL,
    [DataConstituicao] datetime NOT NULL,
    [DataCadastroItem] datetime NULL,
    [DataVencimento] datetime NULL,
    [Cnae] nvarchar(max) NULL,
    [Cep] nvarchar(max) NULL,
    [Endereco] nvarchar(max) NULL,
    [Numero] nvarchar(max) NULL,
    [Complemento] nvarchar(max) NULL,
    [Bairro] nvarchar(max) NULL,
    [Cidade] nvarchar(max) NULL,
    [UF] nvarchar(max) NULL,
    [Pais] nvarchar(max) NULL,
    [AtividadePrincipal] nvarchar(max) NULL,
    [Status] int NOT NULL,
    [Observacao] nvarchar(max) NULL,
    [LimiteCredito] decimal(18,2) NULL,
    [PorteCliente] int NOT NULL,
    [Risco] nvarchar(max) NULL,
    [Regiao] int NULL,
    [FaturamentoAnual] decimal(18,2) NULL,
    [Sfn] int NULL,
    [StatusRegistradoraId] int NULL,
    [UsuarioCadastro] nvarchar(max) NULL,
    [DataCadastro] datetime NOT NULL,
    [UsuarioAlteracao] nvarchar(max) NULL,
    [DataAlteracao] datetime NULL,
    [InscricaoEstadualIsento] nvarchar(max) NULL,
    [InscricaoEstadual] nvarchar(max) NULL,
    [InscricaoMunicipal] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [Porte] nvarchar(max) NULL,
    [TipoSociedade] nvarchar(max) NULL,
    [IdGrupoEconomico] int NULL,
    [IdCarteira] int NULL
);
GO

CREATE TABLE [ContaBancariaCedente] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Banco] nvarchar(max) NULL,
    [Agencia] nvarchar(max) NULL,
    [NumeroConta] nvarchar(max) NULL,
    [ContaPrincipal] bit NOT NULL,
    [Observacao] nvarchar(max) NULL,
    [CedenteId] uniqueidentifier NOT NULL
);
GO

CREATE TABLE [DocumentoCedente] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [DataInclusao] datetime NOT NULL,
    [NomeDocumento] nvarchar(max) NULL,
    [Tipo] int NOT NULL,
    [Documento] varbinary(max) NULL,
    [CedenteId] uniqueidentifier NOT NULL
);
GO

CREATE TABLE [RepresentanteCedente] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Cpf] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [Telefone] nvarchar(max) NULL,
    [Tipo] int NOT NULL,
    [Participacao] decimal(18,2) NULL,
    [Complemento] nvarchar(max) NULL,
    [NomeDocumento] nvarchar(max) NULL,
    [AssinaSozinho] bit NULL,
    [AssinaTermoCessao] bit NULL,
    [AssinaPorEndosso] bit NULL,
    [EmiteDuplicata] bit NULL,
    [Documento] varbinary(max) NULL,
    [CedenteId] uniqueidentifier NOT NULL,
    [DataVencimento] datetime NULL
);
GO

CREATE TABLE [ControleImportacao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [DataFinalizacao] datetime NULL,
    [Usuario] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Observacao] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [TipoLayout] nvarchar(max) NULL,
    [TipoArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ConfiguracaoInforme3040] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Cnpj] nvarchar(max) NULL,
    [Nome] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [Telefone] nvarchar(max) NULL,
    [AutorizacaoConsulta] nvarchar(max) NULL,
    [PorteCliente] nvarchar(max) NULL,
    [TipoControle] nvarchar(max) NULL,
    [FaturamentoAnual] nvarchar(max) NULL,
    [Cosif] nvarchar(max) NULL,
    [OrigemRecurso] nvarchar(max) NULL,
    [Indexador] nvarchar(max) NULL,
    [PercentualIndex] nvarchar(max) NULL,
    [VariacaoCambial] nvarchar(max) NULL,
    [NaturezaOperacao] nvarchar(max) NULL,
    [TipoEmissor] int NOT NULL
);
GO

CREATE TABLE [DeParaTipoTitulo] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [Codigo] nvarchar(max) NULL
);
GO

CREATE TABLE [CarteiraVinculadas] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteiraOrigem] int NOT NULL,
    [IdCarteiraDestino] int NOT NULL
);
GO

CREATE TABLE [DadosRecCalculadoBaixados] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DataPos] datetime NOT NULL,
    [IdCarteira] int NOT NULL,
    [Cnpj] nvarchar(max) NULL,
    [CpfCnpjOriginador] nvarchar(max) NULL,
    [NomeOriginador] nvarchar(max) NULL,
    [CNAE] nvarchar(max) NULL,
    [CpfCnpjCedente] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [CpfCnpjSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [TipoNF] nvarchar(max) NULL,
    [NFE] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [Endereco] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [Coobrigacao] nvarchar(max) NULL,
    [DataEmissaoTitulo] datetime NULL,
    [DataAquisicaoTitulo] datetime NULL,
    [DataVencimento] datetime NULL,
    [DataPagamento] datetime NULL,
    [ValorNominal] decimal(18,2) NULL,
    [ValorAquisicao] decimal(18,2) NULL,
    [ValorPresente] decimal(18,2) NULL,
    [DiasUteis] int NULL,
    [DiasCalculados] int NULL,
    [ValorPresenteAtualizado] decimal(18,2) NULL,
    [TaxaAACessao] decimal(18,2) NULL,
    [TaxaAARecebivel] decimal(18,2) NULL,
    [TaxaPeriodo] decimal(18,2) NULL,
    [TaxaDia] decimal(18,2) NULL,
    [ValorDiaDcAtualizado] decimal(18,2) NULL,
    [FaixaPDD] int NULL,
    [ValorPDD] decimal(18,2) NULL,
    [NumeroRemessa] nvarchar(max) NULL,
    [RecebivelImplantado] int NULL,
    [Justificativa] nvarchar(max) NULL,
    [ValorPago] decimal(18,2) NULL,
    [StatusRecebivel] nvarchar(max) NULL,
    [ValorMulta] decimal(18,2) NULL,
    [ValorJuros] decimal(18,2) NULL,
    [TipoBaixa] nvarchar(max) NULL,
    [InfoComplementar] nvarchar(max) NULL,
    [LP_Operacao] decimal(18,2) NULL,
    [MotivoPerdaBC] int NULL
);
GO

CREATE TABLE [ControleExportacaoPosicao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteira] int NOT NULL,
    [Guid] uniqueidentifier NOT NULL,
    [DataBase] datetime NOT NULL,
    [DataIniciado] datetime NOT NULL,
    [DataFinalizacao] datetime NULL,
    [Usuario] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Observacao] nvarchar(max) NULL,
    [FileBytes] varbinary(max) NULL
);
GO

CREATE TABLE [ControleExportacaoInforme3040] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteira] int NOT NULL,
    [Guid] uniqueidentifier NOT NULL,
    [DataIniciado] datetime NOT NULL,
    [DataFinalizacao] datetime NULL,
    [Usuario] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Observacao] nvarchar(max) NULL,
    [TpEmissao] int NOT NULL,
    [FileBytes] varbinary(max) NULL
);
GO

CREATE TABLE [MonitoramentoPeriodo] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataInicio] datetime NOT NULL,
    [DataFim] datetime NOT NULL,
    [HabilitarDC] bit NOT NULL,
    [MinimoPercentualDc] decimal(18,2) NULL,
    [HabilitarPdd] bit NOT NULL,
    [MaximoPercentualPdd] decimal(18,2) NULL,
    [HabilitarConcentracaoCedente] bit NOT NULL,
    [MaximoConcentracaoCedente] decimal(18,2) NULL,
    [HabilitarConcentracaoSacado] bit NOT NULL,
    [MaximoConcentracaoSacado] decimal(18,2) NULL,
    [HabilitarPrazoMedio] bit NOT NULL,
    [MaximoDiasPrazoMedio] int NULL,
    [HabilitarConcentracaoSacadoAgrupado] bit NOT NULL,
    [QuantidadeConcentracaoSacadoAgrupado] int NULL,
    [MaximoConcentracaoSacadoAgrupado] decimal(18,2) NULL,
    [HabilitarConcentracaoMaximaCoobrigacao] bit NOT NULL,
    [ConcentracaoMaximaCoobrigacao] decimal(18,2) NULL,
    [HabilitarConcentracaoMaximaGrupoEconomico] bit NOT NULL,
    [ConcentracaoMaximaGrupoEconomico] decimal(18,2) NULL,
    [HabilitarConcentracaoMaximaCoobrigacaoAgrupado] bit NOT NULL,
    [QuantidadeConcentracaoMaximaCoobrigacaoAgrupado] int NULL,
    [ConcentracaoMaximaCoobrigacaoAgrupado] decimal(18,2) NULL,
    [HabilitarConcentracaoMaximaGrupoEconomicoAgrupado] bit NOT NULL,
    [QuantidadeConcentracaoMaximaGrupoEconomicoAgrupado] int NULL,
    [ConcentracaoMaximaGrupoEconomicoAgrupado] decimal(18,2) NULL
);
GO

CREATE TABLE [DocumentosHeader] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [Layout] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [DataUpload] datetime NOT NULL,
    [FileBytes] varbinary(max) NULL,
    [Usuario] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoCnab500RemessaRalrotro] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdRegistro] nvarchar(max) NULL,
    [DataCarencia] datetime NOT NULL,
    [TipoJuros] nvarchar(max) NULL,
    [Branco] nvarchar(max) NULL,
    [TaxaJuros] decimal(18,7) NOT NULL,
    [Coobrigacao] nvarchar(max) NULL,
    [CaracteristicaEspecial] nvarchar(max) NULL,
    [ModalidadeOperacao] nvarchar(max) NULL,
    [NaturezaOperacao] nvarchar(max) NULL,
    [OrigemRecurso] nvarchar(max) NULL,
    [ClasseRiscoOperacao] nvarchar(max) NULL,
    [Zeros] nvarchar(max) NULL,
    [NumeroControleParticipante] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [QuantidadeLastros] nvarchar(max) NULL,
    [Branco2] nvarchar(max) NULL,
    [Branco3] nvarchar(max) NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [CondicaoEmissaoPapeladaCobranca] nvarchar(max) NULL,
    [IdEmitePapeletaDebitoAutomatico] nvarchar(max) NULL,
    [DataLiquidacao] datetime NOT NULL,
    [IdOperacaoBanco] nvarchar(max) NULL,
    [IndicadorRateioCredito] nvarchar(max) NULL,
    [EnderecamentoAvisoDebitoAutomatico] nvarchar(max) NULL,
    [Branco4] nvarchar(max) NULL,
    [IdOcorrencia] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [DataVencimentoTitulo] datetime NOT NULL,
    [ValorTitulo] decimal(18,2) NOT NULL,
    [BancoEncarregadoCobranca] nvarchar(max) NULL,
    [AgenciaDepositaria] nvarchar(max) NULL,
    [EspecieTitulo] nvarchar(max) NULL,
    [Identificacao] nvarchar(max) NULL,
    [DataEmissaoTitulo] datetime NOT NULL,
    [PrimeiraInstrucao] nvarchar(max) NULL,
    [SegundaInstrucao] nvarchar(max) NULL,
    [TipoPessoaCedente] nvarchar(max) NULL,
    [JurosMora] decimal(18,7) NOT NULL,
    [NumeroTermoCessao] nvarchar(max) NULL,
    [ValorPresenteParcela] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [IdTipoInscricaoSacado] nvarchar(max) NULL,
    [NumeroInscricaoSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [EnderecoCompleto] nvarchar(max) NULL,
    [NumeroNotaFiscalDuplicata] nvarchar(max) NULL,
    [NumeroSerieNotaFiscalDuplicata] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [Cedente] nvarchar(max) NULL,
    [ChaveNota] nvarchar(max) NULL,
    [TaxaJurosMensal] decimal(18,4) NOT NULL,
    [JurosdeMora] decimal(18,4) NOT NULL,
    [Multa] decimal(18,2) NOT NULL,
    [Branco5] nvarchar(max) NULL,
    [NumeroSequencialRegistro] nvarchar(max) NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [NomePkcs7] nvarchar(max) NULL,
    [RetornoRegistradora] nvarchar(max) NULL,
    [RetornoRegistradoraParcela] nvarchar(max) NULL,
    [RetornoRecContraparte] nvarchar(max) NULL,
    [LinhaArquivo] nvarchar(max) NULL,
    [CriteriosAplicados] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderCnab500RemessaRalrotro] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [IdRegistro] nvarchar(max) NULL,
    [IdArquivoRemessa] nvarchar(max) NULL,
    [LiteralRemessa] nvarchar(max) NULL,
    [CodigoServico] nvarchar(max) NULL,
    [LiteralServico] nvarchar(max) NULL,
    [CodigoOriginador] nvarchar(max) NULL,
    [NomeOriginador] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [NomeBanco] nvarchar(max) NULL,
    [DataGravacaoArquivo] datetime NOT NULL,
    [Branco] nvarchar(max) NULL,
    [IdSistema] nvarchar(max) NULL,
    [NumeroSequencialArquivo] nvarchar(max) NULL,
    [NumeroBancoCedente] nvarchar(max) NULL,
    [NumeroAgenciaBancoCedente] nvarchar(max) NULL,
    [DigitoVerificadorAgenciaCedente] nvarchar(max) NULL,
    [NumeroContaCorrente] nvarchar(max) NULL,
    [DigitoVerificadorContaCorrente] nvarchar(max) NULL,
    [Branco2] nvarchar(max) NULL,
    [NumeroSequencialregistro] nvarchar(max) NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [StatusAprovacaoConsultor] nvarchar(max) NULL,
    [UsuarioConsultor] nvarchar(max) NULL,
    [DataConsultor] datetime NULL,
    [JustificativaConsultor] nvarchar(max) NULL,
    [StatusAprovacaoCustodiante] nvarchar(max) NULL,
    [UsuarioCustodiante] nvarchar(max) NULL,
    [DataCustodiante] datetime NULL,
    [DataLiquidacao] datetime NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [DataIntegracao] datetime NULL,
    [UsuarioIntegracao] nvarchar(max) NULL,
    [StatusIntegracao] nvarchar(max) NULL,
    [ConsultorId] int NULL,
    [DataIntegracaoRegistradora] datetime NULL,
    [UsuarioIntegracaoRegistradora] nvarchar(max) NULL,
    [StatusIntegracaoRegistradora] nvarchar(max) NULL,
    [DescricaoIntegracaoRegistradora] nvarchar(max) NULL,
    [ConsultorRegistradoraId] int NULL,
    [DataIntegracaoRecContraparte] datetime NULL,
    [UsuarioIntegracaoRecContraparte] nvarchar(max) NULL,
    [StatusIntegracaoRecContraparte] nvarchar(max) NULL,
    [DescricaoIntegracaoRecContraparte] nvarchar(max) NULL,
    [IdIntegracaoAdministradora] nvarchar(max) NULL,
    [DataIntegracaoAdministradora] datetime NULL,
    [UsuarioIntegracaoAdministradora] nvarchar(max) NULL,
    [StatusIntegracaoAdministradora] nvarchar(max) NULL,
    [DescricaoIntegracaoAdministradora] nvarchar(max) NULL,
    [Liquidado] bit NOT NULL,
    [LinhaArquivo] nvarchar(max) NULL,
    [Trailer] nvarchar(max) NULL,
    [DescricaoIntegracao] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoCnab900Remessa] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdRegistro] nvarchar(max) NULL,
    [DataCarencia] datetime NOT NULL,
    [TipoJuros] nvarchar(max) NULL,
    [Branco] nvarchar(max) NULL,
    [TaxaJuros] decimal(18,2) NOT NULL,
    [Coobrigacao] nvarchar(max) NULL,
    [CaracteristicaEspecial] nvarchar(max) NULL,
    [ModalidadeOperacao] nvarchar(max) NULL,
    [NaturezaOperacao] nvarchar(max) NULL,
    [OrigemRecurso] nvarchar(max) NULL,
    [ClasseRiscoOperacao] nvarchar(max) NULL,
    [Zeros] nvarchar(max) NULL,
    [NumeroControleParticipante] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [QuantidadeLastros] nvarchar(max) NULL,
    [Branco2] nvarchar(max) NULL,
    [Branco3] nvarchar(max) NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [CondicaoEmissaoPapeladaCobranca] nvarchar(max) NULL,
    [IdEmitePapeletaDebitoAutomatico] nvarchar(max) NULL,
    [DataLiquidacao] datetime NOT NULL,
    [IdOperacaoBanco] nvarchar(max) NULL,
    [IndicadorRateioCredito] nvarchar(max) NULL,
    [EnderecamentoAvisoDebitoAutomatico] nvarchar(max) NULL,
    [Branco4] nvarchar(max) NULL,
    [IdOcorrencia] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [DataVencimentoTitulo] datetime NOT NULL,
    [ValorTitulo] decimal(18,2) NOT NULL,
    [BancoEncarregadoCobranca] nvarchar(max) NULL,
    [AgenciaDepositaria] nvarchar(max) NULL,
    [EspecieTitulo] nvarchar(max) NULL,
    [Identificacao] nvarchar(max) NULL,
    [DataEmissaoTitulo] datetime NOT NULL,
    [PrimeiraInstrucao] nvarchar(max) NULL,
    [SegundaInstrucao] nvarchar(max) NULL,
    [TipoPessoaCedente] nvarchar(max) NULL,
    [JurosMora] decimal(18,2) NOT NULL,
    [NumeroTermoCessao] nvarchar(max) NULL,
    [ValorPresenteParcela] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [IdTipoInscricaoSacado] nvarchar(max) NULL,
    [NumeroInscricaoSacado] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [EnderecoCompleto] nvarchar(max) NULL,
    [NumeroNotaFiscalDuplicata] nvarchar(max) NULL,
    [NumeroSerieNotaFiscalDuplicata] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [Cedente] nvarchar(max) NULL,
    [ChaveNota] nvarchar(max) NULL,
    [TaxaJurosMensal] decimal(18,2) NOT NULL,
    [JurosdeMora] decimal(18,2) NOT NULL,
    [Multa] decimal(18,2) NOT NULL,
    [Branco5] nvarchar(max) NULL,
    [NumeroSequencialRegistro] nvarchar(max) NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [NomePkcs7] nvarchar(max) NULL,
    [RetornoRegistradora] nvarchar(max) NULL,
    [RetornoRegistradoraParcela] nvarchar(max) NULL,
    [RetornoRecContraparte] nvarchar(max) NULL,
    [LinhaArquivo] nvarchar(max) NULL,
    [InfoComplementar] nvarchar(max) NULL,
    [CriteriosAplicados] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderCnab900Remessa] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [IdRegistro] nvarchar(max) NULL,
    [IdArquivoRemessa] nvarchar(max) NULL,
    [LiteralRemessa] nvarchar(max) NULL,
    [CodigoServico] nvarchar(max) NULL,
    [LiteralServico] nvarchar(max) NULL,
    [CodigoOriginador] nvarchar(max) NULL,
    [NomeOriginador] nvarchar(max) NULL,
    [NumeroBanco] nvarchar(max) NULL,
    [NomeBanco] nvarchar(max) NULL,
    [DataGravacaoArquivo] datetime NOT NULL,
    [Branco] nvarchar(max) NULL,
    [IdSistema] nvarchar(max) NULL,
    [NumeroSequencialArquivo] nvarchar(max) NULL,
    [NumeroBancoCedente] nvarchar(max) NULL,
    [NumeroAgenciaBancoCedente] nvarchar(max) NULL,
    [DigitoVerificadorAgenciaCedente] nvarchar(max) NULL,
    [NumeroContaCorrente] nvarchar(max) NULL,
    [DigitoVerificadorContaCorrente] nvarchar(max) NULL,
    [Branco2] nvarchar(max) NULL,
    [NumeroSequencialregistro] nvarchar(max) NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [StatusAprovacaoConsultor] nvarchar(max) NULL,
    [UsuarioConsultor] nvarchar(max) NULL,
    [DataConsultor] datetime NULL,
    [JustificativaConsultor] nvarchar(max) NULL,
    [StatusAprovacaoCustodiante] nvarchar(max) NULL,
    [UsuarioCustodiante] nvarchar(max) NULL,
    [DataCustodiante] datetime NULL,
    [DataLiquidacao] datetime NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [DataIntegracao] datetime NULL,
    [UsuarioIntegracao] nvarchar(max) NULL,
    [StatusIntegracao] nvarchar(max) NULL,
    [ConsultorId] int NULL,
    [DataIntegracaoRegistradora] datetime NULL,
    [UsuarioIntegracaoRegistradora] nvarchar(max) NULL,
    [StatusIntegracaoRegistradora] nvarchar(max) NULL,
    [DescricaoIntegracaoRegistradora] nvarchar(max) NULL,
    [ConsultorRegistradoraId] int NULL,
    [DataIntegracaoRecContraparte] datetime NULL,
    [UsuarioIntegracaoRecContraparte] nvarchar(max) NULL,
    [StatusIntegracaoRecContraparte] nvarchar(max) NULL,
    [DescricaoIntegracaoRecContraparte] nvarchar(max) NULL,
    [IdIntegracaoAdministradora] nvarchar(max) NULL,
    [DataIntegracaoAdministradora] datetime NULL,
    [UsuarioIntegracaoAdministradora] nvarchar(max) NULL,
    [StatusIntegracaoAdministradora] nvarchar(max) NULL,
    [DescricaoIntegracaoAdministradora] nvarchar(max) NULL,
    [Liquidado] bit NOT NULL,
    [LinhaArquivo] nvarchar(max) NULL,
    [Trailer] nvarchar(max) NULL,
    [DescricaoIntegracao] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderRemessaEvrilin] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [StatusAprovacaoConsultor] nvarchar(max) NULL,
    [UsuarioConsultor] nvarchar(max) NULL,
    [DataConsultor] datetime NULL,
    [JustificativaConsultor] nvarchar(max) NULL,
    [StatusAprovacaoCustodiante] nvarchar(max) NULL,
    [UsuarioCustodiante] nvarchar(max) NULL,
    [DataCustodiante] datetime NULL,
    [NomeArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRemessaEvrilin] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [CpfCnpjSacado] nvarchar(max) NULL,
    [DataBase] datetime NOT NULL,
    [DataPrimeiroVencimento] datetime NOT NULL,
    [DataUltimoVencimento] datetime NOT NULL,
    [DataProximoVencimento] datetime NOT NULL,
    [DataVencimento] datetime NOT NULL,
    [ValorParcela] decimal(18,2) NOT NULL,
    [ValorNominal] decimal(18,2) NOT NULL DEFAULT 0,
    [QuantidadeParcelasAverbadas] int NOT NULL,
    [QuantidadeParcelasAberto] int NOT NULL,
    [DataNascimento] datetime NOT NULL,
    [Uf] nvarchar(max) NULL,
    [NomeSacado] nvarchar(max) NULL,
    [Sexo] nvarchar(max) NULL,
    [Rua] nvarchar(max) NULL,
    [Numero] nvarchar(max) NULL,
    [Complemento] nvarchar(max) NULL,
    [Cidade] nvarchar(max) NULL,
    [Bairro] nvarchar(max) NULL,
    [NumeroCep] nvarchar(max) NULL,
    [SufixoNumeroCep] nvarchar(max) NULL,
    [ValorLiquido] decimal(18,2) NOT NULL,
    [ValorTaxaOperacao] decimal(18,2) NOT NULL,
    [TaxaAno] decimal(18,2) NOT NULL,
    [TaxaMes] decimal(18,2) NOT NULL,
    [CustoEmissaoCCB] decimal(18,2) NOT NULL,
    [ValorIof] decimal(18,2) NOT NULL,
    [CustoEfetivoTotal] decimal(18,2) NOT NULL,
    [ValorAquisicao] decimal(18,2) NOT NULL,
    [CpfCnpjCedente] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderBaixaEvrilin] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [DataBaixa] datetime NOT NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [StatusAprovacaoConsultor] nvarchar(max) NULL,
    [UsuarioConsultor] nvarchar(max) NULL,
    [DataConsultor] datetime NULL,
    [JustificativaConsultor] nvarchar(max) NULL,
    [StatusAprovacaoCustodiante] nvarchar(max) NULL,
    [UsuarioCustodiante] nvarchar(max) NULL,
    [DataCustodiante] datetime NULL,
    [NomeArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoBaixaEvrilin] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [CpfCnpjCedente] nvarchar(max) NULL,
    [NomeCedente] nvarchar(max) NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [DataVencimento] datetime NOT NULL,
    [ValorParcela] decimal(18,2) NOT NULL,
    [QuantiaPaga] decimal(18,2) NOT NULL,
    [CancelamentoParcial] nvarchar(max) NULL,
    [DataReportado] datetime NULL,
    [PagamentoReembolso] nvarchar(max) NULL,
    [SCDFee] nvarchar(max) NULL,
    [Iof] decimal(18,2) NULL,
    [TotalBaixado] decimal(18,2) NOT NULL,
    [ValorAquisicaoEstoque] decimal(18,2) NOT NULL,
    [DataAquisicao] datetime NOT NULL
);
GO

CREATE TABLE [GrupoEconomicoCedente] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Codigo] nvarchar(max) NULL,
    [Nome] nvarchar(max) NULL
);
GO

CREATE TABLE [NovoPreco] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataReprecificacao] datetime NOT NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [DataEmissao] datetime NOT NULL,
    [DataVencimento] datetime NOT NULL,
    [NovoValorPresente] decimal(28,9) NOT NULL,
    [NovoValorPDD] decimal(28,9) NOT NULL,
    [NovoValorNominal] decimal(28,9) NOT NULL,
    [TipoAtualizacao] int NOT NULL
);
GO

CREATE TABLE [DashBoardQuadrosInicias] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [Data] datetime NOT NULL,
    [DireitosCreditorios] decimal(18,2) NOT NULL,
    [PercentualDireitosCreditorios] decimal(18,2) NOT NULL,
    [VencidosNaoPagos] decimal(18,2) NOT NULL,
    [PercentualVencidosNaoPagos] decimal(18,2) NOT NULL,
    [Pdd] decimal(18,2) NOT NULL,
    [PercentualPdd] decimal(18,2) NOT NULL
);
GO

CREATE TABLE [DashBoardLiquidezFuturo] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [Data] datetime NOT NULL,
    [Descricao] nvarchar(max) NULL,
    [Percentual] decimal(18,2) NOT NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Ordem] int NOT NULL
);
GO

CREATE TABLE [DashBoardQuadroConcentracao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [Data] datetime NOT NULL,
    [Descricao] nvarchar(max) NULL,
    [Percentual] decimal(18,2) NOT NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Ordem] int NOT NULL,
    [Tipo] int NOT NULL
);
GO

CREATE TABLE [DashBoardGraficoEvolucao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataPosicao] datetime NOT NULL,
    [DataReferencia] datetime NOT NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Tipo] int NOT NULL
);
GO

CREATE TABLE [DashBoardGrafico12Meses] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataPosicao] datetime NOT NULL,
    [Creditorios] decimal(18,2) NOT NULL,
    [Vencidos] decimal(18,2) NOT NULL,
    [Pdd] decimal(18,2) NOT NULL,
    [Patrimonio] decimal(18,2) NOT NULL
);
GO

CREATE TABLE [DashBoardQuadrosTaxasReceita] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataPosicao] datetime NOT NULL,
    [TaxaInadimplencia] decimal(18,2) NOT NULL,
    [TaxaMediaDevedoresDuvidosos] decimal(18,2) NOT NULL,
    [PrevisaoInadimplencia12Meses] decimal(18,2) NOT NULL,
    [TaxaRetorno12Meses] decimal(18,2) NOT NULL,
    [TaxaRetornoDesdeInicio] decimal(18,2) NOT NULL,
    [ReceitaFinanceiraMes] decimal(18,2) NOT NULL,
    [ReceitaFinanceiraAno] decimal(18,2) NOT NULL,
    [ReceitaFinanceira12Meses] decimal(18,2) NOT NULL
);
GO

CREATE TABLE [DashBoardGraficoTipoTitulo] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataPosicao] datetime NOT NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Titulo] nvarchar(max) NULL
);
GO

CREATE TABLE [ConfiguracaoRelatorio] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [ExibirDireitosCreditorios] int NOT NULL,
    [ExibirDireitosCreditoriosVencer] int NOT NULL,
    [ExibirVencidosNaoPagos] int NOT NULL,
    [ExibirPdd] int NOT NULL,
    [ExibirPatrimonio] int NOT NULL,
    [Exibir12Meses] int NOT NULL,
    [ExibirFluxoLiquidezFuturo] int NOT NULL,
    [ExibirEvolucaoInadimplecia] int NOT NULL,
    [ExibirEvolucaoPDD] int NOT NULL,
    [ExibirQuadroTaxas] int NOT NULL,
    [ExibirConcentracaoPortfolio] int NOT NULL,
    [ExibirConcentracaoCedente] int NOT NULL,
    [ExibirConcentracaoSacado] int NOT NULL,
    [ExibirConcentracaoTipoRecebivel] int NOT NULL,
    [ExibirGrafico10MaioresPortfolios] int NOT NULL,
    [ExibirGrafico10MaioresCedentes] int NOT NULL,
    [ExibirGrafico10MaioresSacados] int NOT NULL,
    [ExibirGraficoMinimoDC] int NOT NULL,
    [ExibirGraficoMaximoPdd] int NOT NULL
);
GO

CREATE TABLE [ConfiguracaoRisco] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [ExibirRiscoCredito] int NOT NULL,
    [ExibirIndicadoresLiquidez] int NOT NULL,
    [ExibirPrazoMedio] int NOT NULL,
    [ExibirSubordinacao] int NOT NULL,
    [ExibirTaxaRetorno] int NOT NULL,
    [ExibirGanhoPerda] int NOT NULL
);
GO

CREATE TABLE [DadosCarteiraLegado] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteiraRec] int NOT NULL,
    [IdCarteiraLegado] int NOT NULL,
    [DataDados] datetime NOT NULL,
    [Patrimonio] decimal(18,2) NOT NULL,
    [ValorCota] decimal(28,12) NOT NULL,
    [ValorCotaLiquida] decimal(28,12) NOT NULL,
    [SaldoCC] decimal(18,2) NOT NULL,
    [CPR12Meses] decimal(18,2) NOT NULL,
    [Captacao] decimal(18,2) NOT NULL,
    [Resgate] decimal(18,2) NOT NULL,
    [DespesasUlt30Dias] decimal(18,2) NOT NULL,
    [DespesasUlt12Meses] decimal(18,2) NOT NULL,
    [TipoSerie] int NOT NULL,
    [AtivosLiquidos] decimal(18,2) NOT NULL
);
GO

CREATE TABLE [RiscoIndicadoresLiquidez] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataBase] datetime NOT NULL,
    [CaixaPassivosCurtoPrazo] decimal(18,2) NOT NULL,
    [VariacaoCaixaPassivos] decimal(18,2) NOT NULL,
    [ResgatesCaptacoes30Dias] decimal(18,2) NOT NULL,
    [VariacaoResgatesCaptacoes] decimal(18,2) NOT NULL,
    [TempoMedioConversaoDias] decimal(18,2) NOT NULL,
    [VariacaoTempoConversao] decimal(18,2) NOT NULL,
    [DataCriacao] datetime NOT NULL
);
GO

CREATE TABLE [RiscoCredito] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataBase] datetime NOT NULL,
    [TaxaInadimplencia] decimal(18,2) NOT NULL,
    [VariacaoInadimplencia] decimal(18,2) NOT NULL,
    [ProbabilidadeDefault] decimal(18,2) NOT NULL,
    [VariacaoProbabilidadeDefault] decimal(18,2) NOT NULL,
    [DataCriacao] datetime NOT NULL
);
GO

CREATE TABLE [RiscoDevedoresPrincipais] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataBase] datetime NOT NULL,
    [NomeDevedor] nvarchar(max) NULL,
    [DocumentoDevedor] nvarchar(max) NULL,
    [ValorExposicao] decimal(18,2) NOT NULL,
    [PercentualCarteira] decimal(18,2) NOT NULL,
    [ClassificacaoRisco] nvarchar(max) NULL,
    [DataUltimoPagamento] datetime NOT NULL,
    [DiasAtraso] int NOT NULL,
    [DataCriacao] datetime NOT NULL
);
GO

CREATE TABLE [RiscoSubordinacao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataBase] datetime NOT NULL,
    [SubordinacaoMezanino] decimal(18,2) NOT NULL,
    [VariacaoMezanino] decimal(18,2) NOT NULL,
    [SubordinacaoSubordinada] decimal(18,2) NOT NULL,
    [VariacaoSubordinada] decimal(18,2) NOT NULL,
    [CotasSeniores] decimal(18,2) NOT NULL,
    [PatrimonioTotal] decimal(18,2) NOT NULL
);
GO

CREATE TABLE [RiscoTaxaRetorno] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataBase] datetime NOT NULL,
    [RentabilidadeBruta] decimal(18,2) NOT NULL,
    [VariacaoRentabilidadeBruta] decimal(18,2) NOT NULL,
    [RentabilidadeLiquida] decimal(18,2) NOT NULL,
    [VariacaoRentabilidadeLiquida] decimal(18,2) NOT NULL,
    [VsBenchmarkCDI] decimal(18,2) NOT NULL,
    [VariacaoBenchmark] decimal(18,2) NOT NULL,
    [DataCriacao] datetime NOT NULL
);
GO

CREATE TABLE [RiscoGanhoPerda] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataBase] datetime NOT NULL,
    [ResultadoBruto] decimal(18,2) NOT NULL,
    [VariacaoResultadoBruto] decimal(18,2) NOT NULL,
    [ResultadoLiquido] decimal(18,2) NOT NULL,
    [VariacaoResultadoLiquido] decimal(18,2) NOT NULL,
    [PercentualSobrePatrimonio] decimal(18,2) NOT NULL,
    [VariacaoPercentualPatrimonio] decimal(18,2) NOT NULL,
    [DataCriacao] datetime NOT NULL
);
GO

CREATE TABLE [RiscoPrazoMedio] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataBase] datetime NOT NULL,
    [PrazoMedioPonderado] decimal(18,2) NOT NULL,
    [VariacaoPrazoMedio] decimal(18,2) NOT NULL,
    [DurationFinanceira] decimal(18,2) NOT NULL,
    [VariacaoDuration] decimal(18,2) NOT NULL,
    [DataCriacao] datetime NOT NULL
);
GO

CREATE TABLE [RiscoConcentracaoVencimentos] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataBase] datetime NOT NULL,
    [FaixaVencimento] nvarchar(max) NULL,
    [ValorFaixa] decimal(18,2) NOT NULL,
    [PercentualFaixa] decimal(18,2) NOT NULL,
    [QuantidadeTitulos] int NOT NULL
);
GO

CREATE TABLE [RiscoIndicadoresLiquidezHistorico] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdRiscoIndicadoresLiquidez] uniqueidentifier NOT NULL,
    [DataReferencia] datetime NOT NULL,
    [Periodo] nvarchar(max) NULL,
    [CaixaPassivos] decimal(18,2) NOT NULL,
    [ResgatesCaptacoes] decimal(18,2) NOT NULL,
    [TempoConversao] decimal(18,2) NOT NULL,
    [DataCriacao] datetime NOT NULL,
    [RiscoIndicadoresLiquidez_Id] int NULL
);
GO

CREATE TABLE [RiscoCreditoHistorico] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdRiscoCredito] uniqueidentifier NOT NULL,
    [DataReferencia] datetime NOT NULL,
    [Periodo] nvarchar(max) NULL,
    [TaxaInadimplencia] decimal(18,2) NOT NULL,
    [ProbabilidadeDefault] decimal(18,2) NOT NULL,
    [DataCriacao] datetime NOT NULL,
    [RiscoCredito_Id] int NULL
);
GO

CREATE TABLE [RiscoTaxaRetornoHistorico] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdRiscoTaxaRetorno] uniqueidentifier NOT NULL,
    [DataReferencia] datetime NOT NULL,
    [Periodo] nvarchar(max) NULL,
    [RentabilidadeBruta] decimal(18,2) NOT NULL,
    [RentabilidadeLiquida] decimal(18,2) NOT NULL,
    [Benchmark] decimal(18,2) NOT NULL,
    [DataCriacao] datetime NOT NULL,
    [RiscoTaxaRetorno_Id] int NULL
);
GO

CREATE TABLE [RiscoGanhoPerdaHistorico] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdRiscoGanhoPerda] uniqueidentifier NOT NULL,
    [DataReferencia] datetime NOT NULL,
    [Periodo] nvarchar(max) NULL,
    [ResultadoBruto] decimal(18,2) NOT NULL,
    [ResultadoLiquido] decimal(18,2) NOT NULL,
    [PercentualPatrimonio] decimal(18,2) NOT NULL,
    [DataCriacao] datetime NOT NULL,
    [RiscoGanhoPerda_Id] int NULL
);
GO

CREATE TABLE [RiscoPrazoMedioHistorico] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdRiscoPrazoMedio] uniqueidentifier NOT NULL,
    [DataReferencia] datetime NOT NULL,
    [Periodo] nvarchar(max) NULL,
    [PrazoMedio] decimal(18,2) NOT NULL,
    [Duration] decimal(18,2) NOT NULL,
    [DataCriacao] datetime NOT NULL,
    [RiscoPrazoMedio_Id] int NULL
);
GO

CREATE TABLE [ControleImportacaoXmlAnbima] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [DataIniciado] datetime NOT NULL,
    [DataFinalizacao] datetime NULL,
    [Usuario] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Observacao] nvarchar(max) NULL,
    [FileBytes] varbinary(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderRetornoItau] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [CodigoBanco] nvarchar(max) NULL,
    [CodigoLote] nvarchar(max) NULL,
    [TipoRegistro] nvarchar(max) NULL,
    [Brancos] nvarchar(max) NULL,
    [CodigoInscricao] nvarchar(max) NULL,
    [InscricaoNumero] nvarchar(max) NULL,
    [Brancos2] nvarchar(max) NULL,
    [Zeros] nvarchar(max) NULL,
    [Agencia] nvarchar(max) NULL,
    [Brancos3] nvarchar(max) NULL,
    [Zeros2] nvarchar(max) NULL,
    [Conta] nvarchar(max) NULL,
    [Brancos4] nvarchar(max) NULL,
    [Dac] nvarchar(max) NULL,
    [NomeEmpresa] nvarchar(max) NULL,
    [NomeBanco] nvarchar(max) NULL,
    [Brancos5] nvarchar(max) NULL,
    [CodigoArquivo] nvarchar(max) NULL,
    [DataGeracao] datetime NOT NULL,
    [HoraGeracao] nvarchar(max) NULL,
    [NumeroSequencial] nvarchar(max) NULL,
    [LayoutArquivo] nvarchar(max) NULL,
    [Zeros3] nvarchar(max) NULL,
    [Brancos6] nvarchar(max) NULL,
    [Zeros4] nvarchar(max) NULL,
    [Brancos7] nvarchar(max) NULL,
    [NomeArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRetornoItau] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [CodigoBanco] nvarchar(max) NULL,
    [CodigoLote] nvarchar(max) NULL,
    [TipoRegistro] nvarchar(max) NULL,
    [NumeroRegistro] nvarchar(max) NULL,
    [Segmento] nvarchar(max) NULL,
    [BoletoDDA] nvarchar(max) NULL,
    [CodigoOcorrencia] nvarchar(max) NULL,
    [Zeros] nvarchar(max) NULL,
    [Agencia] nvarchar(max) NULL,
    [Zeros2] nvarchar(max) NULL,
    [Conta] nvarchar(max) NULL,
    [Zeros3] nvarchar(max) NULL,
    [Dac] nvarchar(max) NULL,
    [NumeroCarteira] nvarchar(max) NULL,
    [NossoNumero] nvarchar(max) NULL,
    [Dac2] nvarchar(max) NULL,
    [Brancos] nvarchar(max) NULL,
    [Zeros4] nvarchar(max) NULL,
    [SeuNumero] nvarchar(max) NULL,
    [Brancos2] nvarchar(max) NULL,
    [DataVencimento] datetime NOT NULL,
    [ValorTitulo] decimal(18,2) NOT NULL,
    [Zeros5] nvarchar(max) NULL,
    [AgenciaCobradora] nvarchar(max) NULL,
    [Dac3] nvarchar(max) NULL,
    [UsoEmpresa] nvarchar(max) NULL,
    [Zeros6] nvarchar(max) NULL,
    [CodigoInscricao] nvarchar(max) NULL,
    [InscricaoNumero] nvarchar(max) NULL,
    [NomePagador] nvarchar(max) NULL,
    [Brancos3] nvarchar(max) NULL,
    [Zeros7] nvarchar(max) NULL,
    [TarifasCustas] decimal(18,2) NOT NULL,
    [Erros] nvarchar(max) NULL,
    [CodigoLiquidacao] nvarchar(max) NULL,
    [Brancos4] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRetornoItauTipoU] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [CodigoBanco] nvarchar(max) NULL,
    [CodigoLote] nvarchar(max) NULL,
    [Registro] nvarchar(max) NULL,
    [NumeroRegistro] nvarchar(max) NULL,
    [Segmento] nvarchar(max) NULL,
    [Brancos] nvarchar(max) NULL,
    [CodigoOcorrencia] nvarchar(max) NULL,
    [JurosMulta] decimal(18,2) NOT NULL,
    [ValorDesconto] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [ValorIof] decimal(18,2) NOT NULL,
    [ValorCreditado] decimal(18,2) NOT NULL,
    [ValorCreditado2] decimal(18,2) NOT NULL,
    [Zeros] nvarchar(max) NULL,
    [DataOcorrencia] datetime NOT NULL,
    [DataCredito] datetime NOT NULL,
    [OcorrenciaPagador] nvarchar(max) NULL,
    [DataOcorrenciaPagador] nvarchar(max) NULL,
    [ValorOcorrencia] decimal(18,2) NOT NULL,
    [Brancos2] nvarchar(max) NULL,
    [Zeros2] nvarchar(max) NULL,
    [Brancos3] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoHeaderRetornoSantander] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [IdCarteira] int NOT NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [CodigoBanco] nvarchar(max) NULL,
    [LoteServico] nvarchar(max) NULL,
    [TipoRegistro] nvarchar(max) NULL,
    [Brancos] nvarchar(max) NULL,
    [TipoInscricaoEmpresa] nvarchar(max) NULL,
    [NumeroInscricaoEmpresa] nvarchar(max) NULL,
    [AgenciaBeneficiario] nvarchar(max) NULL,
    [DigitoVerificadorConta] nvarchar(max) NULL,
    [NumeroContaCorrente] nvarchar(max) NULL,
    [DigitoVerificadorConta2] nvarchar(max) NULL,
    [Brancos2] nvarchar(max) NULL,
    [CodigoBeneficiario] nvarchar(max) NULL,
    [Brancos3] nvarchar(max) NULL,
    [NomeEmpresa] nvarchar(max) NULL,
    [NomeBanco] nvarchar(max) NULL,
    [Brancos4] nvarchar(max) NULL,
    [CodigoRemessaRetorno] nvarchar(max) NULL,
    [DataGeracao] datetime NOT NULL,
    [Brancos5] nvarchar(max) NULL,
    [NumeroSequencialArquivo] nvarchar(max) NULL,
    [NumeroVersaoLayout] nvarchar(max) NULL,
    [Brancos6] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRetornoSantander] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [CodigoBanco] nvarchar(max) NULL,
    [LoteRetorno] nvarchar(max) NULL,
    [TipoRegistro] nvarchar(max) NULL,
    [NumeroSequencial] nvarchar(max) NULL,
    [CodigoSegmentoRegistroDetalhe] nvarchar(max) NULL,
    [Brancos] nvarchar(max) NULL,
    [CodigoMovimento] nvarchar(max) NULL,
    [AgenciaBeneficiario] nvarchar(max) NULL,
    [DigitoAgenciaBeneficiario] nvarchar(max) NULL,
    [NumeroContaCorrente] nvarchar(max) NULL,
    [DigitoVerificadorConta] nvarchar(max) NULL,
    [Brancos2] nvarchar(max) NULL,
    [IdentificacaoTituloBanco] nvarchar(max) NULL,
    [CodigoCarteira] nvarchar(max) NULL,
    [NumeroDocCobranca] nvarchar(max) NULL,
    [DataVencimento] datetime NOT NULL,
    [ValorNominal] decimal(18,2) NOT NULL,
    [NumeroBancoCobrador] nvarchar(max) NULL,
    [AgenciaCobradora] nvarchar(max) NULL,
    [DigitoAgenciaBeneficiario2] nvarchar(max) NULL,
    [IdentificacaoTituloEmpresa] nvarchar(max) NULL,
    [CodigoMoeda] nvarchar(max) NULL,
    [TipoInscricaoPagador] nvarchar(max) NULL,
    [NumeroInscricaoPagador] nvarchar(max) NULL,
    [NomePagador] nvarchar(max) NULL,
    [ContaCobranca] nvarchar(max) NULL,
    [ValorTarifaCustas] decimal(18,2) NOT NULL,
    [IdentificacaoRejeicoes] nvarchar(max) NULL,
    [Brancos3] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRetornoSantanderTipoU] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [CodigoCompensacao] nvarchar(max) NULL,
    [LoteServico] nvarchar(max) NULL,
    [TipoRegistro] nvarchar(max) NULL,
    [NumeroSequencialRegistroLote] nvarchar(max) NULL,
    [CodigoSegmentoRegistro] nvarchar(max) NULL,
    [Brancos] nvarchar(max) NULL,
    [CodigoMovimento] nvarchar(max) NULL,
    [JurosMultaEncargos] nvarchar(max) NULL,
    [ValorDescontoConcedido] decimal(18,2) NOT NULL,
    [ValorAbatimento] decimal(18,2) NOT NULL,
    [ValorIof] decimal(18,2) NOT NULL,
    [ValorPago] decimal(18,2) NOT NULL,
    [ValorLiquido] decimal(18,2) NOT NULL,
    [ValorOutrasDespesas] decimal(18,2) NOT NULL,
    [ValorOutrosCreditos] decimal(18,2) NOT NULL,
    [DataOcorrencia] datetime NOT NULL,
    [DataEfetivacao] datetime NOT NULL,
    [CodigoOcorrenciaPagador] nvarchar(max) NULL,
    [DataOcorrenciaPagador] datetime NOT NULL,
    [ValorOcorrenciaPagador] decimal(18,2) NOT NULL,
    [ComplementoOcorrenciaPagador] nvarchar(max) NULL,
    [CodigoBancoCorrespondente] nvarchar(max) NULL,
    [Brancos2] nvarchar(max) NULL
);
GO

CREATE TABLE [ReembolsoConsultor] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderArquivo] int NOT NULL,
    [TipoArquivo] nvarchar(max) NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Justificativa] nvarchar(max) NULL,
    [FileBytes] varbinary(max) NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [UsuarioCadastro] nvarchar(max) NULL,
    [DataInclusao] datetime NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataReembolso] datetime NOT NULL
);
GO

CREATE TABLE [LogProcessamento] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Usuario] nvarchar(max) NULL,
    [IdCarteira] int NOT NULL,
    [DataInicio] datetime NOT NULL,
    [DataFim] datetime NOT NULL,
    [DataInicioProcessamento] datetime NULL,
    [DataFimProcessamento] datetime NULL,
    [Status] nvarchar(max) NULL,
    [Ativo] int NULL
);
GO

CREATE TABLE [InformeCVM] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataBaseInforme] datetime NOT NULL,
    [Ordem] int NOT NULL,
    [Conta] nvarchar(max) NULL,
    [SubConta] nvarchar(max) NULL,
    [Detalhe1] nvarchar(max) NULL,
    [Detalhe2] nvarchar(max) NULL,
    [Detalhe3] nvarchar(max) NULL,
    [Detalhe4] nvarchar(max) NULL,
    [Serie] nvarchar(max) NULL,
    [Descricao] nvarchar(max) NULL,
    [Quantidade] decimal(28,12) NULL,
    [Valor] decimal(28,12) NULL,
    [ValorAnterior] decimal(28,12) NULL,
    [Evolucao] decimal(28,12) NULL,
    [QuantidadeNova] decimal(28,12) NULL,
    [ValorNovo] decimal(28,12) NULL,
    [TagXML] nvarchar(max) NULL,
    [DataCreate] datetime NULL,
    [DataAtualizacao] datetime NULL
);
GO

CREATE TABLE [ControleExportacaoInformeCvm] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteira] int NOT NULL,
    [Guid] uniqueidentifier NOT NULL,
    [DataBase] datetime NOT NULL,
    [DataIniciado] datetime NOT NULL,
    [DataFinalizacao] datetime NULL,
    [Usuario] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Observacao] nvarchar(max) NULL,
    [FileBytes] varbinary(max) NULL
);
GO

CREATE TABLE [DeParaTipoTituloCvm] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [Codigo] nvarchar(max) NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [TagXml] nvarchar(max) NULL
);
GO

CREATE TABLE [ContaCorrente] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdContaPas] int NULL,
    [CodigoBanco] nvarchar(max) NULL,
    [NomeBanco] nvarchar(max) NULL,
    [CodigoAgencia] nvarchar(max) NULL,
    [NomeAgencia] nvarchar(max) NULL,
    [Conta] nvarchar(max) NULL,
    [DigitoConta] nvarchar(max) NULL,
    [ContaPrincipal] bit NOT NULL,
    [IntegracaoBaixa] bit NOT NULL
);
GO

CREATE TABLE [LiquidacaoArquivo] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [Origem] nvarchar(max) NULL,
    [IdCarteira] int NOT NULL,
    [DataGravacao] datetime NOT NULL,
    [DataLiquidacao] datetime NOT NULL,
    [Cedente] nvarchar(max) NULL,
    [Valor] decimal(18,2) NOT NULL
);
GO

CREATE TABLE [LiquidacaoArquivoTemp] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [Origem] nvarchar(max) NULL,
    [IdCarteira] int NOT NULL,
    [DataGravacao] datetime NOT NULL,
    [DataLiquidacao] datetime NOT NULL,
    [Cedente] nvarchar(max) NULL,
    [Valor] decimal(18,2) NOT NULL
);
GO

CREATE TABLE [ControleHeader] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdHeader] int NOT NULL,
    [Layout] nvarchar(max) NULL
);
GO

CREATE TABLE [Sacado] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [TipoPessoa] int NOT NULL,
    [CpfCnpj] nvarchar(max) NULL,
    [DataConstituicao] datetime NOT NULL,
    [DataCadastroItem] datetime NULL,
    [DataVencimento] datetime NULL,
    [Cnae] nvarchar(max) NULL,
    [Cep] nvarchar(max) NULL,
    [Endereco] nvarchar(max) NULL,
    [Numero] nvarchar(max) NULL,
    [Complemento] nvarchar(max) NULL,
    [Bairro] nvarchar(max) NULL,
    [Cidade] nvarchar(max) NULL,
    [UF] nvarchar(max) NULL,
    [Pais] nvarchar(max) NULL,
    [AtividadePrincipal] nvarchar(max) NULL,
    [Status] int NOT NULL,
    [Observacao] nvarchar(max) NULL,
    [UsuarioCadastro] nvarchar(max) NULL,
    [DataCadastro] datetime NOT NULL,
    [UsuarioAlteracao] nvarchar(max) NULL,
    [DataAlteracao] datetime NULL,
    [InscricaoEstadualIsento] nvarchar(max) NULL,
    [InscricaoEstadual] nvarchar(max) NULL,
    [InscricaoMunicipal] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [Porte] nvarchar(max) NULL,
    [TipoSociedade] nvarchar(max) NULL,
    [IdGrupoEconomico] int NULL,
    [IdCarteira] int NULL,
    [PorteCliente] int NOT NULL,
    [Risco] nvarchar(max) NULL,
    [Regiao] int NULL,
    [FaturamentoAnual] decimal(18,2) NULL,
    [LimiteCredito] decimal(18,2) NULL,
    [TipoLimiteCredito] int NOT NULL,
    [PerdaEsperada] decimal(28,12) NULL
);
GO

CREATE TABLE [ContaBancariaSacado] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Banco] nvarchar(max) NULL,
    [Agencia] nvarchar(max) NULL,
    [NumeroConta] nvarchar(max) NULL,
    [ContaPrincipal] bit NOT NULL,
    [Observacao] nvarchar(max) NULL,
    [SacadoId] uniqueidentifier NOT NULL
);
GO

CREATE TABLE [DocumentoSacado] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [DataInclusao] datetime NOT NULL,
    [NomeDocumento] nvarchar(max) NULL,
    [Documento] varbinary(max) NULL,
    [SacadoId] uniqueidentifier NOT NULL
);
GO

CREATE TABLE [RepresentanteSacado] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Cpf] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [Telefone] nvarchar(max) NULL,
    [Tipo] int NOT NULL,
    [Participacao] decimal(18,2) NULL,
    [Complemento] nvarchar(max) NULL,
    [NomeDocumento] nvarchar(max) NULL,
    [AssinaSozinho] bit NULL,
    [AssinaTermoCessao] bit NULL,
    [AssinaPorEndosso] bit NULL,
    [EmiteDuplicata] bit NULL,
    [Documento] varbinary(max) NULL,
    [SacadoId] uniqueidentifier NOT NULL,
    [DataVencimento] datetime NULL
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

CREATE TABLE [LogIntegracaoCertificadora] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [Layout] nvarchar(max) NULL,
    [Certificadora] nvarchar(max) NULL,
    [Metodo] nvarchar(max) NULL,
    [Data] datetime NOT NULL,
    [Dados] nvarchar(max) NULL,
    [TermoCessao] nvarchar(max) NULL,
    [NrRemessa] int NOT NULL
);
GO

CREATE TABLE [LogIntegracaoRegistradora] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [Layout] nvarchar(max) NULL,
    [Certificadora] nvarchar(max) NULL,
    [Metodo] nvarchar(max) NULL,
    [Data] datetime NOT NULL,
    [Dados] nvarchar(max) NULL
);
GO

CREATE TABLE [LogImportacaoLayout] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeader] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [GuidLayout] uniqueidentifier NOT NULL,
    [Operacao] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Usuario] nvarchar(max) NULL,
    [DataInsercao] datetime NOT NULL,
    [Observacao] nvarchar(max) NULL
);
GO

CREATE TABLE [ControleImportacaoEstoque] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteira] int NOT NULL,
    [Guid] uniqueidentifier NOT NULL,
    [DataIniciado] datetime NOT NULL,
    [DataFinalizacao] datetime NULL,
    [Processo] nvarchar(max) NULL,
    [Usuario] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Observacao] nvarchar(max) NULL
);
GO

CREATE TABLE [BaseCPFCNPJ] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CpfCnpj] nvarchar(max) NULL,
    [Nome] nvarchar(max) NULL,
    [Raiz] nvarchar(max) NULL,
    [Cpf] nvarchar(max) NULL,
    [Cnpj] nvarchar(max) NULL,
    [Tipo] int NULL
);
GO

CREATE TABLE [CarteiraExcecaoElegibilidade] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [Cedente] bit NOT NULL,
    [IdCadastro] int NOT NULL,
    [Nome] nvarchar(max) NULL,
    [CpfCnpj] nvarchar(max) NULL,
    [HabilitarElegibilidadeCedente] bit NOT NULL,
    [ElegibilidadeCedente] decimal(18,2) NULL,
    [HabilitarElegibilidadeSacado] bit NOT NULL,
    [ElegibilidadeSacado] decimal(18,2) NULL,
    [HabilitarElegibilidadePrazoVencimentoMaximo] bit NOT NULL,
    [ElegibilidadePrazoVencimentoMaximo] int NULL,
    [HabilitarElegibilidadeValorAquisicaoMinimo] bit NOT NULL,
    [ElegibilidadeValorAquisicaoMinimo] decimal(18,2) NULL,
    [HabilitarElegibilidadeValorAquisicaoMaximo] bit NOT NULL,
    [ElegibilidadeValorAquisicaoMaximo] decimal(18,2) NULL,
    [HabilitarElegibilidadeConcentracaoTipoTitulo] bit NOT NULL,
    [ElegibilidadeConcentracaoTipoTitulo] decimal(18,2) NULL,
    [HabilitarElegibilidadeValorNominalMinimo] bit NOT NULL,
    [ElegibilidadeValorNominalMinimo] decimal(18,2) NULL,
    [HabilitarElegibilidadeValorNominalMaximo] bit NOT NULL,
    [ElegibilidadeValorNominalMaximo] decimal(18,2) NULL,
    [HabilitarElegibilidadePrazoVencimentoMinimo] bit NOT NULL,
    [ElegibilidadePrazoVencimentoMinimo] int NULL,
    [HabilitarElegibilidadeTaxaCessao] bit NOT NULL,
    [ElegibilidadeTaxaCessaoMinima] decimal(18,2) NULL,
    [ElegibilidadeTaxaCessaoMaxima] decimal(18,2) NULL,
    [BasePeriodo] int NULL,
    [ElegibilidadeAceitaTitulosVencido] int NOT NULL,
    [ElegibilidadeAceitaSacadoInadimplente] int NOT NULL,
    [ElegibilidadeAceitaSacadoInadimplenteDias] int NULL,
    [HabilitarElegibilidadeInadiplencia] bit NOT NULL,
    [HabilitarElegibilidadeCadastroCedente] bit NOT NULL,
    [HabilitarElegibilidadeCadastroSacado] bit NOT NULL,
    [HabilitarElegibilidadeNumeroDocumento] bit NOT NULL,
    [HabilitarElegibilidadeEspecieEmpresa] bit NOT NULL,
    [HabilitarElegibilidadeEspecieEmpresaStatus] bit NOT NULL,
    [HabilitarElegibilidadeUniaoEstavelEmpresa] bit NOT NULL,
    [HabilitarElegibilidadeUniaoEstavelEmpresaStatus] bit NOT NULL,
    [HabilitarElegibilidadeLimiteCreditoVN] bit NOT NULL,
    [HabilitarElegibilidadeLimiteCreditoVPA] bit NOT NULL
);
GO

CREATE TABLE [CarteiraAlgoritmosElegibilidade] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdQuery] int NOT NULL,
    [Variavel1] nvarchar(max) NULL,
    [Variavel2] nvarchar(max) NULL
);
GO

CREATE TABLE [LogSistema] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Tela] nvarchar(max) NULL,
    [Message] nvarchar(max) NULL,
    [StackTrace] nvarchar(max) NULL,
    [Usuario] nvarchar(max) NULL,
    [InsertDate] datetime NOT NULL
);
GO

CREATE TABLE [RelatorioConcentracaoCedentes] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataPosicao] datetime NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Cnpj] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [Faixa_0_15] decimal(18,2) NOT NULL,
    [Faixa_16_30] decimal(18,2) NOT NULL,
    [Faixa_31_60] decimal(18,2) NOT NULL,
    [Faixa_61_720] decimal(18,2) NOT NULL,
    [Faixa_720_0] decimal(18,2) NOT NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Percentual] decimal(18,2) NOT NULL,
    [Tipo] nvarchar(max) NULL
);
GO

CREATE TABLE [RelatorioConcentracaoSacados] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataPosicao] datetime NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Cnpj] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [Faixa_0_15] decimal(18,2) NOT NULL,
    [Faixa_16_30] decimal(18,2) NOT NULL,
    [Faixa_31_60] decimal(18,2) NOT NULL,
    [Faixa_61_720] decimal(18,2) NOT NULL,
    [Faixa_720_0] decimal(18,2) NOT NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Percentual] decimal(18,2) NOT NULL,
    [Tipo] nvarchar(max) NULL
);
GO

CREATE TABLE [RelatorioConcentracaoLiquidezCedentes] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataPosicao] datetime NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Cnpj] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [Faixa_0_15] decimal(18,2) NOT NULL,
    [Faixa_16_30] decimal(18,2) NOT NULL,
    [Faixa_31_60] decimal(18,2) NOT NULL,
    [Faixa_61_720] decimal(18,2) NOT NULL,
    [Faixa_720_0] decimal(18,2) NOT NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Percentual] decimal(18,2) NOT NULL,
    [Tipo] nvarchar(max) NULL
);
GO

CREATE TABLE [RelatorioConcentracaoLiquidezSacados] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataPosicao] datetime NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Cnpj] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [Faixa_0_15] decimal(18,2) NOT NULL,
    [Faixa_16_30] decimal(18,2) NOT NULL,
    [Faixa_31_60] decimal(18,2) NOT NULL,
    [Faixa_61_720] decimal(18,2) NOT NULL,
    [Faixa_720_0] decimal(18,2) NOT NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Percentual] decimal(18,2) NOT NULL,
    [Tipo] nvarchar(max) NULL
);
GO

CREATE TABLE [RelatorioConcentracaoPddCedente] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataPosicao] datetime NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Cnpj] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Percentual] decimal(18,2) NOT NULL,
    [FaixaPDD] nvarchar(max) NULL,
    [De] nvarchar(max) NULL,
    [Ate] nvarchar(max) NULL
);
GO

CREATE TABLE [RelatorioConcentracaoPddSacado] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [DataPosicao] datetime NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Cnpj] nvarchar(max) NULL,
    [TipoTitulo] nvarchar(max) NULL,
    [Valor] decimal(18,2) NOT NULL,
    [Percentual] decimal(18,2) NOT NULL,
    [FaixaPDD] nvarchar(max) NULL,
    [De] nvarchar(max) NULL,
    [Ate] nvarchar(max) NULL
);
GO

CREATE TABLE [DocumentoDadosRecCalculadoBaixados] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdDadosRecCalculado] int NOT NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [Descricao] nvarchar(max) NULL,
    [DataUpload] datetime NOT NULL,
    [Usuario] nvarchar(max) NULL,
    [FileBytes] varbinary(max) NULL
);
GO

CREATE TABLE [DespesaDadosRecCalculadoBaixados] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdDadosRecCalculado] int NOT NULL,
    [IdInclusaoManual] int NULL,
    [Data] datetime NOT NULL,
    [Tipo] nvarchar(max) NULL,
    [Descricao] nvarchar(max) NULL,
    [Valor] decimal(18,2) NOT NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [FileBytes] varbinary(max) NULL
);
GO

CREATE TABLE [DemaisParticipantes] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [TipoPessoa] int NOT NULL,
    [TipoParticipante] int NOT NULL,
    [CpfCnpj] nvarchar(max) NULL,
    [CodigoOriginador] nvarchar(max) NULL,
    [DataConstituicao] datetime NOT NULL,
    [DataCadastroItem] datetime NULL,
    [DataVencimento] datetime NULL,
    [IdCarteira] int NULL,
    [Cnae] nvarchar(max) NULL,
    [Cep] nvarchar(max) NULL,
    [Endereco] nvarchar(max) NULL,
    [Numero] nvarchar(max) NULL,
    [Complemento] nvarchar(max) NULL,
    [Bairro] nvarchar(max) NULL,
    [Cidade] nvarchar(max) NULL,
    [UF] nvarchar(max) NULL,
    [Pais] nvarchar(max) NULL,
    [AtividadePrincipal] nvarchar(max) NULL,
    [Status] int NOT NULL,
    [Observacao] nvarchar(max) NULL,
    [UsuarioCadastro] nvarchar(max) NULL,
    [DataCadastro] datetime NOT NULL,
    [UsuarioAlteracao] nvarchar(max) NULL,
    [DataAlteracao] datetime NULL,
    [InscricaoEstadualIsento] nvarchar(max) NULL,
    [InscricaoEstadual] nvarchar(max) NULL,
    [InscricaoMunicipal] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [Porte] nvarchar(max) NULL,
    [TipoSociedade] nvarchar(max) NULL,
    [IdGrupoEconomico] int NULL,
    [LimiteCredito] decimal(18,2) NULL,
    [PorteCliente] int NOT NULL,
    [Risco] nvarchar(max) NULL,
    [FaturamentoAnual] decimal(18,2) NULL,
    [CodigoCNAB] nvarchar(max) NULL
);
GO

CREATE TABLE [ContaBancariaDemaisParticipantes] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Banco] nvarchar(max) NULL,
    [Agencia] nvarchar(max) NULL,
    [NumeroConta] nvarchar(max) NULL,
    [ContaPrincipal] bit NOT NULL,
    [Observacao] nvarchar(max) NULL,
    [DemaisParticipantesId] uniqueidentifier NOT NULL
);
GO

CREATE TABLE [DocumentoDemaisParticipantes] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [DataInclusao] datetime NOT NULL,
    [NomeDocumento] nvarchar(max) NULL,
    [Documento] varbinary(max) NULL,
    [DemaisParticipantesId] uniqueidentifier NOT NULL
);
GO

CREATE TABLE [RepresentanteDemaisParticipantes] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [Cpf] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [Telefone] nvarchar(max) NULL,
    [Tipo] int NOT NULL,
    [Participacao] decimal(18,2) NULL,
    [Complemento] nvarchar(max) NULL,
    [NomeDocumento] nvarchar(max) NULL,
    [AssinaSozinho] bit NULL,
    [AssinaTermoCessao] bit NULL,
    [AssinaPorEndosso] bit NULL,
    [EmiteDuplicata] bit NULL,
    [Documento] varbinary(max) NULL,
    [DemaisParticipantesId] uniqueidentifier NOT NULL,
    [DataVencimento] datetime NULL
);
GO

CREATE TABLE [DemaisAtivos] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCarteira] int NOT NULL,
    [IdPapel] int NOT NULL,
    [Papel] nvarchar(max) NULL,
    [IdTitulo] int NOT NULL,
    [Descricao] nvarchar(max) NULL,
    [DataEmissao] datetime NOT NULL,
    [DataVencimento] datetime NOT NULL,
    [DataCompra] datetime NOT NULL,
    [Quantidade] decimal(18,2) NOT NULL,
    [ValorBruto] decimal(18,2) NOT NULL,
    [IdIndice] int NULL,
    [Indice] nvarchar(max) NULL,
    [Percentual] decimal(18,2) NULL,
    [NumeroContrato] nvarchar(max) NULL,
    [IdCedente] int NOT NULL,
    [IdSacado] int NOT NULL,
    [Recebivel] int NOT NULL,
    [Coobrigacao] int NOT NULL,
    [TipoAtivoBacen] nvarchar(max) NULL
);
GO

CREATE TABLE [GarantiasDemaisAtivos] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Tipo] nvarchar(max) NULL,
    [Percentual] decimal(18,2) NOT NULL,
    [DemaisAtivoId] int NOT NULL
);
GO

CREATE TABLE [GarantidorDemaisAtivos] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Nome] nvarchar(max) NULL,
    [CpfCnpj] nvarchar(max) NULL,
    [Percentual] decimal(18,2) NOT NULL,
    [DemaisAtivoId] int NOT NULL
);
GO

CREATE TABLE [OperacoesDemaisAtivos] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Contraparte] nvarchar(max) NULL,
    [IdOperacaoPas] int NOT NULL,
    [DataOperacao] datetime NOT NULL,
    [Quantidade] decimal(18,2) NOT NULL,
    [ValorBruto] decimal(18,2) NOT NULL,
    [TipoOperacao] nvarchar(max) NULL,
    [DemaisAtivoId] int NOT NULL
);
GO

CREATE TABLE [LogTransacao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [InsertDate] datetime NOT NULL,
    [ObjectBefore] nvarchar(max) NULL,
    [ObjectAfter] nvarchar(max) NULL,
    [ObjectType] nvarchar(max) NULL,
    [Operation] nvarchar(max) NULL,
    [Username] nvarchar(max) NULL
);
GO

CREATE TABLE [TipoTitulo] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [Descricao] nvarchar(max) NULL,
    [CodigoCnab] nvarchar(max) NULL,
    [Modalidade3040] nvarchar(max) NULL,
    [ModalidadeCvm] nvarchar(max) NULL,
    [TipoCorrecao] int NOT NULL,
    [Indexador] int NULL,
    [PercentualIndexador] decimal(18,2) NULL,
    [TaxaAdicional] decimal(18,2) NULL,
    [TipoBaixa] int NULL,
    [TipoCarteiraBC] int NULL,
    [IdCarteira] int NULL
);
GO

CREATE TABLE [ArquivoHeaderRemessaElvolix] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [DataImportacao] datetime NOT NULL,
    [IdCarteira] int NOT NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [Banco] nvarchar(max) NULL,
    [Lote] nvarchar(max) NULL,
    [TipoRegistro] nvarchar(max) NULL,
    [Reservado] nvarchar(max) NULL,
    [TipoInscricaoEmpresa] nvarchar(max) NULL,
    [CnpjEmpresa] nvarchar(max) NULL,
    [Agencia] nvarchar(max) NULL,
    [DigitoAgencia] nvarchar(max) NULL,
    [Conta] nvarchar(max) NULL,
    [DigitoConta] nvarchar(max) NULL,
    [Reservado2] nvarchar(max) NULL,
    [NomeFundo] nvarchar(max) NULL,
    [NomeBanco] nvarchar(max) NULL,
    [Reservado3] nvarchar(max) NULL,
    [CodigoRemessaRetorno] nvarchar(max) NULL,
    [DataGeracao] datetime NOT NULL,
    [Reservado4] nvarchar(max) NULL,
    [CodigoCessao] nvarchar(max) NULL,
    [VersaoLayout] nvarchar(max) NULL,
    [Reservado5] nvarchar(max) NULL,
    [StatusAprovacaoGestor] nvarchar(max) NULL,
    [UsuarioGestor] nvarchar(max) NULL,
    [DataGestor] datetime NULL,
    [JustificativaGestor] nvarchar(max) NULL,
    [StatusAprovacaoAdministrador] nvarchar(max) NULL,
    [UsuarioAdministrador] nvarchar(max) NULL,
    [DataAdministrador] datetime NULL,
    [JustificativaAdministrador] nvarchar(max) NULL,
    [StatusAprovacaoConsultor] nvarchar(max) NULL,
    [UsuarioConsultor] nvarchar(max) NULL,
    [DataConsultor] datetime NULL,
    [JustificativaConsultor] nvarchar(max) NULL,
    [StatusAprovacaoCustodiante] nvarchar(max) NULL,
    [UsuarioCustodiante] nvarchar(max) NULL,
    [DataCustodiante] datetime NULL,
    [Liquidado] bit NOT NULL,
    [DataLiquidacao] datetime NULL,
    [LinhaArquivo] nvarchar(max) NULL,
    [Trailer] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRemessaElvolix] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [Banco] nvarchar(max) NULL,
    [Lote] nvarchar(max) NULL,
    [TipoRegistro] nvarchar(max) NULL,
    [SequencialDetalhe] nvarchar(max) NULL,
    [IdentificacaoSeguimento] nvarchar(max) NULL,
    [Reservado] nvarchar(max) NULL,
    [ValorFixo] nvarchar(max) NULL,
    [Agencia] nvarchar(max) NULL,
    [DigitaAgencia] nvarchar(max) NULL,
    [Conta] nvarchar(max) NULL,
    [DigitoConta] nvarchar(max) NULL,
    [ContaRepeticao] nvarchar(max) NULL,
    [DigitoContaRepeticao] nvarchar(max) NULL,
    [Reservado2] nvarchar(max) NULL,
    [Contrato] nvarchar(max) NULL,
    [NumeroParcela] nvarchar(max) NULL,
    [ValorFixo1] nvarchar(max) NULL,
    [ValorFixo2] nvarchar(max) NULL,
    [ValorFixo3] nvarchar(max) NULL,
    [Reservado3] nvarchar(max) NULL,
    [Reservado4] nvarchar(max) NULL,
    [ContratoRepeticao] nvarchar(max) NULL,
    [NumeroParcelaRepeticao] nvarchar(max) NULL,
    [DataVencimentoFundo] datetime NOT NULL,
    [ValorParcela] decimal(18,2) NOT NULL,
    [AgenciaRepeticao] nvarchar(max) NULL,
    [DigitoAgenciaRepeticao] nvarchar(max) NULL,
    [Reservado5] nvarchar(max) NULL,
    [ValorFixo4] nvarchar(max) NULL,
    [ValorFixo5] nvarchar(max) NULL,
    [DataLiberacaoContrato] datetime NOT NULL,
    [ValorFixo6] nvarchar(max) NULL,
    [ValorFixo7] nvarchar(max) NULL,
    [ValorFixo8] nvarchar(max) NULL,
    [ValorFixo9] nvarchar(max) NULL,
    [ValorFixo10] nvarchar(max) NULL,
    [ValorFixo11] nvarchar(max) NULL,
    [ValorFixo12] nvarchar(max) NULL,
    [ValorFixo13] nvarchar(max) NULL,
    [Reservado6] nvarchar(max) NULL,
    [ValorFixo14] nvarchar(max) NULL,
    [ValorFixo15] nvarchar(max) NULL,
    [ValorFixo16] nvarchar(max) NULL,
    [ValorFixo17] nvarchar(max) NULL,
    [ValorFixo18] nvarchar(max) NULL,
    [CodigoRubrica] nvarchar(max) NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [LinhaArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRemessaElvolixTipoQ] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [Banco] nvarchar(max) NULL,
    [Lote] nvarchar(max) NULL,
    [TipoRegistro] nvarchar(max) NULL,
    [SequencialDetalhe] nvarchar(max) NULL,
    [IdentificacaoSeguimento] nvarchar(max) NULL,
    [Reservado] nvarchar(max) NULL,
    [ValorFixo] nvarchar(max) NULL,
    [ValorFixo1] nvarchar(max) NULL,
    [CpfCliente] nvarchar(max) NULL,
    [NomeCliente] nvarchar(max) NULL,
    [EnderecoCliente] nvarchar(max) NULL,
    [BairroCliente] nvarchar(max) NULL,
    [CepCliente] nvarchar(max) NULL,
    [CidadeCliente] nvarchar(max) NULL,
    [UfCliente] nvarchar(max) NULL,
    [ValorFixo2] nvarchar(max) NULL,
    [CnpjOrgaoContrato] nvarchar(max) NULL,
    [OrgaoContrato] nvarchar(max) NULL,
    [IdadeClienteDataCessao] nvarchar(max) NULL,
    [DataNascimentoCliente] datetime NOT NULL,
    [Reservado2] nvarchar(max) NULL,
    [QuantidadeParcelas] nvarchar(max) NULL,
    [CodigoContrato] nvarchar(max) NULL,
    [CodigoOrgaoContrato] nvarchar(max) NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [LinhaArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRemessaElvolixTipoR] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [Banco] nvarchar(max) NULL,
    [Lote] nvarchar(max) NULL,
    [TipoRegistro] nvarchar(max) NULL,
    [SequencialDetalhe] nvarchar(max) NULL,
    [IdentificacaoSeguimento] nvarchar(max) NULL,
    [Reservado] nvarchar(max) NULL,
    [ValorFixo] nvarchar(max) NULL,
    [ValorFixo2] nvarchar(max) NULL,
    [ValorFixo3] nvarchar(max) NULL,
    [ValorFixo4] nvarchar(max) NULL,
    [CodigoMatriculaCliente] nvarchar(max) NULL,
    [ValorFixo5] nvarchar(max) NULL,
    [ValorAf] decimal(18,2) NOT NULL,
    [ValorFixo6] nvarchar(max) NULL,
    [TaxaJurosMensal] decimal(18,4) NOT NULL,
    [ValorFixo7] nvarchar(max) NULL,
    [ValorFixo8] nvarchar(max) NULL,
    [NumeroParcela] nvarchar(max) NULL,
    [Reservado2] nvarchar(max) NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [LinhaArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [ArquivoRemessaElvolixTipoS] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdHeaderRemessa] int NOT NULL,
    [IdCarteira] int NOT NULL,
    [Banco] nvarchar(max) NULL,
    [Lote] nvarchar(max) NULL,
    [TipoRegistro] nvarchar(max) NULL,
    [SequencialDetalhe] nvarchar(max) NULL,
    [IdentidadeSeguimento] nvarchar(max) NULL,
    [Reservado] nvarchar(max) NULL,
    [ValorFixo] nvarchar(max) NULL,
    [ValorFixo2] nvarchar(max) NULL,
    [Reservado2] nvarchar(max) NULL,
    [ContratoOriundo] nvarchar(max) NULL,
    [Reservado3] nvarchar(max) NULL,
    [Reservado4] nvarchar(max) NULL,
    [Reservado5] nvarchar(max) NULL,
    [CodigoGrupoOrgaoSistema] nvarchar(max) NULL,
    [TaxaJurosMensal] decimal(18,6) NOT NULL,
    [StatusElegibilidade] nvarchar(max) NULL,
    [MotivosElegibilidade] nvarchar(max) NULL,
    [DataExclusao] datetime NULL,
    [UsuarioExclusao] nvarchar(max) NULL,
    [JustificativaExclusao] nvarchar(max) NULL,
    [StatusExclusao] nvarchar(max) NULL,
    [LinhaArquivo] nvarchar(max) NULL
);
GO

CREATE TABLE [RetornoCRDC] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteira] int NOT NULL,
    [NumeroTermoCessao] nvarchar(max) NULL,
    [ArquivoOrigem] nvarchar(max) NULL,
    [ArquivoP7S] varbinary(max) NULL,
    [ArquivoPDF] varbinary(max) NULL,
    [DataRetorno] datetime NOT NULL
);
GO

CREATE TABLE [DadosRecComp] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteira] int NOT NULL,
    [DataPos] datetime NOT NULL,
    [NumeroDocumento] nvarchar(max) NULL,
    [PerdasEsperadas] decimal(18,2) NOT NULL,
    [Juros] decimal(18,8) NOT NULL,
    [Mora] decimal(18,8) NOT NULL
);
GO

CREATE TABLE [HistoricoCotaLegado] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteiraREC] int NOT NULL,
    [DataPos] datetime NOT NULL,
    [CotaFechamento] decimal(28,12) NOT NULL,
    [QuantidadeFechamento] decimal(28,12) NOT NULL,
    [PLFechamento] decimal(28,12) NOT NULL
);
GO

CREATE TABLE [IntegracaoDocumentoGrafeno] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [LayoutArquivo] nvarchar(max) NULL,
    [IdHeaderArquivo] int NOT NULL,
    [IdUploadEnviado] nvarchar(max) NULL,
    [IdDocumentoEnviado] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [FileBytes] varbinary(max) NULL,
    [NomeArquivo] nvarchar(max) NULL,
    [Usuario] nvarchar(max) NULL,
    [DataInclusao] datetime NOT NULL
);
GO

CREATE TABLE [IntegracaoCedenteId] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [IdCedente] int NOT NULL,
    [Payload] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Descricao] nvarchar(max) NULL,
    [Usuario] nvarchar(max) NULL,
    [DataInclusao] datetime NOT NULL
);
GO

CREATE TABLE [ConfiguracaoNovidades] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Guid] uniqueidentifier NOT NULL,
    [HtmlConteudo] nvarchar(max) NULL,
    [Ativo] bit NOT NULL,
    [DataAtualizacao] datetime NULL,
    [UsuarioAtualizacao] nvarchar(max) NULL
);
GO

CREATE TABLE [AgendamentoProcessamento] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteira] int NOT NULL,
    [HorarioProcessamento] time NOT NULL,
    [UltimaExecucao] datetime NULL,
    [StatusUltimaExecucao] int NULL,
    [MensagemErro] nvarchar(max) NULL,
    [TipoDataFim] int NOT NULL,
    [Ativo] bit NOT NULL,
    [DataCriacao] datetime NOT NULL
);
GO

CREATE TABLE [Permissao] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Nome] nvarchar(max) NULL,
    [Tela] nvarchar(max) NULL,
    [Acesso] int NOT NULL
);
GO

-- Tabelas e visão lidas só por SQL escrito no código (fora do AtlasRecContext).

-- ExportarBc3040Negocio: base do informe 3040 por carteira e data (DtBase em texto yyyyMMdd).
CREATE TABLE [InfoBaseBC3040] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdCarteira] int NOT NULL,
    [DtBase] varchar(8) NOT NULL,
    [TipoInfo] nvarchar(max) NULL,
    [Modalidade] nvarchar(max) NULL,
    [Contrato] nvarchar(max) NULL,
    [Cliente] nvarchar(max) NULL,
    [ValorNominal] decimal(18,2) NOT NULL,
    [ValorPresente] decimal(18,2) NOT NULL,
    [Provisao] decimal(18,2) NOT NULL,
    [InfoComplementar] nvarchar(max) NULL
);
GO

-- ControleImportacaoXmlAnbimaNegocio.ExisteDadosAnbima: cabeçalhos dos XML Anbima importados,
-- comparados ao CNPJ só com dígitos e sem aspas (por isso numéricos).
CREATE TABLE [HeaderCarteiraAnbima] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CnpjCpfTitular] bigint NOT NULL
);
GO

CREATE TABLE [HeaderFundoAnbima] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CnpjFundo] bigint NOT NULL
);
GO

-- Consultas salvas da tela de consultas e dos algoritmos de elegibilidade, e os favoritos de
-- cada usuário (QueryRecNegocio).
CREATE TABLE [QueryRec] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Descricao] nvarchar(max) NULL,
    [TituloResumido] nvarchar(max) NULL,
    [Consulta] nvarchar(max) NULL,
    [MostrarTela] int NOT NULL
);
GO

CREATE TABLE [QueryRecFavorito] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdQuery] int NOT NULL,
    [GuidUsuario] uniqueidentifier NOT NULL
);
GO

-- Espécie de título proibida por sacado (SacadoNegocio.ConsultaCpfCnpjEspeciesProibidas) e pares
-- cedente/sacado proibidos (SacadoBBNegocio.ConsultaCpfCnpjUniaoProibida).
CREATE TABLE [SacadoEspecieProibida] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CpfCnpj] nvarchar(max) NULL,
    [Especie] nvarchar(max) NULL
);
GO

CREATE TABLE [SacadoBBUniaoProibida] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CnpjCedente] nvarchar(max) NULL,
    [CpfCnpjSacado] nvarchar(max) NULL
);
GO

-- Títulos já adquiridos por carteira, em estoque ou baixados, com o CPF/CNPJ do sacado com 15
-- dígitos e o número do documento com 25 (ConsultaExisteDocumentoMovimento, ConversorNf).
CREATE VIEW [TitulosBase] AS
SELECT [IdCarteira], [TipoTitulo], [NumeroDocumento], [SeuNumero],
       REPLICATE('0', 15 - LEN([CpfCnpjSacado])) + [CpfCnpjSacado] AS [CpfCnpjSacado],
       REPLICATE('0', 25 - LEN([NumeroDocumento])) + [NumeroDocumento] AS [NrDocPadronizado],
       [DataAquisicaoTitulo] AS [DataCompa]
FROM [DadosRecCalculado]
UNION
SELECT [IdCarteira], [TipoTitulo], [NumeroDocumento], [SeuNumero],
       REPLICATE('0', 15 - LEN([CpfCnpjSacado])) + [CpfCnpjSacado] AS [CpfCnpjSacado],
       REPLICATE('0', 25 - LEN([NumeroDocumento])) + [NumeroDocumento] AS [NrDocPadronizado],
       [DataAquisicaoTitulo] AS [DataCompa]
FROM [DadosRecCalculadoBaixados];
GO
