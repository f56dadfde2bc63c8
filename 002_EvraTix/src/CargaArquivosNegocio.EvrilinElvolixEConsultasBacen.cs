/*
 * Builds fixed-layout remittance text lines from Evrilin records, imports Baixa Evrilin and
 * Remessa Elvolix files into header and detail records through ImportacaoNegocio, and returns
 * code-to-description maps for the operation fields. CreateDetailsLayoutCnab444Evrilin turns each
 * record into one detail line of padded fields ending in a running sequence number, then closes
 * the list with a trailer holding the next number; Vazio and Zeros supply the filler. Both import
 * methods follow one pattern: build a log entry with FactoryLogImportacao, create a header, and
 * save details linked to that header's id. On an exception they delete the header, log an error
 * through InserirLogImportacao and throw a new Exception carrying the message. The Elvolix import
 * reads the whole file, parses its first line as the header, and saves P, Q, R and S segments in
 * that order, each under the id of the header stored just before.
 */
using System;
using ALROREN.Model;
using System.Linq;
using System.Data;
using System.Text;
using System.Web;
using System.Globalization;
using System.Net.Http;
using Atlas.Rec.Utils;
using System.Collections.Generic;
using Atlas.Rec.Utils.Utils;
using System.IO;
using System.IO.Compression;
using System.Resources;
using ALROREN.Model.Exportacao.Cnab444Evrilin;

