/*
 * Builds and reads the per-portfolio, per-date summary rows for the dashboard's opening panels.
 * Each row holds receivables, overdue unpaid amounts and loss provision, each with a percentage.
 * Processar finds the portfolio, and for a consolidated one it works through each linked
 * portfolio. ProcessarDados deletes that portfolio's row for the date, queries the three values,
 * turns them into percentages against net worth from CalcularPatrimonioCarteirasPas and
 * ConsultaPatrimonio, and inserts a new row through Criar. ListarPorIdCarteiraData reads the rows
 * back; for a consolidated portfolio it sums the linked rows and works out the percentages again
 * against a combined net worth.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using Dapper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Model = ALROREN.Model;

namespace EvraTix
{
    public class DashBoardQuadrosIniciasNegocio : IDisposable
    {
        /// <summary>
        /// Repository over the stored dashboard rows, created in the constructor and released in
        /// Dispose; it serves the reads and Criar/Atualizar, so instances should be disposed after
        /// use.
        /// </summary>
        readonly Repositorio<Model.Dashboards.DashBoardQuadrosInicias> _repositorio;
        /// <summary>
        /// Used only by Deletar, which runs its SQL through SATDao on this connection rather than
        /// through the repository.
        /// </summary>
        readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        public DashBoardQuadrosIniciasNegocio()
        {
            _repositorio = new Repositorio<Model.Dashboards.DashBoardQuadrosInicias>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<Model.Dashboards.DashBoardQuadrosInicias> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public Model.Dashboards.DashBoardQuadrosInicias ListarPorData(DateTime data)
        {
            // Matches the exact DateTime, so any time-of-day part in data has to equal the stored
            // value.
            return _repositorio.First(x => x.Data == data);
        }

        public DateTime ListarUltimaDataProcessada()
        {
            // Highest Data across every portfolio in the table, not per portfolio.
            return _repositorio.Context.DashBoardQuadrosInicias.Max(x => x.Data);
        }

        /// <summary>
        /// Metodo que lista do Banco os Processamentos do Dashboard
        /// </summary>
        /// <returns>Uma IEnumerable com os resultados do Dashboard únicos por carteira e data busca na tabela DashBoard</returns>
        public IEnumerable<Model.Dashboards.DashBoardQuadrosInicias> ListarTodosPorCarteiras()
        {
            var lista = new List<Model.Dashboards.DashBoardQuadrosInicias>();
            // Only active portfolios from the combo list are read, and each one contributes the
            // rows stored at its own DataPosicao, so the result can mix dates from different
            // portfolios.
            var carteiras = new CarteiraNegocio().ListarCarteirasCombo();

            foreach (var carteira in carteiras.Where(x => x.Ativo))
            {
                var dados = _repositorio.Get(x => x.Data == carteira.DataPosicao && x.IdCarteira == carteira.Id);
                lista.AddRange(dados);
            }

            return lista;
        }

        /// <summary>
        /// Método que pega o último registro que foi processado no Dashboard filtrando pela idCarteira e data recebidos por parâmetro.
        /// </summary>
        /// <param name="idCarteira"></param>
        /// <param name="data"></param>
        /// <returns>Um objeto do tipo Dashboard do ultimo processamento </returns>
        public Model.Dashboards.DashBoardQuadrosInicias ListarPorIdCarteiraData(int idCarteira, DateTime data)
        {
            var _carteiraNegocio = new CarteiraNegocio();
            CarteiraModel carteira = _carteiraNegocio.ConsultaCarteiraByIdComVinculadas(idCarteira);

            if (carteira.IsCarteiraConsolidada())
            {
                // Ids are turned into strings because the repository predicate below compares them
                // with x.IdCarteira.ToString().
                var idsCarteiras = carteira.CarteirasVinculadas.Select(x => x.Id.ToString()).Distinct();

                // ToList loads the linked rows once, so the Any and Sum calls below all work on
                // the same list.
                var dadosCarteira = _repositorio.Get(x => idsCarteiras.Contains(x.IdCarteira.ToString()) && x.Data == data).ToList();

                decimal patrimonioConsolidado = 0;

                if (dadosCarteira.Any())
                {
                    // The stored rows carry no net worth, so it is taken from the PAS as for a
                    // single portfolio.
                    patrimonioConsolidado = CalcularPatrimonioCarteirasPas(idCarteira.ToString(), data);

                    // When the PAS has no net worth for the linked portfolios, total receivables
                    // stand in for it, as the PL Total column of the period query does.
                    if (patrimonioConsolidado == 0)
                        patrimonioConsolidado = dadosCarteira.Sum(x => x.DireitosCreditorios);
                }

                // Total receivables of the linked rows; it is also the divisor for the overdue
                // percentage below.
                decimal dcConsolidado = dadosCarteira.Sum(x => x.DireitosCreditorios);

                // Percentages are worked out again from the summed values, not added up. For
                // example, receivables 50 against net worth 200 give 25, and 300 against 200 would
                // give 150, which is capped at 100. With rows present but net worth 0 or less the
                // result is 100, and with no rows it is 0. Overdue 30 of receivables 50 gives 60.
                // The PDD percent is PDD over net worth with no cap, and 0 when net worth is 0.
                Model.Dashboards.DashBoardQuadrosInicias dashboard = new Model.Dashboards.DashBoardQuadrosInicias()
                {
                    DireitosCreditorios = dcConsolidado,
                    PercentualDireitosCreditorios = !dadosCarteira.Any() ? 0 : patrimonioConsolidado > 0 ? Math.Min(dcConsolidado * 100 / patrimonioConsolidado, 100) : 100,
                    VencidosNaoPagos = dadosCarteira.Sum(x => x.VencidosNaoPagos),
                    PercentualVencidosNaoPagos = !dadosCarteira.Any() ? 0 : dcConsolidado != 0 ? Math.Min(dadosCarteira.Sum(x => x.VencidosNaoPagos) * 100 / dcConsolidado, 100) : 100,
                    Pdd = dadosCarteira.Sum(x => x.Pdd),
                    PercentualPdd = patrimonioConsolidado == 0 ? 0 : dadosCarteira.Sum(x => x.Pdd) * 100 / patrimonioConsolidado,
                    Patrimonio = patrimonioConsolidado
                };

                return dashboard;
            }
            else
            {
                // A single portfolio takes its net worth straight from
                // CalcularPatrimonioCarteirasPas, and its percentages are the ones ProcessarDados
                // stored.
                decimal patrimonio = CalcularPatrimonioCarteirasPas(idCarteira.ToString(), data);

                var quadros = _repositorio.Get(x => x.IdCarteira == idCarteira && x.Data == data);
                decimal qtdDc = quadros.Any() ? quadros.Sum(x => x.DireitosCreditorios) : 0;

                // If several rows exist for the portfolio and date, both their values and their
                // percentages are added; with none every field is 0. Patrimonio falls back to the
                // receivables total when the PAS lookup gives 0, e.g. PAS 0 with receivables 80
                // gives 80.
                Model.Dashboards.DashBoardQuadrosInicias novoResultado = new Model.Dashboards.DashBoardQuadrosInicias()
                {
                    DireitosCreditorios = qtdDc,
                    PercentualDireitosCreditorios = quadros.Any() ? quadros.Sum(x => x.PercentualDireitosCreditorios) : 0,
                    VencidosNaoPagos = quadros.Any() ? quadros.Sum(x => x.VencidosNaoPagos) : 0,
                    PercentualVencidosNaoPagos = quadros.Any() ? quadros.Sum(x => x.PercentualVencidosNaoPagos) : 0,
                    Pdd = quadros.Any() ? quadros.Sum(x => x.Pdd) : 0,
                    PercentualPdd = quadros.Any() ? quadros.Sum(x => x.PercentualPdd) : 0,
                    Patrimonio = patrimonio == 0 ? qtdDc : patrimonio
                };

                return novoResultado;
            }
        }

        public List<Model.Dashboards.DashBoardQuadrosInicias> ListarPorIdCarteiraData(int idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            // Both ends of the range are inclusive, and the rows come back as stored, with no
            // summing over linked portfolios.
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.Data >= dataInicio && x.Data <= dataFim).ToList();
        }
        /// <summary>
        /// Processador dos quadros da tela inicial do visualizador. Ele pega todos os quadros, calcula as porcentagens
        /// de acordo com o patrimonio da carteira e salva no banco de dados para leitura posterior.
        /// </summary>
        /// <param name="idCarteira"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task Processar(int idCarteira, DateTime data)
        {
            try
            {
                var _carteiraNegocio = new CarteiraNegocio();
                var carteira = _carteiraNegocio.ConsultaCarteiraByIdComVinculadas(idCarteira);

                // No row is written for the consolidated portfolio itself. Each linked portfolio
                // gets its own row, which ListarPorIdCarteiraData later sums.
                if (carteira.IsCarteiraConsolidada())
                {
                    foreach (CarteiraModel dadosCarteira in carteira.CarteirasVinculadas)
                    {
                        // Each call deletes and inserts on its own, so an exception for one linked
                        // portfolio stops the loop, and the portfolios before it have already been
                        // rewritten.
                        ProcessarDados(dadosCarteira, data);
                    }
                }
                else
                {
                    ProcessarDados(carteira, data);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }       

        public void ProcessarDados(CarteiraModel carteira, DateTime data)
        {
            // Deleting first means that running a date again replaces the row this method wrote
            // before, instead of adding a second one.
            Deletar(carteira.Id, data);
            var portfolio = carteira.Id.ToString();
            var dcConsultado = new DashBoardNegocio().ConsultaDireitosCreditorios(portfolio, data);
            var vncConsultado = new DashBoardNegocio().ConsultaVencidosNaoPagos(portfolio, data);
            var pddConsultado = new DashBoardNegocio().ConsultaValoresPdd(portfolio, data);
            // Net worth for the receivables percentage; the PDD percentage below uses
            // ConsultaPatrimonio instead.
            decimal patrimonio = CalcularPatrimonioCarteirasPas(portfolio, data);

            // Receivables as a percent of net worth, capped at 100. For example, 50 against 200
            // gives 25. A net worth of 0 or less gives 100.
            if (patrimonio > 0)
            {
                dcConsultado.Perc = (dcConsultado.Valor / patrimonio) * 100;
                if (dcConsultado.Perc > 100) dcConsultado.Perc = 100;
            }
            else
            {
                dcConsultado.Perc = 100;
            }

            // Overdue as a percent of receivables, capped at 100. For example, 30 of 50 gives 60.
            // Receivables of 0 give 100.
            if (dcConsultado.Valor != 0)
            {
                vncConsultado.Perc = ((vncConsultado.Valor / dcConsultado.Valor) * 100);
                if (vncConsultado.Perc > 100) vncConsultado.Perc = 100;
            }
            else
                vncConsultado.Perc = 100;

            if (dcConsultado.Valor != 0)
            {
                pddConsultado.Perc = (pddConsultado.Valor / dcConsultado.Valor) * 100;
                if (pddConsultado.Perc > 100) pddConsultado.Perc = 100;
            }
            else
                pddConsultado.Perc = 100;

            // C00008053 - tem carteiras que possuem patrimonio zero. Esta divisão estava dando estouro.
            var patrimonioConsultado = ConsultaPatrimonio(Convert.ToInt32(portfolio), data);
            // The value set here is the PDD percentage that gets stored: PDD over
            // ConsultaPatrimonio's net worth, with no cap. For example, PDD 10 against 200 gives
            // 5.
            pddConsultado.Perc = patrimonioConsultado == 0 ? 0 : (pddConsultado.Valor * 100) / patrimonioConsultado;
            

            // Patrimonio is not set on the stored row; ListarPorIdCarteiraData works out net worth
            // again when it reads.
            Model.Dashboards.DashBoardQuadrosInicias dashboard = new Model.Dashboards.DashBoardQuadrosInicias()
            {
                Data = data,
                IdCarteira = carteira.Id,
                DireitosCreditorios = dcConsultado.Valor,
                PercentualDireitosCreditorios = dcConsultado.Perc,
                VencidosNaoPagos = vncConsultado.Valor,
                PercentualVencidosNaoPagos = vncConsultado.Perc,
                Pdd = pddConsultado.Valor,
                PercentualPdd = pddConsultado.Perc
            };

            // Criar returns the error message instead of throwing; a non-empty message is raised
            // here so a failed insert after the delete is reported to the caller.
            var erro = Criar(dashboard);
            if (!string.IsNullOrEmpty(erro))
                throw new Exception(erro);
        }

        /// <summary>
        /// Método que calcula o patrimonio da NP com as carteiras relacionadas e consolidadas de acordo com a regra de acordo com a T00050672
        /// </summary>
        /// <param name="portfolio"></param>
        /// <param name="dataConsulta"></param>
        /// <returns></returns>
        decimal CalcularPatrimonioCarteirasPas(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            // "0" stands for no portfolio and returns 0; it is also the default argument, and the
            // default date is DateTime.MinValue.
            if (portfolio == "0")
                return 0;

            decimal patrimonio = 0;

            var demaisNegocio = new DemaisCarteiraNegocio();
            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(Int32.Parse(portfolio));

            // A child portfolio with a PAS code gets its own positive PAS value plus the combined
            // positive value of the portfolios DemaisCarteiraNegocio lists against it. If its own
            // value is null, 0 comes back without checking the others. A portfolio that is neither
            // child nor consolidated, or a child with no PAS code, gets 0.
            if (carteira.IsCarteiraFilha() && carteira.CodigoPas > 0)
            {
                var patrimonioCarteira = new DashBoardNegocio().ConsultaPatrimonioCarteira(carteira.CodigoPas.ToString(), dataConsulta, 1);
                if (patrimonioCarteira == null)
                    return patrimonio;

                if (patrimonioCarteira.Valor > 0)
                {
                    patrimonio = patrimonioCarteira.Valor;
                }

                var carteiraVinculdas = demaisNegocio.ListarCarteirasByIdCarteira(carteira.Id);
                //Se tem carteiras emprestadas soma o valor
                if (carteiraVinculdas.Any())
                {
                    var codigosPas = carteiraVinculdas.Select(x => x.CodigoPas.ToString());
                    var patrimonioEmprestadas = new DashBoardNegocio().ConsultaPatrimonioListaCarteiras(codigosPas, dataConsulta);

                    if (patrimonioEmprestadas != null && patrimonioEmprestadas.Valor > 0)
                    {
                        patrimonio += patrimonioEmprestadas.Valor;
                    }
                }
            }
            else if (carteira.IsCarteiraConsolidada())
            {
               // The codes queried are the distinct PAS codes of the linked portfolios, followed
               // by the codes listed for each of them. Distinct is applied only to the first part.
               List<string> listaCodigosPas = new List<string>();

                foreach(var c in carteira.CarteirasVinculadas) { 
                    //Lista os pas das carteiras emprestadas
                    var carteiraVinculdas = demaisNegocio.ListarCarteirasByIdCarteira(c.Id);
                    if (carteiraVinculdas.Any())
                    {
                        listaCodigosPas.AddRange(carteiraVinculdas.Select(x => x.CodigoPas.ToString()));
                    }
                }
                //Somas os pas das próprias carteiras
                var codigosPas = carteira.CarteirasVinculadas.Select(x => x.CodigoPas.ToString()).Distinct().ToList();
                if (listaCodigosPas.Any())
                    codigosPas.AddRange(listaCodigosPas);


                // A single query returns the combined value; a null or non-positive result leaves
                // net worth at 0.
                var patrimonioConsolidado = new DashBoardNegocio().ConsultaPatrimonioListaCarteiras(codigosPas, dataConsulta);

                if (patrimonioConsolidado == null)
                    return patrimonio;
                
                if (patrimonioConsolidado.Valor > 0)
                {
                    patrimonio = patrimonioConsolidado.Valor;
                }
            }


            return patrimonio;
        }
       
        /// <summary>
        /// Finds net worth on a date taken from PosicaoNegocio for the month of dataConsulta, never
        /// later than dataConsulta. A child portfolio, or id 0, uses its positive PAS value and
        /// otherwise its receivables. Any other portfolio adds up the same choice for each linked
        /// portfolio.
        /// </summary>
        decimal ConsultaPatrimonio(int portfolio, DateTime dataConsulta)
        {
            var carteiraTemp = new CarteiraModel();
            // With id 0 no lookup is made, and the child branch runs on an empty CarteiraModel
            // with "0" as the portfolio.
            var isFilha = true;
            //Validação para filtros com id 0 T00054528
            if (portfolio != 0)
            {
                carteiraTemp = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(portfolio);
                isFilha = carteiraTemp.IsCarteiraFilha();
            }
            
            if (isFilha)
            {
                var ultimoDia = new PosicaoNegocio().ConnsultaUltimoDiaProcessamentoMes(dataConsulta, portfolio.ToString());

                if (ultimoDia.HasValue)
                {
                    // A date after dataConsulta is pulled back to it; if no date is found at all,
                    // the result is 0.
                    if (ultimoDia.Value > dataConsulta)
                        ultimoDia = dataConsulta;
                }
                else
                    return 0;

                if(carteiraTemp != null) {
                    if (carteiraTemp.CodigoPas > 0)
                    {
                        var patrimonioCarteira = new DashBoardNegocio().ConsultaPatrimonioCarteira(carteiraTemp.CodigoPas.ToString(), ultimoDia.Value, 1);

                        if (patrimonioCarteira != null)
                        {
                            if (patrimonioCarteira.Valor > 0)
                            {
                                return patrimonioCarteira.Valor;
                            }
                        }
                    }
                }

                // Fallback when there is no PAS code or the PAS value is null or not positive.
                return new DashBoardNegocio().ConsultaCreditorio(portfolio.ToString(), ultimoDia.Value).Valor;
            }
            else
            {
                decimal valor = 0;

                // A linked portfolio with no processing date is skipped and adds nothing.
                foreach (var item in carteiraTemp.CarteirasVinculadas)
                {
                    var soma = false;

                    var carteira = item.Id;

                    var ultimoDia = new PosicaoNegocio().ConnsultaUltimoDiaProcessamentoMes(dataConsulta, carteira.ToString());

                    if (ultimoDia.HasValue)
                    {
                        if (ultimoDia.Value > dataConsulta)
                            ultimoDia = dataConsulta;
                    }
                    else
                        continue;

                        if (carteiraTemp != null)
                    {
                        if (carteiraTemp.CodigoPas > 0)
                        {
                            var patrimonioCarteira = new DashBoardNegocio().ConsultaPatrimonioCarteira(item.CodigoPas.ToString(), ultimoDia.Value, 1);

                            if (patrimonioCarteira != null)
                            {
                                if (patrimonioCarteira.Valor > 0)
                                {
                                    valor += patrimonioCarteira.Valor;
                                    soma = true;
                                }
                            }
                        }
                    }

                    // Each linked portfolio adds either its positive PAS value or its receivables,
                    // never both. For example, PAS 100 for one and receivables 40 for another with
                    // no PAS value give 140.
                    if (!soma)
                    {
                        valor += new DashBoardNegocio().ConsultaCreditorio(carteira.ToString(), ultimoDia.Value).Valor;
                    }
                }

                return valor;
            }
        }
        
        public string Criar(Model.Dashboards.DashBoardQuadrosInicias model)
        {
            try
            {
                // Every insert gets a new Guid, replacing whatever the model held.
                model.Guid = Guid.NewGuid();
                _repositorio.Adicionar(model, true);
                _repositorio.Commit();

                return string.Empty;
            }
            catch (Exception ex)
            {
                // Errors come back as the message, and an empty string means success; callers must
                // check the result, as ProcessarDados does.
                return ex.Message;
            }
        }

        public string Atualizar(Model.Dashboards.DashBoardQuadrosInicias model)
        {
            try
            {
                // Same return contract as Criar: empty on success, the exception message on
                // failure.
                _repositorio.Atualizar(model);
                _repositorio.Commit();

                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public void Deletar(int idCarteira, DateTime data)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                // The date is formatted by DateTimeUtils.ConvertDateSQL. The delete goes through
                // SATDao and not the repository, so in ProcessarDados the delete and the later
                // insert are separate operations.
                var sql = $"delete from DashBoardQuadrosInicias where IdCarteira = {idCarteira} and Data = '{DateTimeUtils.ConvertDateSQL(data)}'";
                dao.Executar(sql, ConnectionStringSat);
            }
            
        }
    }
}
