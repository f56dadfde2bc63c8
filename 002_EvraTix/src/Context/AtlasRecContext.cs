/*
 * Entity Framework 6 context for the AtlasRec database. It exposes one DbSet per mapped table,
 * sets table naming and decimal precision when the model is built, and chooses its connection
 * string name when it is constructed. On top of Database.BeginTransaction it adds a counted,
 * nested transaction. BeginTransaction, CommitTransaction and RollBackTransaction share
 * CurrentTransaction and _openedTransactions, so several pieces of code using one context instance
 * can each open and close their own scope while only the outermost commit reaches the database.
 * Calls must pair up: each BeginTransaction needs one CommitTransaction, or a single
 * RollBackTransaction ends every level at once.
 */
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Dashboards;
using ALROREN.Model.DemaisAtivos;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Itau;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Importacao.Garretix;
using ALROREN.Model.Importacao.Elvolix;
using ALROREN.Model.Importacao.Santander;
using ALROREN.Model.Importacao.Evrilin;
using ALROREN.Model.ImportacaoXmlAnbima;
using ALROREN.Model.IntegracaoGrafeno;
using ALROREN.Model.RelatorioConcentracao.Processamento;
using ALROREN.Model.Sacado;
using System;
using System.Configuration;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Configuration;
using System.Data.Entity.ModelConfiguration.Conventions;
using ALROREN.Model.TermoCessao;

namespace EvraTix.Context
{
    /// <summary>
    /// Derives from the EF6 DbContext, so each public DbSet property with a setter is found and
    /// filled in by the base constructor, and the model built in OnModelCreating is cached and
    /// reused by later instances in the same process.
    /// </summary>
    public class AtlasRecContext : DbContext
    {
        /// <summary>
        /// The single database transaction shared by every nested BeginTransaction call on this
        /// instance. It is null whenever no scope is open, and only the transaction methods below
        /// change it. Outside code can read it, for example to tell whether work is already inside
        /// a transaction.
        /// </summary>
        public DbContextTransaction CurrentTransaction { get; private set; } = null;
        
        /// <summary>
        /// Nesting depth of BeginTransaction calls that have not yet been matched by a commit. It
        /// rises by one per BeginTransaction, falls by one per CommitTransaction, and
        /// RollBackTransaction sets it to zero. The real commit happens only when this is 1.
        /// </summary>
        private int _openedTransactions = 0;

        /// <summary>
        /// The connection string name is resolved on every construction, so a change to the
        /// ClienteAtivoDebug setting or to the connection strings affects contexts created
        /// afterwards. GetConnectionStringName is static because it runs before the base
        /// constructor.
        /// </summary>
        public AtlasRecContext()
            : base(GetConnectionStringName())
        {        
        }