namespace EvraTix
{
    /// <summary>
    /// Classe de negócio CargaArquivosNegocio.
    /// </summary>
    public partial class CargaArquivosNegocio
    {
        /// <summary>
        /// Builds one line per record in detalhes, in enumeration order, then one trailer line, and
        /// returns them as a list. PadLeft, PadRight and alignment formats only widen, so a value
        /// longer than its width is kept whole and shifts every later field. contaCorrente is
        /// optional, but filtro and its string ids must be non-null because PadLeft is called on
        /// them directly. An empty detalhes gives a list holding only the trailer.
        /// </summary>
        private IEnumerable<string> CreateDetailsLayoutCnab444Evrilin(IEnumerable<ALROREN.Model.Importacao.Evrilin.ArquivoRemessaEvrilin> detalhes, FiltroGeracaoCnab444EvrilinDto filtro, ContaCorrente contaCorrente = null)
        {
            var stringRemessa = new List<string>();

            // A value whose text is "9" becomes "09", and two or more characters pass unchanged.
            // The keys of ConsultaCaracteristicaEspecialBacen run from 1 to 99, so each of them
            // gives exactly two characters here.
            var caracteristicaEspecial = filtro.IdCaracteristicaEspecial.ToString().PadLeft(2, '0');
            // Zero-filled on the left to four characters, the width of the keys in
            // ConsultaModalidadesOperacoes, so "202" becomes "0202".
            var modalidadeOperacao = filtro.IdModalidadeOperacao.PadLeft(4, '0');
            // Zero-filled to two characters, so "1" becomes "01".
            var naturezaOperacao = filtro.IdNaturezaOperacao.PadLeft(2, '0');
            // Zero-filled to four characters, the width of the keys in ConsultaOrigemRecurso.
            var origemRecurso = filtro.IdOrigemRecurso.PadLeft(4, '0');
            // Padding uses '0' even for letters, so a one-letter class such as "A" is written as
            // "0A", while "AA", "HH" and "01" stay as they are.
            var classeRiscoOperacao = filtro.IdClasseRiscoOperacao.PadLeft(2, '0');
            // With no account, both codes fall back to zeros: "000" for the bank and "00000" for
            // the agency.
            var codigoBanco = (contaCorrente?.CodigoBanco ?? "").PadLeft(3, '0');
            var codigoAgencia = (contaCorrente?.CodigoAgencia ?? "").PadLeft(5, '0');

            // Prefix shared by every detail line, so it is built once outside the loop. With a
            // two-character special characteristic it is 1+19+2+2+4+2+4+2+1 = 37 characters long.
            var inicioString = "1" + Vazio(19) + "02" + caracteristicaEspecial + modalidadeOperacao + naturezaOperacao + origemRecurso + classeRiscoOperacao + "0";
            // Numbering starts at 2. With three records the details get 000002, 000003 and 000004,
            // and the trailer gets 000005.
            int contadorControle = 2;

            foreach (var d in detalhes)
            {
                // Six-digit sequence number placed at the very end of the line. From 1000000 on it
                // has seven digits, because PadLeft never truncates.
                var controle = contadorControle.ToString().PadLeft(6, '0');
                // Takes all of NumeroDocumento except its last four characters, so "ABC1234" gives
                // "ABC". A number shorter than four characters makes Substring throw, and a null
                // one throws before that.
                var codigoPropostaCliente = d.NumeroDocumento.Substring(0, d.NumeroDocumento.Length - 4);
                // The full document number is padded on the right with '0' to 25 characters, so
                // "ABC1234" is followed by eighteen zeros.
                var codigoPropostaClienteEspaco = d.NumeroDocumento.PadRight(25, '0') ?? "";
                // Amounts lose their decimal point and are zero-filled on the left. For example,
                // 1234.50 becomes "1234.50", then "123450", then "0000123450". The digits after
                // the point are always two, so 1234.5 gives "123450".
                var codigoValorOperacao = d.ValorAquisicao.ToString("0.00", CultureInfo.InvariantCulture).Replace(",", ".").Replace(".", "").PadLeft(10, '0');
                // Same conversion as the amount above but 13 wide, so 1234.50 gives
                // "0000000123450".
                var valorParcela = d.ValorParcela.ToString("0.00", CultureInfo.InvariantCulture).Replace(",", ".").Replace(".", "").PadLeft(13, '0');
                // The acquisition value again, this time 13 wide, so the same amount appears twice
                // in the line at two different widths.
                var valorOperacao = d.ValorAquisicao.ToString("0.00", CultureInfo.InvariantCulture).Replace(",", ".").Replace(".", "").PadLeft(13, '0');
                // All three dates are written as day, month and two-digit year with no separators,
                // six characters each. The contract date field is filled from DataImportacao.
                var dataContratacaoOperacao = d.DataImportacao.ToString("ddMMyy");
                var dataVencimentoParcela = d.DataVencimento.ToString("ddMMyy");
                var dataBase = d.DataBase.ToString("ddMMyy");
                // Registration type is "01" when IsCpf returns true and "02" for anything else,
                // including values that are neither.
                var tipoInscricaoCedente = d.CpfCnpjCedente.IsCpf() ? "01" : "02";
                var tipoInscricaoSacado = d.CpfCnpjSacado.IsCpf() ? "01" : "02";
                // The ,14 alignment right-aligns the value in 14 characters with spaces on the
                // left. It never truncates a longer value.
                var cnpjCpfSacado = $"{d.CpfCnpjSacado.LimparCnpj(),14}";
                // Right-aligned in 40 characters the same way: spaces are added on the left and
                // longer text is not cut.
                var nomeSacado = $"{ d.NomeSacado.LimparCnpj(),40}";
                // Street, number, complement and city are joined with no separator. A null part
                // adds nothing, because string concatenation treats null as empty. The result is
                // right-aligned to at least 40 characters.
                var enderecoSacado = $"{ d.Rua + d.Numero + d.Complemento + d.Cidade,40}";
                // Cuts the address to exactly 40 characters and keeps its start, so a 52-character
                // address loses its last 12. Without this cut a long address would widen the line,
                // since the alignment above only pads.
                enderecoSacado = enderecoSacado.Substring(0, 40);
                // The trimmed name padded on the right with spaces to 46, followed by the CNPJ or
                // CPF padded on the left to 14, gives 60 characters when both fit their widths.
                var dadosCedente = $"{(d.NomeCedente.TrimStart().TrimEnd().PadRight(46, ' ') + d.CpfCnpjCedente.LimparCnpj().PadLeft(14, ' ')),60}";
                // SufixoNumeroCep followed by NumeroCep, with no padding, so this field is exactly
                // as wide as those two values together.
                var cidadeUf = d.SufixoNumeroCep + d.NumeroCep;
                // Term number left-aligned in 20 characters with trailing spaces. It comes from
                // filtro, so it is identical on every line.
                var termoCessao = filtro.NumeroTermoCessao.PadRight(20, ' ') ?? "";

                // Fields are joined in layout order, with Vazio and Zeros filling the gaps and the
                // sequence number always last. codigoPropostaCliente has no fixed width, so the
                // total length of a detail line depends on the document number's length.
                var detalheString = inicioString + codigoPropostaClienteEspaco + Zeros(8) + Vazio(12) + codigoValorOperacao + Vazio(2) + dataContratacaoOperacao + Vazio(8) + "01" + codigoPropostaCliente + dataVencimentoParcela +
                    valorParcela + codigoBanco + codigoAgencia + "60" + Vazio(1) + dataBase + Zeros(3) + tipoInscricaoCedente + Zeros(11) + termoCessao + valorOperacao +
                    Zeros(13) + tipoInscricaoSacado + cnpjCpfSacado + nomeSacado + enderecoSacado + Vazio(12) + cidadeUf + dadosCedente + Vazio(44) + controle;
                stringRemessa.Add(detalheString);

                contadorControle++;
            }
            // After the loop the counter is one past the last detail's number, so the trailer
            // continues the sequence.
            var controleFinalString = contadorControle.ToString().PadLeft(6, '0');
            // Trailer line: a "9", 437 spaces and the six-digit counter, 444 characters in total.
            var stringTrailler = "9" + Vazio(437) + controleFinalString;

            stringRemessa.Add(stringTrailler);

            return stringRemessa;
        }

        /// <summary>
        /// Returns quantidade spaces. PadLeft never shortens, so a quantidade of 0 or 1 still gives
        /// one space, and a negative value makes PadLeft throw ArgumentOutOfRangeException.
        /// </summary>
        private static string Vazio(int quantidade)
        {
            return " ".PadLeft(quantidade, ' ');
        }
        /// <summary>
        /// Returns quantidade '0' characters, with the same edge cases as Vazio: at least one
        /// character, and a throw for negative values.
        /// </summary>
        private static string Zeros(int quantidade)
        {
            return "0".PadLeft(quantidade, '0');
        }

