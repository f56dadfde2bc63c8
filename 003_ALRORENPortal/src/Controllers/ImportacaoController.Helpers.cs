/*
 * Maps each layout Guid to the method that lists its file headers, then merges, filters and sums
 * those headers for the load grids. ConsultarExcluirPorCarteira splits the screen's selection
 * string and passes it to ConsultarExcluir, which runs the chosen queries from ConsultasPorLayout,
 * merges their rows newest first and can drop one header. ConsultarResumido and AplicarFiltros
 * both work on that merged list. StatusIdMap is built once per process from the Display names of
 * the enum values, falling back to the value's own name, and the CNAB 444 listing reads it
 * together with ObterCertificadoraByCarteira.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Portal.Models;
using Atlas.Rec.Utils.Enums;
using Atlas.Rec.Utils.Utils;
using EvraTix;

namespace ALROREN.Portal.Controllers
{
    // Apoio das telas de carga que as outras partes do controller chamam.
    public partial class ImportacaoController
    {
        // Status da operação na certificadora Id (API) -> texto mostrado em StatusIntegracaoAdministradora.
        private static readonly Dictionary<string, string> StatusIdMap = Enum.GetValues(typeof(StatusIntegracaoAdministradora))
            .Cast<StatusIntegracaoAdministradora>()
            .ToDictionary(s => s.ToString(), s => typeof(StatusIntegracaoAdministradora).GetField(s.ToString())
                .GetCustomAttributes(typeof(DisplayAttribute), false).Cast<DisplayAttribute>().Select(d => d.Name).FirstOrDefault() ?? s.ToString());

        // Consulta dos headers de cada layout, pelo Guid do layout (HeaderArquivo.TipoArquivo).
        private Dictionary<string, Func<int, DateTime, DateTime, List<HeaderArquivo>>> ConsultasPorLayout()
        {
            // A new dictionary is built on each call, and its keys match in any letter case.
            // Adding the same Guid twice would throw when the dictionary is built.
            return new Dictionary<string, Func<int, DateTime, DateTime, List<HeaderArquivo>>>(StringComparer.OrdinalIgnoreCase)
            {
                { "5e869a89-f161-4281-a161-36e485c70002", ConsultaHeaderBaixaBancoBrasil },
                { "7838602b-ca50-413e-ad37-5b5016f00b9e", ConsultaHeaderElnodorRetorno },
                { "5a656d76-d345-4ee3-960f-ad31b1b3218e", ConsultaHeaderRalrotroRETBaixa },
                { "01692a43-b65e-417b-be75-ee1fa2a9a3b3", ConsultaHeaderRalrotroRetorno },
                { "266ec09f-bf92-4155-89a0-676ad8c2e674", ConsultaHeaderRemessaElvolix },
                { "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6", ConsultaHeaderBaixaItau },
                { "3a82211f-31a3-4856-a714-8b1bd6963625", ConsultaHeaderRalrotroBaixa },
                { "db4ac65d-7dd8-442e-9eae-eb3b439571b0", ConsultaHeaderRetornoItau },
                { "522dda44-3010-42f2-9bae-deae3e43cd0a", ConsultaHeaderRetornoSantander },
                { "d5654c15-0b5d-4402-a44b-e30b0d9776ba", ConsultaHeaderBaixaEvrilin },
                { "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1", ConsultaHeaderRemessaEvrilin },
                { "655d87ac-a9dc-48a3-b836-1ef526666d8b", ConsultaHeaderElnodorBaixa },
                { "0e74c489-f194-4197-833e-d258cdf057de", ConsultaHeaderGarretixBaixa },
                { "773bc88c-8c84-48d9-8da5-575281fb186c", ConsultaHeaderRecPadraoBaixa },
                { "9d4928ff-a847-4613-8e40-d9fe3ea71cba", ConsultaHeaderSelverenBaixa },
                { "a5b5bdb4-c614-443e-a736-3f483615e8a8", ConsultaHeaderElnodorRemessa },
                { "71f94251-425f-4dce-b631-c695224001a4", ConsultaHeaderRalrotroRemessa },
                { "c1289278-8f7c-4b36-b16f-2f1db4e8bffc", ConsultaHeaderRecPadraoCessao },
                { "5f608b89-abb2-4b31-93ce-e860ad003e25", ConsultaHeaderSelverenRemessa },
                { "2152abe2-11fe-4678-bf5f-dfac102f9a90", ConsultaHeaderCnab500RemessaRalrotro },
                { "0acc9999-bfa2-461c-9beb-9869a10bdb20", ConsultaHeaderCnab900Remessa },
            };
        }

        /// <summary>
        /// Headers da carteira no período: de todos os layouts ("todos") ou do layout escolhido (o Guid vem
        /// em tipoLayout ou em tipo). Com e, o header idHeader fica fora da lista.
        /// </summary>
        private List<HeaderArquivo> ConsultarExcluir(string tipoLayout, string tipo, int idCarteira, DateTime dataInicial, DateTime dataFim, int idHeader, bool e)
        {
            var consultas = ConsultasPorLayout();
            var escolhidas = tipoLayout == "todos"
                ? consultas.Values.ToList()
                : consultas.Where(c => c.Key == tipoLayout || c.Key == tipo).Select(c => c.Value).ToList();

            // Each chosen query hits the data layer once, and all rows are merged before sorting.
            // OrderByDescending is stable, so rows with the same DataGravacao keep the order of
            // the queries.
            var headers = escolhidas.SelectMany(consulta => consulta(idCarteira, dataInicial, dataFim))
                .OrderByDescending(h => h.DataGravacao)
                .ToList();

            // An idHeader of 0 means nothing is removed. Only the Id is compared, so a header with
            // that Id from any layout in the list is removed.
            if (e && idHeader != 0)
                headers.RemoveAll(h => h.Id == idHeader);

            return headers;
        }

        // tipoConsulta como vem da tela: "todos" ou "tipo|tipoLayout".
        private List<HeaderArquivo> ConsultarExcluirPorCarteira(string tipoConsulta, int idCarteira, DateTime dataInicial, DateTime dataFim, int idHeader, bool e)
        {
            // Null is treated as an empty string, so Split always gives at least one part.
            var partes = (tipoConsulta ?? string.Empty).Split('|');
            // "A|B" calls ConsultarExcluir("B", "A", ...), so the second part becomes tipoLayout
            // and the first becomes tipo; any further parts are ignored. With no pipe, the whole
            // string is tipoLayout, and the literal "tipoLayout" passed as tipo matches no key.
            return partes.Length > 1
                ? ConsultarExcluir(partes[1], partes[0], idCarteira, dataInicial, dataFim, idHeader, e)
                : ConsultarExcluir(tipoConsulta, "tipoLayout", idCarteira, dataInicial, dataFim, idHeader, e);
        }

        // Carteira do header dos layouts de remessa que ImportacaoNegocio.ConsultaRegistroRejeitados lista; null nos demais
        // layouts ou sem o header.
        private int? IdCarteiraHeaderRemessa(ImportacaoNegocio importacaoNegocio, int idHeader, string tipo)
        {
            // Only the text before the first pipe is used, so both "guid" and "guid|layout" work.
            // tipo must not be null.
            switch (tipo.Split('|')[0])
            {
                // The ?. returns null when no header has that Id.
                case "71f94251-425f-4dce-b631-c695224001a4": return importacaoNegocio.GetHeaderRemessaRalrotroById(idHeader)?.IdCarteira;
                case "a5b5bdb4-c614-443e-a736-3f483615e8a8": return importacaoNegocio.GetHeaderRemessaNorreviaById(idHeader)?.IdCarteira;
                case "c1289278-8f7c-4b36-b16f-2f1db4e8bffc": return importacaoNegocio.ListarHeaderCessaoRecPadraoPorId(idHeader)?.IdCarteira;
                case "2152abe2-11fe-4678-bf5f-dfac102f9a90": return importacaoNegocio.GetHeaderRemessaRalrotroCnab500ById(idHeader)?.IdCarteira;
                case "0acc9999-bfa2-461c-9beb-9869a10bdb20": return importacaoNegocio.GetHeaderRemessaCnab900ById(idHeader)?.IdCarteira;
                case "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1": return importacaoNegocio.GetHeaderRemessaEvrilinById(idHeader)?.IdCarteira;
                // Any other Guid, including retorno and baixa layouts, yields null.
                default: return null;
            }
        }

        // Totais das cargas da carteira por dia e layout.
        private IEnumerable<HeaderArquivoResumido> ConsultarResumido(int idCarteira, DateTime dataInicial, DateTime dataFim)
        {
            // Headers with the same DataGravaString and LayoutArquivo make one row. For example,
            // two CNAB 444 files recorded on the same day with nominal totals 100 and 50 give one
            // row showing 150. All layouts run with no exclusion.
            return ConsultarExcluir("todos", "tipoLayout", idCarteira, dataInicial, dataFim, 0, false)
                .GroupBy(h => new { h.DataGravaString, h.LayoutArquivo })
                .Select(g => new HeaderArquivoResumido
                {
                    DataGravaString = g.Key.DataGravaString,
                    TipoArquivoDescricao = g.Key.LayoutArquivo,
                    ValorTotalNominal = g.Sum(h => h.ValorTotalNominalNumber).ConvertToNumberFormat(),
                    ValorTotalPago = g.Sum(h => h.ValorTotalPagoNumber).ConvertToNumberFormat(),
                    ValorReembolso = g.Sum(h => h.ValorReembolsoNumber).ConvertToNumberFormat(),
                    ValorRecompras = g.Sum(h => h.ValorRecomprasNumber).ConvertToNumberFormat(),
                    ValorTotal = g.Sum(h => h.ValorTotalNumber).ConvertToNumberFormat()
                });
        }

        /// <summary>
        /// Filtros da grade de cargas; vazio não filtra. Elegibilidade e status de integração: o texto do
        /// status. Liquidação: "true"/"false". Pendente de gestor, custodiante, administrador ou consultor:
        /// "true" mantém os que esperam aprovação desse papel (liberados e ainda sem status), "false" os demais.
        /// </summary>
        private List<HeaderArquivo> AplicarFiltros(List<HeaderArquivo> headers, string filtroElegibilidade, string filtroLiquidacao, string filtroPendenteGestor,
            string filtroPendenteCustodiante, string filtroPendenteAdministrador, string filtroPendenteConsultor, string filtroStatusIntegracao)
        {
            // A role counts as pending only when its Liberar flag is set and its status is empty
            // or "Pendente". A gestor flag that is set with status "Reprovado" is therefore not
            // pending.
            bool Pendente(bool liberar, string status) => liberar && (string.IsNullOrEmpty(status) || status == "Pendente");

            // The filters are chained lazily and combined with AND, and they only run at ToList.
            IEnumerable<HeaderArquivo> filtrados = headers;

            if (!string.IsNullOrEmpty(filtroElegibilidade))
                filtrados = filtrados.Where(h => string.Equals(h.StatusElegibilidade, filtroElegibilidade, StringComparison.OrdinalIgnoreCase));
            // bool.TryParse accepts "true" or "false" in any case. An empty, null or other value
            // fails to parse and leaves this filter off.
            if (bool.TryParse(filtroLiquidacao, out var liquidado))
                filtrados = filtrados.Where(h => h.Liquidado == liquidado);
            // "false" keeps every header that is not pending for the gestor, including those
            // already approved or not released.
            if (bool.TryParse(filtroPendenteGestor, out var gestor))
                filtrados = filtrados.Where(h => Pendente(h.LiberarStatusGestor, h.StatusGestor) == gestor);
            if (bool.TryParse(filtroPendenteCustodiante, out var custodiante))
                filtrados = filtrados.Where(h => Pendente(h.LiberarStatusCustodiante, h.StatusCustodiante) == custodiante);
            if (bool.TryParse(filtroPendenteAdministrador, out var administrador))
                filtrados = filtrados.Where(h => Pendente(h.LiberarStatusAdministrador, h.StatusAdministrador) == administrador);
            if (bool.TryParse(filtroPendenteConsultor, out var consultor))
                filtrados = filtrados.Where(h => Pendente(h.LiberarStatusConsultor, h.StatusConsultor) == consultor);
            if (!string.IsNullOrEmpty(filtroStatusIntegracao))
                filtrados = filtrados.Where(h => string.Equals(h.StatusIntegracao, filtroStatusIntegracao, StringComparison.OrdinalIgnoreCase));

            // Materialises the list once, so the caller gets a separate list and the input list is
            // left unchanged.
            return filtrados.ToList();
        }

        // Como ConsultaGridImportadosGeral, para a grade de todas as carteiras do usuário.
        private void ConfigurarViewBagsMultiplasCarteiras(List<CarteiraModel> carteiras)
        {
            ViewBag.IsAdmin = GetUsuarioAdmin();
            ViewBag.IsInterno = IsUsuarioInterno();
            ViewBag.IsAdminSis = GetUsuarioSis();
            ViewBag.IsGestor = GetUsuarioGestor();
            ViewBag.IsConsultor = GetUsuarioConsultor();
            ViewBag.IsCustodiante = GetUsuarioCustodiante();
            // The portfolio flags are true when at least one of the given portfolios has them, so
            // an empty list sets all four to false.
            ViewBag.IsCertificadora = carteiras.Any(c => c.HabilitarCertificadora);
            ViewBag.IsRegistradora = carteiras.Any(c => c.HabilitarRegistradora);
            ViewBag.IsRecContraParte = carteiras.Any(c => c.HabilitarRecContraparte);
            // True when at least one portfolio has Contraparte equal to 2.
            ViewBag.IsAdministradora = carteiras.Any(c => c.Contraparte == 2);
        }

        // Cedentes para o filtro múltiplo da grade.
        private List<CedenteModel> CarregarCedentes()
        {
            using (var cedenteNegocio = new CedenteNegocio())
            {
                // ToList runs inside the using block, so the sorted list is complete before
                // CedenteNegocio is disposed.
                return cedenteNegocio.ConsultaTodos().OrderBy(c => c.Nome).ToList();
            }
        }

        private Certificadora ObterCertificadoraByCarteira(string idCarteira)
        {
            // idCarteira must parse as an int, or int.Parse throws FormatException. The portfolio
            // is read again on each call.
            var carteira = new CarteiraNegocio().GetCarteiraById(int.Parse(idCarteira));
            // The stored number is cast directly to the enum without a range check. The CNAB 444
            // listing compares the result with Certificadora.Crdc.
            return (Certificadora)carteira.Certificadora;
        }

        // Carteiras do usuário (todas para o usuário SAT), como em ImplantacaoController.
        private CargaVM GetCarga()
        {
            List<CarteiraModel> listaCarteiras;
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                // Starts from ListarCarteirasFilhas, and both branches below take their portfolios
                // from this list.
                listaCarteiras = carteiraNegocio.ListarCarteirasFilhas();

                // SAT users skip the per-user filter and keep every portfolio from the list above.
                if (!UsuarioSat())
                {
                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    // Keeps only the portfolios whose Id appears in the user's released ids, and
                    // preserves the order of the original list.
                    listaCarteiras = listaCarteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }
            }

            // Only Carteiras is set here, so the other CargaVM members keep their defaults.
            return new CargaVM
            {
                Carteiras = listaCarteiras
            };
        }
    }
}
