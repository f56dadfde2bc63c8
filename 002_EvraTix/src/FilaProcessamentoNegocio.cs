using ALROREN.Model;
using ALROREN.Model.ViewModel;
using Atlas.Rec.Utils.Utils;
using Dapper;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTix
{
    /// <summary>
    /// Fila de processamento das carteiras (FilaProcessamento e FilaProcessamento_Carteira) e o
    /// processamento de um dia da carteira: as consultas Processa* do recurso queries, na ordem
    /// abaixo, numa só transação. A posição do dia é montada em DadosRecCalculado a partir da
    /// posição anterior e da PosicaoAProcessar do dia (implantação); as baixas do dia vão para
    /// DadosRecCalculadoBaixados.
    /// </summary>
    public class FilaProcessamentoNegocio : IDisposable
    {
        private readonly Repositorio<FilaProcessamentoModel> _repositorio;
        private readonly Repositorio<FilaProcessamento_CarteiraModel> _repositorioCarteira;
        private readonly string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();

        /// <summary>Etapa de entrada (cessão) de cada layout de remessa que a importação trata.</summary>
        private static readonly Dictionary<string, string> EtapasRemessa = new Dictionary<string, string>
        {
            { EnumLayoutArquivo.LayoutRecPadraoCessao, "ProcessaRemREC" },
            { EnumLayoutArquivo.LayoutRecPadraoCessaoV2, "ProcessaRemREC" },
            { EnumLayoutArquivo.LayoutRalrotroRemessa, "ProcessaRemRalrotro" },
            { EnumLayoutArquivo.LayoutCnab500RemessaRalrotro, "ProcessaRemRalrotro500" },
            { EnumLayoutArquivo.LayoutCnab900Remessa, "ProcessaRemCnab900" },
            { EnumLayoutArquivo.LayoutElnodorRemessa, "ProcessaRemElnodor" },
            { EnumLayoutArquivo.LayoutSelverenRemessa, "ProcessaRemSelveren" },
            { EnumLayoutArquivo.LayoutEvrilinRemessa, "ProcessaRemEvrilin" },
        };

        /// <summary>
        /// Etapa que junta as liquidações de cada layout (baixa, retorno e as ocorrências de saída
        /// das remessas CNAB) em #Liquidacao; ProcessaLiq as aplica.
        /// </summary>
        private static readonly Dictionary<string, string> EtapasLiquidacao = new Dictionary<string, string>
        {
            { EnumLayoutArquivo.LayoutRecPadraoBaixa, "ProcessaLiqREC" },
            { EnumLayoutArquivo.LayoutRalrotroRemessa, "ProcessaLiqRalrotro" },
            { EnumLayoutArquivo.LayoutRalrotroBaixa, "ProcessaLiqRalrotro" },
            { EnumLayoutArquivo.LayoutRalrotroRETBaixa, "ProcessaLiqRalrotro" },
            { EnumLayoutArquivo.LayoutRalrotroRetorno, "ProcessaLiqRalrotro" },
            { EnumLayoutArquivo.LayoutCnab500RemessaRalrotro, "ProcessaLiqRalrotro500" },
            { EnumLayoutArquivo.LayoutCnab900Remessa, "ProcessaLiqCnab900" },
            { EnumLayoutArquivo.LayoutBaixaBancoBrasil, "ProcessaLiqBB" },
            { EnumLayoutArquivo.LayoutBaixaItau, "ProcessaLiqItau" },
            { EnumLayoutArquivo.LayoutRetornoItau, "ProcessaLiqItau240" },
            { EnumLayoutArquivo.LayoutRetornoSantander, "ProcessaLiqSantander240TitEmpresa" },
            { EnumLayoutArquivo.LayoutElnodorBaixa, "ProcessaLiqElnodor" },
            { EnumLayoutArquivo.LayoutElnodorRetorno, "ProcessaLiqElnodor" },
            { EnumLayoutArquivo.LayoutGarretixBaixa, "ProcessaLiqGARRETIX" },
            { EnumLayoutArquivo.LayoutSelverenBaixa, "ProcessaLiqSelveren" },
            { EnumLayoutArquivo.LayoutEvrilinBaixa, "ProcessaLiqEvrilin" },
        };

        /// <summary>
        /// Tabelas de trabalho da transação: os feriados em dia de semana (da base SAT), para a
        /// contagem de dias úteis, e as liquidações do dia.
        /// </summary>
        private const string CriarTabelasTemporarias =
            "IF OBJECT_ID('tempdb..#DiaNaoUtil') IS NOT NULL DROP TABLE #DiaNaoUtil; " +
            "IF OBJECT_ID('tempdb..#Liquidacao') IS NOT NULL DROP TABLE #Liquidacao; " +
            "CREATE TABLE #DiaNaoUtil (Data datetime NOT NULL); " +
            "CREATE TABLE #Liquidacao (NumeroDocumento nvarchar(100) NULL, SeuNumero nvarchar(100) NULL, CpfCnpjSacado nvarchar(20) NULL, " +
            "DataVencimento datetime NULL, DataPagamento datetime NULL, ValorPago decimal(18,2) NULL, ValorJuros decimal(18,2) NULL, " +
            "ValorMulta decimal(18,2) NULL, TipoBaixa nvarchar(50) NULL, Origem nvarchar(100) NULL);";

        public FilaProcessamentoNegocio()
        {
            _repositorio = new Repositorio<FilaProcessamentoModel>();
            _repositorioCarteira = new Repositorio<FilaProcessamento_CarteiraModel>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
            _repositorioCarteira.Dispose();
        }

        public FilaProcessamentoModel Criar(FilaProcessamentoModel model)
        {
            _repositorio.Adicionar(model, false);
            _repositorio.Commit();
            return model;
        }

        public FilaProcessamento_CarteiraModel Criar(FilaProcessamento_CarteiraModel model)
        {
            _repositorioCarteira.Adicionar(model, false);
            _repositorioCarteira.Commit();
            return model;
        }

        public void Atualizar(FilaProcessamentoModel model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
        }

        public FilaProcessamentoModel ListarId(int id)
        {
            return _repositorio.First(x => x.Id == id);
        }

        /// <summary>
        /// Ids das filas da carteira ainda agendadas ou em execução.
        /// </summary>
        public List<int> GetProcessamentoAtivoCarteira(int idCarteira)
        {
            var status = (int)EnumFilaProcessamento.INICIADO_AGENDADO;
            return (from f in _repositorio.Context.FilaProcessamento
                    join fc in _repositorio.Context.FilaProcessamento_Carteira on f.Id equals fc.FilaProcessamentoId
                    where fc.CarteiraId == idCarteira && f.Status == status
                    select f.Id).ToList();
        }

        /// <summary>
        /// Status da fila mais recente da carteira (0 quando ela nunca foi processada).
        /// </summary>
        public int GetProcessamentoInterrompidoCarteira(int idCarteira)
        {
            return (from f in _repositorio.Context.FilaProcessamento
                    join fc in _repositorio.Context.FilaProcessamento_Carteira on f.Id equals fc.FilaProcessamentoId
                    where fc.CarteiraId == idCarteira
                    orderby f.Id descending
                    select f.Status).FirstOrDefault();
        }

        /// <summary>
        /// Última data de posição calculada da carteira, ou null quando ainda não há posição.
        /// </summary>
        public DateTime? DataMaxCarteira(int idCarteira)
        {
            return _repositorio.Context.DadosRecCalculado.Where(x => x.IdCarteira == idCarteira).Max(x => (DateTime?)x.DataPos);
        }

        /// <summary>
        /// Log do processamento de uma data da carteira, ainda sem início de execução nem status.
        /// </summary>
        public LogProcessamento InserirLogProcessamento(DateTime data, DateTime dataFim, int idCarteira, string usuario)
        {
            return new LogProcessamentoNegocio().Criar(new LogProcessamento
            {
                Guid = Guid.NewGuid(),
                Usuario = usuario,
                IdCarteira = idCarteira,
                DataInicio = data,
                DataFim = dataFim,
                Ativo = 1
            });
        }

        /// <summary>
        /// False quando a fila foi interrompida (ou pedida a interrupção) ou o log desativado.
        /// </summary>
        public bool VerificaAtividadeLogProcessamento(int idLog, FilaProcessamentoModel fila)
        {
            var filaAtual = fila == null ? null : ListarId(fila.Id);
            if (filaAtual == null
                || filaAtual.Status == (int)EnumFilaProcessamento.INTERROMPIDO
                || filaAtual.Status == (int)EnumFilaProcessamento.INTERROMPIDO_AGENDADO)
                return false;

            var log = new LogProcessamentoNegocio().ListarPorId(idLog);
            return log != null && log.Ativo != 0;
        }

        /// <summary>
        /// Layouts (TipoArquivo) dos arquivos importados com sucesso para a carteira até a data
        /// e depois do último processamento concluído dela: arquivos que a posição ainda não
        /// considerou.
        /// </summary>
        public IEnumerable<LayoutProcessamentoVM> ConsultaAlertaProcessamentosFeitos(string idCarteira, DateTime dataValidar)
        {
            if (!int.TryParse(idCarteira, out var id)) return new List<LayoutProcessamentoVM>();

            var context = _repositorio.Context;
            var ultimoProcessamento = context.LogProcessamento
                .Where(x => x.IdCarteira == id && x.Status == "Sucesso" && x.DataFimProcessamento != null)
                .Max(x => x.DataFimProcessamento);
            var limite = dataValidar.Date.AddDays(1);

            var arquivos = context.ControleImportacao.Where(x => x.IdCarteira == id && x.Status == "Sucesso" && x.DataImportacao < limite);
            if (ultimoProcessamento.HasValue)
                arquivos = arquivos.Where(x => x.DataImportacao > ultimoProcessamento.Value);

            return arquivos.Select(x => x.TipoArquivo).Distinct().ToList()
                .Select(x => new LayoutProcessamentoVM { Layout = x }).ToList();
        }

        /// <summary>
        /// Processa a data da carteira: monta a posição do dia e devolve "Sucesso", ou o texto do
        /// erro com a etapa em que parou (nada do dia fica gravado).
        /// </summary>
        public Task<string> Processar(DateTime dataAnterior, DateTime dataProc, int idCarteira, string guidCliente, LogProcessamento log, FilaProcessamentoModel fila, string usuario)
        {
            return Task.FromResult(ProcessarDia(dataAnterior, dataProc, idCarteira, guidCliente, log));
        }

        private string ProcessarDia(DateTime dataAnterior, DateTime dataProc, int idCarteira, string guidCliente, LogProcessamento log)
        {
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);
            if (carteira == null)
                return $"Carteira {idCarteira} não encontrada";

            if (log != null)
            {
                log.DataInicioProcessamento = DateTime.Now;
                log.Status = $"Processando {dataProc:dd/MM/yyyy}";
                new LogProcessamentoNegocio().Criar(log);
            }

            var etapas = MontarEtapas(carteira, guidCliente);
            var feriados = FeriadosDiasDeSemana();
            var parametros = new { IdCarteira = idCarteira, DataPos = dataProc.Date, DataAnterior = dataAnterior.Date };
            var etapaAtual = "";

            using (var conexao = new SqlConnection(connStr))
            {
                conexao.Open();
                using (var transacao = conexao.BeginTransaction())
                {
                    try
                    {
                        conexao.Execute(CriarTabelasTemporarias, transaction: transacao);
                        if (feriados.Any())
                            conexao.Execute("INSERT INTO #DiaNaoUtil (Data) VALUES (@Data)", feriados.Select(x => new { Data = x }), transacao);

                        foreach (var etapa in etapas)
                        {
                            etapaAtual = etapa;
                            conexao.Execute(SqlQuery.GetQuery(etapa), parametros, transacao, commandTimeout: 0);
                        }

                        transacao.Commit();
                    }
                    catch (Exception ex)
                    {
                        transacao.Rollback();
                        LogInfoSAT.LogarInfoSAT("Erro", "Erro processamento carteira " + idCarteira, etapaAtual + ": " + ex.Message, ex.StackTrace);
                        return $"Erro na etapa {etapaAtual} do dia {dataProc:dd/MM/yyyy}: {ex.Message}";
                    }
                }
            }

            return "Sucesso";
        }

        /// <summary>
        /// Etapas do dia, na ordem: posição anterior, entradas, liquidações, alterações, valor
        /// presente, PDD (pelo valor presente ou, com TipoCalculoPdd 2, pelo valor nominal),
        /// write-off, status, resultado das baixas, retirada dos baixados e data da carteira. Só
        /// os layouts liberados para o cliente (linhas "Layout" da Configuracao) entram; sem
        /// nenhuma, todos os que a importação trata.
        /// </summary>
        private List<string> MontarEtapas(CarteiraModel carteira, string guidCliente)
        {
            var liberados = new ConfiguracaoNegocio().ListarTodosLayoutsPorCliente(guidCliente)
                .Select(x => (x.Valor ?? "").Trim().ToLower()).ToList();
            Func<string, bool> liberado = layout => !liberados.Any() || liberados.Contains(layout);

            var etapas = new List<string> { "ProcessaPosAcumulado" };
            etapas.AddRange(EtapasRemessa.Where(x => liberado(x.Key)).Select(x => x.Value).Distinct());
            etapas.Add("ProcessaRemManual");
            etapas.AddRange(EtapasLiquidacao.Where(x => liberado(x.Key)).Select(x => x.Value).Distinct());
            etapas.Add("ProcessaLiqManual");
            etapas.Add("ProcessaLiq");
            etapas.Add("ProcessaAlteracoes");
            etapas.Add("ProcessaPos");
            etapas.Add(carteira.TipoCalculoPdd == 2 ? "ProcessaPDDVLNominal" : "ProcessaPDD");
            // Out antes de In: sai do write-off o que deixou de estar numa faixa de write-off e
            // In marca de novo o que continua nela.
            etapas.Add("ProcessarWriteOffOut");
            etapas.Add("ProcessarWriteOffIn");
            etapas.Add("ProcessaStatusRecebivel");
            etapas.Add("ApuraLPBaixas");
            etapas.Add("LimpaDadosBaixados");
            etapas.Add("AtualizarDataPosicaoCarteira");
            return etapas;
        }

        /// <summary>
        /// Feriados cadastrados na base SAT que caem de segunda a sexta (os fins de semana as
        /// consultas já descontam).
        /// </summary>
        private List<DateTime> FeriadosDiasDeSemana()
        {
            using (var dao = new SATDao(ConnectionStringHelper.GetAtlasSATConnectionString()))
            {
                var dias = dao.Consulta<DiaNaoUtilModel>("ConsultaDiasNaoUteisSAT") ?? new List<DiaNaoUtilModel>();
                return dias.Select(x => x.Data.Date)
                    .Where(x => x.DayOfWeek != DayOfWeek.Saturday && x.DayOfWeek != DayOfWeek.Sunday)
                    .Distinct().ToList();
            }
        }
    }
}
