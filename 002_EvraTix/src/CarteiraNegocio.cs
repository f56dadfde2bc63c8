/*
 * Manages carteira records: reads and writes them through a generic Repositorio, runs named or
 * formatted SQL through SATDao against the connStr, connStrPAS and connStrSAT connection strings,
 * and calls BarramentoService for domain lists. Create, update and delete commit the repository
 * first, then pass the carteira's Id to UsuarioCarteiraNegocio and CarteiraVinculadasNegocio for
 * its user and linked-carteira rows. Create and some updates also write a config key through
 * CriarAtualizarChaveConfig. The instance owns its repository and must be disposed; each SATDao is
 * created and disposed inside a single call.
 */
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Atlas.Rec.ExternalServices.PAS;
using Atlas.Rec.Utils.Utils;


namespace EvraTix
{
    public class CarteiraNegocio : IDisposable
    {


        private readonly Repositorio<CarteiraModel> _repositorio;
        /// <summary>
        /// The three connection strings and the client key are read from configuration each time an
        /// instance is built, not once per process.
        /// </summary>
        private string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();
        private string connStrPAS = ConnectionStringHelper.GetAtlasPASConnectionString();
        private string connStrSAT = ConnectionStringHelper.GetAtlasSATConnectionString();
        private string guidCliente = AtlasRec.Negocio.Helpers.AppSettingsProvider.Get("ClienteControle").ToString();


        public CarteiraNegocio()
        {
            _repositorio = new Repositorio<CarteiraModel>();
        }


        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Verificar criterio de elegebilidade para uma determinada carteira
        /// </summary>
        /// <param name="idCarteira">Id da carteira</param>
        /// <returns>bool</returns>
        public bool CarteiraElegebilidade(int idCarteira)
        {
            var model = _repositorio.First(x => x.Id == idCarteira) as CarteiraModel;

            // The result is just the carteira's HabilitarCriterioElegibilidade flag; idCarteira
            // must match an existing row.
            return model.HabilitarCriterioElegibilidade;
        }

        public List<CarteiraModel> Listar()
        {
            return _repositorio.GetTodos().ToList();
        }



        public List<CarteiraModel> ListarCarteirasCombo()
        {
            using (var dao = new SATDao(connStr))
            {
                return dao.Consulta<CarteiraModel>("ListarCarteirasCombo").ToList();
            }
        }

        public List<CarteiraModel> ListarCarteirasView()
        {
            // The anonymous projection followed by a copy into new CarteiraModel objects means the
            // returned models carry only these seven properties; every other property keeps
            // whatever the CarteiraModel constructor sets.
            var _views = _repositorio.GetTodos().Select(x => new { Id = x.Id, Nome = x.Nome, CodigoPas = x.CodigoPas, DataPosicao = x.DataPosicao, Cnpj = x.Cnpj, Ativo = x.Ativo, Guid = x.Guid }).ToList();

            return _views.Select(x => new CarteiraModel() { Id = x.Id, Nome = x.Nome, CodigoPas = x.CodigoPas, DataPosicao = x.DataPosicao, Cnpj = x.Cnpj, Ativo = x.Ativo, Guid = x.Guid }).ToList();
        }

        public List<CarteiraModel> ListarCarteirasFilhas()
        {
            // TipoCarteira 1 marks the carteiras this method returns; inactive ones are excluded.
            return _repositorio.Get(x => x.TipoCarteira == 1 && x.Ativo).ToList();
        }

        public IEnumerable<CarteiraModel> ListarCarteirasConsolidadas()
        {
            // Same filter with TipoCarteira 2, but the repository's sequence is returned without
            // ToList, so the caller decides when it is enumerated.
            return _repositorio.Get(x => x.TipoCarteira == 2 && x.Ativo);
        }

        public List<AtivosCarteira> ListarAtivosCarteiraPAS(int carteira, DateTime data)
        {
            var model = new List<AtivosCarteira>();
            try
            {
                using (var dao = new SATDao(connStrPAS))
                {
                    // The date goes through ConvertToDateSQL and the carteira id is sent as text
                    // to the named query on the PAS connection.
                    return dao.Consulta<AtivosCarteira>("AtivosCarteiraPas", Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertToDateSQL(data), carteira.ToString()).ToList();
                }
            }
            catch (Exception e)
            {

                // Any exception during the query yields an empty list, so callers cannot tell a
                // failure from a carteira with no assets.
                return model;
            }
        }