        /// <summary>
        /// Builds a new dictionary on every call, so a caller can change its copy without affecting
        /// anyone else. Keys are integers from 1 to 99 with gaps. Through ToString and PadLeft(2,
        /// '0'), each key would give the two-character code that the detail line writes.
        /// </summary>
        public Dictionary<int, string> ConsultaCaracteristicaEspecialBacen()
        {
            var dicionario = new Dictionary<int, string>()
            {
                { 1, "Renegociação" },
                { 2, "Recuperação do prejuízo" },
                { 3, "Renegociação nos termos da Res. 2471 (Pesa)" },
                { 4, "Renegociação nos termos da Recoop" },
                { 5, "Dívida considerada não vencível por força de norma" },
                { 6, "Dívida com data de vencimento postergada por força de norma" },
                { 7, "Pagamento de operação deferido por órgão ou programa oficial aguardando liberação dos recursos" },
                { 9, "Cobrança judicial" },
                { 10, "Operação vinculada" },
                { 11, "Operações em inadimplemento por prazo igual ou superior a 60 meses, na data-base ou operações com vencimentos baixados como prejuízo há mais de 48 meses" },
                { 12, "Operação portada (advinda segundo Resolução nº 3.401) "},
                { 14, "Operações concedidas com destaque de capital segundo a Resolução nº 4.589" },
                { 16, "Operação alienada ao FGC conforme Resolução 4.115 de 26 de julho de 2012" },
                { 17, "Taxa regulada" },
                { 18, "Financiamento do saldo remanescente do crédito rotativo, conforme art. 2º da Resolução 4.549." },
                { 19, "Ativo problemático" },
                { 20, "Operação com parte relacionada" },
                { 22, "Operação contratada e negociada com transferência substancial de riscos e benefícios na mesma data-base" },
                { 23, "Renegociação Covid-19  (Resolução 4.803/2020)" },
                { 24, "Operações amparadas pelo PESE - Programa Emergencial de Suporte a Empregos (Res. 4.846/2020)" },
                { 25, "Limite não cancelável unilateralmente" },
                { 35, "Operações cedidas nos termos da Resolução 3.533/08." },
                { 36, "Operações com garantias em alienação fiduciária compartilhada (Resolução 4.837/2020)" },
                { 37, "Operações de Adiantamento a Depositantes com origem em Conta Garantida" },
                { 38, "Operação de crédito rural isenta da tag Sicor (NR)" },
                { 99, "Outras características especiais (domínios 03 a 10, 12 e 14)" },
            };
            return dicionario;
        }