        /// <summary>
        /// Each DbSet below maps one entity class to one table. With pluralization removed in
        /// OnModelCreating, the table name is the class name as written (DadosRecModel, not
        /// DadosRecModels), unless the class sets its own name. The property name is only the
        /// accessor used in queries.
        /// </summary>
        public DbSet<DadosRecModel> DadosRec { get; set; }
        public DbSet<DadosRecCalculadoModel> DadosRecCalculado { get; set; }
        public DbSet<PosicaoAProcessarModel> PosicaoAProcessar { get; set; }
        public DbSet<CarteiraModel> Carteira { get; set; }
        public DbSet<FaixaPDDModel> FaixaPDD { get; set; }
        public DbSet<ResumoPortfolio> ResumoPortfolios { get; set; }
        public DbSet<Usuario> Usuario { get; set; }
        public DbSet<DadosParametros> DadosParametros { get; set; }
        public DbSet<DadosTermoCessao> DadosTermoCessao { get; set; }
        public DbSet<HeaderRemessa> HeaderRemessa { get; set; }
        public DbSet<ArquivoRemessa> ArquivoRemessa { get; set; }
        public DbSet<HeaderBaixa> HeaderBaixa { get; set; }
        public DbSet<ArquivoBaixa> ArquivoBaixa { get; set; }
        public DbSet<FilaProcessamentoModel> FilaProcessamento { get; set; }
        public DbSet<FilaProcessamento_CarteiraModel> FilaProcessamento_Carteira { get; set; }
        public DbSet<BaixaManual> BaixaManual { get; set; }
        public DbSet<UsuarioPermissao> UsuarioPermissao { get; set; }
        public DbSet<HistoricoPddTitulosAlteradosModel> HistoricoPddTitulosAlterados { get; set; }
        public DbSet<Perfil> Perfil { get; set; }
        public DbSet<PerfilPermissao> PerfilPermissao { get; set; }
        public DbSet<ModOperacao> ModOperacao { get; set; }
        public DbSet<DemaisCarteiraModel> DemaisCarteira { get; set; }
        public DbSet<Menu> Menu { get; set; }
        public DbSet<UsuarioMenu> UsuarioMenu { get; set; }
        /// <summary>
        /// The Arquivo* sets come in header and detail pairs per layout, for example
        /// ArquivoHeaderRemessaRalrotro with ArquivoRemessaRalrotro, grouped by the name that
        /// follows Remessa, Baixa or Retorno in each type.
        /// </summary>
        public DbSet<ArquivoHeaderBaixaRetRalrotro> ArquivoHeaderBaixaRetRalrotro { get; set; }
        public DbSet<ArquivoBaixaRetRalrotro> ArquivoBaixaRetRalrotro { get; set; }
        public DbSet<ArquivoHeaderRemessaRalrotro> ArquivoHeaderRemessaRalrotro { get; set; }
        public DbSet<ArquivoRemessaRalrotro> ArquivoRemessaRalrotro { get; set; }
        public DbSet<ArquivoHeaderRetornoRalrotro> ArquivoHeaderRetornoRalrotro { get; set; }
        public DbSet<ArquivoRetornoRalrotro> ArquivoRetornoRalrotro { get; set; }
        public DbSet<ArquivoHeaderBaixaRalrotro> ArquivoHeaderBaixaRalrotro { get; set; }
        public DbSet<ArquivoBaixaRalrotro> ArquivoBaixaRalrotro { get; set; }
        public DbSet<ArquivoHeaderRemessaNorrevia> ArquivoHeaderRemessaNorrevia { get; set; }
        public DbSet<ArquivoHeaderRetornoNorrevia> ArquivoHeaderRetornoNorrevia { get; set; }
        public DbSet<ArquivoRemessaNorrevia> ArquivoRemessaNorrevia { get; set; }
        public DbSet<ArquivoRetornoNorrevia> ArquivoRetornoNorrevia { get; set; }
        public DbSet<ArquivoRemessaNorreviaL> ArquivoRemessaNorreviaL { get; set; }
        public DbSet<ArquivoBaixaBancoBrasil> ArquivoBaixaBancoBrasil { get; set; }
        public DbSet<ArquivoHeaderBaixaBancoBrasil> ArquivoHeaderBaixaBancoBrasil { get; set; }
        public DbSet<ArquivoBaixaItau> ArquivoBaixaItau { get; set; }
        public DbSet<ArquivoHeaderBaixaItau> ArquivoHeaderBaixaItau { get; set; }
        public DbSet<InclusaoManual> InclusaoManual { get; set; }
        public DbSet<ConciliacaoModel> ConciliacaoModel { get; set; }
        public DbSet<ArquivoBaixaNorrevia> ArquivoBaixaNorrevia { get; set; }
        public DbSet<ArquivoHeaderBaixaNorrevia> ArquivoHeaderBaixaNorrevia { get; set; }
        public DbSet<UsuarioCarteira> UsuarioCarteira { get; set; }
        public DbSet<UsuarioCedente> UsuarioCedente { get; set; }
        public DbSet<ArquivoHeaderRemessaSelveren> ArquivoHeaderRemessaSelveren { get; set; }
        public DbSet<ArquivoRemessaSelveren> ArquivoRemessaSelveren { get; set; }
        public DbSet<ArquivoHeaderBaixaSelveren> ArquivoHeaderBaixaSelveren { get; set; }
        public DbSet<ArquivoBaixaSelveren> ArquivoBaixaSelveren { get; set; }
        public DbSet<ArquivoBaixaGarretix> ArquivoBaixaGarretix { get; set; }
        public DbSet<ArquivoRemessaGarretix> ArquivoRemessaGarretix { get; set; }
        public DbSet<ArquivoHeaderBaixaGarretix> ArquivoHeaderBaixaGarretix { get; set; }
        public DbSet<ArquivoHeaderRemessaGarretix> ArquivoHeaderRemessaGarretix { get; set; }
        public DbSet<ArquivoHeaderCessaoPadraoRec> ArquivoHeaderCessaoPadraoRec { get; set; }
        public DbSet<ArquivoHeaderBaixaPadraoRec> ArquivoHeaderBaixaPadraoRec { get; set; }
        public DbSet<ArquivoPadraoRecBaixa> ArquivoPadraoRecBaixa { get; set; }
        public DbSet<ArquivoPadraoRecCessao> ArquivoPadraoRecCessao { get; set; }
        /// <summary>
        /// Cedente, Sacado and DemaisParticipantes each have the same four-part shape: the main
        /// record plus bank account, document and representative tables.
        /// </summary>
        public DbSet<CedenteModel> Cedente { get; set; }
        public DbSet<ContaBancariaCedenteModel> ContaBancariaCedente { get; set; }
        public DbSet<DocumentoCedenteModel> DocumentoCedente { get; set; }
        public DbSet<RepresentanteCedenteModel> RepresentanteCedente { get; set; }
        public DbSet<ControleImportacao> ControleImportacao { get; set; }
        public DbSet<ConfiguracaoInforme3040> ConfiguracaoInforme3040 { get; set; }
        public DbSet<DeParaTipoTitulo> DeParaTipoTitulos { get; set; }
        public DbSet<CarteiraVinculadas> CarteiraVinculadas { get; set; }
        public DbSet<DadosRecCalculadoBaixados> DadosRecCalculadoBaixados { get; set; }
        public DbSet<ControleExportacaoPosicao> ControleExportacaoPosicao { get; set; }
        public DbSet<ControleExportacaoInforme3040> ControleExportacaoInforme3040 { get; set; }
        public DbSet<MonitoramentoPeriodoModel> MonitoramentoPeriodoModel { get; set; }
        public DbSet<DocumentosHeader> DocumentosHeader { get; set; }
        public DbSet<ArquivoCnab500RemessaRalrotro> ArquivoCnab500RemessaRalrotro { get; set; }
        public DbSet<ArquivoHeaderCnab500RemessaRalrotro> ArquivoHeaderCnab500RemessaRalrotro { get; set; }
        public DbSet<ArquivoCnab900Remessa> ArquivoCnab900Remessa { get; set; }
        public DbSet<ArquivoHeaderCnab900Remessa> ArquivoHeaderCnab900Remessa { get; set; }
        public DbSet<ArquivoHeaderRemessaEvrilin> ArquivoHeaderRemessaEvrilin { get; set; }
        public DbSet<ArquivoRemessaEvrilin> ArquivoRemessaEvrilin { get; set; }
        public DbSet<ArquivoHeaderBaixaEvrilin> ArquivoHeaderBaixaEvrilin { get; set; }
        public DbSet<ArquivoBaixaEvrilin> ArquivoBaixaEvrilin { get; set; }
        public DbSet<GrupoEconomicoCedente> GrupoEconomicoCedente { get; set; }
        public DbSet<NovoPrecoModel> NovoPreco { get; set; }
        /// <summary>
        /// Dashboard and Risco* sets hold figures stored for display and risk reporting. Each
        /// *Historico set pairs with the Risco set of the same base name.
        /// </summary>
        public DbSet<DashBoardQuadrosInicias> DashBoardQuadrosInicias { get; set; }
        public DbSet<DashBoardLiquidezFuturo> DashBoardLiquidezFuturo { get; set; }
        public DbSet<DashBoardQuadroConcentracao> DashBoardQuadroConcentracao { get; set; }
        public DbSet<DashBoardGraficoEvolucao> DashBoardGraficoEvolucao { get; set; }
        public DbSet<DashBoardGrafico12Meses> DashBoardGrafico12Meses { get; set; }
        public DbSet<DashBoardQuadrosTaxasReceita> DashBoardQuadrosTaxasReceita { get; set; }
        public DbSet<DashBoardGraficoTipoTitulo> DashBoardGraficoTipoTitulo { get; set; }
        public DbSet<ConfiguracaoRelatorio> ConfiguracaoRelatorio { get; set; }
        public DbSet<ConfiguracaoRisco> ConfiguracaoRisco { get; set; }
        public DbSet<DadosCarteiraLegado> DadosCarteiraLegado { get; set; }
        public DbSet<RiscoIndicadoresLiquidez> RiscoIndicadoresLiquidez { get; set; }
        public DbSet<RiscoCredito> RiscoCredito { get; set; }
        public DbSet<RiscoDevedoresPrincipais> RiscoDevedoresPrincipais { get; set; }
        public DbSet<RiscoSubordinacao> RiscoSubordinacao { get; set; }
        public DbSet<RiscoTaxaRetorno> RiscoTaxaRetorno { get; set; }
        public DbSet<RiscoGanhoPerda> RiscoGanhoPerda { get; set; }
        public DbSet<RiscoPrazoMedio> RiscoPrazoMedio { get; set; }
        public DbSet<RiscoConcentracaoVencimentos> RiscoConcentracaoVencimentos { get; set; }
        public DbSet<RiscoIndicadoresLiquidezHistorico> RiscoIndicadoresLiquidezHistorico { get; set; }
        public DbSet<RiscoCreditoHistorico> RiscoCreditoHistorico { get; set; }
        public DbSet<RiscoTaxaRetornoHistorico> RiscoTaxaRetornoHistorico { get; set; }
        public DbSet<RiscoGanhoPerdaHistorico> RiscoGanhoPerdaHistorico { get; set; }
        public DbSet<RiscoPrazoMedioHistorico> RiscoPrazoMedioHistorico { get; set; }
        public DbSet<ControleImportacaoXmlAnbima> ControleImportacaoXmlAnbima { get; set; }
        public DbSet<ArquivoHeaderRetornoItau> ArquivoHeaderRetornoItau { get; set; }
        public DbSet<ArquivoRetornoItau> ArquivoRetornoItau { get; set; }
        public DbSet<ArquivoRetornoItauTipoU> ArquivoRetornoItauTipoU { get; set; }
        public DbSet<ArquivoHeaderRetornoSantander> ArquivoHeaderRetornoSantander { get; set; }
        public DbSet<ArquivoRetornoSantander> ArquivoRetornoSantander { get; set; }
        public DbSet<ArquivoRetornoSantanderTipoU> ArquivoRetornoSantanderTipoU { get; set; }
        public DbSet<ReembolsoConsultor> ReembolsoConsultor { get; set; }
        public DbSet<LogProcessamento> LogProcessamento { get; set; }
        public DbSet<InformeCVM> InformeCVM { get; set; }
        public DbSet<ControleExportacaoInformeCvm> ControleExportacaoInformeCvm { get; set; }
        public DbSet<DeParaTipoTituloCvm> DeParaTipoTituloCvm { get; set; }
        public DbSet<ContaCorrente> ContaCorrente { get; set; }
        public DbSet<LiquidacaoArquivo> LiquidacaoArquivo { get; set; }
        public DbSet<LiquidacaoArquivoTemp> LiquidacaoArquivoTemp { get; set; }
        public DbSet<ControleHeader> ControleHeader { get; set; }
        public DbSet<SacadoModel> Sacado { get; set; }
        public DbSet<ContaBancariaSacadoModel> ContaBancariaSacado { get; set; }
        public DbSet<DocumentoSacadoModel> DocumentoSacado { get; set; }
        public DbSet<RepresentanteSacadoModel> RepresentanteSacado { get; set; }
        public DbSet<Configuracao> Configuracao { get; set; }
        public DbSet<LogIntegracaoCertificadora> LogIntegracaoCertificadora { get; set; }
        public DbSet<LogIntegracaoRegistradora> LogIntegracaoRegistradora { get; set; }
        public DbSet<LogImportacaoLayout> LogImportacaoLayout { get; set; }
        public DbSet<ControleImportacaoEstoque> ControleImportacaoEstoque { get; set; }
        public DbSet<BaseCPFCNPJModel> BaseCPFCNPJ { get; set; }
        public DbSet<CarteiraExcecaoElegibilidade> CarteiraExcecaoElegibilidade { get; set; }
        public DbSet<CarteiraAlgoritmosElegibilidade> CarteiraAlgoritmosElegibilidade { get; set; }
        public DbSet<LogSistema> LogSistema { get; set; }
        /// <summary>
        /// Six concentration-report tables: cedentes and sacados, each with plain, liquidez and PDD
        /// variants.
        /// </summary>
        public DbSet<RelatorioConcentracaoCedentes> RelatorioConcentracaoCedentes { get; set; }
        public DbSet<RelatorioConcentracaoSacados> RelatorioConcentracaoSacados { get; set; }
        public DbSet<RelatorioConcentracaoLiquidezCedentes> RelatorioConcentracaoLiquidezCedentes { get; set; }
        public DbSet<RelatorioConcentracaoLiquidezSacados> RelatorioConcentracaoLiquidezSacados { get; set; }
        public DbSet<RelatorioConcentracaoPddCedente> RelatorioConcentracaoPddCedente { get; set; }
        public DbSet<RelatorioConcentracaoPddSacado> RelatorioConcentracaoPddSacado { get; set; }
        public DbSet<DocumentoDadosRecCalculadoBaixados> DocumentoDadosRecCalculadoBaixados { get; set; }
        public DbSet<DespesaDadosRecCalculadoBaixados> DespesaDadosRecCalculadoBaixados { get; set; }
        public DbSet<DemaisParticipantesModel> DemaisParticipantes { get; set; }
        public DbSet<ContaBancariaDemaisParticipantesModel> ContaBancariaDemaisParticipantes { get; set; }
        public DbSet<DocumentoDemaisParticipantesModel> DocumentoDemaisParticipantes { get; set; }
        public DbSet<RepresentanteDemaisParticipantesModel> RepresentanteDemaisParticipantes { get; set; }
        public DbSet<DemaisAtivosModel> DemaisAtivos { get; set; }
        public DbSet<GarantiasDemaisAtivosModel> GarantiasDemaisAtivos { get; set; }
        public DbSet<GarantidorDemaisAtivosModel> GarantidorDemaisAtivos { get; set; }
        public DbSet<OperacoesDemaisAtivosModel> OperacoesDemaisAtivos { get; set; }
        public DbSet<LogTransacao> LogTransacao { get; set; }
        public DbSet<TipoTituloModel> TipoTitulo { get; set; }
        public DbSet<ArquivoHeaderRemessaElvolix> ArquivoHeaderRemessaElvolix { get; set; }
        public DbSet<ArquivoRemessaElvolix> ArquivoRemessaElvolix { get; set; }
        public DbSet<ArquivoRemessaElvolixTipoQ> ArquivoRemessaElvolixTipoQ { get; set; }
        public DbSet<ArquivoRemessaElvolixTipoR> ArquivoRemessaElvolixTipoR { get; set; }
        public DbSet<ArquivoRemessaElvolixTipoS> ArquivoRemessaElvolixTipoS { get; set; }
        public DbSet<RetornoCRDC> RetornoCRDC { get; set; }
        public DbSet<DadosRecComp> DadosRecComp { get; set; }
        public DbSet<HistoricoCotaLegado> HistoricoCotaLegado { get; set; }
        public DbSet<IntegracaoDocumentoGrafeno> IntegracaoDocumentoGrafeno { get; set; }
        public DbSet<IntegracaoCedenteId> IntegracaoCedenteId { get; set; }
        public DbSet<ConfiguracaoNovidades> ConfiguracaoNovidades { get; set; }
        public DbSet<AgendamentoProcessamento> AgendamentoProcessamento { get; set; }
        /// <summary>
        /// Runs once per process, when the model is first needed, because EF6 caches the built
        /// model. Changes here therefore take effect only after a restart.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Passing null removes any database initializer for this context type, so EF neither
            // creates nor alters the schema. The tables and column types configured below must
            // already exist as mapped.
            Database.SetInitializer<AtlasRecContext>(null);
            base.OnModelCreating(modelBuilder);