        public List<CarteiraModel> ListarCarteirasSemPDD()
        {
            using (var dao = new SATDao(connStr))
            {
                return dao.Consulta<CarteiraModel>("ListarCarteirasSemPDD").ToList();
            }
        }

        /// <summary>
        /// Consulta carteira pelo GUID completo
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public CarteiraModel ConsultaCarteiraPorGuidCompleto(string guid)
        {
            // Guid.Parse throws on null or malformed input; GetCarteiraByGuid is the variant that
            // returns null instead.
            var guidProcurar = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == guidProcurar);
        }


        /// <summary>
        /// Retorna domínios genéricos
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SATDominio> GetSATDominiosGenericos()
        {
            // A session is opened first to get a token; the domain call is made only when the
            // response deserializes and holds a non-empty token.
            var result = new BarramentoService().CreateSession("<USUARIO_BARRAMENTO>", "<SENHA_BARRAMENTO>");

            // This deserialization is outside the try block, so a malformed session response
            // throws to the caller instead of producing null.
            UsuarioAutenticacao content = JsonConvert.DeserializeObject<UsuarioAutenticacao>(result.Content);
            try
            {
                if (content != null)
                {
                    if (!string.IsNullOrEmpty(content.token))
                    {
                        result = new BarramentoService().GetSatDominio(content.token);

                        return JsonConvert.DeserializeObject<IEnumerable<SATDominio>>(result.Content);
                    }
                }
            }
            catch (Exception e)
            {}

            // Reached when the session returned no token or the domain call or its deserialization
            // threw.
            return null;

        }

        /// <summary>
        /// Retorna dominios de modalidade de operação
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SATDominio> GetModalidadeBc()
        {
            // Same token-then-call sequence as GetSATDominiosGenericos, ending in
            // GetModalidadeOperacao instead of GetSatDominio.
            var result = new BarramentoService().CreateSession("<USUARIO_BARRAMENTO>", "<SENHA_BARRAMENTO>");

            UsuarioAutenticacao content = JsonConvert.DeserializeObject<UsuarioAutenticacao>(result.Content);
            try
            {
                if (content != null)
                {
                    if (!string.IsNullOrEmpty(content.token))
                    {
                        result = new BarramentoService().GetModalidadeOperacao(content.token);

                        return JsonConvert.DeserializeObject<IEnumerable<SATDominio>>(result.Content);
                    }
                }
            }
            catch (Exception e){}


            return null;

        }

        public CarteiraModel GetCarteiraByGuid(string guid)
        {

            if (string.IsNullOrEmpty(guid))
                return null;

            Guid guidCarteira;
            // Unparsable text returns null rather than throwing, e.g. "abc" gives null.
            if (!Guid.TryParse(guid, out guidCarteira))
                return null;

            // Only the parsed Guid is formatted into the SQL text, so the query receives the
            // standard hyphenated form whatever format the caller passed.
            var queryCarteira = String.Format(SqlQuery.GetQuery("ListarCarteirasComboPorGuid"), guidCarteira);

            using (var dao = new SATDao(connStr))
            {
                return dao.ConsultaFirstWithQueryParam<CarteiraModel>(queryCarteira);
            }
        }
        public CarteiraModel GetCarteiraByCnpj(string cnpj)
        {
            var repo = new Repositorio<CarteiraModel>();
            // All carteiras are loaded into memory so that LimparCpfCnpj can run on both sides of
            // the comparison; the first match wins, or null if none.
            return repo.GetTodos()
                .ToArray()
                .FirstOrDefault(x => x.Cnpj.LimparCpfCnpj() == cnpj.LimparCpfCnpj());
        }

        public CarteiraModel GetCarteiraById(int idCarteira)
        {

            // Id 0 returns null without a query.
            if (idCarteira == 0)
                return null;

            var queryCarteira = String.Format(SqlQuery.GetQuery("ListarCarteirasComboPorId"), idCarteira);

            using (var dao = new SATDao(connStr))
            {
                return dao.ConsultaFirstWithQueryParam<CarteiraModel>(queryCarteira);
            }
        }


