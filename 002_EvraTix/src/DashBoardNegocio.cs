/*
 * Builds the figures behind a portfolio dashboard and a per-portfolio limit monitor. Most public
 * methods pass a portfolio identifier and a date, formatted by DateTimeUtils.ConvertDateSQL, to a
 * named query run through SATDao, and return either the first row or the whole list. Methods that
 * resolve a portfolio id go through CarteiraNegocio. A child portfolio, or the value meaning no
 * portfolio, is queried directly. A grouped portfolio is answered by one "Lista" query over its
 * linked ids joined with commas, or by running the single query once per linked portfolio and
 * combining the results. ConsultaMonitoramento combines several of these results with period
 * limits and an alert percentage to rate each portfolio Enquadrado, Alerta or Desenquadrado. The
 * concentration report methods hand their work to RelatorioConcentracaoNegocio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ALROREN.Model;
using Atlas.Rec.Utils.Utils;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using ALROREN.Model.ViewModel;
using Newtonsoft.Json;

namespace EvraTix
{
    /// <summary>
    /// Query methods open their own SATDao inside a using block. An instance therefore holds no
    /// open connection between calls, and its methods can be called in any order.
    /// </summary>
    public class DashBoardNegocio : IDisposable
    {
        /// <summary>
        /// Connection string for every SATDao query in this class except the three position
        /// methods, which use connStrPAS.
        /// </summary>
        private string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();
        /// <summary>
        /// Connection string for the PosicaoCarteiraDia and PosicaoListaCarteiraDia queries. When
        /// it is empty, those methods skip the query and return a new, empty QuadroResumoModel.
        /// </summary>
        private string connStrPAS = ConnectionStringHelper.GetAtlasPASConnectionString();
        /// <summary>
        /// Entity repository whose Context is read only by ConsultaMonitoramento, to load
        /// DadosRecCalculado rows; the other query methods use SATDao instead.
        /// </summary>
        private readonly Repositorio<DadosRecCalculadoModel> _repositorio;

        /// <summary>
        /// Each instance builds its own repository. The DashBoardNegocio instances created inside
        /// ConsultaMonitoramento and the GetDados helpers therefore each build another one.
        /// </summary>
        public DashBoardNegocio()
        {
            _repositorio = new Repositorio<DadosRecCalculadoModel>();
        }
        /// <summary>
        /// Blanks connStr only; connStrPAS and the repository are left as they are.
        /// </summary>
        public void Dispose()
        {
            connStr = string.Empty;
        }

        /// <summary>
        /// Runs the DashBoard query with tipo, portfolio and the formatted date, and returns the
        /// first row, or null when there is none. The body contains no await, so the query has
        /// already finished when the task is handed back. ConsultaMonitoramento calls it with tipo
        /// "0" and "3" and reads .Result.
        /// </summary>
        public async Task<QuadroResumoModel> DashBoard(string tipo, string portfolio, DateTime dataConsulta)
        {
            using (var dao = new SATDao(connStr))
            {
                var result = dao.Consulta<QuadroResumoModel>("DashBoard", new string[]
                {
                        tipo,
                        portfolio,
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                }).FirstOrDefault();

                return result;
            }
        }

        /// <summary>
        /// Returns the first ConsultaCreditorio row for the portfolio and date, or null when the
        /// query yields no rows. A model with Valor 0 comes back only when Consulta itself returns
        /// null.
        /// </summary>
        public QuadroResumoModel ConsultaCreditorio(string carteira, DateTime dataConsulta)
        {
            using (var dao = new SATDao(connStr))
            {
                var result = dao.Consulta<QuadroResumoModel>("ConsultaCreditorio", new string[]
                {
                    carteira,
                    DateTimeUtils.ConvertDateSQL(dataConsulta)
                });

                return result != null ? result.FirstOrDefault() : new QuadroResumoModel { Valor = 0 };
            }
        }

        /// <summary>
        /// Same contract as ConsultaCreditorio for the ConsultaVencidos query: first row, null on
        /// no rows, and a Valor 0 model only when Consulta returns null.
        /// </summary>
        public QuadroResumoModel ConsultaVencidos(string carteira, DateTime dataConsulta)
        {
            using (var dao = new SATDao(connStr))
            {
                var result = dao.Consulta<QuadroResumoModel>("ConsultaVencidos", new string[]
                {
                    carteira,
                    DateTimeUtils.ConvertDateSQL(dataConsulta)
                });

                return result != null ? result.FirstOrDefault() : new QuadroResumoModel { Valor = 0 };
            }
        }

        /// <summary>
        /// Same contract as ConsultaCreditorio for the ConsultaPDD query.
        /// </summary>
        public QuadroResumoModel ConsultaPDD(string carteira, DateTime dataConsulta)
        {
            using (var dao = new SATDao(connStr))
            {
                var result = dao.Consulta<QuadroResumoModel>("ConsultaPDD", new string[]
                {
                        carteira,
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                });

                return result != null ? result.FirstOrDefault() : new QuadroResumoModel { Valor = 0 };
            }
        }

        /// <summary>
        /// Reads the day's portfolio position from the PAS database. tipoBusca is sent as text, "1"
        /// by default, and ConsultaMonitoramento passes 2. Without a PAS connection string the
        /// result is a new empty model. With a connection but no row, FirstOrDefault makes the
        /// result null.
        /// </summary>
        public QuadroResumoModel ConsultaPatrimonioCarteira(string carteira, DateTime dataConsulta, int tipoBusca = 1)
        {
            QuadroResumoModel resut = new QuadroResumoModel();
            if (connStrPAS != "") 
            { 
                using (var dao = new SATDao(connStrPAS))
                {
                    resut = dao.Consulta<QuadroResumoModel>("PosicaoCarteiraDia", new string[]
                    {
                        carteira,
                        DateTimeUtils.ConvertDateSQL(dataConsulta),
                        tipoBusca.ToString()}).FirstOrDefault();
                }
            }
            return resut;
        }

        /// <summary>
        /// Runs the same PosicaoCarteiraDia query for the current local moment from DateTime.Now,
        /// with search type "2" fixed. The empty-connection and no-row outcomes match
        /// ConsultaPatrimonioCarteira.
        /// </summary>
        public QuadroResumoModel ConsultaUltimoPatrimonioCarteira(string carteira)
        {
            DateTime dtConsultau = DateTime.Now;
            QuadroResumoModel resut = new QuadroResumoModel();
            if (connStrPAS != "") 
            { 
                using (var dao = new SATDao(connStrPAS))
                {
                    resut = dao.Consulta<QuadroResumoModel>("PosicaoCarteiraDia", new string[]
                    {
                        carteira,
                        DateTimeUtils.ConvertDateSQL(dtConsultau),
                        "2"
                    }).FirstOrDefault();
                }
            }

            return resut;
        }

        /// <summary>
        /// Reads the combined PAS position of several portfolios for one date through the
        /// PosicaoListaCarteiraDia query.
        /// </summary>
        public QuadroResumoModel ConsultaPatrimonioListaCarteiras(IEnumerable<string> carteiras, DateTime dataConsulta)
        {
            // With no portfolio codes the result is empty. The codes are sent as a single
            // comma-separated argument, e.g. "12,34".
            if (!carteiras.Any()) return new QuadroResumoModel();
            // Aggregate without a seed throws InvalidOperationException on an empty sequence,
            // which is why the Any check has to come first.
            var carteirasConcat = carteiras.Aggregate((i, j) => i + "," + j);
            QuadroResumoModel result = new QuadroResumoModel();

            // Without a PAS connection, the empty model created above is returned. Otherwise the
            // result is the first row, or null when the query gives none.
            if (connStrPAS != "") { 
                using (var dao = new SATDao(connStrPAS))
                {
                    result = dao.Consulta<QuadroResumoModel>("PosicaoListaCarteiraDia", new string[]
                    {
                        carteirasConcat,
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    }).FirstOrDefault();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first ConsultaDireitosCreditorios row, or null; there is no fallback model
        /// in this method.
        /// </summary>
        public QuadroResumoModel ConsultaDireitosCreditorios(string carteira, DateTime dataConsulta)
        {
            using (var dao = new SATDao(connStr))
            {
                return dao.Consulta<QuadroResumoModel>("ConsultaDireitosCreditorios", new string[]
                {
                    carteira,
                    DateTimeUtils.ConvertDateSQL(dataConsulta)
                }).FirstOrDefault();
            }
        }

        /// <summary>
        /// An empty sequence returns an empty model without touching the database. Otherwise the
        /// codes reach ConsultaDireitosCreditoriosPorLista as one comma-joined argument, so two
        /// codes "7" and "8" arrive as "7,8".
        /// </summary>
        public QuadroResumoModel ConsultaDireitosCreditoriosLista(IEnumerable<string> carteiras, DateTime dataConsulta)
        {
            if (!carteiras.Any()) return new QuadroResumoModel();
            var carteirasConcat = carteiras.Aggregate((i, j) => i + "," + j);
            using (var dao = new SATDao(connStr))
            {
                return dao.Consulta<QuadroResumoModel>("ConsultaDireitosCreditoriosPorLista", new string[]
                {
                        carteirasConcat,
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                }).FirstOrDefault();
            }
        }

        /// <summary>
        /// First ConsultaVencidosNaoPagos row for one portfolio and date, or null.
        /// </summary>
        public QuadroResumoModel ConsultaVencidosNaoPagos(string carteira, DateTime dataConsulta)
        {
            using (var dao = new SATDao(connStr))
            {
                return dao.Consulta<QuadroResumoModel>("ConsultaVencidosNaoPagos", new string[]
                {
                    carteira,
                    DateTimeUtils.ConvertDateSQL(dataConsulta)
                }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Multi-portfolio form of ConsultaVencidosNaoPagos: an empty input returns an empty model,
        /// and otherwise the codes are joined with commas into one argument.
        /// </summary>
        public QuadroResumoModel ConsultaVencidosNaoPagosLista(IEnumerable<string> carteiras, DateTime dataConsulta)
        {
            if (!carteiras.Any()) return new QuadroResumoModel();
            var carteirasConcat = carteiras.Aggregate((i, j) => i + "," + j);
            using (var dao = new SATDao(connStr))
            {
                return dao.Consulta<QuadroResumoModel>("ConsultaVencidosNaoPagosLista", new string[]
                {
                        carteirasConcat,
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                }).FirstOrDefault();
            }
        }

        /// <summary>
        /// First ConsultaDadosPdd row for one portfolio and date, or null.
        /// </summary>
        public QuadroResumoModel ConsultaValoresPdd(string carteira, DateTime dataConsulta)
        {
            using (var dao = new SATDao(connStr))
            {
                return dao.Consulta<QuadroResumoModel>("ConsultaDadosPdd", new string[]
                {
                    carteira,
                    DateTimeUtils.ConvertDateSQL(dataConsulta)
                }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Multi-portfolio form of ConsultaValoresPdd, with the same empty-input guard and comma
        /// join as the other list methods.
        /// </summary>
        public QuadroResumoModel ConsultaValoresPddLista(IEnumerable<string> carteiras, DateTime dataConsulta)
        {
            if (!carteiras.Any()) return new QuadroResumoModel();
            var carteirasConcat = carteiras.Aggregate((i, j) => i + "," + j);
            using (var dao = new SATDao(connStr))
            {
                return dao.Consulta<QuadroResumoModel>("ConsultaDadosPddLista", new string[]
                {
                        carteirasConcat,
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Lists the ConsultaMaioresPortfolios rows for the date. A null from Consulta becomes an
        /// empty list, so callers can enumerate the result without a null check.
        /// </summary>
        public IEnumerable<QuadroPortfoliosDTO> ConsultaQuadroPortfolios(DateTime dataConsulta)
        {
            using (var dao = new SATDao(connStr))
            {
                return dao.Consulta<QuadroPortfoliosDTO>("ConsultaMaioresPortfolios", new string[] {
                    DateTimeUtils.ConvertDateSQL(dataConsulta)
                    })
                    ?? new List<QuadroPortfoliosDTO>();
            }
        }

        /// <summary>
        /// Loads ConsultaMaioresPortfoliosGeral with no parameters. It then fills PcTotal on every
        /// row with that row's share of TotalCarteira summed over all returned rows, in percent,
        /// rounded to two decimal places.
        /// </summary>
        public IEnumerable<QuadroPortfoliosDTO> ConsultaQuadroPortfoliosGeral()
        {
            var retorno = new List<QuadroPortfoliosDTO>();

            using (var dao = new SATDao(connStr))
            {
                var result = dao.Consulta<QuadroPortfoliosDTO>("ConsultaMaioresPortfoliosGeral") ?? new List<QuadroPortfoliosDTO>();
                retorno.AddRange(result);
            }

            // Rows are visited through their date groups, but somaTotal spans every date, so each
            // PcTotal is a share of the grand total. Example: rows of 300 and 700 give 30 and 70,
            // whatever their dates.
            var datas = retorno.Select(x => x.Data).Distinct();
            var somaTotal = retorno.Sum(x => x.TotalCarteira);

            foreach (var data in datas)
            {
                var distribuicaoPorData = retorno.Where(x => x.Data == data);

                foreach (var item in distribuicaoPorData)
                {
                    // A zero grand total sets every PcTotal to 0 instead of dividing by zero.
                    item.PcTotal = somaTotal == 0 ? 0 : Math.Round(item.TotalCarteira / somaTotal * 100, 2);
                }
            }

            return retorno;
        }

        /// <summary>
        /// porfolio Id da carteira switch
        /// </summary>
        public IEnumerable<QuadroCedentesDTO> ConsultaQuadroCedente(DateTime dataConsulta, int portfolio)
        {
            // portfolio 0 leaves carteira null and carteiraFilha true, so the direct
            // ConsultaCedente query runs with "0". Any other id loads the portfolio together with
            // its linked portfolios, and IsCarteiraFilha chooses between the direct query and the
            // linked-list query below.
            CarteiraModel carteira = null;
            var carteiraFilha = true;
            if (portfolio != 0)
            {
                var carteiraNegocio = new CarteiraNegocio();
                carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(portfolio);
                carteiraFilha = carteira.IsCarteiraFilha();
            }

            if (carteiraFilha)
            {
                using (var dao = new SATDao(connStr))
                {
                    var result = dao.Consulta<QuadroCedentesDTO>("ConsultaCedente", new string[] {
                    DateTimeUtils.ConvertDateSQL(dataConsulta),
                    portfolio.ToString()
                    });

                    // A null Consulta result becomes an empty list, so the steps below always work
                    // on a real sequence.
                    if (result is null) return new List<QuadroCedentesDTO>();

                    // Rows come back exactly as the query ordered them unless a row named exactly
                    // "Outros" exists. In that case the named rows are sorted by Valor descending,
                    // with ties broken by Nome, and "Outros" is appended last; it is dropped when
                    // its Valor is 0.
                    var outro = result.FirstOrDefault(x => x.Nome == "Outros");

                    if (outro is null) return result;

                    var resultEnum = result.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);
                    var novoResult = new List<QuadroCedentesDTO>();
                    novoResult.AddRange(resultEnum);

                    if (outro.Valor != 0) novoResult.Add(outro);

                    // Ids are renumbered from 1 in the final order. Example: A 50, Outros 30, B 80
                    // becomes B=1, A=2, Outros=3; with Outros at 0 it becomes B=1, A=2.
                    int ordem = 1;
                    novoResult.ForEach(x => {
                        x.Id = ordem;
                        ordem++;
                    });

                    return novoResult;
                }
            }

            // For a grouped portfolio, the ids of its linked portfolios go to ConsultaCedenteLista
            // in one comma-joined argument; ids 4 and 9 give "4,9".
            var porfolioidsenum = carteira.CarteirasVinculadas.Select(x => x.Id.ToString());
            // A grouped portfolio with no linked portfolios gives an empty list.
            if (!porfolioidsenum.Any()) return new List<QuadroCedentesDTO>();
            var porfolioids = porfolioidsenum.Aggregate((i, j) => i + "," + j);
            var result2 = new List<QuadroCedentesDTO>();

            using (var dao = new SATDao(connStr))
            {
                result2.AddRange(dao.Consulta<QuadroCedentesDTO>("ConsultaCedenteLista",
                    new string[] {
                        DateTimeUtils.ConvertDateSQL(dataConsulta),
                        porfolioids
                    }));
            }

            // The combined rows are reordered around an exact "Outros" row in the same way as the
            // direct branch: the others are sorted by Valor descending then Nome, and Outros goes
            // last unless its Valor is 0.
            var outro2 = result2.FirstOrDefault(x => x.Nome == "Outros");

            if (outro2 is null) return result2;

            var resultEnum2 = result2.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);
            var novoResult2 = new List<QuadroCedentesDTO>();
            novoResult2.AddRange(resultEnum2);

            if (outro2.Valor != 0) novoResult2.Add(outro2);

            return novoResult2;
        }

        /// <summary>
        /// porfolio Id da carteira switch
        /// </summary>
        public IEnumerable<QuadroCedentesDTO> ConsultaQuadroSacado(DateTime dataConsulta, int portfolio, int quantidade = 9)
        {
            // Resolves the portfolio the same way ConsultaQuadroCedente does. quantidade, 9 by
            // default, is sent as the third argument to both ConsultaSacado and
            // ConsultaSacadoLista.
            CarteiraModel carteira = null;
            var carteiraFilha = true;
            if (portfolio != 0)
            {
                var carteiraNegocio = new CarteiraNegocio();
                carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(portfolio);
                carteiraFilha = carteira.IsCarteiraFilha();
            }

            if (carteiraFilha)
            {
                using (var dao = new SATDao(connStr))
                {
                    var result = dao.Consulta<QuadroCedentesDTO>("ConsultaSacado", new string[] {
                    DateTimeUtils.ConvertDateSQL(dataConsulta),
                    portfolio.ToString(),
                    quantidade.ToString()
                    });
                    // A null result becomes an empty list. When an exact "Outros" row exists, the
                    // other rows are ordered by Valor descending then Nome, Outros is placed last
                    // unless its Valor is 0, and Ids are renumbered from 1.
                    if (result is null) return new List<QuadroCedentesDTO>();

                    var outro = result.FirstOrDefault(x => x.Nome == "Outros");

                    if (outro is null) return result;

                    var resultEnum = result.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);
                    var novoResult = new List<QuadroCedentesDTO>();
                    novoResult.AddRange(resultEnum);

                    if (outro.Valor != 0) novoResult.Add(outro);

                    int ordem = 1;
                    novoResult.ForEach(x => {
                        x.Id = ordem;
                        ordem++;
                    });

                    return novoResult;
                }
            }
            // Grouped branch: the linked portfolio ids are comma-joined for ConsultaSacadoLista,
            // and a portfolio with no linked ones yields an empty list before any query runs.
            var result2 = new List<QuadroCedentesDTO>();
            var porfolioidsenum = carteira.CarteirasVinculadas.Select(x => x.Id.ToString());
            if (!porfolioidsenum.Any()) return new List<QuadroCedentesDTO>();
            var porfolioids = porfolioidsenum.Aggregate((i, j) => i + "," + j);

            using (var dao = new SATDao(connStr))
            {
                result2.AddRange(dao.Consulta<QuadroCedentesDTO>("ConsultaSacadoLista",
                    new string[] {
                        DateTimeUtils.ConvertDateSQL(dataConsulta),
                        porfolioids,
                        quantidade.ToString()
                    }));
            }

            // Applies the same reordering around an exact "Outros" row to the combined list.
            var outro2 = result2.FirstOrDefault(x => x.Nome == "Outros");

            if (outro2 is null) return result2;

            var resultEnum2 = result2.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);
            var novoResult2 = new List<QuadroCedentesDTO>();
            novoResult2.AddRange(resultEnum2);

            if (outro2.Valor != 0) novoResult2.Add(outro2);

            return novoResult2;
        }

        /// <summary>
        /// porfolio Id da carteira switch
        /// </summary>
        public IEnumerable<QuadroCedentesDTO> ConsultaQuadroSacadoComCoobrigacao(DateTime dataConsulta, int portfolio, int quantidade = 9)
        {
            // Uses the same portfolio routing and quantidade handling as ConsultaQuadroSacado,
            // against the ConsultaSacadoComCoobrigacao query for a child or no portfolio and
            // ConsultaSacadoListaComCoobrigacao for a grouped one.
            CarteiraModel carteira = null;
            var carteiraFilha = true;
            if (portfolio != 0)
            {
                var carteiraNegocio = new CarteiraNegocio();
                carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(portfolio);
                carteiraFilha = carteira.IsCarteiraFilha();
            }

            if (carteiraFilha)
            {
                using (var dao = new SATDao(connStr))
                {
                    var result = dao.Consulta<QuadroCedentesDTO>("ConsultaSacadoComCoobrigacao", new string[] {
                    DateTimeUtils.ConvertDateSQL(dataConsulta),
                    portfolio.ToString(),
                    quantidade.ToString()
                    });

                    if (result is null) return new List<QuadroCedentesDTO>();

                    // When an exact "Outros" row exists, the rest are sorted by Valor descending
                    // then Nome and Outros follows them, unless its Valor is 0.
                    var outro = result.FirstOrDefault(x => x.Nome == "Outros");

                    if (outro is null) return result;

                    var resultEnum = result.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);
                    var novoResult = new List<QuadroCedentesDTO>();
                    novoResult.AddRange(resultEnum);

                    if (outro.Valor != 0) novoResult.Add(outro);

                    return novoResult;
                }
            }

            // Grouped branch: one list query over the comma-joined linked ids, or an empty list
            // when there are none.
            var result2 = new List<QuadroCedentesDTO>();
            var porfolioidsenum = carteira.CarteirasVinculadas.Select(x => x.Id.ToString());
            if (!porfolioidsenum.Any()) return new List<QuadroCedentesDTO>();
            var porfolioids = porfolioidsenum.Aggregate((i, j) => i + "," + j);

            using (var dao = new SATDao(connStr))
            {
                result2.AddRange(dao.Consulta<QuadroCedentesDTO>("ConsultaSacadoListaComCoobrigacao",
                    new string[] {
                        DateTimeUtils.ConvertDateSQL(dataConsulta),
                        porfolioids,
                        quantidade.ToString()
                    }));
            }

            var outro2 = result2.FirstOrDefault(x => x.Nome == "Outros");

            if (outro2 is null) return result2;

            var resultEnum2 = result2.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);
            var novoResult2 = new List<QuadroCedentesDTO>();
            novoResult2.AddRange(resultEnum2);

            if (outro2.Valor != 0) novoResult2.Add(outro2);

            return novoResult2;
        }

        /// <summary>
        /// porfolio Id da carteira switch
        /// </summary>
        public IEnumerable<QuadroCedentesDTO> ConsultaCedente(DateTime dataConsulta, int portfolio, int quantidade = 9)
        {
            // Same routing as the other cedente and sacado tables, using ConsultaCedentePorGrupo
            // for a child or no portfolio and ConsultaCedentePorGrupoLista for a grouped one. The
            // monitor reaches it through GetDadosCedente for the Grupo Economico checks.
            CarteiraModel carteira = null;
            var carteiraFilha = true;
            if (portfolio != 0)
            {
                var carteiraNegocio = new CarteiraNegocio();
                carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(portfolio);
                carteiraFilha = carteira.IsCarteiraFilha();
            }

            if (carteiraFilha)
            {
                using (var dao = new SATDao(connStr))
                {
                    var result = dao.Consulta<QuadroCedentesDTO>("ConsultaCedentePorGrupo", new string[] {
                    DateTimeUtils.ConvertDateSQL(dataConsulta),
                    portfolio.ToString(),
                    quantidade.ToString()
                    });

                    // A null result becomes an empty list, and an exact "Outros" row is moved
                    // after the Valor-sorted rows, or dropped when it is 0.
                    if (result is null) return new List<QuadroCedentesDTO>();

                    var outro = result.FirstOrDefault(x => x.Nome == "Outros");

                    if (outro is null) return result;

                    var resultEnum = result.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);
                    var novoResult = new List<QuadroCedentesDTO>();
                    novoResult.AddRange(resultEnum);

                    if (outro.Valor != 0) novoResult.Add(outro);

                    return novoResult;
                }
            }

            // Grouped branch: joins the linked ids with commas, and returns an empty list when
            // there are none.
            var result2 = new List<QuadroCedentesDTO>();
            var porfolioidsenum = carteira.CarteirasVinculadas.Select(x => x.Id.ToString());
            if (!porfolioidsenum.Any()) return new List<QuadroCedentesDTO>();
            var porfolioids = porfolioidsenum.Aggregate((i, j) => i + "," + j);

            using (var dao = new SATDao(connStr))
            {
                result2.AddRange(dao.Consulta<QuadroCedentesDTO>("ConsultaCedentePorGrupoLista",
                    new string[] {
                        DateTimeUtils.ConvertDateSQL(dataConsulta),
                        porfolioids,
                        quantidade.ToString()
                    }));
            }

            // The combined rows get the same "Outros" reordering as the direct branch.
            var outro2 = result2.FirstOrDefault(x => x.Nome == "Outros");

            if (outro2 is null) return result2;

            var resultEnum2 = result2.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);
            var novoResult2 = new List<QuadroCedentesDTO>();
            novoResult2.AddRange(resultEnum2);

            if (outro2.Valor != 0) novoResult2.Add(outro2);

            return novoResult2;
        }

        /// <summary>
        /// portfolio arrives as text. "0" skips the portfolio lookup, and any other value must
        /// parse as an int, or int.Parse throws FormatException before any query runs.
        /// </summary>
        public IEnumerable<GraficoLinhaDTO> ConsultaEvolucaoInadimplencia(string portfolio, DateTime dataConsulta)
        {
            CarteiraModel carteira = null;
            var carteiraFilha = true;
            if (portfolio != "0")
            {
                var carteiraNegocio = new CarteiraNegocio();
                carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));
                carteiraFilha = carteira.IsCarteiraFilha();
            }

            // Child portfolio, or "0": EvolucaoInadimplencia runs with the id as given, and a null
            // result becomes an empty list.
            if (carteiraFilha)
            {
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<GraficoLinhaDTO>("EvolucaoInadimplencia", new string[]
                    {
                        $"{portfolio}",
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    }) ?? new List<GraficoLinhaDTO>();
                }
            }

            // Grouped portfolio: one EvolucaoInadimplenciaLista call over the comma-joined linked
            // ids, or an empty list when there are none.
            var porfolioidsenum = carteira.CarteirasVinculadas.Select(x => x.Id.ToString());
            if (!porfolioidsenum.Any()) return new List<GraficoLinhaDTO>();
            var porfolioids = porfolioidsenum.Aggregate((i, j) => i + "," + j);

            using (var dao = new SATDao(connStr))
            {
                return dao.Consulta<GraficoLinhaDTO>("EvolucaoInadimplenciaLista", new string[]
                {
                        porfolioids,
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                }) ?? new List<GraficoLinhaDTO>();
            }
        }

        /// <summary>
        /// Same routing as ConsultaEvolucaoInadimplencia, for the EvolucaoPDD and EvolucaoPDDLista
        /// queries.
        /// </summary>
        public IEnumerable<GraficoLinhaDTO> ConsultaEvolucaoPDD(string portfolio, DateTime dataConsulta)
        {
            CarteiraModel carteira = null;
            var carteiraFilha = true;
            if (portfolio != "0")
            {
                var carteiraNegocio = new CarteiraNegocio();
                carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));
                carteiraFilha = carteira.IsCarteiraFilha();
            }

            if (carteiraFilha)
            {
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<GraficoLinhaDTO>("EvolucaoPDD", new string[]
                    {
                        $"{portfolio}",
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    }) ?? new List<GraficoLinhaDTO>();
                }
            }

            var porfolioidsenum = carteira.CarteirasVinculadas.Select(x => x.Id.ToString());
            if (!porfolioidsenum.Any()) return new List<GraficoLinhaDTO>();
            var porfolioids = porfolioidsenum.Aggregate((i, j) => i + "," + j);

            using (var dao = new SATDao(connStr))
            {
                return dao.Consulta<GraficoLinhaDTO>("EvolucaoPDDLista", new string[]
                {
                        porfolioids,
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                }) ?? new List<GraficoLinhaDTO>();
            }
        }

        /// <summary>
        /// Passes the portfolio text to ConsultaPDDPorFaixa as given. No linked portfolios are
        /// resolved here, so a grouped portfolio id reaches the query unchanged.
        /// </summary>
        public IEnumerable<FaixaPDDPorFaixaDTO> ConsultaPDDPorFaixa(string portfolio, DateTime dataConsulta)
        {

            using (var dao = new SATDao(connStr))
            {
                return dao.Consulta<FaixaPDDPorFaixaDTO>("ConsultaPDDPorFaixa", new string[]
                {
                    $"{portfolio}",
                    DateTimeUtils.ConvertDateSQL(dataConsulta)
                }) ?? new List<FaixaPDDPorFaixaDTO>();
            }
        }

        /// <summary>
        /// "0" and child portfolios run ConsultaValorPresentePorTitulo once with the id as given.
        /// Any other value must parse as an int.
        /// </summary>
        public IEnumerable<GraficoTitulosDTO> ConsultaValorPresentePorTitulo(string portfolio, DateTime dataConsulta)
        {
            CarteiraModel carteira = null;
            var carteiraFilha = true;
            if (portfolio != "0")
            {
                var carteiraNegocio = new CarteiraNegocio();
                carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));
                carteiraFilha = carteira.IsCarteiraFilha();
            }

            if (carteiraFilha)
            {
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<GraficoTitulosDTO>("ConsultaValorPresentePorTitulo", new string[]
                    {
                        $"{portfolio}",
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    }) ?? new List<GraficoTitulosDTO>();
                }
            }

            // Grouped portfolio: the same single-portfolio query runs once for each linked
            // portfolio, each with its own SATDao, and the rows are concatenated in linked order.
            // A null result for one portfolio adds nothing, and no linked portfolios gives an
            // empty list.
            var ret = new List<GraficoTitulosDTO>();
            foreach (var item in carteira.CarteirasVinculadas)
            {
                using (var dao = new SATDao(connStr))
                {
                    ret.AddRange(dao.Consulta<GraficoTitulosDTO>("ConsultaValorPresentePorTitulo", new string[]
                {
                        item.Id.ToString(),
                    DateTimeUtils.ConvertDateSQL(dataConsulta)
                    }) ?? new List<GraficoTitulosDTO>());
                }
            }
            return ret;
        }

        /// <summary>
        /// For "0" and for a child portfolio, the result is the first TaxaMediaInadimplencia row,
        /// or null when the query returns none.
        /// </summary>
        public GraficoLinhaDTO ConsultaTaxaInadimplencia(string portfolio, DateTime dataConsulta)
        {
            if (portfolio == "0")
            {
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<GraficoLinhaDTO>("TaxaMediaInadimplencia", new string[]
                    {
                        $"{portfolio}",
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    })
                    .FirstOrDefault();
                }
            }

            // Any value other than "0" must parse as an int before the portfolio is looked up.
            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));
            var carteiraFilha = carteira.IsCarteiraFilha();

            if (carteiraFilha)
            {
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<GraficoLinhaDTO>("TaxaMediaInadimplencia", new string[]
                    {
                        $"{portfolio}",
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    })
                    .FirstOrDefault();
                }
            }

            // Grouped portfolio: each linked portfolio's Valor is added into one new
            // GraficoLinhaDTO, so the result is a sum, not an average; 1.5 and 2.25 give 3.75.
            // Only Valor is filled, and with no linked portfolios it keeps its default.
            var ret = new GraficoLinhaDTO();

            foreach (var item in carteira.CarteirasVinculadas)
            {
                using (var dao = new SATDao(connStr))
                {
                    var dto = dao.Consulta<GraficoLinhaDTO>("TaxaMediaInadimplencia", new string[]
                    {
                        $"{item.Id}",
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    })
                        .FirstOrDefault();
                    ret.Valor += dto.Valor;
                }
            }
            return ret;
        }

        /// <summary>
        /// Routes "0", child and grouped portfolios exactly as ConsultaTaxaInadimplencia does, for
        /// the TaxaMediaDevedoresDuvidosos query.
        /// </summary>
        public GraficoLinhaDTO ConsultaTaxaMediaDevedoresDuvidosos(string portfolio, DateTime dataConsulta)
        {
            if (portfolio == "0")
            {
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<GraficoLinhaDTO>("TaxaMediaDevedoresDuvidosos", new string[]
                    {
                        $"{portfolio}",
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    })
                    .FirstOrDefault();
                }
            }

            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));
            var carteiraFilha = carteira.IsCarteiraFilha();

            if (carteiraFilha)
            {
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<GraficoLinhaDTO>("TaxaMediaDevedoresDuvidosos", new string[]
                    {
                        $"{portfolio}",
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    })
                    .FirstOrDefault();
                }
            }

            // Grouped portfolio: Valor is summed over the linked portfolios into a new object, the
            // same way as in ConsultaTaxaInadimplencia.
            var ret = new GraficoLinhaDTO();

            foreach (var item in carteira.CarteirasVinculadas)
            {
                using (var dao = new SATDao(connStr))
                {
                    var dto = dao.Consulta<GraficoLinhaDTO>("TaxaMediaDevedoresDuvidosos", new string[]
                    {
                        $"{item.Id}",
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    })
                        .FirstOrDefault();
                    ret.Valor += dto.Valor;
                }
            }
            return ret;
        }

        /// <summary>
        /// Queries TaxaRetorno for the period. The arguments go as portfolio, dataIni, then
        /// dataConsulta, which is the reverse of the parameter order of the two dates.
        /// </summary>
        public TxRetornoDTO ConsultaRetornoMedio(string portfolio, DateTime dataConsulta, DateTime dataIni)
        {
            if (portfolio == "0")
            {
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<TxRetornoDTO>("TaxaRetorno", new string[]
                    {
                        $"{portfolio}",
                        DateTimeUtils.ConvertDateSQL(dataIni),
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    })
                    .FirstOrDefault();
                }
            }

            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));
            var carteiraFilha = carteira.IsCarteiraFilha();

            if (carteiraFilha)
            {
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<TxRetornoDTO>("TaxaRetorno", new string[]
                    {
                        $"{portfolio}",
                        DateTimeUtils.ConvertDateSQL(dataIni),
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    })
                    .FirstOrDefault();
                }
            }

            // Grouped portfolio: each linked portfolio's TxMedia is summed into a new
            // TxRetornoDTO, and no other field is set.
            var ret = new TxRetornoDTO();

            foreach (var item in carteira.CarteirasVinculadas)
            {
                using (var dao = new SATDao(connStr))
                {
                    var dto = dao.Consulta<TxRetornoDTO>("TaxaRetorno", new string[]
                    {
                        $"{item.Id}",
                        DateTimeUtils.ConvertDateSQL(dataIni),
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                    })
                        .FirstOrDefault();
                    ret.TxMedia += dto.TxMedia;
                }
            }
            return ret;
        }

        /// <summary>
        /// An empty or null portfolio means all portfolios and is sent as "0". Any other value must
        /// parse as an int, and is then routed as a child or a grouped portfolio.
        /// </summary>
        public IEnumerable<DadosLiquidezFuturo> ConsultaLiquidezFuturo(DateTime dataConsulta, string portfolio = "")
        {
            List<DadosLiquidezFuturo> ret;
            if (!string.IsNullOrEmpty(portfolio))
            {
                var carteiraNegocio = new CarteiraNegocio();
                var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));
                var carteiraFilha = carteira.IsCarteiraFilha();

                if (carteiraFilha)
                {
                    using (var dao = new SATDao(connStr))
                    {
                        // portfolio is never empty inside this branch, so the conditional passes
                        // it through unchanged.
                        ret = dao.Consulta<DadosLiquidezFuturo>("ConsultaLiquidezFuturo", new string[]
                            {
                        portfolio == "" ? "0" : portfolio,
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                            }).ToList();
                    }
                }
                else
                {
                    // Distinct drops repeated linked ids before the join, so a portfolio linked
                    // twice is sent only once.
                    var portfoliosEnum = carteira.CarteirasVinculadas.Select(x => x.Id.ToString()).Distinct();
                    if (!portfoliosEnum.Any()) return new List<DadosLiquidezFuturo>();
                    var portfolios = portfoliosEnum.Aggregate((i, j) => i + "," + j);
                    using (var dao = new SATDao(connStr))
                    {
                        ret = dao.Consulta<DadosLiquidezFuturo>("ConsultaLiquidezFuturoLista", new string[]
                            {
                        portfolios,
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                            }).ToList();
                    }
                }
            }
            else
            {
                using (var dao = new SATDao(connStr))
                {
                    ret = dao.Consulta<DadosLiquidezFuturo>("ConsultaLiquidezFuturo", new string[]
                        {
                        portfolio == "" ? "0" : portfolio,
                        DateTimeUtils.ConvertDateSQL(dataConsulta)
                        }).ToList();
                }
            }

            // Percentual is each row's share of the summed Valor; for example, 200 and 300 give 40
            // and 60. A zero total returns an empty list even when rows exist, so no division by
            // zero occurs.
            var total = ret.Sum(x => x.Valor);
            if (total == 0) return new List<DadosLiquidezFuturo>();

            foreach (var item in ret)
            {
                item.Percentual = item.Valor * 100 / total;
            }

            return ret;
        }

        /// <summary>
        /// An empty portfolio goes straight to the all-portfolios query, sent as "0". A child
        /// portfolio is queried alone. A grouped one is the sum of one query per linked portfolio,
        /// and 0 when it has none.
        /// </summary>
        public decimal ConsultaReceitaFinanceiraAcumulada(DateTime dataConsulta, DateTime dataBase, string portfolio = "")
        {
            if (portfolio == "") return GetConsultaReceitaFinanceiraAcumulada(dataConsulta, dataBase, portfolio);

            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));
            var carteiraFilha = carteira.IsCarteiraFilha();

            if (carteiraFilha)
            {
                return GetConsultaReceitaFinanceiraAcumulada(dataConsulta, dataBase, portfolio);
            }

            decimal ret = 0;

            foreach (var item in carteira.CarteirasVinculadas)
            {
                ret += GetConsultaReceitaFinanceiraAcumulada(dataConsulta, dataBase, item.Id.ToString());
            }
            return ret;
        }
        /// <summary>
        /// Runs ConsultaReceita with portfolio, dataConsulta and dataBase in that order, and
        /// returns Resultado from the first row. A null or empty portfolio becomes "0".
        /// </summary>
        private decimal GetConsultaReceitaFinanceiraAcumulada(DateTime dataConsulta, DateTime dataBase, string portfolio = "")
        {
            portfolio = string.IsNullOrEmpty(portfolio) ? "0" : portfolio;
            using (var dao = new SATDao(connStr))
            {
                var ret = dao.Consulta<TotalReceita>("ConsultaReceita", new string[]
                {    
                        portfolio,
                        DateTimeUtils.ConvertDateSQL(dataConsulta),
                        DateTimeUtils.ConvertDateSQL(dataBase)
                    }).FirstOrDefault().Resultado;
                return ret;
            }
        }

        #region Monitoramentos
        /// <summary>
        /// Builds one MonitoramentoVM per portfolio found in DadosRecCalculado for the date. A
        /// portfolio is skipped unless it also appears in ListarCarteirasCombo and has at least one
        /// monitoring period. Each check enabled in the chosen period computes a measured value,
        /// compares it with its limit and sets a status; disabled checks keep 0 and an empty
        /// status.
        /// </summary>
        public IEnumerable<MonitoramentoVM> ConsultaMonitoramento(DateTime dataConsulta, int idCarteiraSelecionado = 0)
        {
            // DataPos is compared for equality, so dataConsulta must carry the same time of day as
            // the stored rows. With idCarteiraSelecionado 0, the filter compares IdCarteira with
            // itself and keeps every portfolio. AsNoTracking loads the rows without entity change
            // tracking, since they are only read.
            var dados = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(d => d.DataPos == dataConsulta && d.IdCarteira == (idCarteiraSelecionado == 0 ? d.IdCarteira : idCarteiraSelecionado)).OrderByDescending(x => x.DataPos).ToList();

            if (!dados.Any()) return new List<MonitoramentoVM>();

            // The combo list supplies Nome and CodigoPas for each portfolio; when it is empty,
            // nothing can be reported.
            var carteiras = new CarteiraNegocio().ListarCarteirasCombo();
            if (!carteiras.Any()) return new List<MonitoramentoVM>();

            // Only the first parameter record is read. PercentualAlerta is divided by 100 to give
            // the fraction that sets the width of every Alerta band below.
            var parametros = new DadosParametrosNegocio().Listar().FirstOrDefault();
            var percentAlerta = parametros.PercentualAlerta / 100;

            var ret = new List<MonitoramentoVM>();

            // Each distinct portfolio in the loaded rows is evaluated once, in the order it first
            // appears.
            var idsCarteiraSwitch = dados.Select(x => x.IdCarteira).Distinct();

            foreach (var idCarteira in idsCarteiraSwitch)
            {
                var carteira = carteiras.FirstOrDefault(x => x.Id == idCarteira);

                if (carteira is null) continue;

                var monitoramentoPeriodo = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idCarteira) ?? new List<MonitoramentoPeriodoModel>();

                if (!monitoramentoPeriodo.Any()) continue;

                // When a portfolio has several periods, the one with the latest DataFim decides
                // which checks run and what their limits are.
                var monitoramentoPeriodoAtivo = monitoramentoPeriodo.OrderByDescending(x => x.DataFim).FirstOrDefault();

                if (monitoramentoPeriodoAtivo is null) continue;

                // Statuses start empty and measured values start at 0. A disabled check leaves
                // them unchanged, and an empty status has no effect on the global status.
                string statusDc = "", statusPdd = "", statusMaximoCedente = "", statusMaximoSacado = "",
                                statusPrazoMedio = "", StatusConcentracaoSacadoAgrupado = "",
                                StatusMaximaCoobrigacao = "", StatusConcentracaoMaximaGrupoEconomico = "",
                                StatusMaximaCoobrigacaoAgrupado = "", StatusConcentracaoMaximaGrupoEconomicoAgrupado = "";

                decimal ValorDcApurado = 0, ValorPddApurado = 0, ValorConcentracaoCedenteApurado = 0,
                        ValorConcentracaoSacadoApurado = 0, ValorPrazoMedioApurado = 0, ConcentracaoSacadoAgrupadoApurado = 0,
                        MaximaCoobrigacaoApurado = 0, ConcentracaoMaximaGrupoEconomicoApurado = 0,
                        MaximaCoobrigacaoApuradoAgrupado = 0, ConcentracaoMaximaGrupoEconomicoApuradoAgrupado = 0;


                #region DC
                // DC: the measured value is the DashBoard tipo "0" amount as a percent of the PAS
                // position (PosicaoCarteiraDia, type 2), capped at 100; 80 against a position of
                // 100 gives 80. When CodigoPas is not positive, or the position is missing or not
                // positive, creditorio stays 0 and the percent is set to 100.
                if (monitoramentoPeriodoAtivo.HabilitarDC)
                {
                    decimal creditorio = 0;
                    if (carteira.CodigoPas > 0)
                    {
                        var carteiraPas = carteira.CodigoPas.ToString();
                        var valorCreditorio = new DashBoardNegocio().ConsultaPatrimonioCarteira(carteiraPas, dataConsulta, 2);
                        if(valorCreditorio != null)
                        {
                            if (valorCreditorio.Valor > 0)
                            {
                                creditorio = valorCreditorio.Valor;
                            }
                        }
                    }

                    QuadroResumoModel resultCreditorio;
                    using (var dash = new DashBoardNegocio())
                    {
                        resultCreditorio = dash.DashBoard("0", idCarteira.ToString(), dataConsulta).Result;
                        if (creditorio > 0)
                        {
                            resultCreditorio.Perc = resultCreditorio.Valor / creditorio * 100;
                            if(resultCreditorio.Perc > 100)
                            {
                                resultCreditorio.Perc = 100;
                                
                            }
                        }
                        else
                        {
                            resultCreditorio.Perc = 100;
                        }                        
                    }


                    // DC has a minimum, so its Alerta band sits just above it, from the minimum to
                    // minimum × (1 + percentAlerta). With a minimum of 50 and percentAlerta 0.1
                    // the band is 50 to 55: 53 is Alerta, 60 Enquadrado and 45 Desenquadrado. A
                    // null minimum counts as 0.
                    ValorDcApurado = Math.Round(resultCreditorio.Perc, 2);
                    var limiteAlertaDc = (monitoramentoPeriodoAtivo.MinimoPercentualDc ?? 0) * percentAlerta;
                    var maximoPercDc = limiteAlertaDc + (monitoramentoPeriodoAtivo.MinimoPercentualDc ?? 0);
                    if (ValorDcApurado >= (monitoramentoPeriodoAtivo.MinimoPercentualDc ?? 0) && ValorDcApurado <= maximoPercDc) 
                    {
                        statusDc = "Alerta";
                    }
                    else
                    {
                        statusDc = ValorDcApurado - (monitoramentoPeriodoAtivo.MinimoPercentualDc ?? 0) >= 0
                            ? "Enquadrado"
                            : "Desenquadrado";
                    }
                }
                #endregion
            

                #region Pdd
                // PDD: the measured value is the DashBoard tipo "3" amount as a percent of the
                // tipo "0" amount, capped at 100. A zero tipo "0" amount sets it to 100.
                if (monitoramentoPeriodoAtivo.HabilitarPdd)
                {
                    QuadroResumoModel SaldoPdd;
                    QuadroResumoModel TitulosPendentes;
                    using (var dash = new DashBoardNegocio())
                    {
                        TitulosPendentes = dash.DashBoard("0", idCarteira.ToString(), dataConsulta).Result;
                        SaldoPdd = dash.DashBoard("3", idCarteira.ToString(), dataConsulta).Result;
                        if (TitulosPendentes.Valor != 0)
                        {
                            SaldoPdd.Perc = SaldoPdd.Valor / TitulosPendentes.Valor * 100;
                            if (SaldoPdd.Perc > 100) SaldoPdd.Perc = 100;
                        }
                        else SaldoPdd.Perc = 100;

                    }
                    // PDD has a maximum, and the Alerta band runs from maximum − measured ×
                    // percentAlerta up to the maximum; a measured 100 is never Alerta. Example
                    // with maximum 20 and percentAlerta 0.1: a measured 19 gives a band starting
                    // at 18.1, so Alerta; 15 is Enquadrado and 25 Desenquadrado.
                    ValorPddApurado = Math.Round(SaldoPdd.Perc, 2);
                    var limiteAlertaPdd = ValorPddApurado * percentAlerta;
                    var minimaLimiteAlertaPdd = (monitoramentoPeriodoAtivo.MaximoPercentualPdd ?? 0) - limiteAlertaPdd;

                    if (ValorPddApurado >= minimaLimiteAlertaPdd && ValorPddApurado <= (monitoramentoPeriodoAtivo.MaximoPercentualPdd ?? 0) && ValorPddApurado < 100)
                    {
                        statusPdd = "Alerta";
                    }
                    else
                    {
                        var diff = (monitoramentoPeriodoAtivo.MaximoPercentualPdd ?? 0) - ValorPddApurado;
                        statusPdd = diff >= 0
                            ? "Enquadrado"
                            : "Desenquadrado";
                    }
                }
                #endregion


                #region Conc Cedente
                // Concentração cedente: the largest Percentual among GetDadosQuadroCedente rows
                // whose Nome does not contain "Outros". With no rows, the value stays 0.
                if (monitoramentoPeriodoAtivo.HabilitarConcentracaoCedente)
                {
                    var concentracaoCedente = GetDadosQuadroCedente(idCarteira, dataConsulta);
                    if (concentracaoCedente.Any())
                        ValorConcentracaoCedenteApurado = concentracaoCedente.Where(a => !a.Nome.Contains("Outros")).Max(x => x.Percentual);

                    // In the maximum-type checks from here on, the band width is maximum ×
                    // percentAlerta. With maximum 20 and percentAlerta 0.1, Alerta covers 18 to
                    // 20, values below 18 are Enquadrado and values above 20 Desenquadrado. Only
                    // the cedente and sacado checks also exclude a measured 100 from Alerta.
                    var limiteAlerta = (monitoramentoPeriodoAtivo.MaximoConcentracaoCedente ?? 0) * percentAlerta;
                    var minimoLimtiteAlerta = (monitoramentoPeriodoAtivo.MaximoConcentracaoCedente ?? 0) - limiteAlerta;

                    if (ValorConcentracaoCedenteApurado >= minimoLimtiteAlerta && ValorConcentracaoCedenteApurado <= (monitoramentoPeriodoAtivo.MaximoConcentracaoCedente ?? 0) && ValorConcentracaoCedenteApurado < 100)
                    {
                        statusMaximoCedente = "Alerta";
                    }
                    else
                    {
                        var diff = (monitoramentoPeriodoAtivo.MaximoConcentracaoCedente ?? 0) - ValorConcentracaoCedenteApurado;
                        statusMaximoCedente = diff >= 0
                            ? "Enquadrado"
                            : "Desenquadrado";
                    }
                }
                #endregion


                #region Conc Sacado
                // Concentração sacado: the same rule as cedente, applied to GetDadosQuadroSacado
                // with the default quantity of 9.
                if (monitoramentoPeriodoAtivo.HabilitarConcentracaoSacado)
                {
                    var concentracaoSacado = GetDadosQuadroSacado(idCarteira, dataConsulta);
                    if (concentracaoSacado.Any())
                        ValorConcentracaoSacadoApurado =
                            concentracaoSacado.Where(a => !a.Nome.Contains("Outros")).Max(x => x.Percentual);

                    var limiteAlerta = (monitoramentoPeriodoAtivo.MaximoConcentracaoSacado ?? 0) * percentAlerta;
                    var minimoLimtiteAlerta = (monitoramentoPeriodoAtivo.MaximoConcentracaoSacado ?? 0) - limiteAlerta;

                    if (ValorConcentracaoSacadoApurado >= minimoLimtiteAlerta && ValorConcentracaoSacadoApurado <= (monitoramentoPeriodoAtivo.MaximoConcentracaoSacado ?? 0) && ValorConcentracaoSacadoApurado < 100)
                    {
                        statusMaximoSacado = "Alerta";
                    }
                    else
                    {
                        var diff = (monitoramentoPeriodoAtivo.MaximoConcentracaoSacado ?? 0) - ValorConcentracaoSacadoApurado;
                        statusMaximoSacado = diff >= 0
                            ? "Enquadrado"
                            : "Desenquadrado";
                    }
                }
                #endregion


                #region Prazo Medio
                // The rows averaged below always include at least one row, because idCarteira was
                // taken from dados, so Average never sees an empty set here.
                if (monitoramentoPeriodoAtivo.HabilitarPrazoMedio)
                {
                    // The average is taken over this portfolio's loaded rows for the date.
                    // A null DiasUteis counts as 0 days.
                    ValorPrazoMedioApurado = (decimal) dados.Where(x => x.IdCarteira == idCarteira).Average(x => x.DiasUteis ?? 0);

                    // The band width is a fraction of the measured average, not of the maximum.
                    var LimiteAlertaPM = ValorPrazoMedioApurado * percentAlerta;
                    // The alert band lies just below the maximum, with the width computed above.
                    var minimoAlertaPm = (monitoramentoPeriodoAtivo.MaximoDiasPrazoMedio ?? 0) - LimiteAlertaPM;
                    // Example with a maximum of 60 days and percentAlerta 0.1: an average of 58
                    // gives a width of 5.8 and a band of 54.2 to 60, so Alerta. An average of 40
                    // is Enquadrado and 70 Desenquadrado.
                    if (ValorPrazoMedioApurado >= minimoAlertaPm && ValorPrazoMedioApurado <= (monitoramentoPeriodoAtivo.MaximoDiasPrazoMedio ?? 0))
                    {
                        statusPrazoMedio = "Alerta";
                    }

                    else
                    {
                        // MaximoDiasPrazoMedio is used here without ?? 0. When it is null, diff is
                        // null, the comparison is false and the status is Desenquadrado.
                        var diff = monitoramentoPeriodoAtivo.MaximoDiasPrazoMedio - ValorPrazoMedioApurado;
                        statusPrazoMedio = diff >= 0
                            ? "Enquadrado"
                            : "Desenquadrado";
                    }
                }
                #endregion


                #region Conc Sacado Agrupado
                // Concentração sacado agrupada runs only when a quantity N is set. It asks for N
                // rows and sums the first N percentages; with N 3 and shares of 15, 10 and 8 the
                // value is 33.
                if (monitoramentoPeriodoAtivo.HabilitarConcentracaoSacadoAgrupado && monitoramentoPeriodoAtivo.QuantidadeConcentracaoSacadoAgrupado != null)
                {
                    var concentracaoSacado = GetDadosQuadroSacado(idCarteira, dataConsulta, (int)monitoramentoPeriodoAtivo.QuantidadeConcentracaoSacadoAgrupado);
                    if (concentracaoSacado.Any())
                        ConcentracaoSacadoAgrupadoApurado = concentracaoSacado.Take((int)monitoramentoPeriodoAtivo.QuantidadeConcentracaoSacadoAgrupado).Sum(x => x.Percentual);

                    var limiteAlerta = (monitoramentoPeriodoAtivo.MaximoConcentracaoSacadoAgrupado ?? 0) * percentAlerta;
                    var minimoAlerta = (monitoramentoPeriodoAtivo.MaximoConcentracaoSacadoAgrupado ?? 0) - limiteAlerta;

                    // Uses the maximum-based band without any exclusion for a measured 100.
                    if (ConcentracaoSacadoAgrupadoApurado >= minimoAlerta && ConcentracaoSacadoAgrupadoApurado <= (monitoramentoPeriodoAtivo.MaximoConcentracaoSacadoAgrupado ?? 0))
                    {
                        StatusConcentracaoSacadoAgrupado = "Alerta";
                    }
                    else
                    {
                        var diff = (monitoramentoPeriodoAtivo.MaximoConcentracaoSacadoAgrupado ?? 0) - ConcentracaoSacadoAgrupadoApurado;
                        StatusConcentracaoSacadoAgrupado = diff >= 0
                            ? "Enquadrado"
                            : "Desenquadrado";
                    }
                }
                #endregion


                #region Conc Máxima Coobrigacao
                // Coobrigação: the largest Percentual over all GetDadosQuadroSacadoComCoobrigacao
                // rows. Unlike the cedente and sacado checks, no row is left out by name.
                if (monitoramentoPeriodoAtivo.HabilitarConcentracaoMaximaCoobrigacao)
                {
                    var concentracaoSacado = GetDadosQuadroSacadoComCoobrigacao(idCarteira, dataConsulta);
                    if (concentracaoSacado.Any())
                        MaximaCoobrigacaoApurado = concentracaoSacado.Max(x => x.Percentual);

                    var limiteAlerta = (monitoramentoPeriodoAtivo.ConcentracaoMaximaCoobrigacao ?? 0) * percentAlerta;
                    var minimoAlerta = (monitoramentoPeriodoAtivo.ConcentracaoMaximaCoobrigacao ?? 0) - limiteAlerta;

                    if (MaximaCoobrigacaoApurado >= minimoAlerta && MaximaCoobrigacaoApurado <= (monitoramentoPeriodoAtivo.ConcentracaoMaximaCoobrigacao ?? 0))
                    {
                        StatusMaximaCoobrigacao = "Alerta";
                    }
                    else
                    {
                        var diff = (monitoramentoPeriodoAtivo.ConcentracaoMaximaCoobrigacao ?? 0) - MaximaCoobrigacaoApurado;
                        StatusMaximaCoobrigacao = diff >= 0
                            ? "Enquadrado"
                            : "Desenquadrado";
                    }
                }
                #endregion


                #region Conc Máxima Grupo Economico
                // Grupo econômico: the largest Percentual over the GetDadosCedente rows, which
                // come from the ConsultaCedentePorGrupo queries.
                if (monitoramentoPeriodoAtivo.HabilitarConcentracaoMaximaGrupoEconomico)
                {
                    var concentracaoSacado = GetDadosCedente(idCarteira, dataConsulta);
                    if (concentracaoSacado.Any())
                        ConcentracaoMaximaGrupoEconomicoApurado = concentracaoSacado.Max(x => x.Percentual);

                    var limiteAlerta = (monitoramentoPeriodoAtivo.ConcentracaoMaximaGrupoEconomico ?? 0) * percentAlerta;
                    var minimoAlerta = (monitoramentoPeriodoAtivo.ConcentracaoMaximaGrupoEconomico ?? 0) - limiteAlerta;

                    if (ConcentracaoMaximaGrupoEconomicoApurado >= minimoAlerta && ConcentracaoMaximaGrupoEconomicoApurado <= (monitoramentoPeriodoAtivo.ConcentracaoMaximaGrupoEconomico ?? 0))
                    {
                        StatusConcentracaoMaximaGrupoEconomico = "Alerta";
                    }
                    else
                    {
                        var diff = (monitoramentoPeriodoAtivo.ConcentracaoMaximaGrupoEconomico ?? 0) - ConcentracaoMaximaGrupoEconomicoApurado;
                        StatusConcentracaoMaximaGrupoEconomico = diff >= 0
                            ? "Enquadrado"
                            : "Desenquadrado";
                    }
                }
                #endregion


                #region Conc Máxima Coobrigacao Agrupado
                // Sums the first N coobrigação percentages, where N is
                // QuantidadeConcentracaoMaximaCoobrigacaoAgrupado; the check runs only when N is
                // set.
                if (monitoramentoPeriodoAtivo.HabilitarConcentracaoMaximaCoobrigacaoAgrupado && monitoramentoPeriodoAtivo.QuantidadeConcentracaoMaximaCoobrigacaoAgrupado != null)
                {
                    var concentracaoSacado = GetDadosQuadroSacadoComCoobrigacao(idCarteira, dataConsulta, (int)monitoramentoPeriodoAtivo.QuantidadeConcentracaoMaximaCoobrigacaoAgrupado);
                    if (concentracaoSacado.Any())
                        MaximaCoobrigacaoApuradoAgrupado = concentracaoSacado.Take((int)monitoramentoPeriodoAtivo.QuantidadeConcentracaoMaximaCoobrigacaoAgrupado).Sum(x => x.Percentual);

                    var limiteAlerta = (monitoramentoPeriodoAtivo.ConcentracaoMaximaCoobrigacaoAgrupado ?? 0) * percentAlerta;
                    var minimoAlerta = (monitoramentoPeriodoAtivo.ConcentracaoMaximaCoobrigacaoAgrupado ?? 0) - limiteAlerta;

                    if (MaximaCoobrigacaoApuradoAgrupado >= minimoAlerta && MaximaCoobrigacaoApuradoAgrupado <= (monitoramentoPeriodoAtivo.ConcentracaoMaximaCoobrigacaoAgrupado ?? 0))
                    {
                        StatusMaximaCoobrigacaoAgrupado = "Alerta";
                    }
                    else
                    {
                        var diff = (monitoramentoPeriodoAtivo.ConcentracaoMaximaCoobrigacaoAgrupado ?? 0) - MaximaCoobrigacaoApuradoAgrupado;
                        StatusMaximaCoobrigacaoAgrupado = diff >= 0
                            ? "Enquadrado"
                            : "Desenquadrado";
                    }
                }
                #endregion


                #region Conc Máxima Grupo Economico Agrupado
                // Sums the first N grupo econômico percentages, where N is
                // QuantidadeConcentracaoMaximaGrupoEconomicoAgrupado; the check runs only when N
                // is set.
                if (monitoramentoPeriodoAtivo.HabilitarConcentracaoMaximaGrupoEconomicoAgrupado && monitoramentoPeriodoAtivo.QuantidadeConcentracaoMaximaGrupoEconomicoAgrupado != null)
                {
                    var concentracaoSacado = GetDadosCedente(idCarteira, dataConsulta, (int)monitoramentoPeriodoAtivo.QuantidadeConcentracaoMaximaGrupoEconomicoAgrupado);
                    if (concentracaoSacado.Any())
                        ConcentracaoMaximaGrupoEconomicoApuradoAgrupado = concentracaoSacado.Take((int)monitoramentoPeriodoAtivo.QuantidadeConcentracaoMaximaGrupoEconomicoAgrupado).Sum(x => x.Percentual);

                    var limiteAlerta = (monitoramentoPeriodoAtivo.ConcentracaoMaximaGrupoEconomicoAgrupado ?? 0) * percentAlerta;
                    var minimoAlerta = (monitoramentoPeriodoAtivo.ConcentracaoMaximaGrupoEconomicoAgrupado ?? 0) - limiteAlerta;

                    if (ConcentracaoMaximaGrupoEconomicoApuradoAgrupado >= minimoAlerta && ConcentracaoMaximaGrupoEconomicoApuradoAgrupado <= (monitoramentoPeriodoAtivo.ConcentracaoMaximaGrupoEconomicoAgrupado ?? 0))
                    {
                        StatusConcentracaoMaximaGrupoEconomicoAgrupado = "Alerta";
                    }
                    else
                    {
                        var diff = (monitoramentoPeriodoAtivo.ConcentracaoMaximaGrupoEconomicoAgrupado ?? 0) - ConcentracaoMaximaGrupoEconomicoApuradoAgrupado;
                        StatusConcentracaoMaximaGrupoEconomicoAgrupado = diff >= 0
                            ? "Enquadrado"
                            : "Desenquadrado";
                    }
                }
                #endregion

                #region Status Global

                // Global status: any Desenquadrado wins, then any Alerta, and otherwise the
                // portfolio is Enquadrado. This includes the case where every check is disabled
                // and all statuses are empty.
                var validacoes = new List<string>
                {
                    statusDc, statusPdd, statusMaximoCedente, statusMaximoSacado, statusPrazoMedio, StatusConcentracaoSacadoAgrupado,
                    StatusMaximaCoobrigacao, StatusConcentracaoMaximaGrupoEconomico, StatusMaximaCoobrigacaoAgrupado, StatusConcentracaoMaximaGrupoEconomicoAgrupado
                };

                string statusGlobal;

                if (validacoes.Contains("Desenquadrado"))
                {
                    statusGlobal = "Desenquadrado";
                }
                else if (validacoes.Contains("Alerta"))
                {
                    statusGlobal = "Alerta";
                }
                else
                {
                    statusGlobal = validacoes.Contains("Desenquadrado")
                        ? "Desenquadrado"
                        : "Enquadrado";
                }
                #endregion

                // Each Diferenca is headroom: measured minus minimum for DC, maximum minus
                // measured for the rest, so a negative value means the limit is crossed. A DC
                // minimum of 50 with 45 measured gives −5.
                ret.Add(new MonitoramentoVM
                {
                    IdCarteira = idCarteira,
                    NomeCarteira = carteira.Nome,
                    DataProcessamento = dataConsulta,
                    ValidarDc = monitoramentoPeriodoAtivo.HabilitarDC,
                    ValorDcMinimo = monitoramentoPeriodoAtivo.MinimoPercentualDc ?? 0,
                    ValorDcApurado = ValorDcApurado,
                    DiferencaDc = ValorDcApurado - (monitoramentoPeriodoAtivo.MinimoPercentualDc ?? 0),
                    StatusDc = statusDc,
                    ValidarPdd = monitoramentoPeriodoAtivo.HabilitarPdd,
                    ValorPddMaximo = monitoramentoPeriodoAtivo.MaximoPercentualPdd ?? 0,
                    ValorPddApurado = ValorPddApurado,
                    DiferencaPdd = (monitoramentoPeriodoAtivo.MaximoPercentualPdd ?? 0) - ValorPddApurado,
                    StatusPdd = statusPdd,
                    ValidarConcentracaoCedente = monitoramentoPeriodoAtivo.HabilitarConcentracaoCedente,
                    ValorConcentracaoCedente = monitoramentoPeriodoAtivo.MaximoConcentracaoCedente ?? 0,
                    ValorConcentracaoCedenteApurado = ValorConcentracaoCedenteApurado,
                    DiferencaConcentracaoCedente = (monitoramentoPeriodoAtivo.MaximoConcentracaoCedente ?? 0) - ValorConcentracaoCedenteApurado,
                    StatusMaximoCedente = statusMaximoCedente,
                    ValidarConcentracaoSacado = monitoramentoPeriodoAtivo.HabilitarConcentracaoSacado,
                    ValorConcentracaoSacado = monitoramentoPeriodoAtivo.MaximoConcentracaoSacado ?? 0,
                    ValorConcentracaoSacadoApurado = ValorConcentracaoSacadoApurado,
                    DiferencaConcentracaoSacado = (monitoramentoPeriodoAtivo.MaximoConcentracaoSacado ?? 0) - ValorConcentracaoSacadoApurado,
                    StatusMaximoSacado = statusMaximoSacado,
                    ValidarPrazoMedio = monitoramentoPeriodoAtivo.HabilitarPrazoMedio,
                    ValorPrazoMedio = monitoramentoPeriodoAtivo.MaximoDiasPrazoMedio ?? 0,
                    ValorPrazoMedioApurado = ValorPrazoMedioApurado,
                    DiferencaPrazoMedio = (monitoramentoPeriodoAtivo.MaximoDiasPrazoMedio ?? 0) - ValorPrazoMedioApurado,
                    StatusPrazoMedio = statusPrazoMedio,

                    ValidarConcentracaoSacadoAgrupado = monitoramentoPeriodoAtivo.HabilitarConcentracaoSacadoAgrupado,
                    ConcentracaoSacadoAgrupado = monitoramentoPeriodoAtivo.MaximoConcentracaoSacadoAgrupado ?? 0,
                    ConcentracaoSacadoAgrupadoApurado = ConcentracaoSacadoAgrupadoApurado,
                    DiferencaConcentracaoSacadoAgrupado = (monitoramentoPeriodoAtivo.MaximoConcentracaoSacadoAgrupado ?? 0) - ConcentracaoSacadoAgrupadoApurado,
                    StatusConcentracaoSacadoAgrupado = StatusConcentracaoSacadoAgrupado,

                    ValidarConcentracaoMaximaCoobrigacao = monitoramentoPeriodoAtivo.HabilitarConcentracaoMaximaCoobrigacao,
                    ConcentracaoMaximaCoobrigacao = monitoramentoPeriodoAtivo.ConcentracaoMaximaCoobrigacao ?? 0,
                    MaximaCoobrigacaoApurado = MaximaCoobrigacaoApurado,
                    DiferencaMaximaCoobrigacao = (monitoramentoPeriodoAtivo.ConcentracaoMaximaCoobrigacao ?? 0) - MaximaCoobrigacaoApurado,
                    StatusMaximaCoobrigacao = StatusMaximaCoobrigacao,

                    ValidarConcentracaoMaximaGrupoEconomico = monitoramentoPeriodoAtivo.HabilitarConcentracaoMaximaGrupoEconomico,
                    ConcentracaoMaximaGrupoEconomico = monitoramentoPeriodoAtivo.ConcentracaoMaximaGrupoEconomico ?? 0,
                    ConcentracaoMaximaGrupoEconomicoApurado = ConcentracaoMaximaGrupoEconomicoApurado,
                    DiferencaConcentracaoMaximaGrupoEconomico = (monitoramentoPeriodoAtivo.ConcentracaoMaximaGrupoEconomico ?? 0) - ConcentracaoMaximaGrupoEconomicoApurado,
                    StatusConcentracaoMaximaGrupoEconomico = StatusConcentracaoMaximaGrupoEconomico,

                    ValidarConcentracaoMaximaCoobrigacaoAgrupado = monitoramentoPeriodoAtivo.HabilitarConcentracaoMaximaCoobrigacaoAgrupado,
                    ConcentracaoMaximaCoobrigacaoAgrupado = monitoramentoPeriodoAtivo.ConcentracaoMaximaCoobrigacaoAgrupado ?? 0,
                    MaximaCoobrigacaoApuradoAgrupado = MaximaCoobrigacaoApuradoAgrupado,
                    DiferencaMaximaCoobrigacaoAgrupado = (monitoramentoPeriodoAtivo.ConcentracaoMaximaCoobrigacaoAgrupado ?? 0) - MaximaCoobrigacaoApuradoAgrupado,
                    StatusMaximaCoobrigacaoAgrupado = StatusMaximaCoobrigacaoAgrupado,

                    ValidarConcentracaoMaximaGrupoEconomicoAgrupado = monitoramentoPeriodoAtivo.HabilitarConcentracaoMaximaGrupoEconomicoAgrupado,
                    ConcentracaoMaximaGrupoEconomicoAgrupado = monitoramentoPeriodoAtivo.ConcentracaoMaximaGrupoEconomicoAgrupado ?? 0,
                    ConcentracaoMaximaGrupoEconomicoApuradoAgrupado = ConcentracaoMaximaGrupoEconomicoApuradoAgrupado,
                    DiferencaConcentracaoMaximaGrupoEconomicoAgrupado = (monitoramentoPeriodoAtivo.ConcentracaoMaximaGrupoEconomicoAgrupado ?? 0) - ConcentracaoMaximaGrupoEconomicoApuradoAgrupado,
                    StatusConcentracaoMaximaGrupoEconomicoAgrupado = StatusConcentracaoMaximaGrupoEconomicoAgrupado,
                    StatusGlobal = statusGlobal
                }
                    );
            }
            return ret;
        }

        /// <summary>
        /// Runs ConsultaMonitoramento for each day from dataFim back to dataInicial, both included,
        /// so results come newest day first. A dataInicial later than dataFim gives an empty list.
        /// Every day repeats all queries, so the cost grows with the length of the span.
        /// </summary>
        public IEnumerable<MonitoramentoVM> ConsultaMonitoramentoPeriodo(DateTime dataInicial, DateTime dataFim, int idCarteiraSelecionado)
        {
            var ret = new List<MonitoramentoVM>();

            // date keeps the time of day of dataFim. This matters because ConsultaMonitoramento
            // matches DataPos exactly.
            for (var date = dataFim; dataInicial <= date; date = date.AddDays(-1))
            {
                var monitoramento = ConsultaMonitoramento(date, idCarteiraSelecionado);
                ret.AddRange(monitoramento);
            }
            return ret;
        }

        /// <summary>
        /// id carteira = porfolio
        /// </summary>
        private IEnumerable<QuadroCedentesDTO> GetDadosQuadroCedente(int portfolio = 0, DateTime data = new DateTime())
        {
            // Works on a fresh DashBoardNegocio. Each row gets Percentual as its share of the
            // summed Valor, and an Id from 1 in list order; 60, 30 and 10 give 60, 30 and 10
            // percent. A zero sum leaves Percentual and Id as the query set them.
            using (var dash = new DashBoardNegocio())
            {
                var dataCarteira2 = dash.ConsultaQuadroCedente(data, portfolio);

                if (!dataCarteira2.Any()) return new List<QuadroCedentesDTO>();

                int ordem = 1;
                var saldoTotal = dataCarteira2.Sum(x => x.Valor);

                if (saldoTotal != 0)
                {
                    foreach (var item in dataCarteira2)
                    {
                        item.Percentual = item.Valor / saldoTotal * 100;
                        item.Id = ordem;
                        ordem++;
                    }
                }

                // Up to 10 rows are returned whole; with 11 or more, only the first 9 are kept.
                // Their percentages were computed over the full list, so they still refer to the
                // full total.
                if (dataCarteira2.Count() <= 10) return dataCarteira2;

                var ret = new List<QuadroCedentesDTO>();
                ret.AddRange(dataCarteira2.Take(9));
                return ret;
            }
        }

        /// <summary>
        /// id carteira = porfolio
        /// </summary>
        private IEnumerable<QuadroCedentesDTO> GetDadosQuadroSacado(int portfolio = 0, DateTime data = new DateTime(), int quantidade = 9)
        {
            // Percentages are computed over every returned row before any cut, so the rows kept
            // still carry their shares of the full total. quantidade goes to the query and also
            // limits the list when it has more than 10 rows.
            using (var dash = new DashBoardNegocio())
            {
                var dataCarteira2 = dash.ConsultaQuadroSacado(data, portfolio, quantidade);

                int ordem = 1;
                var saldoTotal = dataCarteira2.Sum(x => x.Valor);
                if (saldoTotal != 0)
                {
                    foreach (var item in dataCarteira2)
                    {
                        item.Percentual = item.Valor / saldoTotal * 100;
                        item.Id = ordem;
                    }
                }

                if (dataCarteira2.Count() <= 10) return dataCarteira2;
                var ret = new List<QuadroCedentesDTO>();
                ret.AddRange(dataCarteira2.Take(quantidade));
                return ret;
            }
        }

        /// <summary>
        /// id carteira = porfolio
        /// </summary>
        private IEnumerable<QuadroCedentesDTO> GetDadosQuadroSacadoComCoobrigacao(int portfolio = 0, DateTime data = new DateTime(), int quantidade = 9)
        {
            // Same percentage and cutting steps as GetDadosQuadroSacado, applied to
            // ConsultaQuadroSacadoComCoobrigacao.
            using (var dash = new DashBoardNegocio())
            {
                var dataCarteira2 = dash.ConsultaQuadroSacadoComCoobrigacao(data, portfolio, quantidade);

                int ordem = 1;
                var saldoTotal = dataCarteira2.Sum(x => x.Valor);
                if (saldoTotal != 0)
                {
                    foreach (var item in dataCarteira2)
                    {
                        item.Percentual = item.Valor / saldoTotal * 100;
                        item.Id = ordem;
                    }
                }

                if (dataCarteira2.Count() <= 10) return dataCarteira2;

                var ret = new List<QuadroCedentesDTO>();
                ret.AddRange(dataCarteira2.Take(quantidade));
                return ret;
            }
        }

        /// <summary>
        /// id carteira = porfolio
        /// </summary>
        private IEnumerable<QuadroCedentesDTO> GetDadosCedente(int portfolio = 0, DateTime data = new DateTime(), int quantidade = 9)
        {
            // Same percentage and cutting steps as GetDadosQuadroSacado, applied to
            // ConsultaCedente, the grouped cedente table.
            using (var dash = new DashBoardNegocio())
            {
                var dataCarteira2 = dash.ConsultaCedente(data, portfolio, quantidade);

                int ordem = 1;
                var saldoTotal = dataCarteira2.Sum(x => x.Valor);
                if (saldoTotal != 0)
                {
                    foreach (var item in dataCarteira2)
                    {
                        item.Percentual = item.Valor / saldoTotal * 100;
                        item.Id = ordem;
                    }
                }

                if (dataCarteira2.Count() <= 10) return dataCarteira2;

                var ret = new List<QuadroCedentesDTO>();
                ret.AddRange(dataCarteira2.Take(quantidade));
                return ret;
            }
        }
        #endregion

        #region Relatorio de concentração LIquidez
        /// <summary>
        /// Asks RelatorioConcentracaoNegocio to process the cedente concentration for the portfolio
        /// and date, then returns what ConsultaConcentracaoCedentes reads after that processing.
        /// </summary>
        public IEnumerable<QuadroConcentracaoLiquidezCedentesDTO> ConsultaQuadroConcentracaoLiquidezCedente(DateTime dataConsulta, int portfolio, int quantidade = 9)
        {
            var neg = new RelatorioConcentracaoNegocio();
            var result = neg.ConsultaConcentracaoCedentes(portfolio, dataConsulta);
            neg.ProcessarConcentracaoCedentes(portfolio, dataConsulta);

            result = neg.ConsultaConcentracaoCedentes(portfolio, dataConsulta);
            return result;
        }

        /// <summary>
        /// Processes the sacado concentration, then returns the rows ConsultaConcentracaoSacados
        /// reads afterwards.
        /// </summary>
        public IEnumerable<QuadroConcentracaoLiquidezSacadosDTO> ConsultaQuadroConcentracaoLiquidezSacado(DateTime dataConsulta, int portfolio, int quantidade = 9)
        {
            var neg = new RelatorioConcentracaoNegocio();
            var result = neg.ConsultaConcentracaoSacados(portfolio, dataConsulta);
            neg.ProcessarConcentracaoSacados(portfolio, dataConsulta);
            result = neg.ConsultaConcentracaoSacados(portfolio, dataConsulta);
            return result;
        }

        /// <summary>
        /// Runs ProcessarConcentracaoInadimplenciaCedentes, then returns the rows that
        /// ConsultaConcentracaoLiquidezCedentes reads afterwards for the same portfolio and date.
        /// </summary>
        public IEnumerable<QuadroConcentracaoCedentesDTO> ConsultaQuadroConcentracaoInadimplenciaCedente(DateTime dataConsulta, int portfolio, int quantidade = 9)
        {
            var neg = new RelatorioConcentracaoNegocio();
            var result = neg.ConsultaConcentracaoLiquidezCedentes(portfolio, dataConsulta);
            neg.ProcessarConcentracaoInadimplenciaCedentes(portfolio, dataConsulta);
            result = neg.ConsultaConcentracaoLiquidezCedentes(portfolio, dataConsulta);
            return result;
        }

        /// <summary>
        /// Runs ProcessarConcentracaoInadimplenciaSacados, then returns the rows that
        /// ConsultaConcentracaoLiquidezSacados reads afterwards.
        /// </summary>
        public IEnumerable<QuadroConcentracaoSacadosDTO> ConsultaQuadroConcentracaoInadimplenciaSacado(DateTime dataConsulta, int portfolio, int quantidade = 9)
        {
            var neg = new RelatorioConcentracaoNegocio();
            var result = neg.ConsultaConcentracaoLiquidezSacados(portfolio, dataConsulta);
            neg.ProcessarConcentracaoInadimplenciaSacados(portfolio, dataConsulta);
            result = neg.ConsultaConcentracaoLiquidezSacados(portfolio, dataConsulta);
            return result;
        }
        #endregion

        #region Relatorio de concentração PDD
        /// <summary>
        /// Runs ProcessarConcentracaoPddCedente, then returns the rows that
        /// ConsultaConcentracaoPddCedentes reads for the same portfolio and date.
        /// </summary>
        public IEnumerable<QuadroConcentracaoPDDDTO> ConsultaQuadroConcentracaoPDDCedente(DateTime dataConsulta, int portfolio, int quantidade = 9)
        {
            var neg = new RelatorioConcentracaoNegocio();
            var result = neg.ConsultaConcentracaoPddCedentes(portfolio, dataConsulta);
            neg.ProcessarConcentracaoPddCedente(portfolio, dataConsulta);
            result = neg.ConsultaConcentracaoPddCedentes(portfolio, dataConsulta);
            return result;
        }

        /// <summary>
        /// Runs ProcessarConcentracaoPddSacados, then returns the rows that
        /// ConsultaConcentracaoPddSacados reads afterwards.
        /// </summary>
        public IEnumerable<QuadroConcentracaoPDDDTO> ConsultaQuadroConcentracaoPDDSacado(DateTime dataConsulta, int portfolio, int quantidade = 9)
        {
            var neg = new RelatorioConcentracaoNegocio();
            var result = neg.ConsultaConcentracaoPddSacados(portfolio, dataConsulta);
            neg.ProcessarConcentracaoPddSacados(portfolio, dataConsulta);
            result = neg.ConsultaConcentracaoPddSacados(portfolio, dataConsulta);
            return result;
        }
        #endregion
    }//final da class
}//final namespace
