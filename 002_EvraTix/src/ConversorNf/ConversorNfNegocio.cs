/*
 * Turns uploaded NF-e XML files, plus optional repurchase records, into a fixed-width CNAB
 * remittance file in one of four layouts and returns it as UTF-8 bytes. GerarArquivoCnab first
 * deserializes every file through LerArquivos and then hands the notes to the generator chosen by
 * model.TipoCnab. Each generator builds a header, one or more detail lines per duplicata, and one
 * or more trailers. MontarArquivoCnab then joins these lines with CRLF. Originator, bank-account,
 * holiday and counter data come from the business and data classes. The persisted Configuracao
 * counters are incremented while lines are built, so generating a file changes stored state even
 * if the bytes are never used.
 */
using Atlas.Rec.Utils.Utils;
using AtlasRec.Negocio.Helpers;
using ALROREN.Model;
using ALROREN.Model.ConversaoNf;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.Enum;
using EvraTix.Dados;
using EvraTix.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace EvraTix.ConversorNf
{
    /// <summary>
    /// Stateless apart from the connection string. Every lookup creates a fresh business object, so
    /// one instance can serve several requests in sequence.
    /// </summary>
    public class ConversorNfNegocio
    {
        /// <summary>
        /// Read once when the instance is created. In this class it is used only by the SATDao
        /// query that loads repurchase positions.
        /// </summary>
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        /// <summary>
        /// The result depends on model.TipoCnab. Files are parsed before the layout is checked, so
        /// an unknown identifier still parses every file and then returns null. A parse failure
        /// throws out of this method instead.
        /// </summary>
        public byte[] GerarArquivoCnab(GeracaoCnabViewModel model)
        {
            var nfProcessadas = LerArquivos(model);

            // A string switch compares ordinally and is case-sensitive, so TipoCnab must match an
            // identifier exactly, including letter case.
            switch (model.TipoCnab)
            {
                case "71f94251-425f-4dce-b631-c695224001a4":
                    // The CNAB444 path needs a mutable List because repurchase notes are appended
                    // to it. ToList creates that list from the parsed notes.
                    return GerarArquivoCnab444(model, nfProcessadas.ToList());
                case "522DDA44-3010-42F2-9BAE-DEAE3E43CD0A":
                    return GerarArquivoCnab240(model, nfProcessadas);
                case "BAEABB17-5BEE-40F7-82CC-6BC67613332F":
                    return GerarArquivoCnab400(model, nfProcessadas);
                // The two CNAB400 identifiers differ in one character only, so a typo in either
                // can silently select the other layout.
                case "BAEABB17-5BEE-40F7-82CC-6BC67613331F":
                    return GerarArquivoCnab400QI(model, nfProcessadas);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Every line gets a CRLF terminator, including the last one. UTF-8 encodes accented
        /// letters in names as two bytes, so the byte length of a line can exceed its character
        /// count.
        /// </summary>
        private byte[] MontarArquivoCnab(IReadOnlyList<string> linhas)
        {
            var builder = new StringBuilder();
            for (int i = 0; i < linhas.Count; i++)
            {
                builder.Append(linhas[i]);
                builder.Append("\r\n");
            }
            return Encoding.UTF8.GetBytes(builder.ToString());
        }

        #region CNAB444
        /// <summary>
        /// The header is built before the details, so it takes the next stored header sequence
        /// first. Repurchase notes are appended after the uploaded notes, so their detail lines
        /// come last.
        /// </summary>
        private byte[] GerarArquivoCnab444(GeracaoCnabViewModel model, List<NfProcessada> nfProcessadas)
        {
            var arquivoHeader = GerarHeaderCnab444(model);
            // DocumentosRecompra must be non-null, because Any throws on null. The same check,
            // passed as temRecompra, switches every ordinary note to the repurchase operation
            // code.
            if (model.DocumentosRecompra.Any()) nfProcessadas.AddRange(GerarNotaFiscalRecompra(model.DocumentosRecompra));

            var arquivosDetalhes = GerarDetalhesCnab444(model, nfProcessadas, model.DocumentosRecompra.Any());
            var arquivosDetalhesLista = arquivosDetalhes.ToList();
            // The header goes in at index 0, ahead of the details and the trailing "9" record that
            // GerarDetalhesCnab444 already appended.
            arquivosDetalhesLista.Insert(0, arquivoHeader);

            return MontarArquivoCnab(arquivosDetalhesLista);
        }

        /// <summary>
        /// Builds the single header record from the originator's code and name, its main bank
        /// account, the operation date and the persisted header counter. The record closes with
        /// record number 000001.
        /// </summary>
        private string GerarHeaderCnab444(GeracaoCnabViewModel model)
        {
            var dadosDemaisParticipante = BuscarOriginador(model.Originador);
            // A null code or name becomes empty, and the padding below then turns it into all
            // zeros or all blanks.
            var codigoOriginador = dadosDemaisParticipante.CodigoOriginador ?? string.Empty;
            var nome = dadosDemaisParticipante.Nome ?? string.Empty;
            // When the originator has no account, or its bank text has no '-', this falls back to
            // "000" and 15 blanks.
            var dadosBancoTemporario = BuscarDadosBanco(dadosDemaisParticipante);
            var codigoBanco = dadosBancoTemporario.codigoBanco;
            var numeroConta = dadosBancoTemporario.numeroConta;

            // Fixed opening of 26 characters: the literal is 19 characters followed by 7 blanks.
            var inicioHeader = "01REMESSA01COBRANCA       ";
            // Pads on the left and then cuts to 20, so the leftmost 20 characters are kept. For
            // example, "123" becomes seventeen zeros followed by "123".
            var codigoOriginadorFormatado = codigoOriginador.PadLeft(20, '0').Substring(0, 20);
            var nomeOriginador = nome.PadRight(30, ' ').Substring(0, 30);
            var dataOperacao = model.DataOperacaoFormatada;
            // Each call increments the stored header counter, so every generated CNAB444 file
            // consumes one number.
            var sequencialFormatado = BuscarSequencial();

            // The order of concatenation is the field order of the record. Header fields are not
            // truncated, so a longer value from BuscarDadosBanco or the model shifts every field
            // after it.
            var texto = inicioHeader + codigoOriginadorFormatado + nomeOriginador + codigoBanco + numeroConta + dataOperacao +
                "        " + "MX" + sequencialFormatado + Brancos(321) + "000001";

            return texto;
        }

        /// <summary>
        /// Builds one detail line per duplicata across all notes, then adds the "9" trailer. Notes
        /// without duplicatas produce nothing.
        /// </summary>
        private IEnumerable<string> GerarDetalhesCnab444(GeracaoCnabViewModel model, IEnumerable<NfProcessada> nfProcessadas, bool temRecompra)
        {
            var detalhes = new List<string>();
            // The detail prefix is identical for every line, so it is built once from the model's
            // Coobrigacao and Modalidade.
            var tipoRegistro = "1" + Brancos(19) + model.Coobrigacao + "00" + model.Modalidade + Zeros(6) + Brancos(2) + "0";
            var tipoBase = model.Base;
            var tipoCorrecao = model.TipoCorrecao;

            // The header is record 1, so numbering of the details starts at 2.
            var sequencial = 2;

            foreach (var item in nfProcessadas)
            {
                // "REC81" marks the notes built by GerarNotaFiscalRecompra, and they get "71".
                // When the request carries repurchase documents, every other note gets "81".
                // Otherwise the code is "01".
                var naturezaOperacao = item.NFe.InfNFe?.Ide?.NatOp == "REC81" ? "71" : temRecompra ? "81" : "01";

                var numeroNotaFiscal = item.NFe.InfNFe?.Ide?.NumeroNotaFiscal;
                var numeroSerieNotaFiscal = item.NFe.InfNFe?.Ide?.Serie.PadRight(3, ' ');
                // Six-digit day, month and year of the note's emission date.
                var dataEmissaoTitulo = item.NFe.InfNFe?.Ide?.DataEmissaoTitulo.ToString("ddMMyy");
                // The NF-e Id attribute is "NFe" followed by the access key. Removing the prefix
                // leaves the key, which is padded to 44 at the end of the line.
                var chaveAcesso = item.NFe.InfNFe?.Id?.Replace("NFe", "");


                var dadosCedente = item.NFe.InfNFe?.Emit;
                // Only a TipoPessoa of 2 yields a CNPJ. LerArquivos sets TipoPessoa for parsed
                // notes, and GerarNotaFiscalRecompra sets it for repurchase notes.
                var cnpjCedente = dadosCedente.TipoPessoa != 2 ? "" : dadosCedente?.CNPJ;
                // The CNPJ obtained from CedenteNegocio is written right after the issuer's name,
                // which is padded to 46.
                var cnpjMatriz = new CedenteNegocio().ConsultaMatrizCpfCnpj(cnpjCedente);
                var cpfCedente = dadosCedente.TipoPessoa != 1 ? "" : dadosCedente?.CPF;
                var isPessoaFisica = string.IsNullOrEmpty(cpfCedente);
                var cedente = dadosCedente.XNome.PadRight(46, ' ') + cnpjMatriz;

                var dadosSacado = item.NFe.InfNFe?.Destinatario;
                var cnpjSacado = dadosSacado?.CNPJ;
                var cpfSacado = dadosSacado?.CPF;
                var isPessoaFisicaSacado = string.IsNullOrEmpty(cpfSacado);
                // The debtor name is padded and cut to exactly 40 characters. A missing name stays
                // null, and concatenating null adds nothing.
                var sacado = dadosSacado?.XNome?.PadRight(40, ' ').Substring(0, 40);
                var dadosEnderecoSacado = dadosSacado?.EnderDest;
                // Street, number, city and state are joined without separators and then cut to 40
                // characters, so long addresses lose their ending.
                var endereco = (dadosEnderecoSacado.XLgr + dadosEnderecoSacado.Nro + dadosEnderecoSacado.XMun + dadosEnderecoSacado.UF)
                        .PadRight(40, ' ').Substring(0, 40);
                var cep = dadosEnderecoSacado?.CEP;

                var duplicatas = item.NFe?.InfNFe?.Cobranca?.Duplicatas;
                // Skipping here happens before any counter is read, so notes without duplicatas
                // consume no sequence numbers.
                if (duplicatas == null || !duplicatas.Any())
                    continue;

                foreach (var duplicata in duplicatas)
                {
                    var dataVecimento = duplicata.DataVencimentoDuplicata;

                    // Here == and != have equal precedence and are evaluated left to right, so the
                    // due date moves to the next business day when exactly one of two conditions
                    // holds: Vcto is COM, or the operation code is "71". For example, Vcto COM on
                    // an ordinary note adjusts the date, while Vcto COM on a repurchase note
                    // leaves it unchanged.
                    if (model.Vcto == (int)EnumVencimento.COM != naturezaOperacao.Equals("71")) dataVecimento = new DatasNegocio().RetornaProximoDiaUtil(dataVecimento);

                    // One persisted counter value is consumed per duplicata. It is returned as 25
                    // zero-padded digits.
                    var numeroDoRegistroFormatado = BuscarSequencialDetalhes();
                    var valorTitulo = duplicata.ValorDuplicata.ConvertToDecimalLimpo().PadLeft(10, '0');

                    var tipoSacadoChecagem = isPessoaFisicaSacado ? "02" : "01";
                    var dataOperacao = model.DataOperacaoFormatada;
                    // Repurchase notes use only the duplicata number. Other notes use the note
                    // number, the separator and the installment padded to 3, cut to 10. For
                    // example, "1234", "-" and "1" give "1234-1" followed by four blanks.
                    var numeroTitulo = item.NFe.InfNFe?.Ide?.NatOp == "REC81" ? duplicata.NumeroDuplicata.PadRight(10, ' ').Substring(0, 10) : (numeroNotaFiscal + model.SeparadorParcela + duplicata.NumeroDuplicata.PadRight(3, ' ')).PadRight(10, ' ').Substring(0, 10);
                    var dataHoraVencimento = dataVecimento.ToString("ddMMyy");
                    var numeroTermoCessao = model.NumeroTermoCessao.PadRight(19, ' ');
                    // Repurchase notes carry their face value. Other notes carry the present value
                    // at the operation date, computed from the possibly adjusted due date, the
                    // transfer rate and the model's base and correction type.
                    var valorRecebivel = item.NFe.InfNFe?.Ide?.NatOp == "REC81" ? duplicata.ValorDuplicata.ConvertToDecimalLimpo().PadLeft(13, '0') : CalcularValorPresenteV2(model.DataOperacao, dataVecimento, model.TaxaCessao, duplicata.ValorDuplicata, tipoBase, tipoCorrecao);
                    var tipoSacado = isPessoaFisicaSacado ? "02" : "01";
                    var sacadoCnpjCpfFormatado = (isPessoaFisicaSacado ? cnpjSacado : cpfSacado).PadLeft(14, '0');
                    var sequencialLinha = sequencial.ToString().PadLeft(6, '0');
                    // Left-padded with zeros and cut to 2, so "1" becomes "01" and "123" becomes
                    // "12".
                    var especieTitulo = model.EspecieTitulo.PadLeft(2, '0').Substring(0, 2);

                    // The line is assembled from left to right in the layout's field order.
                    // Changing the width of any piece shifts every field after it.
                    var linha = tipoRegistro + numeroDoRegistroFormatado + Zeros(8) + Brancos(12);
                    linha += Zeros(10) + Brancos(2) + dataOperacao + Brancos(8) + naturezaOperacao + numeroTitulo + dataHoraVencimento;
                    linha += valorTitulo.PadLeft(13, '0') + Zeros(8) + especieTitulo + Brancos(1) + dataEmissaoTitulo + Zeros(3) + tipoSacadoChecagem;
                    linha += Zeros(12) + numeroTermoCessao + valorRecebivel + Zeros(13) + tipoSacado;
                    linha += sacadoCnpjCpfFormatado + sacado + endereco + numeroTitulo.PadLeft(9, '0') + numeroSerieNotaFiscal + cep.PadLeft(8, ' ');
                    linha += cedente + chaveAcesso.PadLeft(44, ' ') + sequencialLinha;

                    // The counter advances only after a line is produced, so detail numbers have
                    // no gaps.
                    sequencial++;
                    detalhes.Add(linha);
                }
            }

            // The trailer takes the number after the last detail. For example, three details
            // numbered 2 to 4 give a trailer numbered 000005.
            var sequencialDet = sequencial.ToString().PadLeft(6, '0');
            // "9", 437 blanks and 6 digits make the 444-character trailer.
            var registroFinalCnab444 = "9" + Brancos(437) + sequencialDet;

            detalhes.Add(registroFinalCnab444);
            return detalhes;
        }

        /// <summary>
        /// Builds one NfProcessada in memory for each repurchase document, filling only the fields
        /// that GerarDetalhesCnab444 reads, and tags each with NatOp "REC81".
        /// </summary>
        private IEnumerable<NfProcessada> GerarNotaFiscalRecompra(List<GeracaoCnabRecompaViewModel> documentosRecompra)
        {
            var nfProcessadas = new List<NfProcessada>();
            // Distinct uses the type's default equality comparer to drop repeated documents.
            foreach (var doc in documentosRecompra.Distinct())
            {
                var SAT = new SATDao(ConnectionStringSat);
                // The stored procedure receives the wallet id, the document number and SeuNumero,
                // in that order. Only the first returned row is used.
                var posicaoRecompra = SAT.Consulta<PosicaoAProcessarRecompra>("ConsultaPosicaoAProcessarRecompra", new[] { doc.IdCarteira.ToString(), doc.NumeroDocumento, doc.SeuNumero }).FirstOrDefault();
                // Documents with no matching position are skipped silently and produce no detail
                // line.
                if (posicaoRecompra == null)
                    continue;

                // The nested objects are created up front so that the property assignments below
                // do not dereference null.
                var nfProcessada = new NfProcessada
                {
                    NFe = new NFe
                    {
                        InfNFe = new InfNFe
                        {
                            Ide = new Ide()
                        }
                    }
                };

                nfProcessada.NFe.InfNFe.Ide.NumeroNotaFiscal = posicaoRecompra.NumeroNotaFiscalDuplicata ?? string.Empty;
                nfProcessada.NFe.InfNFe.Ide.Serie = posicaoRecompra.NumeroSerieNotaFiscalDuplicata ?? string.Empty;
                // A missing emission date falls back to the current time.
                nfProcessada.NFe.InfNFe.Ide.DataEmissaoTitulo = posicaoRecompra.DataEmissaoTitulo ?? DateTime.Now;
                nfProcessada.NFe.InfNFe.Id = posicaoRecompra.ChaveNota ?? string.Empty;
                // This tag switches the detail generator to the repurchase code, title number and
                // face value.
                nfProcessada.NFe.InfNFe.Ide.NatOp = "REC81";

                // The same cleaned document goes into both CNPJ and CPF. TipoPessoa decides which
                // of them the detail line reads: 1 when ValidarCPF accepts the document, 2
                // otherwise.
                nfProcessada.NFe.InfNFe.Emit = new Emit
                {
                    CNPJ = posicaoRecompra.CpfCnpjCedente?.LimparCnpj() ?? string.Empty,
                    CPF = posicaoRecompra.CpfCnpjCedente?.LimparCnpj() ?? string.Empty,
                    XNome = posicaoRecompra.NomeCedente ?? string.Empty,
                    TipoPessoa = ValidadorCPF.ValidarCPF(posicaoRecompra.CpfCnpjCedente?.LimparCnpj()) ? 1 : 2
                };

                // The debtor document goes into CPF when it validates as a CPF and into CNPJ
                // otherwise. The other field is left empty.
                nfProcessada.NFe.InfNFe.Destinatario = new Destinatario()
                {
                    CNPJ = ValidadorCPF.ValidarCPF(posicaoRecompra.CpfCnpjSacado?.LimparCnpj()) ? string.Empty : posicaoRecompra.CpfCnpjSacado?.LimparCnpj() ?? string.Empty,
                    CPF = ValidadorCPF.ValidarCPF(posicaoRecompra.CpfCnpjSacado?.LimparCnpj()) ? posicaoRecompra.CpfCnpjSacado?.LimparCnpj() ?? string.Empty : string.Empty,
                    XNome = posicaoRecompra.NomeSacado ?? string.Empty,
                    EnderDest = new EnderDest()
                    {
                        CEP = posicaoRecompra.CEP ?? string.Empty,
                        XLgr = posicaoRecompra.EnderecoCompleto ?? string.Empty
                    }
                };

                // Each repurchase document becomes exactly one duplicata.
                nfProcessada.NFe.InfNFe.Cobranca = new Cobranca()
                {
                    Duplicatas = new List<Duplicata>()
                    {
                        new Duplicata(){
                            // A missing nominal value becomes 0, and a missing due date becomes
                            // the current time.
                            ValorDuplicata = Convert.ToDouble(posicaoRecompra.ValorNominal ?? 0),
                            DataVencimentoDuplicata = posicaoRecompra.DataVencimento ?? DateTime.Now,
                            NumeroDuplicata = posicaoRecompra.NumeroDocumento ?? string.Empty
                        },
                    }
                };

                nfProcessadas.Add(nfProcessada);
            }

            return nfProcessadas;
        }
        #endregion

        #region CNAB240
        /// <summary>
        /// File order: file header, batch header, all P segments, then all Q segments followed by
        /// the batch trailer and the file trailer.
        /// </summary>
        private byte[] GerarArquivoCnab240(GeracaoCnabViewModel model, IEnumerable<NfProcessada> nfProcessadas)
        {
            var arquivoHeader = GerarHeaderCnab240(model);
            var arquivoHeaderLote = GerarHeaderLoteCnab240(model);
            var arquivosDetalhes = GerarDetalhesCnab240(model, nfProcessadas);
            // The number of P lines is passed in so that Q numbering continues after the last P
            // line.
            var arquivosDetalhesTipoQ = GerarDetalhesCnab240TipoQ(model, nfProcessadas, arquivosDetalhes.Count());

            var arquivosCNAB240 = arquivosDetalhes.ToList();
            arquivosCNAB240.Insert(0, arquivoHeader);
            arquivosCNAB240.Insert(1, arquivoHeaderLote);
            arquivosCNAB240.AddRange(arquivosDetalhesTipoQ);

            return MontarArquivoCnab(arquivosCNAB240);
        }

        /// <summary>
        /// File header with the originator's cleaned document and name. The generation date comes
        /// from the current clock, not from the model.
        /// </summary>
        private string GerarHeaderCnab240(GeracaoCnabViewModel model)
        {
            var dadosDemaisParticipante = BuscarOriginador(model.Originador);
            var nome = dadosDemaisParticipante.Nome ?? string.Empty;
            var cpfCnpj = dadosDemaisParticipante.CpfCnpj?.LimparCnpj() ?? string.Empty;
            // The document is left-padded with zeros and cut to 15 characters.
            var cpfCnpjFormatado = cpfCnpj.PadLeft(15, '0').Substring(0, 15);

            var inicioHeader = "033" + Zeros(4) + Zeros(1) + Brancos(8) + "2" + cpfCnpjFormatado + Zeros(15) + Brancos(25);
            var banco = "Banco Santander".PadRight(30, ' ');
            var nomeOriginador = nome.PadRight(30, ' ').Substring(0, 30);
            var dataOperacao = DateTime.Now.ToString("ddMMyyyy");
            var sequencial = "000001";

            // The header carries the fixed sequence 000001 and then blanks to the end of the
            // record.
            return inicioHeader + nomeOriginador + banco + Brancos(10) + "1" + dataOperacao + Brancos(6) + sequencial + "040" + Brancos(74);
        }

        /// <summary>
        /// The batch header repeats the originator document padded to 15 and takes the operation
        /// date from the model.
        /// </summary>
        private string GerarHeaderLoteCnab240(GeracaoCnabViewModel model)
        {
            var dadosDemaisParticipante = BuscarOriginador(model.Originador);

            var cpfCnpjFormatado = (dadosDemaisParticipante.CpfCnpj?.LimparCnpj() ?? string.Empty).PadLeft(15, '0');
            var inicioHeader = "03300011R01" + Brancos(2) + "030" + Brancos(1) + "2" + cpfCnpjFormatado + Brancos(20) + Zeros(15) + Brancos(123);

            var dataOperacao = model.DataOperacao.ToString("ddMMyyyy");

            return inicioHeader + dataOperacao + Brancos(41);
        }

        /// <summary>
        /// Produces one P segment per duplicata, numbered from 2. Notes without duplicatas are
        /// skipped without consuming numbers.
        /// </summary>
        private IEnumerable<string> GerarDetalhesCnab240(GeracaoCnabViewModel model, IEnumerable<NfProcessada> nfProcessadas)
        {
            var detalhes = new List<string>();
            var sequencial = 2;

            foreach (var item in nfProcessadas)
            {
                var numeroNotaFiscal = item.NFe.InfNFe?.Ide?.NumeroNotaFiscal;
                var dataEmissaoTitulo = item.NFe.InfNFe?.Ide?.DataEmissaoTitulo.ToString("ddMMyyyy");
                var duplicatas = item.NFe?.InfNFe?.Cobranca?.Duplicatas;
                if (duplicatas == null || !duplicatas.Any())
                    continue;

                foreach (var duplicata in duplicatas)
                {
                    var dataVencimento = duplicata.DataVencimentoDuplicata;
                    // In this layout the due date moves to the next business day only when Vcto is
                    // COM. The operation code plays no part.
                    if (model.Vcto == (int)EnumVencimento.COM) dataVencimento = new DatasNegocio().RetornaProximoDiaUtil(dataVencimento);

                    var valorTitulo = duplicata.ValorDuplicata.ConvertToDecimalLimpo().PadLeft(15, '0');
                    // The installment is zero-padded to 3 and the whole value is zero-padded to
                    // 15. For example, "1234", "-" and "1" give "00000001234-001".
                    var numeroTitulo = (numeroNotaFiscal + model.SeparadorParcela + duplicata.NumeroDuplicata.PadLeft(3, '0')).PadLeft(15, '0');
                    var dataVecimentoFormatado = dataVencimento.ToString("ddMMyyyy");
                    var numeroTermoCessao = model.NumeroTermoCessao.PadLeft(13, '0');
                    // This is the running record number of this P line, not a count.
                    var quantidadeTipoR = sequencial.ToString().PadLeft(5, '0');

                    var linha = "03300013" + quantidadeTipoR + "P" + Brancos(1) + "02";
                    linha += Brancos(27) + numeroTermoCessao + "121" + Brancos(2) + numeroTitulo + dataVecimentoFormatado + valorTitulo + Brancos(6) + "02A" + dataEmissaoTitulo + "0";
                    linha += Zeros(77) + Brancos(25) + Zeros(9) + Brancos(11);

                    sequencial++;
                    detalhes.Add(linha);
                }
            }

            return detalhes;
        }

        /// <summary>
        /// Produces one Q segment per duplicata, numbered after the P lines, followed by the batch
        /// trailer and the file trailer.
        /// </summary>
        private IEnumerable<string> GerarDetalhesCnab240TipoQ(GeracaoCnabViewModel model, IEnumerable<NfProcessada> nfProcessadas, int quantidadeTipoR)
        {
            var detalhes = new List<string>();
            var dadosDemaisParticipante = new DemaisParticipantesNegocio().ListarPrimeiroPor(x => x.Id == model.Originador);
            // The participant's TipoPessoa is written as its number text.
            var tipoInscricaoOriginador = dadosDemaisParticipante.TipoPessoa.ToString();
            var cpfCnpjOriginador = dadosDemaisParticipante.CpfCnpj.LimparCnpj().PadLeft(15, '0');
            // The originator name is padded on the left, so it is right-aligned, and cut to 40
            // characters.
            var nomeOriginador = dadosDemaisParticipante.Nome.PadLeft(40, ' ').Substring(0, 40);

            // The P lines start at 2, so with N P lines the first Q line is N+2. For example, 3 P
            // lines are numbered 2–4 and the first Q line is 5.
            var sequencial = quantidadeTipoR + 2;

            foreach (var item in nfProcessadas)
            {
                var dadosDestinatario = item.NFe.InfNFe?.Destinatario;
                var cnpjSacado = dadosDestinatario?.CNPJ;
                var cpfSacado = dadosDestinatario?.CPF;
                var isPessoaFisicaSacado = string.IsNullOrEmpty(cpfSacado);
                var nomeSacado = dadosDestinatario?.XNome?.PadRight(40, ' ').Substring(0, 40);
                var dadosEnderecoSacado = dadosDestinatario?.EnderDest;
                // Unlike CNAB444, the state is not joined into the address here. It gets its own
                // 2-character field.
                var endereco = (dadosEnderecoSacado.XLgr + dadosEnderecoSacado.Nro + dadosEnderecoSacado.XMun).PadRight(40, ' ').Substring(0, 40);
                // The neighbourhood and city are each padded and cut to 15 characters.
                var bairro = dadosEnderecoSacado?.XBairro.PadRight(15, ' ').Substring(0, 15);
                var cidade = dadosEnderecoSacado?.XMun.PadRight(15, ' ').Substring(0, 15);
                // CEP is padded to 8 digits. The first 5 digits come from index 0 and the next
                // field takes 3 characters from index 5. For example, "12345678" gives "12345" and
                // "678".
                var cep = dadosEnderecoSacado?.CEP.PadRight(8, '0').Substring(0, 5);
                var cepComplemento = dadosEnderecoSacado?.CEP.PadRight(8, '0').Substring(5, 3);
                var uf = dadosEnderecoSacado?.UF.PadRight(2, ' ').Substring(0, 2);

                var duplicatas = item.NFe?.InfNFe?.Cobranca?.Duplicatas;
                if (duplicatas == null || !duplicatas.Any())
                    continue;

                foreach (var duplicata in duplicatas)
                {
                    // The person type uses a single digit in this segment.
                    var tipoSacadoChecagem = isPessoaFisicaSacado ? "2" : "1";
                    var cpfCnpjSacado = (isPessoaFisicaSacado ? cnpjSacado : cpfSacado).PadLeft(15, '0');
                    var quantidadeTipoQ = sequencial.ToString().PadLeft(5, '0');
                    var linha = "03300013" + quantidadeTipoQ + "Q" + Brancos(1) + "02" + tipoSacadoChecagem + cpfCnpjSacado;
                    linha += nomeSacado + endereco + bairro + cep + cepComplemento + cidade + uf;
                    linha += tipoInscricaoOriginador + cpfCnpjOriginador + nomeOriginador + Zeros(12) + Brancos(19);

                    sequencial++;
                    detalhes.Add(linha);
                }
            }

            // Counts P lines plus Q lines. For example, three of each give "000006".
            var quantidadeRegistros = (quantidadeTipoR + detalhes.Count()).ToString().PadLeft(6, '0');
            // The batch trailer carries the record count computed above.
            var sequencialTrailler = "03300015" + Brancos(9) + quantidadeRegistros + Brancos(217);
            detalhes.Add(sequencialTrailler);

            // The file trailer repeats the same count, preceded by a batch count of 000001.
            var arquivoTraillerFinal = "03300019" + Brancos(9) + "000001" + quantidadeRegistros + Brancos(211);
            detalhes.Add(arquivoTraillerFinal);

            return detalhes;
        }

        #endregion

        #region CNAB400
        /// <summary>
        /// Header first, then the details with their "9" trailer, joined into the file.
        /// </summary>
        private byte[] GerarArquivoCnab400(GeracaoCnabViewModel model, IEnumerable<NfProcessada> nfProcessadas)
        {
            var arquivoHeader = GerarHeaderCnab400(model);
            var arquivosDetalhes = GerarDetalhesCnab400(model, nfProcessadas);

            var arquivosDetalhesLista = arquivosDetalhes.ToList();
            arquivosDetalhesLista.Insert(0, arquivoHeader);

            return MontarArquivoCnab(arquivosDetalhesLista);
        }

        /// <summary>
        /// The name is uppercased and cut to 30. The generation date comes from the current clock.
        /// </summary>
        private string GerarHeaderCnab400(GeracaoCnabViewModel model)
        {
            var dadosDemaisParticipante = BuscarOriginador(model.Originador);
            var nome = dadosDemaisParticipante.Nome ?? string.Empty;
            var Banco = "BMP Money Plus".PadRight(15, ' ');
            var dataGeracaoAquivo = DateTime.Now.ToString("ddMMyy");

            var nomeOriginador = nome.PadRight(30, ' ').Substring(0, 30).ToUpper();

            // The header's sequence and record number are fixed literals, so this layout uses no
            // stored counter.
            return "01REMESSA01COBRANCA" + Brancos(7) + Zeros(20) + nomeOriginador + "274" +
            Banco + dataGeracaoAquivo + Brancos(8) + "MX0000001" + Brancos(277) + "000001";
        }

        /// <summary>
        /// Produces one detail line per duplicata, numbered from 2, followed by a 400-character
        /// trailer.
        /// </summary>
        private IEnumerable<string> GerarDetalhesCnab400(GeracaoCnabViewModel model, IEnumerable<NfProcessada> nfProcessadas)
        {
            var detalhes = new List<string>();
            // This zero-and-blank prefix is the same for every line, so it is built once.
            var tipoRegistro = "1" + Zeros(5) + Brancos(1) + Zeros(12) + Brancos(1) + Brancos(17) + Zeros(15) + Brancos(10) + Zeros(3) + Zeros(1) + Zeros(4);
            var sequencial = 2;

            foreach (var item in nfProcessadas)
            {
                var numeroNotaFiscal = item.NFe.InfNFe?.Ide?.NumeroNotaFiscal;
                var dataEmissaoTitulo = item.NFe.InfNFe?.Ide?.DataEmissaoTitulo.ToString("ddMMyy");

                var dadosCedente = item.NFe.InfNFe?.Emit;
                var cnpjCedente = dadosCedente?.CNPJ;

                var dadosDestinatario = item.NFe.InfNFe?.Destinatario;
                var cnpjSacado = dadosDestinatario?.CNPJ;
                var cpfSacado = dadosDestinatario?.CPF;
                var isPessoaFisicaSacado = string.IsNullOrEmpty(cpfSacado);
                // The debtor name is cut to 40 characters and uppercased.
                var nomeSacado = dadosDestinatario?.XNome?.PadRight(40, ' ').Substring(0, 40).ToUpper();

                var dadosEnderecoSacado = dadosDestinatario?.EnderDest;
                var cnpjCpfSacado = (isPessoaFisicaSacado ? cnpjSacado : cpfSacado).PadLeft(14, '0');
                var endereco = (dadosEnderecoSacado.XLgr + dadosEnderecoSacado.Nro + dadosEnderecoSacado.XMun + dadosEnderecoSacado.UF)
                        .PadRight(40, ' ').Substring(0, 40).ToUpper();
                // The same CEP split as the CNAB240 Q segment applies here: "12345678" gives
                // "12345" and "678".
                var cep = dadosEnderecoSacado?.CEP.PadRight(8, '0').Substring(0, 5);
                var cepComplemento = dadosEnderecoSacado?.CEP.PadRight(8, '0').Substring(5, 3);

                var duplicatas = item.NFe?.InfNFe?.Cobranca?.Duplicatas;
                if (duplicatas == null || !duplicatas.Any())
                    continue;

                foreach (var duplicata in duplicatas)
                {
                    var dataVencimento = duplicata.DataVencimentoDuplicata;
                    if (model.Vcto == (int)EnumVencimento.COM) dataVencimento = new DatasNegocio().RetornaProximoDiaUtil(dataVencimento);

                    // The document number is left-padded with zeros and cut to 12. For example,
                    // "1234-1" gives "0000001234-1".
                    var numeroDocumento = (numeroNotaFiscal + model.SeparadorParcela + duplicata.NumeroDuplicata.ToString()).PadLeft(12, '0').Substring(0, 12).ToUpper();
                    
                    // The term number is padded and cut to 10 characters and then uppercased.
                    var numeroTermoCessao = model.NumeroTermoCessao.PadRight(10, ' ').Substring(0, 10).ToUpper();
                    var valorTitulo = duplicata.ValorDuplicata.ConvertToDecimalLimpo().PadLeft(13, '0');
                    var tipoSacadoChecagem = isPessoaFisicaSacado ? "02" : "01";

                    var quantidadeRegistro = sequencial.ToString().PadLeft(6, '0');
                    var dataVecimentoFormatado = dataVencimento.ToString("ddMMyy");

                    // The line is assembled in field order. The due date and the value sit right
                    // after the term number.
                    var linha = tipoRegistro + numeroDocumento + Zeros(10) + "2N" + Brancos(11) + "0" + Brancos(2) + "01" + numeroTermoCessao + dataVecimentoFormatado + valorTitulo;
                    linha += Zeros(8) + "23N" + dataEmissaoTitulo + Zeros(4) + Zeros(13) + Zeros(6) + Zeros(13) + Zeros(13) + Zeros(13);
                    linha += tipoSacadoChecagem + cnpjCpfSacado + nomeSacado + endereco + Brancos(12) + cep + cepComplemento + Brancos(16) + Brancos(44) + quantidadeRegistro;

                    sequencial++;
                    detalhes.Add(linha);
                }
            }
            // The trailer takes the number after the last detail. "9", 393 blanks and 6 digits
            // make 400 characters.
            var sequencialDet = sequencial.ToString().PadLeft(6, '0');
            var registroFinalCnab400 = "9" + Brancos(393) + sequencialDet;

            detalhes.Add(registroFinalCnab400);
            return detalhes;
        }
        #endregion

        #region CNAB400QI
        /// <summary>
        /// Header first, then the details and trailer, joined into the file.
        /// </summary>
        private byte[] GerarArquivoCnab400QI(GeracaoCnabViewModel model, IEnumerable<NfProcessada> nfProcessadas)
        {
            var arquivoHeader = GerarHeaderCnab400QI(model);
            var arquivosDetalhes = GerarDetalhesCnab400QI(model, nfProcessadas);

            var arquivosDetalhesLista = arquivosDetalhes.ToList();
            arquivosDetalhesLista.Insert(0, arquivoHeader);

            return MontarArquivoCnab(arquivosDetalhesLista);
        }

        /// <summary>
        /// The header takes branch and account from the account chosen by model.IdConta, and the
        /// date from the model's operation date.
        /// </summary>
        private string GerarHeaderCnab400QI(GeracaoCnabViewModel model)
        {
            var dadosDemaisParticipante = BuscarOriginador(model.Originador);
            var nome = dadosDemaisParticipante.Nome ?? string.Empty;
            var codigoCNAB = dadosDemaisParticipante.CodigoCNAB ?? string.Empty;

            var dadosContaQiTech = BuscarContaDemaisParticipantes(model.IdConta);
            // An account text such as "12345-6" splits into the number "12345" and the digit "6".
            // Without a '-', the whole text is used for both.
            var numeroConta = dadosContaQiTech.NumeroConta.Split('-').Count() <= 1 ? dadosContaQiTech.NumeroConta ?? "0" : dadosContaQiTech.NumeroConta.Split('-')[0];
            var digito = dadosContaQiTech.NumeroConta.Split('-').Count() <= 1 ? dadosContaQiTech.NumeroConta ?? "0" : dadosContaQiTech.NumeroConta.Split('-')[1];
            var agencia = dadosContaQiTech.Agencia ?? "".PadLeft(4, '0');

            // The account number is zero-padded to 7 digits.
            var numeroContaFormatado = numeroConta.PadLeft(7, '0');
            var agenciaFormatado = "32909" + agencia + numeroContaFormatado;

            var Banco = "QI SCD".PadRight(15, ' ');
            var dataGeracaoAquivo = model.DataOperacao.ToString("ddMMyy");
            var nomeOriginador = nome.PadRight(30, ' ').Substring(0, 30).ToUpper();

            // The block is left-padded with zeros and cut to the first 20 characters.
            agenciaFormatado = agenciaFormatado.PadLeft(20, '0').Substring(0, 20).ToUpper();

            // The same header frame as CNAB400, but with this block and the operation date in
            // place of the zeros and the current date.
            return "01REMESSA01COBRANCA" + Brancos(7) + agenciaFormatado + nomeOriginador + "329" +
            Banco + dataGeracaoAquivo + Brancos(8) + "MX0000001" + Brancos(277) + "000001";
        }

        /// <summary>
        /// Produces one detail line per duplicata, numbered from 2, followed by a 400-character
        /// trailer. Each line consumes one persisted counter value, which yields its own number and
        /// check digit.
        /// </summary>
        private IEnumerable<string> GerarDetalhesCnab400QI(GeracaoCnabViewModel model, IEnumerable<NfProcessada> nfProcessadas)
        {
            try
            {
                var detalhes = new List<string>();
                var dadosDemaisParticipante = BuscarOriginador(model.Originador);

                // Dots, slashes and hyphens are stripped from the originator document, which is
                // then zero-padded to 15.
                var cpfCnpjFormatado = dadosDemaisParticipante.CpfCnpj.Replace(".", "").Replace("/", "").Replace("-", "").PadLeft(15, '0');
                var nomeOriginadorFormatado = dadosDemaisParticipante.Nome.PadRight(43, ' ').Substring(0, 43);
                // This trailing block is 15 + 2 + 43 = 60 characters and closes every detail line
                // just before its sequence.
                var codigoCNAB = cpfCnpjFormatado + "  " + nomeOriginadorFormatado;

                var dadosContaQiTech = BuscarContaDemaisParticipantes(model.IdConta);

                // The header is record 1, so details start at 2.
                var sqn = 2;
                foreach (var item in nfProcessadas)
                {
                    var numeroNotaFiscal = item.NFe.InfNFe?.Ide?.NumeroNotaFiscal;
                    // The date field that the other layouts fill with the note's emission date
                    // gets the operation date here.
                    var dataGeracaoAquivo = model.DataOperacao.ToString("ddMMyy");

                    var dadosCedente = item.NFe.InfNFe?.Emit;
                    var cnpjCedente = dadosCedente?.CNPJ;

                    var dadosDestinatario = item.NFe.InfNFe?.Destinatario;
                    var cnpjSacado = dadosDestinatario?.CNPJ;
                    var cpfSacado = dadosDestinatario?.CPF;
                    var isPessoaFisicaSacado = string.IsNullOrEmpty(cpfSacado);
                    var nomeSacado = dadosDestinatario?.XNome?.PadRight(40, ' ').Substring(0, 40).ToUpper();

                    var dadosEnderecoSacado = dadosDestinatario?.EnderDest;
                    var cnpjCpfSacado = (isPessoaFisicaSacado ? cnpjSacado : cpfSacado).PadLeft(14, '0');
                    var endereco = (dadosEnderecoSacado.XLgr + dadosEnderecoSacado.Nro + dadosEnderecoSacado.XMun + dadosEnderecoSacado.UF)
                            .PadRight(40, ' ').Substring(0, 40).ToUpper();
                    var cep = dadosEnderecoSacado?.CEP.PadRight(8, '0').Substring(0, 5);
                    var cepComplemento = dadosEnderecoSacado?.CEP.PadRight(8, '0').Substring(5, 3);

                    var duplicatas = item.NFe?.InfNFe?.Cobranca?.Duplicatas;
                    if (duplicatas == null || !duplicatas.Any())
                        continue;

                    foreach (var duplicata in duplicatas)
                    {
                        // Each duplicata consumes the next stored counter value.
                        var sequencia = BuscarSequencialQITech();
                        // The counter is zero-padded to 11 digits, which BuscarDigito then reads
                        // behind a two-digit prefix.
                        var sequencial = sequencia.PadLeft(11, '0');
                        var qitech = BuscarDigito(sequencial);
                        // The unpadded counter value is padded on the right with blanks to 25
                        // characters.
                        var nossoNumero = sequencia.PadRight(25, ' '); ;
                        var tipoEmission = "2";
                        var tipoRegistro = "0200";
                        // The account split is recomputed for every duplicata and follows the same
                        // rule as the header.
                        var numeroContaSplit = dadosContaQiTech.NumeroConta.Split('-').Count() <= 1 ? dadosContaQiTech.NumeroConta ?? "0" : dadosContaQiTech.NumeroConta.Split('-')[0];
                        var digitoSplit = dadosContaQiTech.NumeroConta.Split('-').Count() <= 1 ? dadosContaQiTech.NumeroConta ?? "0" : dadosContaQiTech.NumeroConta.Split('-')[1];
                        var agenciaFormatado = dadosContaQiTech.Agencia ?? "".PadLeft(4, '0');
                        var numeroContaFormatado = numeroContaSplit.PadLeft(7, '0');
                        var digitoFormatado = digitoSplit;
                        
                        // Fixed prefix, then branch, account padded to 7, and the account digit.
                        var agenciaa = "00090" + agenciaFormatado + numeroContaFormatado + digitoFormatado;
                        
                        var linha1 = "1" + Brancos(19) + agenciaa + nossoNumero + "329" + tipoEmission + tipoRegistro;

                        // One three-thousandth of the duplicata value. For example, 3000.00 gives
                        // 1.00, and it is written into the field named MultaValor.
                        var valorIOF = (duplicata.ValorDuplicata * 0.0003333333333333333);
                        var MultaValor = valorIOF.ConvertToDecimalLimpo().PadLeft(13, '0');

                        var dataVecimento = duplicata.DataVencimentoDuplicata;
                        if (model.Vcto == (int)EnumVencimento.COM) dataVecimento = new DatasNegocio().RetornaProximoDiaUtil(dataVecimento);
                        
                        var numeroDocumento = (numeroNotaFiscal + model.SeparadorParcela + duplicata.NumeroDuplicata.PadLeft(12, '0')).Substring(0, 12).ToUpper();
                        // 11 digits plus one check character give a 12-character number.
                        var seuNumero = sequencial + qitech;
                        // Built in the same way as the CNAB444 title number, then uppercased.
                        var numeroDocumento2 = (numeroNotaFiscal + model.SeparadorParcela + duplicata.NumeroDuplicata.PadRight(3, ' ')).PadRight(10, ' ').Substring(0, 10).ToUpper();
                        var valorTotalLinha =  duplicata.ValorDuplicata.ConvertToDecimalLimpo().PadLeft(13, '0');
                        var tipoSacadoChecagem = isPessoaFisicaSacado ? "02" : "01";
                        var sequencialLinha = sqn.ToString().PadLeft(6, '0');
                        var dataVecimentoFormatado = dataVecimento.ToString("ddMMyy");

                        // The line is assembled in field order. The operation date, the computed
                        // amount and the debtor data follow the value.
                        var linha = linha1 + seuNumero + Zeros(10) + "2" + Brancos(15) + "01" + numeroDocumento2 + dataVecimentoFormatado + valorTotalLinha;
                        linha += Zeros(8) + "01N" + dataGeracaoAquivo + Zeros(4) + MultaValor + Zeros(6) + Zeros(13) + Zeros(13) + Zeros(13);
                        linha += tipoSacadoChecagem + cnpjCpfSacado + nomeSacado + endereco + Brancos(12) + cep + cepComplemento + codigoCNAB + sequencialLinha;

                        sqn++;
                        detalhes.Add(linha);
                    }
                }
                // The trailer takes the number after the last detail, padded to 6 digits.
                var sequencialDet = sqn.ToString().PadLeft(6, '0');
                var registroFinalCnab400QI = "9" + Brancos(393) + sequencialDet;

                detalhes.Add(registroFinalCnab400QI);
                return detalhes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Computes a modulo-11 check character. The input is prefixed with "19" and its first 13
        /// digits are read from right to left, with weights cycling 2 to 7. A remainder of 0 gives
        /// "0", a remainder of 1 gives "P", and any other remainder r gives 11 − r. For example,
        /// "00000000001" becomes "1900000000001", whose sum is 1×2 + 9×7 + 1×2 = 67, and 67 mod 11
        /// = 1 gives "P".
        /// </summary>
        private string BuscarDigito(string numeroBoleto)
        {
            var digitoVerificador = "0";
            numeroBoleto = ("19{0}".Replace("{0}", numeroBoleto));

            var posicao = 13;
            var somador = 0;
            var multiplicador = 2;
            while (posicao > 0)
            {
                // Each character must be a digit, or Convert.ToInt32 throws. The input must also
                // be at least 11 characters long so that 13 positions exist.
                var numero = numeroBoleto.Substring((posicao - 1), 1);
                somador = (somador + (Convert.ToInt32(numero) * multiplicador));
                posicao--;
                if (multiplicador < 7) multiplicador++;
                else multiplicador = 2;
            }
            var resto = (somador % 11);
            if (resto == 0) digitoVerificador = "0";
            else if (resto == 1) digitoVerificador = "P";

            else digitoVerificador = (11 - resto).ToString();

            return digitoVerificador;
        }

        /// <summary>
        /// Returns the next value of the stored QI counter and saves it. The first call stores "1"
        /// and returns "1". After that, a stored "41" is saved and returned as "42". The stored
        /// value must parse as an int.
        /// </summary>
        private string BuscarSequencialQITech()
        {
            string cliente = AppSettingsProvider.Get("ClienteControle");
            var _configuracaoNegocio = new ConfiguracaoNegocio();
            var sequencialCnab = _configuracaoNegocio.ListarSequencialCnabQITech();

            if (sequencialCnab == null)
            {
                var config = new Configuracao() { Chave = "SequencialCnabQITech", Valor = "1" };
                _configuracaoNegocio.Inserir(config);
                return "1";
            }

            var proximoSequencial = int.Parse(sequencialCnab.Valor);
            proximoSequencial = proximoSequencial + 1;

            sequencialCnab.Valor = proximoSequencial.ToString();
            _configuracaoNegocio.Atualizar(sequencialCnab);

            return proximoSequencial.ToString();
        }
        #endregion
        
        /// <summary>
        /// Returns the next value of the stored header counter and persists it. For example, a
        /// stored 41 is saved as 42 and returned as "0000042". The stored value must parse as an
        /// int.
        /// </summary>
        private string BuscarSequencial()
        {
            var _configuracaoNegocio = new ConfiguracaoNegocio();
            var sequencialCnab = _configuracaoNegocio.ListarSequencialCnab();
            if (sequencialCnab == null)
            {
                var config = new Configuracao() { Chave = "SequencialCnab", Valor = "1" };
                _configuracaoNegocio.Inserir(config);
                return "1".PadRight(25, ' ');
            }

            var proximoSequencial = int.Parse(sequencialCnab.Valor);
            proximoSequencial = proximoSequencial + 1;

            sequencialCnab.Valor = proximoSequencial.ToString();
            _configuracaoNegocio.Atualizar(sequencialCnab);

            return proximoSequencial.ToString().PadLeft(7, '0');
        }

        /// <summary>
        /// Increments the stored counter and returns it as 25 zero-padded digits. For example, a
        /// stored 7 returns 24 zeros followed by "8".
        /// </summary>
        private string BuscarSequencialDetalhes()
        {
            var _configuracaoNegocio = new ConfiguracaoNegocio();
            var sequencialCnab = _configuracaoNegocio.ListarSequencialCnab();
            if (sequencialCnab == null)
            {
                var config = new Configuracao() { Chave = "SequencialCnabDetalhes", Valor = "1" };
                _configuracaoNegocio.Inserir(config);
                return "1".PadRight(25, '0');
            }

            var proximoSequencial = int.Parse(sequencialCnab.Valor);
            proximoSequencial = proximoSequencial + 1;

            sequencialCnab.Valor = proximoSequencial.ToString();
            _configuracaoNegocio.Atualizar(sequencialCnab);

            return proximoSequencial.ToString().PadLeft(25, '0');
        }
        
        private string CalcularValorPresente(DateTime dataInicial, DateTime dataFinal, double taxaAnual, double valorNominal)
        {
            var totalDiasUteis = CalcularDiasUteis(dataInicial, dataFinal);
            var fatorTaxa = (taxaAnual / 100) + 1;
            var fatorPeriodo = Math.Pow(fatorTaxa, (totalDiasUteis / 252.00));
            return (valorNominal / fatorPeriodo).ConvertToDecimalLimpo().PadLeft(13, '0');
        }

        /// <summary>
        /// Chooses the day base from the day type and the rate period: 252 for business days with a
        /// yearly rate, 360 for calendar days with a yearly rate, 21 for business days with a
        /// monthly rate, and 30 otherwise. Business days use compound discounting: 1000 at 12% over
        /// 252 days gives 1000 / 1.12 = 892.86. Calendar days use a simple discount: 1000 at 3%
        /// monthly over 30 days on base 30 gives 1000 × (1 − 0.03) = 970.
        /// </summary>
        private string CalcularValorPresenteV2(DateTime dataInicial, DateTime dataFinal, double taxaAnual, double valorNominal, int baseTaxa, int tipoCalculo)
        {
            var baseCalculo = tipoCalculo == (int)EnumDiasCalculoPV.DiasUteis && baseTaxa == (int)EnumBasedicaoPV.Ano ? 252 :
                              tipoCalculo == (int)EnumDiasCalculoPV.DiasCorridoss && baseTaxa == (int)EnumBasedicaoPV.Ano ? 360 :
                              tipoCalculo == (int)EnumDiasCalculoPV.DiasUteis && baseTaxa == (int)EnumBasedicaoPV.Mes ? 21 :
                              30;

            // Calendar mode uses the whole-day difference, so a due date before the start gives a
            // negative count.
            var quantidadeDias = tipoCalculo == (int)EnumDiasCalculoPV.DiasCorridoss ? dataFinal.Subtract(dataInicial).Days :
                                 CalcularDiasUteis(dataInicial, dataFinal);

            // Only the compound branch adds 1 to the rate. The simple branch uses the bare
            // fraction.
            var taxa = tipoCalculo == (int)EnumDiasCalculoPV.DiasUteis ? (taxaAnual / 100) + 1 : taxaAnual / 100;

            var calculo = tipoCalculo == (int)EnumDiasCalculoPV.DiasUteis ? Math.Pow(taxa, ((double)quantidadeDias / baseCalculo)) :
                          (((double)taxa / baseCalculo) * quantidadeDias) - 1;

            // In the simple branch calculo is rate × days / base − 1, so multiplying by −1 gives
            // value × (1 − rate × days / base).
            var resultado = tipoCalculo == (int)EnumDiasCalculoPV.DiasUteis ? valorNominal / calculo : valorNominal * calculo * -1;

            return resultado.ConvertToDecimalLimpo().PadLeft(13, '0');
        }

        /// <summary>
        /// Counts the days after dataInicial up to and including dataFinal that are neither
        /// Saturday, Sunday nor a listed non-business day. For example, a Friday start and the
        /// following Monday, with Monday unlisted, give 1.
        /// </summary>
        private int CalcularDiasUteis(DateTime dataInicial, DateTime dataFinal)
        {
            // The query is deferred, so Where and Select run over the loaded list again on every
            // Contains call inside the loop.
            var diasNaoUteis = new DatasNegocio().ListarDiasNaoUteis().Where(x => x.Data > dataInicial).Select(x => x.Data.Date);

            if (!diasNaoUteis.Any())
                return 0;

            var totalDiasUteis = 0;
            // The start day itself is never counted. When dataFinal is not after dataInicial the
            // loop does not run.
            for (var dia = dataInicial.AddDays(1); dia <= dataFinal; dia = dia.AddDays(1))
            {
                if (!diasNaoUteis.Contains(dia.Date) &&
                   dia.DayOfWeek != DayOfWeek.Saturday &&
                   dia.DayOfWeek != DayOfWeek.Sunday)
                    totalDiasUteis++;
            }

            return totalDiasUteis;
        }

        /// <summary>
        /// Returns quantidade blanks. A negative quantity makes PadLeft throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string Brancos(int quantidade)
        {
            return string.Empty.PadLeft(quantidade, ' ');
        }

        /// <summary>
        /// Returns quantidade zeros. The same negative-width rule applies as for Brancos.
        /// </summary>
        private string Zeros(int quantidade)
        {
            return string.Empty.PadLeft(quantidade, '0');
        }

        /// <summary>
        /// Deserializes every uploaded file into an NfProcessada, in upload order. If a file fails
        /// even in the fallback form, the exception aborts the whole generation.
        /// </summary>
        private IEnumerable<NfProcessada> LerArquivos(GeracaoCnabViewModel model)
        {
            var nfProcessadas = new List<NfProcessada>();

            foreach (var item in model.ArquivosImportar)
            {
                // The uploaded bytes are turned into XML text through the project's Base64
                // helpers.
                var arquivoBase64 = item.EncodeByteArrayToStringFrom64();
                var arquivoConvertido = arquivoBase64.DecodeFrom64();
                // The NF-e default namespace declaration is removed before deserializing, here and
                // again in the fallback.
                arquivoConvertido = arquivoConvertido.Replace("xmlns=\"http://www.portalfiscal.inf.br/nfe\"", "");
                // The first attempt reads the file as a complete document with its own root.
                try
                {
                    var deserializer = new XmlSerializer(typeof(NfProcessada));
                    TextReader textReader = new StringReader(arquivoConvertido);
                    var nfProcessada = (NfProcessada)deserializer.Deserialize(textReader);
                    nfProcessadas.Add(nfProcessada);
                }
                catch (Exception ex)
                {
                    var nfProcessada = new NfProcessada();
                    var deserializer = new XmlSerializer(typeof(NfProcessada));
                    string root = "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\">";
                    string closingroot = "</nfeProc>";
                    // The fallback wraps the content in an nfeProc root, so a file holding only
                    // the inner note can still be read. The wrapper's namespace is stripped just
                    // like the file's own.
                    arquivoConvertido = root + arquivoConvertido + closingroot;
                    arquivoConvertido = arquivoConvertido.Replace("xmlns=\"http://www.portalfiscal.inf.br/nfe\"", "");
                    TextReader textReader = new StringReader(arquivoConvertido);
                    var nfProcessadaCatch = (NfProcessada)deserializer.Deserialize(textReader);
                    nfProcessadas.Add(nfProcessadaCatch);
                    continue;
                }
            }

            // A nota não traz o tipo de pessoa do emitente: é jurídica quando ele tem CNPJ.
            foreach (var emitente in nfProcessadas.Select(x => x.NFe?.InfNFe?.Emit).Where(x => x != null && x.TipoPessoa == null))
                emitente.TipoPessoa = string.IsNullOrEmpty(emitente.CNPJ) ? 1 : 2;

            return nfProcessadas;
        }

        /// <summary>
        /// Returns the bank code and account to use in the CNAB444 header, with "000" and 15 blanks
        /// as defaults. The main account wins, otherwise the first account is used. Its Banco text
        /// is split on '-'. For example, "12-3456" gives "012" and "3456" right-aligned in 15
        /// characters.
        /// </summary>
        private (string codigoBanco, string numeroConta) BuscarDadosBanco(DemaisParticipantesModel dadosDemaisParticipante)
        {
            var codigoBanco = Zeros(3);
            var numeroConta = Brancos(15);
            var dadosContaDemaisParticipante = new DemaisParticipantesNegocio().ConsultaContasPorIdDemaisParticipantes(dadosDemaisParticipante.Guid.ToString());

            // An originator with no accounts keeps the defaults.
            if (dadosContaDemaisParticipante != null && !dadosContaDemaisParticipante.Any())
                return (codigoBanco, numeroConta);

            var dadosContaPrincipal = !dadosContaDemaisParticipante.Any(x => x.ContaPrincipal)
                ? dadosContaDemaisParticipante.FirstOrDefault()
                : dadosContaDemaisParticipante.FirstOrDefault(x => x.ContaPrincipal);

            var splitBanco = dadosContaPrincipal.Banco.Split('-').ToList();

            // Bank text without a '-' also keeps the defaults.
            if (splitBanco.Count <= 1)
                return (codigoBanco, numeroConta);

            // The code is zero-padded and cut to 3 characters. The account is right-aligned and
            // cut to 15 characters.
            codigoBanco = splitBanco[0].PadLeft(3, '0').Substring(0, 3);
            numeroConta = splitBanco[1].PadLeft(15, ' ').Substring(0, 15);
            return (codigoBanco, numeroConta);
        }

        /// <summary>
        /// Returns the first participant whose Id equals originador. Every header and detail
        /// builder that needs originator data goes through this lookup, apart from the CNAB240 Q
        /// segment, which queries directly.
        /// </summary>
        private DemaisParticipantesModel BuscarOriginador(int originador)
        {
            return new DemaisParticipantesNegocio().ListarPrimeiroPor(x => x.Id == originador);
        }

        /// <summary>
        /// Loads the bank account chosen in the request by its id. The QI header and QI details use
        /// it for branch, account and digit.
        /// </summary>
        private ContaBancariaDemaisParticipantesModel BuscarContaDemaisParticipantes(int idConta)
        {
            return new DemaisParticipantesNegocio().ConsultaContaBancariaPorId(idConta);
        }
    }
}