            // Without this convention removal, EF would look for plural table names such as
            // CarteiraModels. Removing it ties every table name to the entity class name.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // HasPrecision(p, s) maps a decimal property to decimal(p, s), with p digits in total
            // and s after the point. EF6 uses decimal(18,2) by default, so any decimal property
            // not listed here keeps only two decimal places. Here TaxaCessao at (18,4) keeps 14
            // integer digits and 4 decimals, so a rate of 1.23456 is stored with only four
            // decimals.
            modelBuilder.Entity<ConciliacaoModel>().Property(x => x.TaxaCessao).HasPrecision(18, 4);
            // Eight decimals for the PDD band percentage, leaving 10 integer digits.
            modelBuilder.Entity<FaixaPDDModel>().Property(x => x.Percentual).HasPrecision(18, 8);

            // Three Garretix rate and commission fields at four decimals, the same scale as
            // TaxaCessao above.
            modelBuilder.Entity<ArquivoRemessaGarretix>().Property(x => x.TaxaJuros).HasPrecision(18, 4);
            modelBuilder.Entity<ArquivoRemessaGarretix>().Property(x => x.Comissao).HasPrecision(18, 4);
            modelBuilder.Entity<ArquivoRemessaGarretix>().Property(x => x.TaxaAjustada).HasPrecision(18, 4);

