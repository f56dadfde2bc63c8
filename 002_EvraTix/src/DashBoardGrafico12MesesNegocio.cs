/*
 * Builds and stores monthly dashboard rows per portfolio (DashBoardGrafico12Meses) holding
 * Creditorios, Vencidos, Pdd and Patrimonio, and reads them back by date range. Processar first
 * calls Deletar to clear the rows for the same twelve month dates. It then either fills them from
 * the portfolio's own figures or, for a consolidated portfolio, hands off to ProcessarConsolidado,
 * which sums the figures of each linked portfolio. The ViaCarga methods follow the same path for
 * the query month alone. Every row is written through Criar, whose returned error message the
 * processing methods turn into an InvalidOperationException. Each processing method and its
 * matching delete build their date lists the same way, so the two must be changed together.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Dashboards;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTix
{
    public class DashBoardGrafico12MesesNegocio : IDisposable
    {
        /// <summary>
        /// Used only by the delete methods, which run SQL through SATDao instead of the repository.
        /// </summary>
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();
        private readonly Repositorio<DashBoardGrafico12Meses> _repositorio;

        public DashBoardGrafico12MesesNegocio()
        {
            _repositorio = new Repositorio<DashBoardGrafico12Meses>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<DashBoardGrafico12Meses> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public IEnumerable<DashBoardGrafico12Meses> ListarPorData(DateTime data)
        {
            // Both bounds are inclusive, so the range holds the given day and the same day one
            // year earlier; rows of every portfolio are returned.
            DateTime dataInicial = data.AddYears(-1);

            return _repositorio.Get(x => x.DataPosicao >= dataInicial && x.DataPosicao <= data);
        }

        public IEnumerable<DashBoardGrafico12Meses> ListarPorIdCarteiraData(int idCarteira, DateTime data)
        {
            DateTime dataInicial = data.AddYears(-1);            

            // Same inclusive one-year window as ListarPorData, narrowed to one portfolio and
            // materialised with ToList.
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataPosicao >= dataInicial && x.DataPosicao <= data).ToList();
        }

        public IEnumerable<DashBoardGrafico12Meses> ListarPorIdCarteiraData(int idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataPosicao >= dataInicio && x.DataPosicao <= dataFim).ToList();
        }

        public void Processar(int idCarteira, DateTime dataConsulta)
        {
            // Clearing first lets a rerun for the same portfolio and month replace the rows
            // instead of adding a second set; it runs before the consolidated branch because
            // ProcessarConsolidado deletes nothing itself.
            Deletar(idCarteira, dataConsulta);

            var carteiraNegocio = new CarteiraNegocio();
            CarteiraModel carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(idCarteira);

            // A consolidated portfolio stores, under its own Id, sums over its linked portfolios
            // instead of its own figures.
            if (carteira.IsCarteiraConsolidada())
            {
                ProcessarConsolidado(idCarteira, dataConsulta);
                return;
            }

            var negocio = new DashBoardNegocio();
            var negocioData = new DatasNegocio();
            // The first of the query month plus one month minus one day is that month's last
            // calendar day, e.g. a query on the 15th of a 30-day month gives the 30th.
            DateTime primeiraData = new DateTime(dataConsulta.Year, dataConsulta.Month, 1).AddMonths(1).AddDays(-1);
            // The query month and the eleven before it. AddMonths keeps the day number only where
            // the target month has it, so starting from a 28-day February every earlier entry
            // falls on the 28th of its month.
            var datasBase = new List<DateTime>
            {
                primeiraData, primeiraData.AddMonths(-1), primeiraData.AddMonths(-2), primeiraData.AddMonths(-3), primeiraData.AddMonths(-4), primeiraData.AddMonths(-5)
                , primeiraData.AddMonths(-6), primeiraData.AddMonths(-7), primeiraData.AddMonths(-8), primeiraData.AddMonths(-9), primeiraData.AddMonths(-10), primeiraData.AddMonths(-11)
            };

            var datas = new List<DateTime>();
            foreach (var data in datasBase)
            {
                // Each base date is replaced by what RetornaUltimoDiaUtilMes returns for it; these
                // are the DataPosicao values stored here and the ones Deletar removes.
                datas.Add(negocioData.RetornaUltimoDiaUtilMes(data));
            }

            var retorno = new List<DashBoardGrafico12Meses>();
            // Ascending order, so rows are built and written oldest month first.
            foreach (var data in datas.OrderBy(x => x.Date))
            {
                // Latest processing day found for that month; null means the month's values stay
                // zero.
                DateTime? ultimaDataProcessamento = new PosicaoNegocio().ConnsultaUltimoDiaProcessamentoMes(data, idCarteira.ToString());
                if (ultimaDataProcessamento.HasValue)
                {
                    // Caps the day at dataConsulta, so the query month is read as of the query day
                    // and never from a later processing.
                    if (ultimaDataProcessamento.Value > dataConsulta)
                        ultimaDataProcessamento = dataConsulta;
                }

                decimal creditorio = 0;
                decimal vencidos = 0;
                decimal pdd = 0;
                if (ultimaDataProcessamento.HasValue)
                {
                    creditorio = negocio.ConsultaCreditorio(idCarteira.ToString(), ultimaDataProcessamento.Value).Valor;
                    vencidos = negocio.ConsultaVencidos(idCarteira.ToString(), ultimaDataProcessamento.Value).Valor;
                    pdd = negocio.ConsultaPDD(idCarteira.ToString(), ultimaDataProcessamento.Value).Valor;
                }

                var itemInserir = new DashBoardGrafico12Meses
                {
                    DataPosicao = data,
                    Creditorios = creditorio,
                    Vencidos = vencidos,
                    Pdd = pdd,
                    IdCarteira = idCarteira
                };

                bool hasPAS = false;
                // Patrimonio comes from the portfolio's CodigoPas only when the portfolio Id is
                // not 0, CodigoPas is positive, a processing day exists and the query returns a
                // non-null value above zero.
                if (idCarteira.ToString() != "0")
                {
                    if (carteira.CodigoPas > 0 && ultimaDataProcessamento.HasValue)
                    {
                        var valorCarteiraPas = new DashBoardNegocio().ConsultaPatrimonioCarteira(carteira.CodigoPas.ToString(), ultimaDataProcessamento.Value, 1);
                        if (valorCarteiraPas != null)
                        {
                            if (valorCarteiraPas.Valor > 0)
                            {
                                itemInserir.Patrimonio = valorCarteiraPas.Valor;
                                hasPAS = true;
                            }
                        }
                    }
                }

                if (!hasPAS)
                {
                    // Fallback: Patrimonio equals Creditorios, e.g. a PAS query returning 0 or
                    // null leaves Patrimonio at the receivables amount.
                    itemInserir.Patrimonio = itemInserir.Creditorios;
                }

                retorno.Add(itemInserir);
            }

            // Each row goes through Criar, which commits it on its own and turns any error into a
            // returned message; a non-empty message is raised here.
            foreach (var item in retorno)
            {
                var erro = Criar(item);
                if (!string.IsNullOrEmpty(erro))
                    throw new InvalidOperationException(erro);
            }
        }

        /// <summary>
        /// Uses the same twelve dates as Processar, but sums the figures over
        /// carteira.CarteirasVinculadas; when called directly it writes without deleting first, so
        /// rows already stored for those dates remain.
        /// </summary>
        public void ProcessarConsolidado(int idCarteira, DateTime dataConsulta)
        {
            CarteiraModel carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(idCarteira);

            var negocio = new DashBoardNegocio();
            var negocioData = new DatasNegocio();
            DateTime primeiraData = new DateTime(dataConsulta.Year, dataConsulta.Month, 1).AddMonths(1).AddDays(-1);
            var datasBase = new List<DateTime>
            {
                primeiraData, primeiraData.AddMonths(-1), primeiraData.AddMonths(-2), primeiraData.AddMonths(-3), primeiraData.AddMonths(-4), primeiraData.AddMonths(-5)
                , primeiraData.AddMonths(-6), primeiraData.AddMonths(-7), primeiraData.AddMonths(-8), primeiraData.AddMonths(-9), primeiraData.AddMonths(-10), primeiraData.AddMonths(-11)
            };

            var datas = new List<DateTime>();
            foreach (var data in datasBase)
            {
                datas.Add(negocioData.RetornaUltimoDiaUtilMes(data));
            }

            var retorno = new List<DashBoardGrafico12Meses>();
            foreach (var data in datas.OrderBy(x => x.Date))
            {
                var itemInserir = new DashBoardGrafico12Meses
                {
                    DataPosicao = data,
                    IdCarteira = idCarteira
                };

                decimal creditorio = 0;
                decimal vencidos = 0;
                decimal pdd = 0;
                decimal patrimonio = 0;

                foreach (var carteiraVinculada in carteira.CarteirasVinculadas)
                {
                    // Each linked portfolio gets its own latest processing day in that month,
                    // capped at dataConsulta, so linked portfolios may be read as of different
                    // days.
                    DateTime? ultimaDataProcessamento = new PosicaoNegocio().ConnsultaUltimoDiaProcessamentoMes(data, carteiraVinculada.Id.ToString());
                    if (ultimaDataProcessamento.HasValue)
                    {
                        if (ultimaDataProcessamento.Value > dataConsulta)
                            ultimaDataProcessamento = dataConsulta;
                    }

                    // Kept apart from the running sum so the Patrimonio fallback for this linked
                    // portfolio adds only its own receivables.
                    decimal creditorioLocal = 0;
                    if (ultimaDataProcessamento.HasValue)
                    {
                        creditorioLocal = negocio.ConsultaCreditorio(carteiraVinculada.Id.ToString(), ultimaDataProcessamento.Value).Valor;
                        creditorio += creditorioLocal;
                        vencidos += negocio.ConsultaVencidos(carteiraVinculada.Id.ToString(), ultimaDataProcessamento.Value).Valor;
                        pdd += negocio.ConsultaPDD(carteiraVinculada.Id.ToString(), ultimaDataProcessamento.Value).Valor;
                    }

                    bool hasPAS = false;
                    // The non-zero check is on the consolidated Id, while CodigoPas comes from the
                    // linked portfolio.
                    if (idCarteira.ToString() != "0")
                    {
                        if (carteiraVinculada.CodigoPas > 0 && ultimaDataProcessamento.HasValue)
                        {
                            var valorCarteiraPas = new DashBoardNegocio().ConsultaPatrimonioCarteira(carteiraVinculada.CodigoPas.ToString(), ultimaDataProcessamento.Value, 1);
                            if (valorCarteiraPas != null)
                            {
                                if (valorCarteiraPas.Valor > 0)
                                {
                                    patrimonio += valorCarteiraPas.Valor;
                                    hasPAS = true;
                                }
                            }
                        }
                    }

                    if (!hasPAS)
                    {
                        // Example: linked A with a PAS value of 100 and receivables of 70, plus
                        // linked B with no PAS value and receivables of 40, gives Creditorios 110
                        // and Patrimonio 140.
                        patrimonio += creditorioLocal;
                    }
                }

                itemInserir.Creditorios = creditorio;
                itemInserir.Pdd = pdd;
                itemInserir.Patrimonio = patrimonio;
                itemInserir.Vencidos = vencidos;

                retorno.Add(itemInserir);
            }

            // As in Processar, each row commits on its own, so rows written before a failing one
            // stay stored.
            foreach (var item in retorno)
            {
                var erro = Criar(item);
                if (!string.IsNullOrEmpty(erro))
                    throw new InvalidOperationException(erro);
            }
        }

        /// <summary>
        /// Shared by every processing method; a new Guid replaces any the row had, and each call
        /// commits separately.
        /// </summary>
        public string Criar(DashBoardGrafico12Meses model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorio.Adicionar(model, true);
                _repositorio.Commit();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Same contract as Criar, with an empty string on success and the exception message on
        /// failure, but the Guid is left as it is.
        /// </summary>
        public string Atualizar(DashBoardGrafico12Meses model)
        {
            try
            {
                _repositorio.Atualizar(model);
                _repositorio.Commit();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Must produce the same dates as Processar and ProcessarConsolidado so that it removes
        /// exactly the rows they write; it opens a new SATDao for each of the twelve dates.
        /// </summary>
        public void Deletar(int idCarteira, DateTime dataConsulta)
        {
            DateTime primeiraData = new DateTime(dataConsulta.Year, dataConsulta.Month, 1).AddMonths(1).AddDays(-1);
            var datasBase = new List<DateTime>
            {
                primeiraData, primeiraData.AddMonths(-1), primeiraData.AddMonths(-2), primeiraData.AddMonths(-3), primeiraData.AddMonths(-4), primeiraData.AddMonths(-5)
                , primeiraData.AddMonths(-6), primeiraData.AddMonths(-7), primeiraData.AddMonths(-8), primeiraData.AddMonths(-9), primeiraData.AddMonths(-10), primeiraData.AddMonths(-11)
            };
            var negocioData = new DatasNegocio();
            var datas = datasBase.Select(data => negocioData.RetornaUltimoDiaUtilMes(data)).ToList();

            foreach (var dataProcessar in datas)
            {
                using (var dao = new SATDao(ConnectionStringSat))
                {
                    // Dates are formatted with ConvertDateSQL and matched for equality against
                    // DataPosicao.
                    string sql = string.Format(@"delete from DashBoardGrafico12Meses where IdCarteira = {0} and DataPosicao = '{1}'", idCarteira, dataProcessar.ConvertDateSQL());
                    dao.Executar(sql, ConnectionStringSat);
                }
            }
        }

        /// <summary>
        /// Single-month variant of Processar: it deletes and rebuilds only the row for the query
        /// month.
        /// </summary>
        public async Task ProcessarViaCarga(int idCarteira, DateTime dataConsulta)
        {
            try
            {
                DeletarViaCarga(idCarteira, dataConsulta);

                var carteiraNegocio = new CarteiraNegocio();
                CarteiraModel carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(idCarteira);

                if (carteira.IsCarteiraConsolidada())
                {
                    ProcessarConsolidadoViaCarga(idCarteira, dataConsulta);
                    return;
                }

                var negocio = new DashBoardNegocio();
                var negocioData = new DatasNegocio();
                DateTime primeiraData = new DateTime(dataConsulta.Year, dataConsulta.Month, 1).AddMonths(1).AddDays(-1);
                var datasBase = new List<DateTime>
                {
                    primeiraData
                };

                var datas = new List<DateTime>();
                foreach (var data in datasBase)
                {
                    datas.Add(negocioData.RetornaUltimoDiaUtilMes(data));
                }

                var retorno = new List<DashBoardGrafico12Meses>();
                foreach (var data in datas.OrderBy(x => x.Date))
                {
                    DateTime? ultimaDataProcessamento = new PosicaoNegocio().ConnsultaUltimoDiaProcessamentoMes(data, idCarteira.ToString());
                    if (ultimaDataProcessamento.HasValue)
                    {
                        if (ultimaDataProcessamento.Value > dataConsulta)
                            ultimaDataProcessamento = dataConsulta;
                    }

                    decimal creditorio = 0;
                    decimal vencidos = 0;
                    decimal pdd = 0;
                    if (ultimaDataProcessamento.HasValue)
                    {
                        creditorio = negocio.ConsultaCreditorio(idCarteira.ToString(), ultimaDataProcessamento.Value).Valor;
                        vencidos = negocio.ConsultaVencidos(idCarteira.ToString(), ultimaDataProcessamento.Value).Valor;
                        // Unlike Processar, Pdd here comes from ConsultaValoresPdd and is read for
                        // the month date rather than the capped processing day, though still only
                        // when a processing day exists.
                        pdd = new DashBoardNegocio().ConsultaValoresPdd(idCarteira.ToString(), data).Valor;
                    }

                    var itemInserir = new DashBoardGrafico12Meses
                    {
                        DataPosicao = data,
                        Creditorios = creditorio,
                        Vencidos = vencidos,
                        Pdd = pdd,
                        IdCarteira = idCarteira
                    };

                    bool hasPAS = false;
                    if (idCarteira.ToString() != "0")
                    {
                        if (carteira.CodigoPas > 0 && ultimaDataProcessamento.HasValue)
                        {
                            var valorCarteiraPas = new DashBoardNegocio().ConsultaPatrimonioCarteira(carteira.CodigoPas.ToString(), ultimaDataProcessamento.Value, 1);
                            if (valorCarteiraPas != null)
                            {
                                if (valorCarteiraPas.Valor > 0)
                                {
                                    itemInserir.Patrimonio = valorCarteiraPas.Valor;
                                    hasPAS = true;
                                }
                            }
                        }
                    }

                    if (!hasPAS)
                    {
                        itemInserir.Patrimonio = itemInserir.Creditorios;
                    }

                    retorno.Add(itemInserir);
                }

                foreach (var item in retorno)
                {
                    var erro = Criar(item);
                    if (!string.IsNullOrEmpty(erro))
                        throw new InvalidOperationException(erro);
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Removes the one row that ProcessarViaCarga and ProcessarConsolidadoViaCarga write, so
        /// its date must be computed the same way as theirs.
        /// </summary>
        public void DeletarViaCarga(int idCarteira, DateTime dataConsulta)
        {
            DateTime primeiraData = new DateTime(dataConsulta.Year, dataConsulta.Month, 1).AddMonths(1).AddDays(-1);
            var datasBase = new List<DateTime>
            {
                primeiraData
            };
            var negocioData = new DatasNegocio();
            var datas = datasBase.Select(data => negocioData.RetornaUltimoDiaUtilMes(data)).ToList();

            foreach (var dataProcessar in datas)
            {
                using (var dao = new SATDao(ConnectionStringSat))
                {
                    string sql = string.Format(@"delete from DashBoardGrafico12Meses where IdCarteira = {0} and DataPosicao = '{1}'", idCarteira, dataProcessar.ConvertDateSQL());
                    dao.Executar(sql, ConnectionStringSat);
                }
            }
        }

        /// <summary>
        /// Single-month variant of ProcessarConsolidado; it sums the linked portfolios with
        /// ConsultaPDD on the capped day, not ConsultaValoresPdd, and deletes nothing first.
        /// </summary>
        public void ProcessarConsolidadoViaCarga(int idCarteira, DateTime dataConsulta)
        {
            CarteiraModel carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(idCarteira);

            var negocio = new DashBoardNegocio();
            var negocioData = new DatasNegocio();
            DateTime primeiraData = new DateTime(dataConsulta.Year, dataConsulta.Month, 1).AddMonths(1).AddDays(-1);
            var datasBase = new List<DateTime>
            {
                primeiraData
            };

            var datas = new List<DateTime>();
            foreach (var data in datasBase)
            {
                datas.Add(negocioData.RetornaUltimoDiaUtilMes(data));
            }

            var retorno = new List<DashBoardGrafico12Meses>();
            foreach (var data in datas.OrderBy(x => x.Date))
            {
                var itemInserir = new DashBoardGrafico12Meses
                {
                    DataPosicao = data,
                    IdCarteira = idCarteira
                };

                decimal creditorio = 0;
                decimal vencidos = 0;
                decimal pdd = 0;
                decimal patrimonio = 0;

                foreach (var carteiraVinculada in carteira.CarteirasVinculadas)
                {
                    DateTime? ultimaDataProcessamento = new PosicaoNegocio().ConnsultaUltimoDiaProcessamentoMes(data, carteiraVinculada.Id.ToString());
                    if (ultimaDataProcessamento.HasValue)
                    {
                        if (ultimaDataProcessamento.Value > dataConsulta)
                            ultimaDataProcessamento = dataConsulta;
                    }

                    decimal creditorioLocal = 0;
                    if (ultimaDataProcessamento.HasValue)
                    {
                        creditorioLocal = negocio.ConsultaCreditorio(carteiraVinculada.Id.ToString(), ultimaDataProcessamento.Value).Valor;
                        creditorio += creditorioLocal;
                        vencidos += negocio.ConsultaVencidos(carteiraVinculada.Id.ToString(), ultimaDataProcessamento.Value).Valor;
                        pdd += negocio.ConsultaPDD(carteiraVinculada.Id.ToString(), ultimaDataProcessamento.Value).Valor;
                    }

                    bool hasPAS = false;
                    if (idCarteira.ToString() != "0")
                    {
                        if (carteiraVinculada.CodigoPas > 0 && ultimaDataProcessamento.HasValue)
                        {
                            var valorCarteiraPas = new DashBoardNegocio().ConsultaPatrimonioCarteira(carteiraVinculada.CodigoPas.ToString(), ultimaDataProcessamento.Value, 1);
                            if (valorCarteiraPas != null)
                            {
                                if (valorCarteiraPas.Valor > 0)
                                {
                                    patrimonio += valorCarteiraPas.Valor;
                                    hasPAS = true;
                                }
                            }
                        }
                    }

                    if (!hasPAS)
                    {
                        patrimonio += creditorioLocal;
                    }
                }

                itemInserir.Creditorios = creditorio;
                itemInserir.Pdd = pdd;
                itemInserir.Patrimonio = patrimonio;
                itemInserir.Vencidos = vencidos;

                retorno.Add(itemInserir);
            }

            foreach (var item in retorno)
            {
                var erro = Criar(item);
                if (!string.IsNullOrEmpty(erro))
                    throw new InvalidOperationException(erro);
            }
        }
    }
}
