/*
 * Turns bank and partner files into model records. The three Santander methods read the layout
 * configuration already held in _layoutArquivo, pick its HEADER or DETAIL entries, and hand each
 * raw line to LayoutsRecNegocio, which fills a header object or one record per line. Each of these
 * methods acts only for one specific layout identifier and otherwise returns empty results.
 * GerarDetalheRemessaEvrilin instead parses a semicolon-separated stream itself and expands each
 * contract line into one record per open installment. When the portfolio loaded through
 * _repositorioCarteira has eligibility enabled, those records are then filtered through the
 * general rules and the portfolio's per-document exceptions.
 */
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Santander;
using ALROREN.Model.Importacao.Evrilin;
using ALROREN.Model.Sacado;
using EvraTix.Repositorio;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        /// <summary>
        /// Returns an empty header when no layout is loaded, the layout has no configuration, or
        /// the configuration says the file has no header. The first HEADER entry's GuidConfigLayout
        /// selects the parser, and the whole filtered list is passed on with the raw line. Any
        /// tipoLayout other than the one handled case returns the object unfilled instead of
        /// failing.
        /// </summary>
        public ArquivoHeaderRetornoSantander GerarHeaderRetornoSantander(string header, string tipoLayout)
        {
            if (_layoutArquivo == null)
                return new ArquivoHeaderRetornoSantander();

            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new ArquivoHeaderRetornoSantander();

            if (!_layoutArquivo.ConfiguracaoLayout.Header)
                return new ArquivoHeaderRetornoSantander();

            // Tipo is upper-cased before comparing, so matching ignores case; an entry with a null
            // Tipo would throw here.
            var layouts = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper().Equals("HEADER")).ToList();
            if (layouts == null)
                throw new Exception($"Layout Header não cadastrado para o layout {tipoLayout}");

            // With no HEADER entries the list is empty and FirstOrDefault yields null, so
            // LayoutsRecNegocio is built with a null identifier.
            var layout = layouts.FirstOrDefault()?.GuidConfigLayout.ToString();
            var response = new ArquivoHeaderRetornoSantander();

            switch (tipoLayout)
            {
                case "522dda44-3010-42f2-9bae-deae3e43cd0a":
                    {
                        new LayoutsRecNegocio(layout).RetornoSantanderHeader(header, response, layouts);
                        break;
                    }
            }

            return response;
        }

        /// <summary>
        /// Unlike the header method, this one does not check the Header flag. One LayoutsRecNegocio
        /// is built up front and reused for every line, and each line gets its own fresh record.
        /// For any other tipoLayout no line is parsed, and the list comes back empty whatever the
        /// input holds.
        /// </summary>
        public List<ArquivoRetornoSantander> GerarDetalheRetornoSantander(IEnumerable<string> linhas, string tipoLayout, int idCarteira)
        {
            if (_layoutArquivo == null)
                return new List<ArquivoRetornoSantander>();

            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<ArquivoRetornoSantander>();

            var layouts = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper().Equals("DETAIL")).ToList();
            if (layouts == null)
                throw new Exception($"Layout Detalhes não cadastrado para o layout {tipoLayout}");

            var layout = layouts.FirstOrDefault()?.GuidConfigLayout.ToString();
            var layoutNegocio = new LayoutsRecNegocio(layout);
            var results = new List<ArquivoRetornoSantander>();

            foreach (var linha in linhas)
            {
                var response = new ArquivoRetornoSantander();
                switch (tipoLayout)
                {
                    case "522dda44-3010-42f2-9bae-deae3e43cd0a":
                        {
                            layoutNegocio.RetornoSantanderDetalhe(linha, response, layouts);
                            results.Add(response);
                            break;
                        }
                }
            }

            return results;
        }

        /// <summary>
        /// Same flow as GerarDetalheRetornoSantander, also using the DETAIL entries. It answers to
        /// a different layout identifier and fills type U records through
        /// RetornoSantanderDetalheTipoU.
        /// </summary>
        public List<ArquivoRetornoSantanderTipoU> GerarDetalheRetornoSantanderTipoU(IEnumerable<string> linhas, string tipoLayout, int idCarteira)
        {
            if (_layoutArquivo == null)
                return new List<ArquivoRetornoSantanderTipoU>();

            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<ArquivoRetornoSantanderTipoU>();

            var layouts = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper().Equals("DETAIL")).ToList();
            if (layouts == null)
                throw new Exception($"Layout Detalhes não cadastrado para o layout {tipoLayout}");

            var layout = layouts.FirstOrDefault()?.GuidConfigLayout.ToString();
            var layoutNegocio = new LayoutsRecNegocio(layout);
            var results = new List<ArquivoRetornoSantanderTipoU>();

            foreach (var linha in linhas)
            {
                var response = new ArquivoRetornoSantanderTipoU();
                switch (tipoLayout)
                {
                    case "424f07eb-29cd-4a67-84b8-151f34aefb78":
                        {
                            layoutNegocio.RetornoSantanderDetalheTipoU(linha, response, layouts);
                            results.Add(response);
                            break;
                        }
                }
            }

            return results;

        }

        /// <summary>
        /// Reads the stream to its end, and the StreamReader's using block also disposes the
        /// caller's stream. The first line is treated as a header and skipped, and so are empty
        /// lines. Every other line needs at least 27 semicolon-separated fields in fixed order, or
        /// indexing throws and the line is reported. Text fields are kept exactly as read, with no
        /// trimming.
        /// </summary>
        public IEnumerable<ArquivoRemessaEvrilin> GerarDetalheRemessaEvrilin(Stream stream, int idCarteira, CedenteModel cedente)
        {
            var response = new List<ArquivoRemessaEvrilin>();

            // i counts every line read, header and blank lines included, so in the error message
            // it is the 1-based number of the failing physical line.
            var i = 0;
            try
            {
                using (var streamReader = new StreamReader(stream))
                {
                    var linha = string.Empty;
                    while ((linha = streamReader.ReadLine()) != null)
                    {
                        if (linha.Length == 0 || string.IsNullOrEmpty(linha) || i == 0)
                        {
                            i++;
                            continue;
                        }

                        i++;
                        // Split ignores quotes, so a field that contains a semicolon shifts every
                        // later column; fields beyond the 27th are ignored.
                        var lin = linha.Split(';').ToList();
                        var NumeroDocumento = lin[0] != null ? lin[0].ToString() : "";
                        var CpfCnpjSacado = lin[1] != null ? lin[1].ToString() : "";
                        var DataVencimento = lin[2] != null ? lin[2].ToString() : "";
                        var DataBase = lin[3] != null ? lin[3].ToString() : "";
                        var DataPrimeiroVencimento = lin[4] != null ? lin[4].ToString() : "";
                        var DataProximoVencimento = lin[5] != null ? lin[5].ToString() : "";
                        var ValorParcela = lin[6] != null ? lin[6].ToString() : "";
                        var QuantidadeParcelasAverbadas = lin[7] != null ? lin[7].ToString() : "";
                        var QuantidadeParcelasAberto = lin[8] != null ? lin[8].ToString() : "";
                        var DataNascimento = lin[9] != null ? lin[9].ToString() : "";
                        var Uf = lin[10] != null ? lin[10].ToString() : "";
                        var NomeSacado = lin[11] != null ? lin[11].ToString() : "";
                        var Sexo = lin[12] != null ? lin[12].ToString() : "";
                        var Rua = lin[13] != null ? lin[13].ToString() : "";
                        var Numero = lin[14] != null ? lin[14].ToString() : "";
                        var Complemento = lin[15] != null ? lin[15].ToString() : "";
                        var Cidade = lin[16] != null ? lin[16].ToString() : "";
                        var Bairro = lin[17] != null ? lin[17].ToString() : "";
                        var NumeroCep = lin[18] != null ? lin[18].ToString() : "";
                        var SufixoNumeroCep = lin[19] != null ? lin[19].ToString() : "";
                        var ValorLiquido = lin[20] != null ? lin[20].ToString() : "";
                        var ValorTaxaOperacao = lin[21] != null ? lin[21].ToString() : "";
                        var TaxaAno = lin[22] != null ? lin[22].ToString() : "";
                        var TaxaMes = lin[23] != null ? lin[23].ToString() : "";
                        var CustoEmissaoCCB = lin[24] != null ? lin[24].ToString() : "";
                        var ValorIof = lin[25] != null ? lin[25].ToString() : "";
                        var CustoEfetivoTotal = lin[26] != null ? lin[26].ToString() : "";

                        // Decimal fields swap '.' for ',' before parsing, and are parsed with a
                        // culture that uses a comma decimal separator. A value that fails to parse
                        // silently becomes 0 rather than rejecting the line.
                        var culturaVirgula = CultureInfo.GetCultureInfo("pt-BR");
                        decimal.TryParse(ValorParcela.Replace(".", ","), NumberStyles.Number, culturaVirgula, out decimal valorParcela);
                        // Counts are parsed with the current culture and the default integer
                        // style, so text such as 3.0 fails and becomes 0.
                        int.TryParse(QuantidadeParcelasAverbadas, out int QtdeParcelasAverbadas);
                        int.TryParse(QuantidadeParcelasAberto, out int QtdeParcelasAbertas);
                        decimal.TryParse(ValorLiquido.Replace(".", ","), NumberStyles.Number, culturaVirgula, out decimal valorLiquido);
                        decimal.TryParse(ValorTaxaOperacao.Replace(".", ","), NumberStyles.Number, culturaVirgula, out decimal valorTaxaOperacao);
                        decimal.TryParse(TaxaAno.Replace(".", ","), NumberStyles.Number, culturaVirgula, out decimal taxaAno);
                        decimal.TryParse(TaxaMes.Replace(".", ","), NumberStyles.Number, culturaVirgula, out decimal taxaMes);
                        decimal.TryParse(CustoEmissaoCCB.Replace(".", ","), NumberStyles.Number, culturaVirgula, out decimal custoEmissaoccb);
                        decimal.TryParse(CustoEfetivoTotal.Replace(".", ","), NumberStyles.Number, culturaVirgula, out decimal custoEfetivoTotal);
                        decimal.TryParse(ValorIof.Replace(".", ","), NumberStyles.Number, culturaVirgula, out decimal valorIof);

                        // These results are read through .Value when records are built, so a date
                        // ConverterDatas cannot supply fails inside the try and is reported with
                        // the line count.
                        var dtDataBase = ConverterDatas(DataBase);
                        var dtDataPrimeiroVencimento = ConverterDatas(DataPrimeiroVencimento);
                        var dtDataUltimoVencimento = ConverterDatas(DataVencimento);
                        var dtDataProximoVencimento = ConverterDatas(DataProximoVencimento);
                        var dtDataNascimento = ConverterDatas(DataNascimento);

                        // A line whose open-installment count is zero, unparsable or negative
                        // yields no records, so its dates are never read.
                        if (QtdeParcelasAbertas == 0) continue;

                        // Example with 3 open installments, next due on 10 Mar and last due on 10
                        // May: index 0 takes 10 Mar, index 1 adds one month for 10 Apr, and index
                        // 2 takes 10 May from the last-due column. With a single installment,
                        // index 0 is also the last index, but the first branch wins, so the
                        // next-due date is used.
                        for (int qtdeParcelasAbertas = 0; qtdeParcelasAbertas < QtdeParcelasAbertas; qtdeParcelasAbertas++)
                        {
                            //cálculo do vencimento
                            DateTime calculaVencimento;
                            if (qtdeParcelasAbertas == 0)
                            {
                                calculaVencimento = dtDataProximoVencimento.Value;
                            }
                            else if (qtdeParcelasAbertas == QtdeParcelasAbertas - 1)
                            {
                                calculaVencimento = dtDataUltimoVencimento.Value;
                            }
                            else
                            {
                                // AddMonths keeps the day where it exists and otherwise clamps to
                                // the month's last day, so a next-due date of 31 Jan gives 28 or
                                // 29 Feb for index 1.
                                calculaVencimento = dtDataProximoVencimento.Value.AddMonths(qtdeParcelasAbertas);
                            }

                            //contrução do número do documento
                            var numeroDocumento = NumeroDocumento + ((qtdeParcelasAbertas) + 1).ToString().PadLeft(4, '0');

                            // Each installment carries an equal share of net value plus CCB cost
                            // plus IOF: 1000 + 50 + 30 over 3 installments gives 360 per record.
                            // Decimal division can round, so the shares need not add back exactly
                            // to the total.
                            var valorAquisicao = QtdeParcelasAbertas == 0 ? 0 : (valorLiquido + custoEmissaoccb + valorIof) / QtdeParcelasAbertas;

                            // Records from one line share every contract-level value; only Guid,
                            // DataVencimento and NumeroDocumento differ between them. cedente is
                            // dereferenced for each record, so a null cedente fails on the first
                            // record and is reported as a line error.
                            var remessaEvrilin = new ArquivoRemessaEvrilin
                            {
                                Guid = Guid.NewGuid(),
                                IdCarteira = idCarteira,
                                DataImportacao = DateTime.Now.Date,

                                NumeroDocumento = numeroDocumento,
                                CpfCnpjSacado = CpfCnpjSacado,
                                DataBase = dtDataBase.Value,
                                DataPrimeiroVencimento = dtDataPrimeiroVencimento.Value,
                                DataUltimoVencimento = dtDataUltimoVencimento.Value,
                                DataProximoVencimento = dtDataProximoVencimento.Value,
                                DataVencimento = calculaVencimento,
                                ValorParcela = valorParcela,
                                QuantidadeParcelasAverbadas = QtdeParcelasAverbadas,
                                QuantidadeParcelasAberto = QtdeParcelasAbertas,
                                DataNascimento = dtDataNascimento.Value,
                                Uf = Uf,
                                NomeSacado = NomeSacado,
                                Sexo = Sexo,
                                Rua = Rua,
                                Numero = Numero,
                                Complemento = Complemento,
                                Cidade = Cidade,
                                Bairro = Bairro,
                                NumeroCep = NumeroCep,
                                SufixoNumeroCep = SufixoNumeroCep,
                                ValorLiquido = valorLiquido,
                                ValorTaxaOperacao = valorTaxaOperacao,
                                TaxaAno = taxaAno,
                                TaxaMes = taxaMes,
                                CustoEmissaoCCB = custoEmissaoccb,
                                CustoEfetivoTotal = custoEfetivoTotal,
                                ValorIof = valorIof,

                                CpfCnpjCedente = cedente.CpfCnpj,
                                NomeCedente = cedente.Nome,
                                TipoTitulo = "CCB",
                                ValorAquisicao = valorAquisicao
                            };

                            response.Add(remessaEvrilin);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception that carries only the line count
                // and the message. Nothing is returned from a partly read stream.
                throw new Exception($"Erro ao ler linha: {i} " +
                                    $"Er:{ex.Message}");
            }

            // This lookup runs only after the whole file is parsed and sits outside the try, so a
            // failure here carries no line number.
            var carteira = _repositorioCarteira.First(x => x.Id == idCarteira);

            // With eligibility disabled, every parsed record is returned unfiltered.
            if (!carteira.HabilitarCriterioElegibilidade)
                return response;

            var excecoes = new CarteiraExcecaoElegibilidadeNegocio().ConsultaPorIdCarteira(carteira.Id);

            if (!excecoes.Any())
            {
                var elegiveisIniciais = RodarElegibilidadeRemessaEvrilin(response, carteira);
                return elegiveisIniciais;
            }
            else
            {
                // Exceptions flagged Cedente list creditor documents and the rest list debtor
                // documents. Both sides are normalised with LimparCnpj, and the record side is
                // also trimmed, so formatting differences do not stop a match.
                var sacadosExcecao = excecoes.Where(x => !x.Cedente).Select(x => x.CpfCnpj.LimparCnpj()).ToList();
                var cedentesExcecao = excecoes.Where(x => x.Cedente).Select(x => x.CpfCnpj.LimparCnpj()).ToList();

                // Records whose debtor and creditor are both absent from their lists go through
                // the general rules. The filtered result replaces this list, so records those
                // rules reject are dropped.
                var consideradosEmExcecao = response.Where(x => !sacadosExcecao.Contains(x.CpfCnpjSacado.TrimCompleto().LimparCnpj()) && !cedentesExcecao.Contains(x.CpfCnpjCedente.TrimCompleto().LimparCnpj())).ToList();
                consideradosEmExcecao = RodarElegibilidadeRemessaEvrilin(consideradosEmExcecao, carteira);

                // Each exception picks its rows by matching either the debtor or the creditor
                // document and runs its own rule set. A row that matches more than one exception
                // is taken and added only by the first one.
                foreach (var excecao in excecoes)
                {
                    // Here a document is matched against both columns, whatever its Cedente flag.
                    // Records already accepted, including by earlier exceptions, are left out. A
                    // record rejected by one exception's rules stays open to later exceptions,
                    // because only accepted records are added.
                    var pedidosExcecao = response.Where(x => excecao.CpfCnpj.LimparCnpj().Equals(x.CpfCnpjSacado.TrimCompleto().LimparCnpj()) || excecao.CpfCnpj.LimparCnpj().Equals(x.CpfCnpjCedente.TrimCompleto().LimparCnpj())).Where(x => !consideradosEmExcecao.Contains(x)).ToList();

                    pedidosExcecao = RodarElegibilidadeExcecaoRemessaEvrilin(pedidosExcecao, carteira, excecao);

                    if (pedidosExcecao.Any()) consideradosEmExcecao.AddRange(pedidosExcecao);
                }

                // The general-rule survivors come first, followed by each exception's accepted
                // records in the order the exceptions were returned.
                return consideradosEmExcecao;
            }
        }
    }
}
