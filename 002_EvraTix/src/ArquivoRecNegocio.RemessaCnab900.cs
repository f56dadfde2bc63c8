/*
 * Parses CNAB 900 remittance detail lines into ArquivoCnab900Remessa records and then filters them
 * through the portfolio's eligibility rules. Each line is parsed by
 * LayoutsRecNegocio.Cnab900RemessaDetalhe against the loaded layout's DETAIL entries. A parse
 * failure is logged and rethrown with the line number. Records whose assignor or debtor document
 * is listed as a portfolio exception skip the general screen and are checked one exception at a
 * time. The method relies on the class fields _layoutArquivo and _repositorioCarteira, so a layout
 * must already be loaded before it is called.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        public List<ArquivoCnab900Remessa> GerarDetalheRemessaCnab900(IEnumerable<string> linhas, string tipoLayout, int idCarteira, DateTime dataAquisicao)
        {
            // With no layout or no layout configuration it returns an empty list before reading
            // any line or the portfolio.
            if (_layoutArquivo == null) return new List<ArquivoCnab900Remessa>();
            if (_layoutArquivo.ConfiguracaoLayout == null) return new List<ArquivoCnab900Remessa>();

            var listaLayoutDet = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
            if (listaLayoutDet == null) throw new Exception("Layout Detalhes não cadastrado para o layout " + tipoLayout);
          
            // Only the first DETAIL entry's configuration GUID builds the parser, while the whole
            // DETAIL list is passed for every line; with no entry a null GUID string is passed.
            var layoutDetalhe = listaLayoutDet.FirstOrDefault();
            LayoutsRecNegocio config = new LayoutsRecNegocio(layoutDetalhe?.GuidConfigLayout.ToString());
           
            List<ArquivoCnab900Remessa> dadosRemessa = new List<ArquivoCnab900Remessa>();

            // One-based counter used only in the error message, advanced in finally for each line
            // read.
            var linha = 1;
            foreach (string lin in linhas)
            {
                try
                {
                    ArquivoCnab900Remessa total = new ArquivoCnab900Remessa();

                    // Only this one layout identifier produces records; any other tipoLayout
                    // leaves the list empty, and eligibility still runs on it.
                    switch (tipoLayout)
                    {
                        case ("0acc9999-bfa2-461c-9beb-9869a10bdb20"):
                            config.Cnab900RemessaDetalhe(lin, total, listaLayoutDet);

                            total.LinhaArquivo = lin;
                            dadosRemessa.Add(total);
                            break;

                    }
                }
                catch (Exception ex)
                {
                    var excessao = $"Erro leitura CNAB 2000 - linha aqrquivo: {linha.ToString()}, Conteúdo: {lin.ToString()}" + ex.Message;
                    var logSistema = new LogSistema()
                    {
                        Guid = Guid.NewGuid(),
                        InsertDate = DateTime.Now,
                        Message = excessao,
                        StackTrace = ex.StackTrace,
                        Usuario = "Sistema",
                        Tela = "Carga Arquivo"
                    };
                    try
                    {
                        // A logging failure is swallowed so that the parse error is what reaches
                        // the caller.
                        new LogSistemaNegocio().Criar(logSistema);
                    }
                    catch { }

                    // Rethrowing stops the whole load at the first bad line and discards records
                    // parsed so far; the original stack trace survives only in the log entry.
                    throw new Exception(excessao);
                }
                finally
                {
                    linha++;
                }

            }

            // First throws when the portfolio id is missing from the repository.
            var carteira = _repositorioCarteira.First(x => x.Id == idCarteira);
            if (!carteira.HabilitarCriterioElegibilidade) return dadosRemessa;

            var excecoes = new CarteiraExcecaoElegibilidadeNegocio().ConsultaPorIdCarteira(carteira.Id);
            if (!excecoes.Any()) //carteira sem excecoes
            {
                return RodarElegibilidadeRemessaCnab900(dadosRemessa, carteira, dataAquisicao);
            }

            //carteira com excecoes
            var sacadosExcecao = excecoes.Where(x => !x.Cedente).Select(x => x.CpfCnpj.LimparCnpj()).ToList();
            // Exceptions flagged Cedente match the assignor document, and the others match the
            // debtor document; both sides are normalized with LimparCnpj before comparison.
            var cedentesExcecao = excecoes.Where(x => x.Cedente).Select(x => x.CpfCnpj.LimparCnpj()).ToList();

            // The assignor key is taken by position: types "PESSOA JURÍDICA" or "02" use the last
            // 14 characters and any other type uses the last 11. For example, an 18-character
            // field of type "02" yields its final 14 characters. This key is not passed through
            // LimparCnpj, whereas the debtor number is.
            var dadosRemessaSemExcecao = dadosRemessa.Select(item => new 
                                                    {
                                                        item,
                                                        cedenteDado = (item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || item.TipoPessoaCedente.ToUpper() == "02"  )?
                                                                   item.Cedente.Substring(item.Cedente.Length - 14, 14) :// se o tipo de inscicao for CNPJ retorna os 14 ultimos caracteres
                                                                   item.Cedente.Substring(item.Cedente.Length - 11, 11)// se o tipo de inscicao for CPF retorna os 11 ultimos caracteres
                                                })
                                                //transforma o numeto de inscricao em CNPJ limpando os '.' os '-' e '/' antes de comparar 
                                                .Select(a => new {a, sacadoDado = a.item.NumeroInscricaoSacado.LimparCnpj() })

                                                .Where(a => !cedentesExcecao.Contains(a.a.cedenteDado) && !sacadosExcecao.Contains(a.sacadoDado))
                                                .Select(a=> a.a.item).ToList();
            // General eligibility runs only on records that match no exception entry.
            dadosRemessaSemExcecao = RodarElegibilidadeRemessaCnab900(dadosRemessaSemExcecao, carteira, dataAquisicao);

            // Each listed line is checked only under the exception rules for its own assignor or
            // debtor, and a line already screened is not appended again.
            foreach (var criterio in excecoes)
            {
                var dadosRemessaExcecao = dadosRemessa.Select(item => new
                {
                    item,
                    cedenteDado = (item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || item.TipoPessoaCedente.ToUpper() == "02")?
                                  item.Cedente.Substring(item.Cedente.Length - 14, 14) :
                                  item.Cedente.Substring(item.Cedente.Length - 11, 11)
                })
                .Select(a => new { a, sacadoDado = a.item.NumeroInscricaoSacado.LimparCnpj() })

                .Where(a => criterio.Cedente ? a.a.cedenteDado == criterio.CpfCnpj.LimparCnpj() : a.sacadoDado == criterio.CpfCnpj.LimparCnpj())
                .Where(a => !dadosRemessaSemExcecao.Contains(a.a.item))
                .Select(a => a.a.item).ToList();

                // Exception-specific screening receives the matching criterio, so its rules
                // replace the general ones for these records.
                dadosRemessaExcecao = RodarElegibilidadeRemessaCnab900Excecao(dadosRemessaExcecao, carteira, dataAquisicao, criterio);
                if (dadosRemessaExcecao.Any())
                    dadosRemessaSemExcecao.AddRange(dadosRemessaExcecao);
            }

            // General-eligible records come first, followed by those approved under each
            // exception, in the order the exceptions were returned.
            return dadosRemessaSemExcecao;
        }
    }
}
