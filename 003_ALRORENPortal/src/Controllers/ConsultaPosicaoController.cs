/*
 * Serves a position query screen made of cascading filter dropdowns, a results grid and an Excel
 * export. CarregarFiltro chooses which filter to show. Picking a value then calls one of the
 * CarregarFiltro actions for originador, cedente or sacado, which narrow the other lists through
 * the ViewBag keys Originador, Cedentes, Sacados, Fundo and Titulos. The POST actions run the
 * position query and render the "_Grid" view. The export actions run the same query, map each row
 * to ConsultaPosicaoVM through MapperConfig, and stream the result as an .xlsx file.
 */
using AutoMapper;
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public class ConsultaPosicaoController : BaseController
    {
        /// <summary>
        /// One business object per controller instance, shared by every action except
        /// ProcurarNumeroDocumento, which creates its own.
        /// </summary>
        readonly PosicaoNegocio _posicaoNegocio = new PosicaoNegocio();

        /// <summary>
        /// Reading this screen needs Read permission on "BaseCruzada".
        /// </summary>
        [RecAuthorize("BaseCruzada", PermissionType.Read)]
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult CarregarFiltro(int tipo)
        {
            // Every ViewBag key is first set to an empty dictionary, so the chosen view can read
            // all five even though each case fills at most one. For example, tipo 2 fills only
            // Cedentes and leaves the other four empty.
            SetCollectionsInit();
            switch (tipo)
            {
                case 1:
                    ViewBag.Originador = _posicaoNegocio.ConsultaTodosOriginadores();
                    return View("FiltroOriginador");
                case 2:
                    ViewBag.Cedentes = _posicaoNegocio.ConsultaTodosNomeCedente();
                    return View("FiltroCedente");
                case 3:
                    ViewBag.Sacados = _posicaoNegocio.ConsultaTodosNomeSacado();
                    return View("FiltroSacado");
                case 4:
                    return View("FiltroTitulos");

                default:
                    // Any tipo other than 1 to 4 returns null, which MVC sends as an empty
                    // response.
                    return null;
            }
        }

        /// <summary>
        /// This does not call SetCollectionsInit. It fills the four lists other than Originador,
        /// all narrowed to the chosen originador. Fund keys are turned into display text by
        /// DeParaCarteiras.
        /// </summary>
        public ActionResult CarregarFiltroOriginador(string originador)
        {
            ViewBag.Cedentes = _posicaoNegocio.ConsultaNomeCedentePorOriginador(originador);
            ViewBag.Sacados = _posicaoNegocio.ConsultaNomeSacadoPorOriginador(originador);
            ViewBag.Fundo = DeParaCarteiras(_posicaoNegocio.ConsultaCarteirasPorOriginador(originador));
            ViewBag.Titulos = _posicaoNegocio.ConsultaTitulosPorOriginador(originador);
            return View("FiltroOriginadorSelecionado");
        }

        /// <summary>
        /// This mirrors CarregarFiltroOriginador with cedente as the key. It fills every list
        /// except Cedentes.
        /// </summary>
        public ActionResult CarregarFiltroCedente(string cedente)
        {
            ViewBag.Originador = _posicaoNegocio.ConsultaOriginadoresPorCedente(cedente);
            ViewBag.Sacados = _posicaoNegocio.ConsultaNomeSacadoPorCedente(cedente);
            ViewBag.Fundo = DeParaCarteiras(_posicaoNegocio.ConsultaCarteirasPorCedente(cedente));
            ViewBag.Titulos = _posicaoNegocio.ConsultaTitulosPorCedente(cedente);
            return View("FiltroCedenteSelecionado");
        }

        /// <summary>
        /// This mirrors CarregarFiltroOriginador with sacado as the key. It fills every list except
        /// Sacados.
        /// </summary>
        public ActionResult CarregarFiltroSacado(string sacado)
        {
            ViewBag.Originador = _posicaoNegocio.ConsultaOriginadoresPorSacado(sacado);
            ViewBag.Cedentes = _posicaoNegocio.ConsultaNomeCedentePorSacado(sacado);
            ViewBag.Fundo = DeParaCarteiras(_posicaoNegocio.ConsultaCarteirasPorSacado(sacado));
            ViewBag.Titulos = _posicaoNegocio.ConsultaTitulosPorSacado(sacado);
            return View("FiltroSacadoSelecionado");
        }

        private void SetCollectionsInit()
        {
            ViewBag.Originador = new Dictionary<string, string>();
            ViewBag.Sacados = new Dictionary<string, string>();
            ViewBag.Cedentes = new Dictionary<string, string>();
            ViewBag.Fundo = new Dictionary<string, string>();
            ViewBag.Titulos = new Dictionary<string, string>();
        }
        /// <summary>
        /// Rebuilds a fund dictionary keyed by the same fund id strings. The incoming values are
        /// dropped and replaced with "Id - Nome" from the full fund list, or with the key itself
        /// when no fund matches. For example, key "12" with fund 12 named "A" becomes "12 - A",
        /// while an unknown "99" stays "99".
        /// </summary>
        private Dictionary<string, string> DeParaCarteiras(Dictionary<string, string> carteiras)
        {
            var returnDiscDictionary = new Dictionary<string, string>();
            // The full fund list is loaded once per call and then searched linearly for each key.
            var todasCarteiras = ListCarteiras();

            foreach (var dic in carteiras)
            {
                // Every key must be integer text, or int.Parse throws FormatException. The parse
                // is re-run for each fund compared.
                var nomeCarteira = todasCarteiras.FirstOrDefault(x => x.Id == int.Parse(dic.Key));
                returnDiscDictionary.Add(dic.Key, nomeCarteira == null ? dic.Key : $"{nomeCarteira.Id} - {nomeCarteira.Nome}");
            }

            return returnDiscDictionary;
        }
        /// <summary>
        /// Expects search as "data|nomeCedente" with the cedente part optional. "D|N" gives data
        /// "D" and cedente "N". "D" alone, or any string with three or more parts, leaves the
        /// cedente "". A null search throws before any query runs.
        /// </summary>
        public JsonResult ProcurarNumeroDocumento(string search)
        {
            var searchArray = search.Split('|');
            var data = searchArray[0];
            var nomeCedente = "";

            if (searchArray.Count() == 2)
            {
                nomeCedente = searchArray[1];
            }

            // Each title string becomes both value and text of an option object. GET is allowed so
            // the result can serve a lookup request.
            var ret = new PosicaoNegocio().ConsultaTodosTitulosPorNomeData(data, nomeCedente).Select(s => new { value = s, text = s }).ToArray();

            return Json(ret, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult ConsultaPosicaoPorFiltros(string organizador, string cedente, string sacado, string titulo, string fundo, DateTime dataIni, DateTime dataFim)
        {
            // The raw query models go straight to the grid view, with no AutoMapper formatting.
            return View("_Grid", _posicaoNegocio.ConsultaPosicaoPorFiltros(organizador, cedente, sacado, titulo, fundo, dataIni, dataFim));
        }

        [HttpPost]
        public ActionResult ConsultaPosicaoPorFiltrosTitulo(string titulo, DateTime dataIni, DateTime dataFim)
        {
            // Passes the literal "-1" for every filter except titulo, so only the title and the
            // dates vary.
            return View("_Grid", _posicaoNegocio.ConsultaPosicaoPorFiltros("-1", "-1", "-1", titulo, "-1", dataIni, dataFim));
        }

        public FileResult Exportar(string organizador, string cedente, string sacado, string titulo, string fundo, DateTime dataIni, DateTime dataFim)
        {
            // This runs the same query as ConsultaPosicaoPorFiltros with the same arguments, so
            // the file matches the grid shown for those filters.
            var lista = _posicaoNegocio.ConsultaPosicaoPorFiltros(organizador, cedente, sacado, titulo, fundo, dataIni, dataFim);
            // This builds a fresh AutoMapper configuration and mapper for each export.
            var Mapper = MapperConfig.CreateMapper();

            var posicaonegocios = Mapper.Map<List<ConsultaPosicaoVM>>(lista);

            // The property names and the headers line up by position, 37 entries each. A column
            // added or moved in one array must change at the same index in the other. The
            // "Descricao" entries are the preformatted strings set in MapperConfig.
            var propriedades = new[] { "DataPosDescricao", "IdCarteira", "Cnpj", "CpfCnpjOriginador", "CNAE", "NomeOriginador", "CpfCnpjCedente", "NomeCedente", "CpfCnpjSacado", "NomeSacado", "SeuNumero", "NumeroDocumento", "TipoNF", "NFE", "NumeroBanco", "Endereco", "CEP", "TipoTitulo", "Coobrigacao", "DataEmissaoTituloDescricao", "DataAquisicaoTituloDescricao", "DataVencimentoDescricao", "DataPagamentoDescricao", "ValorNominalDescricao", "ValorAquisicaoDescricao", "ValorPresenteDescricao", "DiasUteis", "DiasCalculados", "ValorPresenteAtualizadoDescricao", "TaxaAACessaoDescricao", "TaxaAARecebivelDescricao", "TaxaPeriodoDescricao", "TaxaDiaDescricao", "ValorDiaDcAtualizadoDescricao", "FaixaPDD", "ValorPDDDescricao", "NumeroRemessa" };

            var headers = new[] { "Data Posição", "Id Carteira", "Cnpj", "CpfCnpj Originador", "CNAE", "Nome Originador", "CpfCnpj Cedente", "Nome Cedente", "CpfCnpj Sacado", "Nome Sacado", "Seu Número", "Número Documento", "Tipo NF", "NFE", "Número Banco", "Endereço", "CEP", "Tipo Título", "Coobrigação", "Data Emissão Título", "Data Aquisição Título", "Data Vencimento", "Data Pagamento", "Valor Nominal", "Valor Aquisição", "Valor Presente", "Dias Úteis", "Dias Calculados", "Valor Presente Atualizado", "Taxa AA Cessão", "Taxa AA Recebível", "Taxa Período", "Taxa Dia", "Valor Dia DC Atualizado", "Faixa PDD", "Valor PDD", "Número Remessa" };

            // The worksheet is named "Posições", and the exported bytes are copied into an array
            // for the file response.
            var data = Atlas.Rec.Utils.Utils.Excel<ConsultaPosicaoVM>.Export(posicaonegocios, "Posições", propriedades, headers).ToArray();
            // Only dataFim appears in the file name, formatted day-month-year. Exports with
            // different start dates but the same end date get the same name.
            var fileName = $"Base Cruzada - {dataFim:dd-MM-yyyy}.xlsx";
            var contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            return File(data, contentType, fileName);
        }

        /// <summary>
        /// This is the export for the titles-only filter. It uses the same "-1" arguments as
        /// ConsultaPosicaoPorFiltrosTitulo, then the same mapping and columns as Exportar.
        /// </summary>
        public FileResult ExportarPorTitulos(string titulo, DateTime dataIni, DateTime dataFim)
        {
            var lista = _posicaoNegocio.ConsultaPosicaoPorFiltros("-1", "-1", "-1", titulo, "-1", dataIni, dataFim);
            var Mapper = MapperConfig.CreateMapper();

            var posicaonegocios = Mapper.Map<List<ConsultaPosicaoVM>>(lista);

            var propriedades = new[] { "DataPosDescricao", "IdCarteira", "Cnpj", "CpfCnpjOriginador", "CNAE", "NomeOriginador", "CpfCnpjCedente", "NomeCedente", "CpfCnpjSacado", "NomeSacado", "SeuNumero", "NumeroDocumento", "TipoNF", "NFE", "NumeroBanco", "Endereco", "CEP", "TipoTitulo", "Coobrigacao", "DataEmissaoTituloDescricao", "DataAquisicaoTituloDescricao", "DataVencimentoDescricao", "DataPagamentoDescricao", "ValorNominalDescricao", "ValorAquisicaoDescricao", "ValorPresenteDescricao", "DiasUteis", "DiasCalculados", "ValorPresenteAtualizadoDescricao", "TaxaAACessaoDescricao", "TaxaAARecebivelDescricao", "TaxaPeriodoDescricao", "TaxaDiaDescricao", "ValorDiaDcAtualizadoDescricao", "FaixaPDD", "ValorPDDDescricao", "NumeroRemessa" };


            var headers = new[] { "Data Posição", "Id Carteira", "Cnpj", "CpfCnpj Originador", "CNAE", "Nome Originador", "CpfCnpj Cedente", "Nome Cedente", "CpfCnpj Sacado", "Nome Sacado", "Seu Número", "Número Documento", "Tipo NF", "NFE", "Número Banco", "Endereço", "CEP", "Tipo Título", "Coobrigação", "Data Emissão Título", "Data Aquisição Título", "Data Vencimento", "Data Pagamento", "Valor Nominal", "Valor Aquisição", "Valor Presente", "Dias Úteis", "Dias Calculados", "Valor Presente Atualizado", "Taxa AA Cessão", "Taxa AA Recebível", "Taxa Período", "Taxa Dia", "Valor Dia DC Atualizado", "Faixa PDD", "Valor PDD", "Número Remessa" };

            var data = Atlas.Rec.Utils.Utils.Excel<ConsultaPosicaoVM>.Export(posicaonegocios, "Posições", propriedades, headers).ToArray();
            var fileName = $"Base Cruzada - {dataFim:dd-MM-yyyy}.xlsx";
            var contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            return File(data, contentType, fileName);
        }

        /// <summary>
        /// Each read builds a new configuration. Members not listed here are mapped by AutoMapper's
        /// matching-name convention.
        /// </summary>
        private MapperConfiguration MapperConfig
        {
            get
            {
                var config = new MapperConfiguration(cfg =>
                {
                    // Nullable dates become "" when null, and otherwise become ToShortDateString
                    // text in the current culture. Nullable amounts and rates become 0 when null
                    // and are formatted "N2", with two decimals and group separators. Under en-US,
                    // for example, 1234.5 becomes "1,234.50" and null becomes "0.00".
                    cfg.CreateMap<DadosRecCalculadoModel, ConsultaPosicaoVM>()
                        .ForMember(dest => dest.DataPosDescricao, opt => opt.MapFrom(src => src.DataPos.ToShortDateString()))
                        .ForMember(dest => dest.DataEmissaoTituloDescricao, opt => opt.MapFrom(src => src.DataEmissaoTitulo == null ? "" : src.DataEmissaoTitulo.Value.ToShortDateString()))
                        .ForMember(dest => dest.DataAquisicaoTituloDescricao, opt => opt.MapFrom(src => src.DataAquisicaoTitulo == null ? "" : src.DataAquisicaoTitulo.Value.ToShortDateString()))
                        .ForMember(dest => dest.DataVencimentoDescricao, opt => opt.MapFrom(src => src.DataVencimento == null ? "" : src.DataVencimento.Value.ToShortDateString()))
                        .ForMember(dest => dest.DataPagamentoDescricao, opt => opt.MapFrom(src => src.DataPagamento == null ? "" : src.DataPagamento.Value.ToShortDateString()))
                        .ForMember(dest => dest.ValorNominalDescricao, opt => opt.MapFrom(src => src.ValorNominal.GetValueOrDefault(0).ToString("N2")))
                        .ForMember(dest => dest.ValorAquisicaoDescricao, opt => opt.MapFrom(src => src.ValorAquisicao.GetValueOrDefault(0).ToString("N2")))
                        .ForMember(dest => dest.ValorPresenteDescricao, opt => opt.MapFrom(src => src.ValorPresente.GetValueOrDefault(0).ToString("N2")))
                        .ForMember(dest => dest.ValorPresenteAtualizadoDescricao, opt => opt.MapFrom(src => src.ValorPresenteAtualizado.GetValueOrDefault(0).ToString("N2")))
                        .ForMember(dest => dest.TaxaAACessaoDescricao, opt => opt.MapFrom(src => src.TaxaAACessao.GetValueOrDefault(0).ToString("N2")))
                        .ForMember(dest => dest.TaxaAARecebivelDescricao, opt => opt.MapFrom(src => src.TaxaAARecebivel.GetValueOrDefault(0).ToString("N2")))
                        .ForMember(dest => dest.TaxaPeriodoDescricao, opt => opt.MapFrom(src => src.TaxaPeriodo.GetValueOrDefault(0).ToString("N2")))
                        .ForMember(dest => dest.TaxaDiaDescricao, opt => opt.MapFrom(src => src.TaxaDia.GetValueOrDefault(0).ToString("N2")))
                        .ForMember(dest => dest.ValorDiaDcAtualizadoDescricao, opt => opt.MapFrom(src => src.ValorDiaDcAtualizado.GetValueOrDefault(0).ToString("N2")))
                        .ForMember(dest => dest.ValorPDDDescricao, opt => opt.MapFrom(src => src.ValorPDD.GetValueOrDefault(0).ToString("N2")));
                });
                return config;
            }
        }

        /// <summary>
        /// Each call creates a CarteiraNegocio and returns its full fund list. DeParaCarteiras uses
        /// this list as its lookup table.
        /// </summary>
        private IEnumerable<CarteiraModel> ListCarteiras()
        {
            return new CarteiraNegocio().ListarCarteirasCombo();
        }
    }
}