        /// <summary>
        /// New dictionary per call, keyed by four-digit codes in which the first two digits group
        /// the entries. Apart from "0101", each description reads as a group, a dash, then the
        /// item.
        /// </summary>
        public Dictionary<string, string> ConsultaModalidadesOperacoes()
        {

            var dicionario = new Dictionary<string, string>()
            {
                { "0101", "Adiantamentos a depositantes" },
                { "0202", "Empréstimos - crédito pessoal - com consignação em folha de pagam." },
                { "0203", "Empréstimos - crédito pessoal - sem consignação em folha de pagam." },
                { "0204", "Empréstimos - crédito rotativo vinculado a cartão de crédito" },
                { "0207", "Empréstimos - vendor" },
                { "0208", "Empréstimos - compror" },
                { "0209", "Empréstimos - ARO - adiantamento de receitas orçamentárias" },
                { "0210", "Empréstimos - cartão de crédito – compra, fatura parcelada ou saque financiado pela instituição emitente do cartão " },
                { "0211", "Empréstimos - home equity" },
                { "0212", "Empréstimos - microcrédito" },
                { "0213", "Empréstimos - cheque especial" },
                { "0214", "Empréstimos - conta garantida" },
                { "0215", "Empréstimos - capital de giro com prazo de vencimento até 365 dias" },
                { "0216", "Empréstimos - capital de giro com prazo vencimento superior 365 dias" },
                { "0217", "Empréstimos - capital de giro com teto rotativo" },
                { "0218", "Empréstimos - cartão de crédito - não migrado" },
                { "0250", "Empréstimos - recebíveis adquiridos" },
                { "0290", "Empréstimos - financiamento de projeto" },
                { "0299", "Empréstimos - outros empréstimos" },
                { "0301", "Direitos creditórios descontados - desconto de duplicatas" },
                { "0302", "Direitos creditórios descontados - desconto de cheques" },
                { "0303", "Direitos creditórios descontados - antecipação de fatura de cartão de crédito" },
                { "0398", "Direitos creditórios descontados - outros direitos creditórios descontados" },
                { "0399", "Direitos creditórios descontados - outros títulos descontados" },
                { "0401", "Financiamentos - aquisição de bens – veículos automotores" },
                { "0402", "Financiamentos - aquisição de bens – outros bens" },
                { "0403", "Financiamentos - microcrédito" },
                { "0404", "Financiamentos - vendor" },
                { "0405", "Financiamentos - compror" },
                { "0406", "Financiamentos - cartão de crédito – compra ou fatura parcelada pela instituição financeira emitente do cartão" },
                { "0440", "Financiamentos - financiamentos agroindustriais" },
                { "0450", "Financiamentos - recebíveis adquiridos" },
                { "0490", "Financiamentos - financiamento de projeto" },
                { "0499", "Financiamentos - outros financiamentos" },
                { "0501", "Financiamentos à exportação - financiamento à exportação" },
                { "0502", "Financiamentos à exportação - adiantamento sobre contratos de câmbio" },
                { "0503", "Financiamentos à exportação - adiantamento sobre cambiais entregues" },
                { "0504", "Financiamentos à exportação - créd decorrentes de contratos de exportação-export note" },
                { "0590", "Financiamentos à exportação - financiamento de projeto" },
                { "0599", "Financiamentos à exportação - outros financiamentos à exportação" },
                { "0601", "Financiamentos à importação - financiamento à importação" },
                { "0690", "Financiamentos à importação - financiamento de projeto" },
                { "0701", "Financiamentos com interveniência - aquisição de bens com interveniência – veículos autom." },
                { "0702", "Financiamentos com interveniência - aquisição de bens com interveniência – outros bens" },
                { "0790", "Financiamentos com interveniência - financiamento de projeto" },
                { "0799", "Financiamentos com interveniência - outros financiamentos com interveniência" },
                { "0801", "Financiamentos rurais - custeio" },
                { "0802", "Financiamentos rurais - investimento" },
                { "0803", "Financiamentos rurais - comercialização" },
                { "0804", "Financiamentos rurais - industrialização" },
                { "0901", "Financiamentos imobiliários - financiamento habitacional – SFH" },
                { "0902", "Financiamentos imobiliários - financiamento habitacional – exceto SFH" },
                { "0903", "Financiamentos imobiliários - financiamento imobiliário – empreendim, exceto habitac." },
                { "0990", "Financiamentos imobiliários - financiamento de projeto" },
                { "1001", "Financiamentos de títulos e valores mobiliários - financiamento de TVM" },
                { "1101", "Financiamentos de infraestrutura e desenvolvimento - financiamento de infraestrutura e desenvolvimento" },
                { "1190", "Financiamentos de infraestrutura e desenvolvimento - financiamento de projeto" },
                { "1201", "Operações de arrendamento - arrendamento financeiro exceto veículos automotores e imóveis" },
                { "1202", "Operações de arrendamento - arrendamento financeiro imobiliário" },
                { "1203", "Operações de arrendamento - subarrendamento" },
                { "1205", "Operações de arrendamento - arrendamento operacional" },
                { "1206", "Operações de arrendamento - arrendamento financeiro de veículos automotores" },
                { "1207", "Operações de arrendamento - arrendamento financeiro de veículos automotores acima de 2 toneladas" },
                { "1290", "Operações de arrendamento - financiamento de projeto" },
                { "1301", "Outros créditos - avais e fianças honrados" },
                { "1302", "Outros créditos - devedores por compra de valores e bens" },
                { "1303", "Outros créditos - títulos e créditos a receber" },
                { "1304", "Outros créditos - cartão de crédito - compra à vista e parcelado lojista " },
                { "1350", "Outros créditos - recebíveis adquiridos" },
                { "1390", "Outros créditos - financiamento de projeto" },
                { "1399", "Outros créditos - outros com característica de crédito" },
                { "1401", "Repasses interfinanceiros - repasses interfinanceiros" },
                { "1402", "Repasses interfinanceiros - recebíveis de arranjo de pagamento" },
                { "1403", "Repasses interfinanceiros - outros valores a receber relativos a transações de pagamento" },
                { "1501", "Coobrigações - beneficiários de garantias prestadas para operações com PJ financeira" },
                { "1502", "Coobrigações - beneficiários de garantias prestadas para operações com outras pessoas" },
                { "1503", "Coobrigações - beneficiários de garantias prestadas para fundos constitucionais" },
                { "1504", "Coobrigações - beneficiários de garantias prestadas para participação em processo licitatório" },
                { "1505", "Coobrigações - carta de crédito de importação" },
                { "1511", "Coobrigações - coobrigação assumida em cessão com coobrigação para pessoa integrante do SFN" },
                { "1512", "Coobrigações - coobrigação assumida em cessão com coobrigação para pessoa não integrante do SFN, inclusive securitizadora e fundos de investimento " },
                { "1513", "Coobrigações - beneficiários de outras coobrigações" },
                { "1590", "Coobrigações - financiamento de projeto" },
                { "1599", "Coobrigações - beneficiários de outras garantias prestadas" },
                { "1801", "Títulos de crédito (fora da carteira classificada) - CPR - Cédula de Produto Rural" },
                { "1802", "Títulos de crédito (fora da carteira classificada) - EN - Nota de Exportação" },
                { "1803", "Títulos de crédito (fora da carteira classificada) - Debêntures" },
                { "1804", "Títulos de crédito (fora da carteira classificada) - Notas comerciais" },
                { "1899", "Títulos de crédito (fora da carteira classificada) - outros" },
                { "1901", "Limite - limite contratado e não utilizado global" },
                { "1902", "Limite - cheque especial" },
                { "1903", "Limite - conta garantida" },
                { "1904", "Limite - cartão de crédito" },
                { "1905", "Limite - capital de giro" },
                { "1906", "Limite - crédito pessoal" },
                { "1907", "Limite - vendor" },
                { "1908", "Limite - compror" },
                { "1909", "Limite - descontos" },
                { "1910", "Limite - aquisição de bens" },
                { "1999", "Limite - outros" },
                { "2001", "Retenção de risco - retenção de risco assumida por aquisição de cotas de fundos " },
                { "2002", "Retenção de risco - retenção de risco assumida por aquisição de instrumentos com lastros em operações de crédito" },
            };

            return dicionario;
        }