            // The calculated position keeps its rates at (28,12): 16 integer digits and 12
            // decimals. Daily and period rates are small fractions, so two decimals would erase
            // most of their value.
            modelBuilder.Entity<DadosRecCalculadoModel>().Property(x => x.TaxaAACessao).HasPrecision(28, 12);
            modelBuilder.Entity<DadosRecCalculadoModel>().Property(x => x.TaxaAARecebivel).HasPrecision(28, 12);
            modelBuilder.Entity<DadosRecCalculadoModel>().Property(x => x.TaxaPeriodo).HasPrecision(28, 12);
            modelBuilder.Entity<DadosRecCalculadoModel>().Property(x => x.TaxaDia).HasPrecision(28, 12);

            // Rates and interest fields here use 7 or 4 decimals, while money fields use (18,2).
            // The (18,2) lines restate the EF default, which keeps the intended scale visible next
            // to the rates.
            modelBuilder.Entity<ArquivoCnab500RemessaRalrotro>().Property(x => x.TaxaJuros).HasPrecision(18, 7);
            modelBuilder.Entity<ArquivoCnab500RemessaRalrotro>().Property(x => x.ValorPago).HasPrecision(18, 2);
            modelBuilder.Entity<ArquivoCnab500RemessaRalrotro>().Property(x => x.ValorTitulo).HasPrecision(18, 2);
            modelBuilder.Entity<ArquivoCnab500RemessaRalrotro>().Property(x => x.JurosMora).HasPrecision(18, 7);
            modelBuilder.Entity<ArquivoCnab500RemessaRalrotro>().Property(x => x.ValorPresenteParcela).HasPrecision(18, 2);
            modelBuilder.Entity<ArquivoCnab500RemessaRalrotro>().Property(x => x.ValorAbatimento).HasPrecision(18, 2);
            modelBuilder.Entity<ArquivoCnab500RemessaRalrotro>().Property(x => x.TaxaJurosMensal).HasPrecision(18, 4);
            modelBuilder.Entity<ArquivoCnab500RemessaRalrotro>().Property(x => x.JurosdeMora).HasPrecision(18, 4);
            modelBuilder.Entity<ArquivoCnab500RemessaRalrotro>().Property(x => x.Multa).HasPrecision(18, 2);

