/*
 * Builds a carteira model for display and filters its PDD bands. ConsultaCarteiraPorGuid loads the
 * carteira by guid and attaches its other carteiras, the ids of its linked carteiras and its
 * current account. It then fills any missing benchmark descriptions from the PAS lookup and calls
 * ConsultaFiltros, which narrows FaixaPDD and then calls TratarDescricao to label title types.
 * Every filter value treats null, empty or "-99" as no filter, and the raw filter values are
 * echoed into ViewBag for the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using EvraTix;

namespace ALROREN.Portal.Controllers
{
    public partial class CadastroController : BaseController
    {
        /// <summary>
        /// The carteira must be loaded first, because every later lookup is keyed on carteira.Id or
        /// carteira.CodigoPas.
        /// </summary>
        private CarteiraModel ConsultaCarteiraPorGuid(string guid, string regiao, string tipoTitulo, string rating, string modBc, string ratingSacado)
        {
            var carteiraNegocio = new CarteiraNegocio();
            var demaisCarteiraNegocio = new DemaisCarteiraNegocio();
            var carteiraVinculadasNegocio = new CarteiraVinculadasNegocio();

            var carteira = carteiraNegocio.ConsultaCarteiraPorGuidCompleto(guid);

            carteira.DemaisCarteiras = demaisCarteiraNegocio.ListarCarteirasByIdCarteira(carteira.Id);

            // Only the destination id of each link row is kept, copied into an array.
            carteira.IdCarteirasVinculadas = carteiraVinculadasNegocio.ListarPorIdCarteira(carteira.Id).Select(x => x.IdCarteiraDestino).ToArray();

            carteira.ContaCorrente = ConsultaContaCorrentePorCarteira(carteira.Id);

            // Other carteiras with no benchmark description take the DescricaoIndice of the PAS
            // carteira found by their CodigoPas; if that lookup returns null, the description
            // stays empty.
            foreach (var carteiraCdi in carteira.DemaisCarteiras.Where(x => string.IsNullOrEmpty(x.DescricaoBenchmarck)))
            {
                var carteiraPasDemaisCarteira = new CarteiraNegocio().ConsultaCarteiraPorIdPAS(carteiraCdi.CodigoPas);
                if (carteiraPasDemaisCarteira != null)
                    carteiraCdi.DescricaoBenchmarck = carteiraPasDemaisCarteira.DescricaoIndice;
            }
            // The main carteira gets the same fallback, but only when its own description is null
            // or empty.
            if (string.IsNullOrEmpty(carteira.DescricaoBenchmarck))
            {
                var carteiraPas = new CarteiraNegocio().ConsultaCarteiraPorIdPAS(carteira.CodigoPas);
                if (carteiraPas != null)
                    carteira.DescricaoBenchmarck = carteiraPas.DescricaoIndice;
            }

            ConsultaFiltros(regiao, tipoTitulo, carteira, rating, modBc, ratingSacado);
            // The filter strings are stored as received, including "-99", together with the
            // carteira id and guid.
            ViewBag.Regiao = regiao;
            ViewBag.TipoTitulo = tipoTitulo;
            ViewBag.Rating = rating;
            ViewBag.ModalidadeBc = modBc;
            ViewBag.RatingSacado = ratingSacado;
            ViewBag.IdCarteira = carteira.Id;
            ViewBag.GuidCarteira = guid;

            return carteira;
        }

        private static void ConsultaFiltros(string regiao, string tipoTitulo, CarteiraModel carteira, string rating, string modBc, string ratingSacado)
        {
            using (var faixaPddNegocio = new FaixaPDDNegocio())
            {
                // Every later block whose filter is active drops the current result, reloads all
                // bands of the carteira and reapplies its own filter plus every earlier one. The
                // last active block therefore wins, and the end set always honours every active
                // filter. Example: regiao "3", rating "A", others "-99": the first block keeps
                // region 3, then the rating block reloads and keeps rating A in region 3.
                if (!string.IsNullOrEmpty(regiao) && regiao != "-99")//todos as regioes
                {
                    // regiao must parse as an integer. Convert.ToInt32 runs inside the deferred
                    // Where, so a bad value only throws when FaixaPDD is enumerated.
                    carteira.FaixaPDD = faixaPddNegocio.ListarFaixasPorCarteira(carteira.Id).Where(a => a.Regiao == Convert.ToInt32(regiao));
                    //filtros aninhados
                    if (!string.IsNullOrEmpty(tipoTitulo) && tipoTitulo != "-99")//todos os titulos
                        carteira.FaixaPDD = carteira.FaixaPDD.Where(a => a.TipoTitulo == tipoTitulo);
                }
                else
                {
                    // With no region filter, all bands are the starting set, and they stay so if
                    // no other filter is active.
                    carteira.FaixaPDD = faixaPddNegocio.ListarFaixasPorCarteira(carteira.Id);
                }
                if (!string.IsNullOrEmpty(tipoTitulo) && tipoTitulo != "-99")
                {
                    carteira.FaixaPDD = faixaPddNegocio.ListarFaixasPorCarteira(carteira.Id).Where(a => a.TipoTitulo == tipoTitulo);
                    if (!string.IsNullOrEmpty(regiao) && regiao != "-99")//todos as regioes
                        carteira.FaixaPDD = carteira.FaixaPDD.Where(a => a.Regiao == Convert.ToInt32(regiao));
                }

                if (!string.IsNullOrEmpty(rating) && rating != "-99")
                {
                    carteira.FaixaPDD = faixaPddNegocio.ListarFaixasPorCarteira(carteira.Id).Where(a => a.Rating == rating);
                    if (!string.IsNullOrEmpty(regiao) && regiao != "-99")//todos as regioes
                        carteira.FaixaPDD = carteira.FaixaPDD.Where(a => a.Regiao == Convert.ToInt32(regiao));
                    if (!string.IsNullOrEmpty(tipoTitulo) && tipoTitulo != "-99")//todos os titulos
                        carteira.FaixaPDD = carteira.FaixaPDD.Where(a => a.TipoTitulo == tipoTitulo);

                }
                if (!string.IsNullOrEmpty(ratingSacado) && ratingSacado != "-99")
                {
                    carteira.FaixaPDD = faixaPddNegocio.ListarFaixasPorCarteira(carteira.Id).Where(a => a.RatingSacado == ratingSacado);
                    //filtros aninhados
                    if (!string.IsNullOrEmpty(regiao) && regiao != "-99")//todos as regioes
                        carteira.FaixaPDD = carteira.FaixaPDD.Where(a => a.Regiao == Convert.ToInt32(regiao));
                    if (!string.IsNullOrEmpty(tipoTitulo) && tipoTitulo != "-99")//todos os titulos
                        carteira.FaixaPDD = carteira.FaixaPDD.Where(a => a.TipoTitulo == tipoTitulo);
                    if (!string.IsNullOrEmpty(rating) && rating != "-99")
                        carteira.FaixaPDD = carteira.FaixaPDD.Where(a => a.Rating == rating);
                }
                if (!string.IsNullOrEmpty(modBc) && modBc != "-99")
                {
                    // Being the last block, an active modBc reapplies all four other filters as
                    // well.
                    carteira.FaixaPDD = faixaPddNegocio.ListarFaixasPorCarteira(carteira.Id).Where(a => a.ModalidadeBc == modBc);
                    //filtros aninhados
                    if (!string.IsNullOrEmpty(regiao) && regiao != "-99")//todos as regioes
                        carteira.FaixaPDD = carteira.FaixaPDD.Where(a => a.Regiao == Convert.ToInt32(regiao));
                    if (!string.IsNullOrEmpty(tipoTitulo) && tipoTitulo != "-99")//todos os titulos
                        carteira.FaixaPDD = carteira.FaixaPDD.Where(a => a.TipoTitulo == tipoTitulo);
                    if (!string.IsNullOrEmpty(rating) && rating != "-99")
                        carteira.FaixaPDD = carteira.FaixaPDD.Where(a => a.Rating == rating);
                    if (!string.IsNullOrEmpty(ratingSacado) && ratingSacado != "-99")
                        carteira.FaixaPDD = carteira.FaixaPDD.Where(a => a.RatingSacado == ratingSacado);
                }
                // Regioes is built from the unfiltered bands, so the chosen filters do not narrow
                // it. Bands with a null Regiao are skipped, and repeats are kept.
                carteira.Regioes = faixaPddNegocio.ListarFaixasPorCarteira(carteira.Id).Where(a => a.Regiao != null).Select(a => a.Regiao);

                // The domains are fetched inside the using block, before faixaPddNegocio is
                // disposed.
                var dominios = faixaPddNegocio.GetSATDominiosGenericos();

                TratarDescricao(carteira, dominios);
            }
        }

        /// <summary>
        /// Sets TipoTituloDesc on each filtered band. Bands with an empty TipoTitulo keep their
        /// current description.
        /// </summary>
        private static void TratarDescricao(CarteiraModel carteira, IEnumerable<SATDominio> dominios)
        {
            // Enumerating FaixaPDD here runs the deferred filter chain built in ConsultaFiltros.
            foreach (var row in carteira.FaixaPDD)
            {
                if (string.IsNullOrEmpty(row.TipoTitulo))
                    continue;

                if (row.TipoTitulo == "-1")
                {
                    row.TipoTituloDesc = "Todos";
                    continue;
                }

                // The first domain whose ValorSaida equals TipoTitulo supplies the label, so a
                // match yields that same code. With no match, the label becomes an empty string.
                var codigoSaida = dominios.Where(a => a.ValorSaida == row.TipoTitulo).FirstOrDefault()?.ValorSaida;
                row.TipoTituloDesc = codigoSaida ?? "";
            }

        }
    }

}