        /// <summary>
        /// Four-character keys. "0101" and "0201" share the description "Não liberados", and "0199"
        /// and "0299" share "Outros", so a description cannot be mapped back to a single code.
        /// </summary>
        public Dictionary<string, string> ConsultaOrigemRecurso()
        {
            var dicionario = new Dictionary<string, string>()
            {
                { "0101", "Não liberados" },
                { "0102", "Repasses do exterior " },
                { "0199", "Outros" },
                { "0201", "Não liberados" },
                { "0202", "BNDES - Banco Nacional de Desenvolvimento Econômico e Social" },
                { "0203", "Finame - Agência Especial de Financiamento Industrial" },
                { "0204", "FCO - Fundo Constitucional do Centro Oeste" },
                { "0205", "FNE - Fundo Constitucional do Nordeste" },
                { "0206", "FNO - Fundo Constitucional do Norte" },
                { "0207", "Fundos estaduais ou distritais" },
                { "0208", "Recursos captados em depósitos de poupança pelas entidades integrantes do SBPE destinados à operações de financiamento imobiliário" },
                { "0209", "Financiamentos concedidos ao amparo de recursos controlados do crédito rural" },
                { "0210", "Repasses de organismos multilaterais no exterior" },
                { "0211", "Outros repasses do exterior" },
                { "0212", "Fundos ou programas especiais do governo federal" },
                { "0213", "FGTS – Fundo de Garantia do Tempo de Serviço" },
                { "0299", "Outros" },

            };

            return dicionario;
        }

        public Dictionary<string, string> ConsultaNaturezaOperacao()
        {
            var dicionario = new Dictionary<string, string>()
            {
                { "01", "Operações concedidas pela própria instituição" },
                { "02", "Operações\u00A0adquiridas\u00A0em negociação com pessoa integrante do SFN\u00A0sem\u00A0retenção\u00A0substancial\u00A0 de\u00A0 risco e de benefícios ou de controle pelo\u00A0\u00A0interveniente ou\u00A0cedente" },
                { "03", "Operações\u00A0adquiridas em negociação\u00A0com pessoa não integrante do SFN sem retenção\u00A0substancial\u00A0de\u00A0risco e de benefícios ou de\u00A0controle\u00A0pelo interveniente ou cedente" },
                { "04", "Operações\u00A0adquiridas em negociação com pessoa\u00A0integrante do SFN com retenção substancial\u00A0de\u00A0risco e de benefícios ou de controle pelo\u00A0interveniente ou\u00A0cedente" },
                { "05", "Operações adquiridas em negociação com pessoa não integrante do SFN com retenção substancial de risco e de benefícios ou de controle pelo interveniente ou cedente" },
                { "11", "Operações\u00A0transferidas a pessoa\u00A0integrante do SFN em negociação\u00A0com retenção\u00A0substancial\u00A0 de risco e de benefícios ou de controle pelo\u00A0cedente" },
                { "12", "Operações\u00A0transferidas a\u00A0pessoa não integrante do SFN e\u00A0controlada,\u00A0em negociação\u00A0sem retenção\u00A0substancial\u00A0 de risco e de benefícios ou de controle pelo\u00A0cedente" },
                { "13", "Operações\u00A0transferidas a pessoa não integrante do SFN e\u00A0controlada, em negociação com retenção\u00A0substancial\u00A0 de risco e de benefícios ou de controle pelo\u00A0cedente" },
                { "14", "Operações\u00A0transferidas a pessoa não integrante do SFN\u00A0e não\u00A0controlada, em negociação com retenção\u00A0substancial\u00A0 de risco e de benefícios ou de controle pelo cedente" },
                { "15", "Operações transferidas a fundo de investimento com retenção substancial de riscos e benefícios" },
                { "16", "Operações transferidas a fundo de investimento administrado pela instituição financeira, sem retenção substancial de riscos e benefícios ou de controle" },
                { "32", "Operações realizadas por dependências e empresas localizadas no exterior que  tenham  suas demonstrações consolidadas nos termos da Resolução nº 2.723" },
                { "33", "Operações realizadas por empresas que tenham  suas demonstrações consolidadas nos termos da Resolução nº 2.723" },
                { "34", "Operações de crédito de programas ou fundos públicos" },
            };

            return dicionario;
        }
        /// <summary>
        /// Keys mix one-letter classes, two-letter classes and "01". The default Dictionary
        /// comparer is ordinal and case-sensitive, so "aa" or "a" are not found.
        /// </summary>
        public Dictionary<string, string> ConsultaClasseRiscoOperacao()
        {
            var dicionario = new Dictionary<string, string>()
            {
                { "AA", "Classificação de risco AA" },
                { "A", "Classificação de risco A" },
                { "B", "Classificação de risco B" },
                { "C", "Classificação de risco C" },
                { "D", "Classificação de risco D" },
                { "E", "Classificação de risco E" },
                { "F", "Classificação de risco F" },
                { "G", "Classificação de risco G" },
                { "H", "Classificação de risco H" },
                { "HH", "Classificação de risco HH - créditos baixados como prejuízo" },
                { "01", "Classificação de risco default para Fundos Administrados" },
            };

            return dicionario;
        }