            // Every numeric InformeCVM field, including quantities and both old and new values,
            // uses (28,12), so Evolucao is stored at the same scale as the values it is set
            // beside.
            modelBuilder.Entity<InformeCVM>().Property(x => x.Quantidade).HasPrecision(28, 12);
            modelBuilder.Entity<InformeCVM>().Property(x => x.Valor).HasPrecision(28, 12);
            modelBuilder.Entity<InformeCVM>().Property(x => x.ValorAnterior).HasPrecision(28, 12);
            modelBuilder.Entity<InformeCVM>().Property(x => x.Evolucao).HasPrecision(28, 12);
            modelBuilder.Entity<InformeCVM>().Property(x => x.QuantidadeNova).HasPrecision(28, 12);
            modelBuilder.Entity<InformeCVM>().Property(x => x.ValorNovo).HasPrecision(28, 12);

            // The same four rate properties and the same (28,12) precision as
            // DadosRecCalculadoModel above. Changing one mapping without the other gives the two
            // tables different scales for identically named fields.
            modelBuilder.Entity<PosicaoAProcessarModel>().Property(x => x.TaxaAACessao).HasPrecision(28, 12);
            modelBuilder.Entity<PosicaoAProcessarModel>().Property(x => x.TaxaAARecebivel).HasPrecision(28, 12);
            modelBuilder.Entity<PosicaoAProcessarModel>().Property(x => x.TaxaPeriodo).HasPrecision(28, 12);
            modelBuilder.Entity<PosicaoAProcessarModel>().Property(x => x.TaxaDia).HasPrecision(28, 12);

