/*
 * Turns the detail lines of a CNAB 500 remittance into model records and, when the portfolio asks
 * for it, keeps only those that pass eligibility screening. Each line is parsed through
 * LayoutsRecNegocio using the detail entries of the shared _layoutArquivo. The portfolio loaded
 * from _repositorioCarteira then decides whether screening runs. Titles whose assignor or drawee
 * document appears in the portfolio's exception list skip the regular screening and are checked
 * per exception instead.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Model = ALROREN.Model;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        /// <summary>
        /// Returns the parsed titles, filtered when screening is enabled; dataAquisicao and the
        /// portfolio are only passed on to the screening methods.
        /// </summary>
        public List<Model.Importacao.ArquivoCnab500RemessaRalrotro> GerarDetalheRemessaRalrotroCnab500(IEnumerable<string> linhas, string tipoLayout, int idCarteira, DateTime dataAquisicao)
        {
            // A missing layout or a missing configuration returns an empty list without reading
            // any lines.
            if (_layoutArquivo == null)
                return new List<Model.Importacao.ArquivoCnab500RemessaRalrotro>();

            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<Model.Importacao.ArquivoCnab500RemessaRalrotro>();

            // Only entries whose Tipo is DETAIL, compared without regard to case, drive the
            // parsing.
            var layout = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper().Equals("DETAIL")).ToList();
            if (layout == null)
                throw new Exception("Layout Detalhes não cadastrado para o layout " + tipoLayout);
            // The parser is built from the first detail entry's configuration id, or from null
            // when there is no such entry.
            LayoutsRecNegocio lrn = new LayoutsRecNegocio(layout.FirstOrDefault()?.GuidConfigLayout.ToString());

            var arquivo = new List<Model.Importacao.ArquivoCnab500RemessaRalrotro>();
            foreach (var linha in linhas)
            {
                Model.Importacao.ArquivoCnab500RemessaRalrotro at = new Model.Importacao.ArquivoCnab500RemessaRalrotro();

                // Only the remittance layout id is handled; any other tipoLayout adds no records,
                // so the result is an empty list.
                switch (tipoLayout)
                {
                    case "2152abe2-11fe-4678-bf5f-dfac102f9a90": //REMESSA RALROTRO
                        lrn.Cnab500RemessaDetalheRalrotro(linha, at, layout);
                        // Keeps the raw line next to the parsed fields.
                        at.LinhaArquivo = linha;
                        arquivo.Add(at);
                        break;
                }
            }

            // First needs a portfolio whose Id equals idCarteira, and it is looked up only after
            // every line has been parsed.
            var carteira = _repositorioCarteira.First(x => x.Id == idCarteira);

            // A null or false flag returns the parsed list unscreened.
            if (carteira.HabilitarCriterioElegibilidade == true)
            {
                var listExcecao = new CarteiraExcecaoElegibilidadeNegocio().ConsultaPorIdCarteira(carteira.Id);
                if (!listExcecao.Any())
                {
                    arquivo = RodarElegibilidadeRemessaCnab500(arquivo, carteira, dataAquisicao);
                }
                else
                {
                    // Exception documents are normalised with LimparCnpj and split into assignor
                    // and drawee lists, so they compare against the title keys below.
                    var listCedenteExcecao = listExcecao.Where(x => x.Cedente == true).Select(x => x.CpfCnpj.LimparCnpj()).ToList();
                    var listSacadoExcecao = listExcecao.Where(x => x.Cedente == false).Select(x => x.CpfCnpj.LimparCnpj()).ToList();

                    var listCedente = arquivo.Select(item => (item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || item.TipoPessoaCedente.ToUpper() == "02") ? item.Cedente.Substring(item.Cedente.Length - 14, 14) : item.Cedente.Substring(item.Cedente.Length - 11, 11)).Distinct();

                    // The assignor key is the last 14 characters of Cedente for a legal entity
                    // (type text or code 02), otherwise the last 11; a 15-character Cedente of a
                    // leading zero plus 14 digits yields those 14 digits. A shorter Cedente makes
                    // Substring throw. Titles matching either exception list are left out of the
                    // regular screening here.
                    var arquivoProcessar = arquivo.Select(item => ((item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || item.TipoPessoaCedente.ToUpper() == "02") ? item.Cedente.Substring(item.Cedente.Length - 14, 14) : item.Cedente.Substring(item.Cedente.Length - 11, 11), item))
                                    .Select(a => (a.Item1, item: a.item, sacadoDado: a.item.NumeroInscricaoSacado.LimparCnpj()))
                                    .Where(a => !(listCedenteExcecao.Contains(a.Item1) || listSacadoExcecao.Contains(a.sacadoDado))).Select(a => a.item).ToList();

                    arquivoProcessar = RodarElegibilidadeRemessaCnab500(arquivoProcessar, carteira, dataAquisicao);

                    foreach (var excecao in listExcecao)
                    {
                        // Uses the same key as the regular split, matched against this exception's
                        // own document, so each title goes to either the regular or the exception screening,
                        // and a title already screened under an earlier exception is not taken again.
                        var tituloExcecao = arquivo.Select(item => ((item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || item.TipoPessoaCedente.ToUpper() == "02") ? item.Cedente.Substring(item.Cedente.Length - 14, 14) : item.Cedente.Substring(item.Cedente.Length - 11, 11), item))
                            .Select(a => (a.Item1, item: a.item, sacadoDado: a.item.NumeroInscricaoSacado.LimparCnpj()))
                            .Where(a => excecao.Cedente == true ? a.Item1 == excecao.CpfCnpj.LimparCnpj() : a.sacadoDado == excecao.CpfCnpj.LimparCnpj())
                            .Where(a => !arquivoProcessar.Contains(a.item)).Select(a => a.item).ToList();

                        // Each exception's titles are screened by the exception-specific method,
                        // which also receives the exception itself.
                        tituloExcecao = RodarElegibilidadeRemessaCnab500Excecao(tituloExcecao, carteira, dataAquisicao, excecao);

                        if (tituloExcecao.Any())
                            arquivoProcessar.AddRange(tituloExcecao);
                    }

                    // The result holds the regularly screened titles first, then each exception's
                    // survivors in exception-list order, so the file's original line order is not
                    // kept.
                    arquivo = arquivoProcessar;
                }
            }

            return arquivo;
        }
    }
}
