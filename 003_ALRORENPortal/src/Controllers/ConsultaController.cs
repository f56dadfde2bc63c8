/*
 * Serves the query screen for imported file positions. Posicao builds the filter page from the
 * carteiras the user may see and the available layouts. PosicaoConsulta answers one query for a
 * carteira, a date and a layout. It checks carteira access again, takes the layout id from the
 * part of tipo before the first pipe, and switches on that id. Each case calls the matching
 * ImportacaoNegocio listing, maps the rows with AutoMapper into a consulta model and renders a
 * partial grid view. Most layouts share _GridDados, layouts with several record sets have their
 * own view, and an unknown id throws.
 */
using AutoMapper;
using ALROREN.Model;
using ALROREN.Model.BaseConsultas;
using ALROREN.Model.BaseConsultas.RetornoSantander;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Itau;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Importacao.Garretix;
using ALROREN.Model.Importacao.Santander;
using ALROREN.Model.Importacao.Elvolix;
using ALROREN.Model.Importacao.Evrilin;
using EvraTix;
using Atlas.Rec.Utils;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using NPOI.SS.Formula.Functions;
using NPOI.XWPF.UserModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public partial class ConsultaController : BaseController
    {
        #region [propriedades]


        #endregion
        #region [Actions]


        /// <summary>
        /// Action que monta a página de consulta da posição
        /// </summary>
        /// <returns></returns>
        [RecAuthorize("ConsultaBaseImportada", PermissionType.READ)]
        public ActionResult Posicao()
        {
            // Filter model for the page: the carteiras the user can pick, the layout types, and
            // the default date.
            var viewModel = new FiltroDadosRecModel();
            using (var negocioCarteira = new CarteiraNegocio())
            {
                // Starts from the full ListarCarteirasFilhas result. The list is narrowed below
                // only when UsuarioSat() returns false; otherwise every listed carteira stays
                // selectable.
                viewModel.Carteiras = negocioCarteira.ListarCarteirasFilhas();
                if (!UsuarioSat())
                {
                    // carteirasLiberadas holds the carteira ids linked to the current user. Only
                    // carteiras whose Id appears there are kept, so a user with no links gets an
                    // empty list.
                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    viewModel.Carteiras = viewModel.Carteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }
            }


            // The business object is scoped to this block and is only used to read the layout
            // configuration for the dropdown.
            using (var negocio = new ArquivoRecNegocio(""))
            {
                // Layouts whose Nome contains "Tipo" are left out of the choices. string.Contains
                // is ordinal and case-sensitive, so "tipo" in lower case would still be listed.
                viewModel.TipoLayout = negocio.GetConfigLayoutTodos().Where(x => !x.Nome.Contains("Tipo"));
            }

            // The date filter starts at the server's current date and time.
            viewModel.Data = DateTime.Now;
            // The full page is rendered here. The grid itself comes later from PosicaoConsulta,
            // which uses the same READ permission on ConsultaBaseImportada.
            return View(viewModel);
        }


        /// <summary>
        /// Returns only a partial grid view for one carteira, date and layout, using the same
        /// permission as the Posicao page.
        /// </summary>
        [RecAuthorize("ConsultaBaseImportada", PermissionType.READ)]
        public ActionResult PosicaoConsulta(int idCarteira, DateTime data, string tipo)
        {
            // Access is checked again on the server because idCarteira arrives with the request.
            // Without this check, any carteira id posted would be queried even if Posicao never
            // offered it.
            if (!UsuarioSat())
            {
                var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                if (!carteirasLiberadas.Contains(idCarteira))
                {
                    // An unlinked carteira throws instead of returning an empty grid, so the
                    // caller gets an error rather than silently seeing no rows.
                    throw new Exception("Erro ao consultar, verifique a carteira selecionada!");
                }
            }

            // Id stays empty unless tipo is present and contains a pipe. An empty Id matches no
            // case and reaches the default exception.
            string Id = string.Empty;
            if (!string.IsNullOrEmpty(tipo) && tipo.Contains("|"))
            {
                // Only the text before the first pipe is used; for example tipo "abc|xyz" gives Id
                // "abc", and anything after the pipe is ignored here. The case labels are compared
                // exactly, so an id in different letter case also falls to the default.
                Id = tipo.Split('|')[0];
            }

            // One mapper is built per request and shared by every branch below. Each branch maps
            // its listing result into a List of the consulta type that matches its layout.
            IMapper mapper = MapperConfig.CreateMapper();
            // Each case follows the same steps: query the imported rows for idCarteira and data,
            // map them to the layout's consulta type, wrap them in ConsultaHeader<T>.Operacoes,
            // and render a view. Adding a layout means adding a case whose label equals the id
            // offered in the layout dropdown.
            switch (Id)
            {
                case "5e869a89-f161-4281-a161-36e485c70002":///Baixa Banco do Brasil
                    {

                        var dados = new ImportacaoNegocio().ListarDetalhesBaixaBancoBrasilFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<BaixaBancoBrasilConsulta>()
                        {
                            Operacoes = mapper.Map<List<BaixaBancoBrasilConsulta>>(dados)
                        };
                        // The same _GridDados partial receives a different ConsultaHeader<T> in
                        // each generic case, so the element type decides which columns the model
                        // carries.
                        return View("_GridDados", consulta);
                    }
                case "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6": ///Baixa Itau
                    {

                        var dados = new ImportacaoNegocio().ListarDetalhesBaixaItauFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<BaixaItauConsulta>()
                        {
                            Operacoes = mapper.Map<List<BaixaItauConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }
                case "a5b5bdb4-c614-443e-a736-3f483615e8a8"://Remessa Norrevia
                    {
                        // Norrevia has two remittance layouts, this one and the L variant below.
                        // Each has its own listing method and consulta type, so rows of one never
                        // appear under the other.
                        var dados = new ImportacaoNegocio().ListarDetalhesRemessaNorreviaFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<RemessaNorreviaConsulta>()
                        {
                            Operacoes = mapper.Map<List<RemessaNorreviaConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }
                case "f861f06f-82a9-416b-9757-50c4fea5d7b3"://Remessa Norrevia L
                    {
                        var dados = new ImportacaoNegocio().ListarDetalhesRemessaNorreviaLFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<RemessaNorreviaLConsulta>()
                        {
                            Operacoes = mapper.Map<List<RemessaNorreviaLConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }
                case "7838602b-ca50-413e-ad37-5b5016f00b9e"://Retorno Norrevia
                    {
                        var dados = new ImportacaoNegocio().ListarDetalhesRetornoNorreviaFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<RetornoNorreviaConsulta>()
                        {
                            Operacoes = mapper.Map<List<RetornoNorreviaConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }
                case "3a82211f-31a3-4856-a714-8b1bd6963625"://Baixa Ralrotro
                    {
                        // Unlike most neighbouring cases, this listing method name has no Detalhes
                        // part. It still follows the same filter-by-carteira-and-date pattern.
                        var dados = new ImportacaoNegocio().ListarBaixaRalrotroFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<BaixaRalrotroConsulta>()
                        {
                            Operacoes = mapper.Map<List<BaixaRalrotroConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }
                case "01692a43-b65e-417b-be75-ee1fa2a9a3b3"://Retorno Ralrotro
                    {
                        var dados = new ImportacaoNegocio().ListarDetalhesRetornoRalrotroFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<RetornoRalrotroConsulta>()
                        {
                            Operacoes = mapper.Map<List<RetornoRalrotroConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }
                case "71f94251-425f-4dce-b631-c695224001a4"://Remessa Ralrotro
                    {
                        var dados = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<RemessaRalrotroConsulta>()
                        {
                            Operacoes = mapper.Map<List<RemessaRalrotroConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }
                case "5a656d76-d345-4ee3-960f-ad31b1b3218e":///Baixa RET Ralrotro
                    {
                        // Baixa RET Ralrotro is a separate layout from Baixa Ralrotro above, with
                        // its own listing and consulta type.
                        var dados = new ImportacaoNegocio().ListarDetalhesBaixaRETRalrotroFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<BaixaRETRalrotroConsulta>()
                        {
                            Operacoes = mapper.Map<List<BaixaRETRalrotroConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }
                case "655d87ac-a9dc-48a3-b836-1ef526666d8b"://Baixa Norrevia
                    {
                        var dados = new ImportacaoNegocio().ListarDetalhesBaixaNorreviaFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<BaixaNorreviaConsulta>()
                        {
                            Operacoes = mapper.Map<List<BaixaNorreviaConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);

                    }
                case "0e74c489-f194-4197-833e-d258cdf057de"://Baixa Garretix
                    {
                        var dados = new ImportacaoNegocio().ListarDetalhesBaixaGarretixFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<BaixaGarretixConsulta>()
                        {
                            Operacoes = mapper.Map<List<BaixaGarretixConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);

                    }
                case "b9d0f69f-0dce-4189-97b2-e0832b8a9770"://Remessa Garretix
                    {
                        var dados = new ImportacaoNegocio().ListarDetalhesRemessaGarretixFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<RemessaGarretixConsulta>()
                        {
                            Operacoes = mapper.Map<List<RemessaGarretixConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }
                case "0acc9999-bfa2-461c-9beb-9869a10bdb20": ///Remessa 900
                    {
                        // The layout id routes to the Remessa900 listing, but the rows are mapped
                        // to RemessaCnab900Consulta.
                        var dados = new ImportacaoNegocio().ListarDetalhesRemessa900Filtro(idCarteira, data);
                        var consulta = new ConsultaHeader<RemessaCnab900Consulta>()
                        {
                            Operacoes = mapper.Map<List<RemessaCnab900Consulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }

                case "773bc88c-8c84-48d9-8da5-575281fb186c":///Baixa Rec
                    {
                        var dados = new ImportacaoNegocio().ListarDetalhesBaixaRecPadraoFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<BaixaRecPadraoConsulta>()
                        {
                            Operacoes = mapper.Map<List<BaixaRecPadraoConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }

                case "c1289278-8f7c-4b36-b16f-2f1db4e8bffc":///Cessão Rec
                    {
                        var dados = new ImportacaoNegocio().ListarDetalhesCessaoRecPadraoFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<CessaoRecPadraoConsulta>()
                        {
                            Operacoes = mapper.Map<List<CessaoRecPadraoConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }

                case "5f608b89-abb2-4b31-93ce-e860ad003e25": ///Remessa Recompra Selveren
                    {
                        // The Selveren remittance is read through a method named with Padrao and
                        // mapped to RemessaSelverenConsulta.
                        var dados = new ImportacaoNegocio().ListarDetalhesRemessaSelverenPadraoFiltro(idCarteira, data);
                        var consulta = new ConsultaHeader<RemessaSelverenConsulta>()
                        {
                            Operacoes = mapper.Map<List<RemessaSelverenConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }
                case "2152abe2-11fe-4678-bf5f-dfac102f9a90": ///Remessa Cnab500 Ralrotro
                    {
                        // The Ralrotro Cnab500 remittance is kept apart from the Remessa Ralrotro
                        // case above, with its own listing method and consulta type.
                        var dados = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroCnab500Filtro(idCarteira, data);
                        var consulta = new ConsultaHeader<RemessaRalrotroCnab500Consulta>()
                        {
                            Operacoes = mapper.Map<List<RemessaRalrotroCnab500Consulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }


                // Retorno Itau returns two record sets, the detail rows and the type U rows. Each
                // set is fetched by a separate call for the same carteira and date and is shown in
                // its own grid view.
                case "db4ac65d-7dd8-442e-9eae-eb3b439571b0"://Retorno Itau

                    // This case has no braces, so its variables share the switch's single scope.
                    // That is why the Santander case below has to use different names such as
                    // dadosHeaderSantander.
                    var dadosHeader = new ImportacaoNegocio().ListarDetalhesRetornoItauFiltro(idCarteira, data);
                    var dadosTipoU = new ImportacaoNegocio().ListarDetalhesRetornoItauTipoUFiltro(idCarteira, data);
                    // RetornoItauBaseConsulta carries both lists as separate ConsultaHeader
                    // instances. Both properties are always filled, even when one of the listings
                    // comes back empty.
                    return View("_GridDadosRetornoItau", new RetornoItauBaseConsulta()
                    {
                        DadosDetalhes = new ConsultaHeader<RetornoItauConsulta>()
                        {
                            Operacoes = mapper.Map<List<RetornoItauConsulta>>(dadosHeader)
                        },
                        DadosDetalhesTipoU = new ConsultaHeader<RetornoItauTipoUConsulta>()
                        {
                            Operacoes = mapper.Map<List<RetornoItauTipoUConsulta>>(dadosTipoU)
                        }
                    }
                    );
                // Same two-set shape as Retorno Itau, with Santander types and the
                // _GridDadosRetornoSantander view. It also has no braces, so its names must not
                // clash with any other unbraced case.
                case "522dda44-3010-42f2-9bae-deae3e43cd0a"://Retorno Santander

                    var dadosHeaderSantander = new ImportacaoNegocio().ListarDetalhesRetornoSantanderFiltro(idCarteira, data);
                    var dadosTipoUSantander = new ImportacaoNegocio().ListarDetalhesRetornoSantanderTipoUFiltro(idCarteira, data);

                    // The detail rows and the type U rows are mapped independently. Nothing here
                    // relates a type U row to its detail row; each list is shown as it was
                    // returned.
                    return View("_GridDadosRetornoSantander", new RetornoSantanderBaseConsulta()
                    {
                        DadosDetalhes = new ConsultaHeader<RetornoSantanderConsulta>()
                        {
                            Operacoes = mapper.Map<List<RetornoSantanderConsulta>>(dadosHeaderSantander)
                        },
                        DadosDetalhesTipoU = new ConsultaHeader<RetornoSantanderTipoUConsulta>()
                        {
                            Operacoes = mapper.Map<List<RetornoSantanderTipoUConsulta>>(dadosTipoUSantander)
                        }
                    }
                    );

                #region [Evrilin]
                case "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1": //Remessa Evrilin
                    {
                        // Evrilin remittances use the single-set pattern and the generic
                        // _GridDados view.
                        var dados = new ImportacaoNegocio().ListarDetalhesRemessaEvrilinFiltro(idCarteira, data);

                        var consulta = new ConsultaHeader<RemessaEvrilinConsulta>()
                        {
                            Operacoes = mapper.Map<List<RemessaEvrilinConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);

                    }
                case "d5654c15-0b5d-4402-a44b-e30b0d9776ba": //Baixa Evrilin
                    {
                        // The Evrilin baixa follows the same single-set pattern, with its own
                        // listing method and consulta type.
                        var dados = new ImportacaoNegocio().ListarDetalhesBaixaEvrilinFiltro(idCarteira, data);

                        var consulta = new ConsultaHeader<BaixaEvrilinConsulta>()
                        {
                            Operacoes = mapper.Map<List<BaixaEvrilinConsulta>>(dados)
                        };
                        return View("_GridDados", consulta);
                    }
                #endregion
                #region [Elvolix]
                // Elvolix remittances carry four record sets: the detail rows plus types Q, R and
                // S. Each one is queried separately, so this layout makes four data calls per
                // request.
                case "266ec09f-bf92-4155-89a0-676ad8c2e674": //Remessa Elvolix
                    {
                        var dadosHeaderElvolix = new ImportacaoNegocio().ListarDetalhesRemessaElvolixFiltro(idCarteira, data);
                        var dadosTipoQ = new ImportacaoNegocio().ListarDetalhesRemessaElvolixTipoQFiltro(idCarteira, data);
                        var dadosTipoR = new ImportacaoNegocio().ListarDetalhesRemessaElvolixTipoRFiltro(idCarteira, data);
                        var dadosTipoS = new ImportacaoNegocio().ListarDetalhesRemessaElvolixTipoSFiltro(idCarteira, data);
                        // All four sets are passed in one RemessaElvolixBaseConsulta to a
                        // dedicated view. Each set sits in its own ConsultaHeader, so an empty set
                        // yields an empty list rather than a missing property.
                        return View("_GridDadosRemessaElvolix", new RemessaElvolixBaseConsulta()
                        {
                            DadosDetalhes = new ConsultaHeader<RemessaElvolixConsulta>()
                            {
                                Operacoes = mapper.Map<List<RemessaElvolixConsulta>>(dadosHeaderElvolix)
                            },
                            DadosDetalhesTipoQ = new ConsultaHeader<RemessaElvolixTipoQConsulta>()
                            {
                                Operacoes = mapper.Map<List<RemessaElvolixTipoQConsulta>>(dadosTipoQ)
                            },
                            DadosDetalhesTipoR = new ConsultaHeader<RemessaElvolixTipoRConsulta>()
                            {
                                Operacoes = mapper.Map<List<RemessaElvolixTipoRConsulta>>(dadosTipoR)
                            },
                            DadosDetalhesTipoS = new ConsultaHeader<RemessaElvolixTipoSConsulta>()
                            {
                                Operacoes = mapper.Map<List<RemessaElvolixTipoSConsulta>>(dadosTipoS)
                            }
                        }
                    );
                    }
                #endregion
                // Reached for an empty Id, for any id without a case, and for a mismatch in letter
                // case. Every supported layout must therefore have a case above, or querying it
                // throws this message.
                default: throw new Exception("Erro ao consultar, verifique o layout selecionado!");

            }


        }
        #endregion
    }
}