            // Elvolix detail types each have their own precision. The parcel value uses two
            // decimals, type R uses four decimals for the monthly rate, and type S at the next
            // step uses six for a property of the same name.
            modelBuilder.Entity<ArquivoRemessaElvolix>().Property(x => x.ValorParcela).HasPrecision(18, 2);

            modelBuilder.Entity<ArquivoRemessaElvolixTipoR>().Property(x => x.ValorAf).HasPrecision(18, 2);
            modelBuilder.Entity<ArquivoRemessaElvolixTipoR>().Property(x => x.TaxaJurosMensal).HasPrecision(18, 4);

            modelBuilder.Entity<ArquivoRemessaElvolixTipoS>().Property(x => x.TaxaJurosMensal).HasPrecision(18, 6);

            // Expected losses are money at two decimals, while Juros and Mora keep eight decimals.
            modelBuilder.Entity<DadosRecComp>().Property(x => x.PerdasEsperadas).HasPrecision(18, 2);
            modelBuilder.Entity<DadosRecComp>().Property(x => x.Juros).HasPrecision(18, 8);
            modelBuilder.Entity<DadosRecComp>().Property(x => x.Mora).HasPrecision(18, 8);

            // Legacy quota history and portfolio data: quota values and quantities at (28,12),
            // patrimony, balances and flows at (18,2).
            modelBuilder.Entity<HistoricoCotaLegado>().Property(x => x.CotaFechamento).HasPrecision(28, 12);
            modelBuilder.Entity<HistoricoCotaLegado>().Property(x => x.QuantidadeFechamento).HasPrecision(28, 12);
            modelBuilder.Entity<HistoricoCotaLegado>().Property(x => x.PLFechamento).HasPrecision(28, 12);
            modelBuilder.Entity<DadosCarteiraLegado>().Property(x => x.ValorCota).HasPrecision(28, 12);
            modelBuilder.Entity<DadosCarteiraLegado>().Property(x => x.ValorCotaLiquida).HasPrecision(28, 12);
            modelBuilder.Entity<DadosCarteiraLegado>().Property(x => x.Patrimonio).HasPrecision(18, 2);
            modelBuilder.Entity<DadosCarteiraLegado>().Property(x => x.SaldoCC).HasPrecision(18, 2);
            modelBuilder.Entity<DadosCarteiraLegado>().Property(x => x.CPR12Meses).HasPrecision(18, 2);
            modelBuilder.Entity<DadosCarteiraLegado>().Property(x => x.Captacao).HasPrecision(18, 2);
            modelBuilder.Entity<DadosCarteiraLegado>().Property(x => x.Resgate).HasPrecision(18, 2);
            modelBuilder.Entity<DadosCarteiraLegado>().Property(x => x.DespesasUlt30Dias).HasPrecision(18, 2);
            modelBuilder.Entity<DadosCarteiraLegado>().Property(x => x.DespesasUlt12Meses).HasPrecision(18, 2);
            modelBuilder.Entity<DadosCarteiraLegado>().Property(x => x.AtivosLiquidos).HasPrecision(18, 2);