        /// <summary>
        /// Imports a Baixa Evrilin file. It creates a header for the carteira and file name, turns
        /// model.Arquivo into detail records with the given arquivoRecNegocio, links them to the
        /// header id and saves them. A null header from CriarHeaderBaixaEvrilin ends the method
        /// with no log entry and no exception.
        /// </summary>
        private void ImportarLayoutBaixaEvrilin(ALROREN.Model.Importacao.ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio)
        {
            // One log object serves the whole import. IdHeader, Status and Observacao are
            // overwritten before each InserirLogImportacao call.
            ALROREN.Model.LogImportacaoLayout logImportacaoLayout = FactoryLogImportacao(model, "d5654c15-0b5d-4402-a44b-e30b0d9776ba");
            // Stays 0 if anything throws before the header exists, so the catch then calls
            // DeletarHeaderBaixaEvrilin with 0.
            int headerId = 0;
            try
            {
                using (var importacaoNegocio = new ImportacaoNegocio())
                {
                    // DataImportacao is today's date at midnight, and DataBaixa falls back to
                    // today when the model carries none.
                    var arquivoHeader = new ALROREN.Model.Importacao.Evrilin.ArquivoHeaderBaixaEvrilin
                    {
                        IdCarteira = model.IdCarteira,
                        DataImportacao = DateTime.Now.Date,
                        NomeArquivo = model.NomeArquivo,
                        DataBaixa = model.DataBaixa.GetValueOrDefault(DateTime.Today)
                    };

                    var arquivoHeaderBaixaEvrilin = importacaoNegocio.CriarHeaderBaixaEvrilin(arquivoHeader);
                    // This early return logs nothing and raises no error, so the caller sees an
                    // ordinary return.
                    if (arquivoHeaderBaixaEvrilin == null)
                        return;

                    headerId = arquivoHeaderBaixaEvrilin.Id;

                    var arquivoDetalhe = arquivoRecNegocio.GerarDetalheBaixaEvrilin(model.Arquivo, model.IdCarteira);
                    // The header id is set on the items of the list that ToList builds here. The
                    // items are then passed to CriarDetalhesBaixaEvrilin through the original
                    // sequence.
                    arquivoDetalhe.ToList().ForEach(x =>
                    {
                        x.IdHeader = arquivoHeaderBaixaEvrilin.Id;
                    });

                    // Failure to save details comes back as false rather than an exception and is
                    // handled by the branch below.
                    var criarDetalhe = importacaoNegocio.CriarDetalhesBaixaEvrilin(arquivoDetalhe);
                    if (criarDetalhe == false)
                    {
                        // This throw is caught by the catch below. That means the catch then also
                        // calls DeletarHeaderBaixaEvrilin and writes a second "Erro" log entry
                        // for the same failure.
                        new ImportacaoNegocio().DeletarHeaderBaixaEvrilin(headerId);

                        var observacao = "Erro ao importar o Arquivo Layout Baixa Evrilin, segue exceção: Erro ao criar o arquivo detalhes Layout Baixa Evrilin";
                        logImportacaoLayout.IdHeader = headerId;
                        logImportacaoLayout.Status = "Erro";
                        logImportacaoLayout.Observacao = observacao;
                        InserirLogImportacao(logImportacaoLayout);

                        throw new Exception(observacao);
                    }

                    logImportacaoLayout.IdHeader = headerId;
                    logImportacaoLayout.Status = "Sucesso";
                    // Count() enumerates arquivoDetalhe again to report how many detail records
                    // were imported.
                    logImportacaoLayout.Observacao = $"Importado {arquivoDetalhe.Count()} registros em detalhes";
                    InserirLogImportacao(logImportacaoLayout);
                }
            }
            catch (Exception ex)
            {
                // A new instance is needed here, because the using block's instance is already
                // disposed when control reaches the catch.
                new ImportacaoNegocio().DeletarHeaderBaixaEvrilin(headerId);
                // The inner exception is inserted through its ToString, so its type, message and
                // stack trace end up in the log text. Without an inner exception that part is
                // empty.
                var observacao = $"Erro ao importar o Arquivo Layout Baixa Evrilin, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";
                logImportacaoLayout.IdHeader = headerId;
                logImportacaoLayout.Status = "Erro";
                logImportacaoLayout.Observacao = observacao;
                InserirLogImportacao(logImportacaoLayout);

                // The new Exception replaces the original, so callers get the log message but not
                // the original exception type, stack trace or inner exception.
                throw new Exception(observacao);
            }
        }