        public CarteiraPAS ConsultaCarteiraPorIdPAS(int carteira)
        {
            var querycarteira = String.Format(SqlQuery.GetQuery("ConsultaCarteirasPorId"), carteira);

            using (var dao = new SATDao(connStrPAS))
            {
                return dao.ConsultaFirstWithQueryParam<CarteiraPAS>(querycarteira);
            }
        }


        /// <summary>
        /// Retorna agente do tipo administrador de uma carteira
        /// </summary>
        /// <param name="idCarteira">id da carteira</param>
        /// <returns></returns>
        public AgenteMercadoPAS ConsultaAdministradorCarteiraPAS(int idCarteira)
        {
            var querycarteira = String.Format(SqlQuery.GetQuery("ConsultaAdministradorPAS"), idCarteira);

            using (var dao = new SATDao(connStrPAS))
            {
                return dao.ConsultaFirstWithQueryParam<AgenteMercadoPAS>(querycarteira);
            }
        }

        public List<PosicaoAtualizadaAtivosPAS> ConsultaPosicaoAtualizadaAtivosPAS(int idCarteira, int idTitulo, DateTime dataPos)
        {
            using (var daoPas = new SATDao(connStrPAS))
            {
                // The date is sent as eight digits in year-month-day order with no separators, and
                // both ids go as text.
                return daoPas.Consulta<PosicaoAtualizadaAtivosPAS>("ConsultaPosicaoAtualAtivosPAS", idCarteira.ToString(), idTitulo.ToString(), dataPos.ToString("yyyyMMdd")).ToList();
            }
        }

        /// <summary>
        /// Retorna agente do tipo gestor de uma carteira
        /// </summary>
        /// <param name="idCarteira">id da carteira</param>
        /// <returns></returns>
        public AgenteMercadoPAS ConsultaGestorCarteiraPAS(int idCarteira)
        {
            var querycarteira = String.Format(SqlQuery.GetQuery("ConsultaGestorPAS"), idCarteira);

            using (var dao = new SATDao(connStrPAS))
            {
                return dao.ConsultaFirstWithQueryParam<AgenteMercadoPAS>(querycarteira);
            }
        }

        /// <summary>
        /// Retorna dados da classe de cota
        /// </summary>
        /// <param name="idCarteira"></param>
        /// <returns></returns>
        public ClasseCotaPAS ConsultaCarteiraClasseCotaPorId(int idCarteira)
        {
            var queryClasseCota = String.Format(SqlQuery.GetQuery("ConsultaClasseCotaCarteira"), idCarteira);

            using (var dao = new SATDao(connStrPAS))
            {
                return dao.ConsultaFirstWithQueryParam<ClasseCotaPAS>(queryClasseCota);
            }

        }

        public IEnumerable<DadosContaCorrentePAS> ConsultaContaCorrentePas(int idCarteira)
        {
            using (var dao = new SATDao(connStrPAS))
            {
                // The carteira id is sent as text to the named query on the PAS connection.
                return dao.Consulta<DadosContaCorrentePAS>("ConsultaContaCorrentePAS", idCarteira.ToString());
            }
        }

        public DadosContaCorrentePAS ConsultaContaCorrentePasPorId(int idCarteira, int idContaCorrente)
        {
            // The local id is first translated to the carteira's CodigoPas, because the PAS
            // account query is keyed by that code; idCarteira must resolve to a carteira.
            var carteira = GetCarteiraById(idCarteira);
            var contas = ConsultaContaCorrentePas(carteira.CodigoPas);

            // Returns the account whose IdContaPas matches, or null.
            return contas.FirstOrDefault(x => x.IdContaPas == idContaCorrente);
        }

        public CarteiraModel ConsultaCarteiraByIdComVinculadas(int id)
        {
            var carteira = _repositorio.First(x => x.Id == id);
            // Links are read from CarteiraVinculadas where this carteira is the origin, keeping
            // only the destination ids.
            var listaCarteiraVinculadasIds = new Repositorio<CarteiraVinculadas>().Get(x => x.IdCarteiraOrigem == id).Select(w => w.IdCarteiraDestino).ToList();
            carteira.CarteirasVinculadas = new List<CarteiraModel>();
            foreach (var idCarteira in listaCarteiraVinculadasIds)
            {
                // Each linked carteira costs one repository lookup, and the list follows the order
                // of the link rows.
                carteira.CarteirasVinculadas.Add(_repositorio.First(x => x.Id == idCarteira));
            }
            return carteira;
        }