            // PerdaEsperada on the sacado uses (28,12), unlike PerdasEsperadas on DadosRecComp,
            // which is (18,2).
            modelBuilder.Entity<SacadoModel>().Property(x => x.PerdaEsperada).HasPrecision(28, 12);

            // TaxaPre of the PadraoRec cessão file is stored with 12 decimals.
            modelBuilder.Entity<ArquivoPadraoRecCessao>().Property(x => x.TaxaPre).HasPrecision(28, 12);

            // The three new-price values use nine decimals with 19 integer digits.
            modelBuilder.Entity<NovoPrecoModel>().Property(x => x.NovoValorPresente).HasPrecision(28, 9);
            modelBuilder.Entity<NovoPrecoModel>().Property(x => x.NovoValorPDD).HasPrecision(28, 9);
            modelBuilder.Entity<NovoPrecoModel>().Property(x => x.NovoValorNominal).HasPrecision(28, 9);
        }

        /// <summary>
        /// Opens a real transaction only on the first, outermost call. Later calls join it and only
        /// raise the depth. Example: two nested calls leave one DbContextTransaction and
        /// _openedTransactions at 2.
        /// </summary>
        public void BeginTransaction()
        {
            // The null check is what makes nesting work. Calling Database.BeginTransaction again
            // while one is active would fail, because EF6 allows one transaction per connection.
            if(CurrentTransaction is null)        
                CurrentTransaction = Database.BeginTransaction();
            
            _openedTransactions++;
        }