        /// <summary>
        /// Imports a Remessa Elvolix file of the given tipoLayout. The first line becomes the
        /// header, and lines with "3" at index 7 are split by the letter at index 13 into P, Q, R
        /// and S segments. Those segments are saved in that order under the stored header's id. A
        /// null parsed header returns with no log entry.
        /// </summary>
        private void ImportarLayoutElvolix(ALROREN.Model.Importacao.ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            // As in the Baixa import, this single log object is overwritten and inserted once for
            // each outcome.
            ALROREN.Model.LogImportacaoLayout logImportacaoLayout = FactoryLogImportacao(model, "266ec09f-bf92-4155-89a0-676ad8c2e674");
            int idHeader = 0;
            try
            {
                // Disposing the StreamReader also closes the underlying stream when the block
                // exits, even when an exception is thrown.
                using (StreamReader file = new StreamReader(model.Arquivo))
                {
                    using (var importacaoNegocio = new ImportacaoNegocio())
                    {

                        StringBuilder retorno = new StringBuilder();
                        // The file content is appended as plain text.
                        retorno.Append(file.ReadToEnd());
                        var linhaReadToEnd = retorno.ToString();

                        // Splits only on "\r\n". A file with bare "\n" line endings stays a single
                        // element, and a final line ending leaves an empty last element.
                        var arquivoDetalhe = linhaReadToEnd.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();
                        // Split always returns at least one element ("" splits into [""]), so an
                        // empty file is rejected by the IsNullOrEmpty test.
                        if (!arquivoDetalhe.Any() || String.IsNullOrEmpty(linhaReadToEnd))
                        {
                            throw new Exception("Arquivo sem linhas encontradas.");
                        }

                        // Only the first line is parsed as the header, according to tipoLayout. A
                        // null result returns silently with nothing logged.
                        var arquivoHeader = arquivoRecNegocio.GerarHeaderRemessaElvolix(arquivoDetalhe[0], tipoLayout);
                        if (arquivoHeader == null)
                            return;

                        // Runs before the date is replaced below, so the file name is checked
                        // against the date read from the file's header line.
                        ValidarNomeArquivoDia(model.NomeArquivo, arquivoHeader.DataImportacao);

                        idHeader = arquivoHeader.Id;

                        arquivoHeader.IdCarteira = model.IdCarteira;
                        arquivoHeader.NomeArquivo = model.NomeArquivo;
                        // After validation the header is stamped with today's date at midnight,
                        // and the parsed date is no longer kept.
                        arquivoHeader.DataImportacao = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        // The raw first line is stored alongside the header.
                        arquivoHeader.LinhaArquivo = arquivoDetalhe[0];
                        // The trailer is the last non-empty line, which skips the empty element
                        // that a final "\r\n" leaves behind.
                        arquivoHeader.Trailer = arquivoDetalhe.LastOrDefault(x => !String.IsNullOrEmpty(x));

                        // The value returned here is used only as the argument for listing headers
                        // on the next line.
                        var cessaoHeaderId = importacaoNegocio.CriarHeaderRemessaElvolix(arquivoHeader);

                        // Every detail record gets the Id of the last header that
                        // ListarHeaderRemessaElvolix returns for that value, not the Id parsed
                        // from the file.
                        int headerId = importacaoNegocio.ListarHeaderRemessaElvolix(cessaoHeaderId).LastOrDefault().Id;

                        idHeader = headerId;

                        // The same import date is passed to all four segment builders.
                        var dataImportacao = arquivoHeader.DataImportacao;

                        // Keeps non-empty lines whose character at index 7 is not "1", "5" or "9".
                        // A non-empty line shorter than eight characters makes Substring throw,
                        // which sends the import to the catch.
                        arquivoDetalhe = arquivoDetalhe.Where(x => x.Length > 0 && x.Substring(7, 1) != "1" && x.Substring(7, 1) != "5" && x.Substring(7, 1) != "9").ToList();
                        // totalLinhas counts every remaining line, including any whose segment
                        // letter is not P, Q, R or S, and it is the number reported in the success
                        // log.
                        int totalLinhas = arquivoDetalhe.Count();

                        // P segments use the arquivoRecNegocio passed in, while the Q, R and S
                        // builders below run on new ArquivoRecNegocio instances built with fixed
                        // identifier strings. A line with "3" at index 7 needs at least 14
                        // characters, or Substring(13, 1) throws.
                        var arquivoDetalheP = arquivoRecNegocio.GerarDetalheRemessaElvolix(arquivoDetalhe.Where(x => x.Substring(7, 1) == "3" && x.Substring(13, 1) == "P"), tipoLayout, arquivoHeader.IdCarteira, dataImportacao);
                        arquivoDetalheP.ToList().ForEach(x =>
                        {
                            // IdCarteira is overwritten with model.IdCarteira, the same value
                            // assigned to the header earlier and passed to the builder.
                            x.IdHeaderRemessa = headerId;
                            x.IdCarteira = model.IdCarteira;
                        });
                        var criarDetalhe = importacaoNegocio.CriarDetalhesRemessaElvolix(arquivoDetalheP);
                        if (criarDetalhe == false)
                        {
                            // headerId here and idHeader in the catch hold the same stored id by
                            // now, so both deletes target the same header.
                            new ImportacaoNegocio().DeletarHeaderRemessaElvolix(headerId);

                            var observacao = "Erro ao importar o Arquivo Layout Remessa Elvolix, segue exceção: Erro ao criar o arquivo detalhes Layout Remessa Elvolix - Tipo P";
                            logImportacaoLayout.IdHeader = headerId;
                            logImportacaoLayout.Status = "Erro";
                            logImportacaoLayout.Observacao = observacao;
                            InserirLogImportacao(logImportacaoLayout);

                            throw new Exception(observacao);
                        }

                        // The same fixed identifier string is given to the constructor and as the
                        // builder's second argument. Q lines have "3" at index 7 and "Q" at index
                        // 13.
                        var arquivoDetalheQ = new ArquivoRecNegocio("444899ae-00e2-47dd-97dd-495c26f42ab4").GerarDetalheRemessaElvolixTipoQ(arquivoDetalhe.Where(x => x.Substring(7, 1) == "3" && x.Substring(13, 1) == "Q"), "444899ae-00e2-47dd-97dd-495c26f42ab4",
                            arquivoHeader.IdCarteira, dataImportacao);
                        arquivoDetalheQ.ToList().ForEach(x =>
                        {
                            x.IdHeaderRemessa = headerId;
                            x.IdCarteira = model.IdCarteira;
                        });
                        var criarDetalheQ = importacaoNegocio.CriarDetalhesRemessaElvolixTipoQ(arquivoDetalheQ);
                        if (criarDetalheQ == false)
                        {
                            // The header is deleted because P details have already been saved.
                            // Whether they are removed along with it depends on
                            // DeletarHeaderRemessaElvolix.
                            new ImportacaoNegocio().DeletarHeaderRemessaElvolix(headerId);

                            var observacao = "Erro ao importar o Arquivo Layout Remessa Elvolix, segue exceção: Erro ao criar o arquivo detalhes Layout Remessa Elvolix - Tipo Q";
                            logImportacaoLayout.IdHeader = headerId;
                            logImportacaoLayout.Status = "Erro";
                            logImportacaoLayout.Observacao = observacao;
                            InserirLogImportacao(logImportacaoLayout);

                            throw new Exception(observacao);
                        }

                        // Same pattern as Q with its own identifier. By this point P and Q details
                        // are already stored.
                        var arquivoDetalheR = new ArquivoRecNegocio("9e8ebb88-612e-4b81-83a8-625b085bd494").GerarDetalheRemessaElvolixTipoR(arquivoDetalhe.Where(x => x.Substring(7, 1) == "3" && x.Substring(13, 1) == "R"), "9e8ebb88-612e-4b81-83a8-625b085bd494",
                            arquivoHeader.IdCarteira, dataImportacao);
                        arquivoDetalheR.ToList().ForEach(x =>
                        {
                            x.IdHeaderRemessa = headerId;
                            x.IdCarteira = model.IdCarteira;
                        });
                        var criarDetalheR = importacaoNegocio.CriarDetalhesRemessaElvolixTipoR(arquivoDetalheR);
                        if (criarDetalheR == false)
                        {
                            new ImportacaoNegocio().DeletarHeaderRemessaElvolix(headerId);

                            var observacao = "Erro ao importar o Arquivo Layout Remessa Elvolix, segue exceção: Erro ao criar o arquivo detalhes Layout Remessa Elvolix - Tipo R";
                            logImportacaoLayout.IdHeader = headerId;
                            logImportacaoLayout.Status = "Erro";
                            logImportacaoLayout.Observacao = observacao;
                            InserirLogImportacao(logImportacaoLayout);

                            throw new Exception(observacao);
                        }

                        // Last segment step. A failure here comes after P, Q and R have all been
                        // saved.
                        var arquivoDetalheS = new ArquivoRecNegocio("92cf0e55-3a42-4943-9957-4c4764db5fa9").GerarDetalheRemessaElvolixTipoS(arquivoDetalhe.Where(x => x.Substring(7, 1) == "3" && x.Substring(13, 1) == "S"), "92cf0e55-3a42-4943-9957-4c4764db5fa9",
                            arquivoHeader.IdCarteira, dataImportacao);
                        arquivoDetalheS.ToList().ForEach(x =>
                        {
                            x.IdHeaderRemessa = headerId;
                            x.IdCarteira = model.IdCarteira;
                        });
                        var criarDetalheS = importacaoNegocio.CriarDetalhesRemessaElvolixTipoS(arquivoDetalheS);
                        if (criarDetalheS == false)
                        {
                            new ImportacaoNegocio().DeletarHeaderRemessaElvolix(headerId);

                            var observacao = "Erro ao importar o Arquivo Layout Remessa Elvolix, segue exceção: Erro ao criar o arquivo detalhes Layout Remessa Elvolix - Tipo S";
                            logImportacaoLayout.IdHeader = headerId;
                            logImportacaoLayout.Status = "Erro";
                            logImportacaoLayout.Observacao = observacao;
                            InserirLogImportacao(logImportacaoLayout);

                            throw new Exception(observacao);
                        }

                        // Success is logged only after all four segment saves return true.
                        logImportacaoLayout.IdHeader = headerId;
                        logImportacaoLayout.Status = "Sucesso";
                        // Reports totalLinhas from the filter step, not the number of records the
                        // segment builders produced.
                        logImportacaoLayout.Observacao = $"Importado {totalLinhas} registros em detalhes";
                        InserirLogImportacao(logImportacaoLayout);
                    }
                }
            }
            catch (Exception ex)
            {
                // idHeader is 0 when the failure happens before the header is read. It is the
                // parsed header id until CriarHeaderRemessaElvolix returns, and the stored id
                // after that.
                new ImportacaoNegocio().DeletarHeaderRemessaElvolix(idHeader);
                var observacao = $"Erro ao importar o Arquivo Layout Remessa Elvolix, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";
                logImportacaoLayout.IdHeader = idHeader;
                logImportacaoLayout.Status = "Erro";
                logImportacaoLayout.Observacao = observacao;
                // When the exception came from one of the segment branches above, this is a second
                // "Erro" entry, since those branches already logged their own.
                InserirLogImportacao(logImportacaoLayout);

                throw new Exception(observacao);
            }
        }
    }
}