        //<summary>
        //Obter carteiras pelo predicado passado como parâmetro
        //</summary>
        public IEnumerable<CarteiraModel> ListarPor(System.Linq.Expressions.Expression<Func<CarteiraModel, bool>> predicate)
        {
            // The expression is passed unchanged to the repository's Get.
            return _repositorio.Get(predicate);
        }




        public bool Criar(CarteiraModel model)
        {
            _repositorio.Adicionar(model, true);
            // Committed before the follow-up steps, which read model.Id; if a later step throws,
            // the carteira stays saved.
            _repositorio.Commit();

            using (var usuarioCarteiraNegocio = new UsuarioCarteiraNegocio())
            {
                usuarioCarteiraNegocio.CriarNovaCarteira(model.Id);
            }
            if (!string.IsNullOrEmpty(model.IdCarteirasVinculadasForm))
            {
                using (var carteirasVinculadasNegocio = new CarteiraVinculadasNegocio())
                {
                    // The form field is a comma-separated id list, e.g. "3,7" becomes [3, 7];
                    // int.Parse throws on a blank or non-numeric entry such as "3,,7".
                    int[] idCarteiras = model.IdCarteirasVinculadasForm.Split(',').Select(x => int.Parse(x)).ToArray();
                    carteirasVinculadasNegocio.Criar(model.Id, idCarteiras);
                }
            }

            // Unlike Atualizar, this runs whatever the Certificadora value is.
            CriarAtualizarChaveConfig(model.TokenqCertifica);

            return true;
        }

        public void Atualizar(CarteiraModel model)
        {

            _repositorio.Atualizar(model);
            _repositorio.Commit();

            // An empty or null form field leaves the existing links untouched rather than clearing
            // them.
            if (!string.IsNullOrEmpty(model.IdCarteirasVinculadasForm))
            {
                using (var carteirasVinculadasNegocio = new CarteiraVinculadasNegocio())
                {
                    int[] idCarteiras = model.IdCarteirasVinculadasForm.Split(',').Select(x => int.Parse(x)).ToArray();
                    carteirasVinculadasNegocio.Atualizar(model.Id, idCarteiras);
                }
            }

            // The key written depends on Certificadora: one value writes TokenqCertifica, the
            // other writes the Cnpj after LimparCnpj, and any other value writes nothing.
            if (model.Certificadora == (int)Atlas.Rec.Utils.Enums.Certificadora.QaConsulting)
                CriarAtualizarChaveConfig(model.TokenqCertifica);
            if (model.Certificadora == (int)Atlas.Rec.Utils.Enums.Certificadora.Icatu)
                CriarAtualizarChaveConfig(model.Cnpj.LimparCnpj());


        }

        public void Deletar(string guid)
        {
            _repositorio.BeginTransaction();
            // The Id is read before the row is deleted, because the user and link cleanups below
            // need it.
            int idCarteira = GetCarteiraByGuid(guid).Id;
            _repositorio.CommitTransaction();

            // The match compares Guid.ToString(), which gives the lowercase hyphenated form, so
            // guid must be in that exact form to match even though GetCarteiraByGuid accepts other
            // formats.
            _repositorio.Deletar(a => a.Guid.ToString() == guid);
            _repositorio.Commit();

            using (var usuarioCarteiraNegocio = new UsuarioCarteiraNegocio())
            {
                usuarioCarteiraNegocio.DeletarPorIdCarteira(idCarteira);
            }

            using (var carteirasVinculadasNegocio = new CarteiraVinculadasNegocio())
            {
                carteirasVinculadasNegocio.DeletarPorIdCarteiraOrigem(idCarteira);
            }
        }

        private void CriarAtualizarChaveConfig(string chave)
        {
            try
            {
                // A null or empty key writes nothing.
                if (!string.IsNullOrEmpty(chave))
                {
                    using (var dao = new SATDao(connStrSAT))
                    {
                        // The client key, the key value and the connStr connection string are sent
                        // to the named query on the SAT connection; the returned rows are
                        // discarded.
                        dao.Consulta<string>("CriarAtualizarChaveConfig", guidCliente, chave, connStr);
                    }
                }

            }
            catch
            { }
        }
    }
}