        /// <summary>
        /// Closes one nesting level, and commits only when the outermost level closes. Example:
        /// after two BeginTransaction calls, the first CommitTransaction lowers the count from 2 to
        /// 1 without writing anything, and the second commits, clears CurrentTransaction and lowers
        /// the count to 0.
        /// </summary>
        public void CommitTransaction()
        {
            // Reached when no BeginTransaction is open, including after a RollBackTransaction has
            // ended all levels. In that case an outer caller's later commit lands here, resets the
            // count and throws instead of committing.
            if (CurrentTransaction == null)
            {
                _openedTransactions = 0;
                throw new Exception("Transaction not opened to be commited!");
            }

            // Only the last open level commits, so inner scopes cannot commit work that an outer
            // scope may still roll back.
            if (_openedTransactions == 1)
            {
                // If Commit throws, the lines after it do not run, so CurrentTransaction and the
                // count stay as they were. RollBackTransaction then clears both.
                CurrentTransaction.Commit();
                CurrentTransaction = null;
            }
            // Runs at every level, so the count returns to 0 after the outermost commit.
            _openedTransactions--;
        }

        /// <summary>
        /// Rolls back the whole shared transaction no matter which nesting level calls it, and sets
        /// the depth to zero. Callers at outer levels must not commit afterwards, because
        /// CommitTransaction would then find no transaction and throw.
        /// </summary>
        public void RollBackTransaction()
        {
            // With no open transaction, the method only resets the counter, so it can be called
            // from cleanup paths without checking first.
            if (CurrentTransaction != null)
            {
                // The finally block clears the state even when Rollback throws, so the next
                // BeginTransaction starts a fresh transaction. The exception still propagates to
                // the caller.
                try
                {
                    CurrentTransaction.Rollback();
                    CurrentTransaction = null;
                }
                finally
                {
                    CurrentTransaction = null;
                    _openedTransactions = 0;
                }
            }

            // Covers the branch where CurrentTransaction was already null, so a leftover count
            // never survives a rollback.
            _openedTransactions = 0;
        }

        /// <summary>
        /// Returns a connection string name, not the connection string itself. The base DbContext
        /// resolves that name from the configuration file's connectionStrings section.
        /// </summary>
        private static string GetConnectionStringName()
        {
            // 🔹 Verifica se existe um cliente ativo configurado no appsettings
            var clienteAtivo = AtlasRec.Negocio.Helpers.AppSettingsProvider.Get("ClienteAtivoDebug");

            // Se tiver cliente ativo, monta o nome completo da connection string
            if (!string.IsNullOrEmpty(clienteAtivo))
            {
                // Example: a ClienteAtivoDebug value of X gives the name AtlasRec_X. That name is
                // used only if an entry with exactly that name exists in the configuration.
                // Otherwise, and whenever the setting is null or empty, the method returns
                // AtlasRec.
                string connectionName = "AtlasRec_" + clienteAtivo;

                // 🔹 Verifica se a connection string existe no arquivo de configuração
                var setting = ConfigurationManager.ConnectionStrings[connectionName];
                // ConfigurationManager.ConnectionStrings returns null for a missing name, so a
                // misspelled client value quietly falls back to the default connection instead of
                // failing.
                if (setting != null)
                    return connectionName;
            }

            // 🔹 Fallback (modo padrão)
            return "AtlasRec";
        }

    }
}
