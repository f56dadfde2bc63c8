/*
 * Writes the client and operation part of an XML export from the open operations in _opAbertas.
 * Registration data comes from _cadSacados and _cadCedentes, and settings come from
 * _dadosConfiguracoes, _carteira and _dataBase. MontarElementoCli streams one "Cli" element per
 * client that has usable operations, with one "Op" element per distinct receivable. Each Op holds
 * "Venc", "Inf", "ContInstFinRes4966" and "Perda" children, and every written Op is also passed to
 * GravarInfoBaseBC3040. The shared fields must be loaded first, and the writer must be positioned
 * where Cli elements can start.
 */
using Atlas.Rec.Utils.Utils;
using AutoMapper;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Sacado;
using ALROREN.Model.ViewModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using System.Reflection.Emit;
using System.Xml;
using static Dapper.SqlMapper;

namespace EvraTix
{
    public partial class ExportarBc3040Negocio : IDisposable
    {
        #region Monta o elemento do Cliente
        /// <summary>
        /// Iterates the client list once and writes straight to the supplied writer, so output
        /// order follows listaClientesUnica. If a title has no usable modality, it throws partway
        /// through and leaves the XML unfinished.
        /// </summary>
        private void MontarElementoCli(IEnumerable<ListaClienteUnica> listaClientesUnica, XmlWriter xml, List<DeParaTipoTitulo> deParaTipoTitulos)
        {
            // Reset on every call and incremented for every client taken from the list, before any
            // of the skips below, so it counts skipped clients too.
            _contadorCliente = 0;
            foreach (var cliente in listaClientesUnica)
            {
               
                    // The shared counter rises here, even for a client that is later dropped by a
                    // failed validation or by having no operations.
                    _contadorCliente++;
                    // "2" is the default for every non-PessoaFisica client; only the PessoaFisica
                    // branch switches it to "1".
                    string tipoCliente = "2";
                    string cpfMatriz = "";

                    if (cliente.tipoCli == Convert.ToInt16(TipoSacadoEnum.PessoaFisica))
                    {
                        // A client whose root fails CPF validation is skipped silently and
                        // produces no Cli element.
                        if (!ValidadorCPF.ValidarCPF(cliente.tronco)) continue;

                        tipoCliente = "1";
                        // Converting to Int64 drops leading zeros, so "01234567890" becomes
                        // "1234567890"; PadLeft(11, '0') restores them later. A non-numeric root
                        // throws here and the client is skipped.
                        try { cpfMatriz = Convert.ToInt64(cliente.tronco).ToString(); }
                        catch { continue; }
                    }

                    //Obtendo todas as operações do cliente
                    var clienteCli = cliente.tronco;
                    // _Cliente keeps the root of the client currently being processed.
                    _Cliente = clienteCli;
                    var opCli = new List<DadosRecCalculadoModel>();

                    //Alimentando as operações de PF
                    if (cliente.tipoCli == Convert.ToInt16(TipoSacadoEnum.PessoaFisica))
                        opCli = _opAbertas.Where(x => x.CpfCnpjUnificado.Contains(clienteCli)).ToList();

                    //Alimentando as operações por cliente para compor a tag Cli
                    else
                    {
                        // Matching uses Contains on the unified document, so any operation whose
                        // document contains the root string is picked up before the checks below
                        // narrow the set.
                        opCli = _opAbertas.Where(x => x.CpfCnpjUnificado.Contains(clienteCli)).ToList();
                        //Analisando os cnpjs
                        var lstPJInvalido = new List<string>();
                        foreach (var op in opCli)
                        {
                            // An operation is marked invalid if its document fails CNPJ validation
                            // or its first eight characters differ from the client root. The same
                            // document may be added twice, which is harmless for the later
                            // Contains filter.
                            if (!ValidadorCNPJ.ValidarCNPJ(op.CpfCnpjUnificado)) lstPJInvalido.Add(op.CpfCnpjUnificado);
                            if (op.CpfCnpjUnificado.Substring(0, 8) != clienteCli) lstPJInvalido.Add(op.CpfCnpjUnificado);
                        }

                        // Removes every operation whose document was marked, so all rows sharing a
                        // bad document go together.
                        opCli = opCli.Where(x => !lstPJInvalido.Contains(x.CpfCnpjUnificado)).ToList();
                    }

                    // A client left with no operations gets no Cli element.
                    if (!opCli.Any()) continue;

                    // Year 1 marks "no registration date found"; the Cli block checks for it and
                    // falls back to the earliest date in _listaClientes.
                    var dtCadastro = new DateTime(1, 1, 1);
                    var faturamentoAnual = 0M;
                    var porteCli = "";

                    // Registration data comes from the first sacado whose document contains the
                    // root. Only when no sacado matches is the cedente list searched the same way.
                    var cad = _cadSacados.Where(x => x.CpfCnpj.Contains(cliente.tronco));
                    if (cad.Any())
                    {
                        dtCadastro = cad.FirstOrDefault().DataCadastro;
                        faturamentoAnual = cad.FirstOrDefault().FaturamentoAnual ?? 0;
                        porteCli = cad.FirstOrDefault().PorteCliente.ToString();
                    }
                    else
                    {
                        var cedente = _cadCedentes.Where(x => x.CpfCnpj.Contains(cliente.tronco));
                        if (cedente.Any())
                        {
                            dtCadastro = cedente.FirstOrDefault().DataCadastro;
                            faturamentoAnual = cedente.FirstOrDefault().FaturamentoAnual ?? 0;
                            porteCli = cedente.FirstOrDefault().PorteCliente.ToString();
                        }
                    }
                    // contador numbers the operations written for this client and feeds the
                    // contract code. contadorCli only gates writing the Cli start tag once.
                    int contador = 1;
                    int contadorCli = 1;
                // Distinct works on the anonymous type's value equality over the listed
                // properties, so rows that differ only in other fields (such as TipoBaixa or
                // amounts) collapse into one receivable.
                var opDistintas = opCli.Select(x => new
                {
                    x.CpfCnpjUnificado,
                    x.TipoTitulo,
                    x.SeuNumero,
                    x.NumeroDocumento,
                    x.DataEmissaoTitulo,
                    x.TaxaAARecebivel,
                    x.TaxaPeriodo,
                    x.CEP,
                    x.DataAquisicaoTitulo,
                    x.Coobrigacao,
                    x.IndicePos,
                    x.PcIndice,
                    x.ModalidadeOperacao,
                    x.Sfn,
                    x.StatusRecebivel
                }).Distinct();

                    // Each distinct receivable becomes at most one Op element; the checks below
                    // can skip it with continue.
                    foreach (var op in opDistintas)
                    {
                        var posicao = op;
                        string CNPJtxt = posicao.CpfCnpjUnificado;

                    // The client code is the zero-padded 11-digit CPF for individuals, or the
                    // first eight characters of the document otherwise.
                    string cnpj = "";
                    if (tipoCliente == "1")
                        cnpj = cpfMatriz.PadLeft(11, '0');
                    else
                        cnpj = CNPJtxt.Substring(0, 8);

                    // Only rows whose TipoBaixa is in this set count as entries or exits of the
                    // title. Rows with any other TipoBaixa are ignored for this receivable.
                    HashSet<string> listTipoEntrada = new HashSet<string>
                        {
                        "Compra", "Recompra", "Substituição Entrada (Consultoria)", "Substituição Entrada (Cedente)",
                        "Entrada por renegociação", "Entrada por Recompra (Consultoria)",
                        "Entrada por Recompra (Cedente)",
                        "Estorno Substituição Entrada (Consultoria)", "Estorno Substituição Entrada (Cedente)",
                        "Posicao", "Repactuação" };

                    // A modality is kept only if it has exactly four characters; otherwise "0000"
                    // marks it as missing so the lookup below can fill it.
                    string modalidade = string.IsNullOrEmpty(posicao.ModalidadeOperacao) == false && posicao.ModalidadeOperacao.Length == 4 ? posicao.ModalidadeOperacao.Trim() : "0000";

                    //Listando todas as entradas
                    var opTitulo = opCli.Where(x => x.CpfCnpjUnificado.Contains(posicao.CpfCnpjUnificado)
                                                && x.NumeroDocumento == posicao.NumeroDocumento
                                                && x.CEP == posicao.CEP
                                                && x.DataEmissaoTitulo == posicao.DataEmissaoTitulo
                                                && listTipoEntrada.Contains(x.TipoBaixa)).ToList();

                    //Listando todas as saídas
                    var opSaida = opTitulo.Where(x => x.TipoBaixa != "Posicao").ToList();

                    //Listando a posição
                    var opPosicao = opTitulo.Where(x => x.TipoBaixa == EventoEnum.Posicao.ToString()).ToList();

                    //Obtendo a raiz do CNPJ do cedente
                    var cnpjCedente = opSaida.Any() ? opSaida.First().CpfCnpjCedente : opPosicao.FirstOrDefault()?.CpfCnpjCedente ?? string.Empty;
                    // Normalises the assignor document to 14 digits and keeps its first eight. For
                    // example, "1234567000189" becomes "01234567000189" and then "01234567". An
                    // empty value becomes "00000000".
                    cnpjCedente = cnpjCedente.PadLeft(14, '0').Substring(0, 8);

                    // With a position row, the amount is the sum of updated present values;
                    // without one, it is the sum of paid values. For example, positions of 150 and
                    // 40 give 190, which is skipped below.
                    var ccNominal = opPosicao.Any() ? opPosicao.Sum(x => x.ValorPresenteAtualizado ?? 0) : opSaida.Sum(x => x.ValorPago);
                    //Obtendo a carteira de Perdas
                    var carteiraPerdaBC = opPosicao.Any() ? opPosicao.First().CarteiraPrevPerdasBC : 0;
                    // A positive loss-portfolio number n becomes "Cn", for example 3 gives "C3".
                    // Zero or negative gives an empty string, and CartProvMin is then not written.
                    var cartPerdaBC = carteiraPerdaBC > 0 ? "C" + carteiraPerdaBC : "";

                    // Receivables at or under 200 are skipped before any XML is written. Reaching
                    // the next line therefore means opSaida or opPosicao has rows, so the First
                    // and Max calls below have data.
                    if (ccNominal <= 200) continue;

                    // Exit rows take priority over the position row as the source for IndicePos,
                    // PcIndice and due date.
                    var indicePosDeContr = opSaida.Any() ? opSaida.First().IndicePos : opPosicao.First().IndicePos;
                    // Takes two characters starting at index 1 of the configured indexer, for
                    // example "X12" gives "12". An IndicePos of 1 on the chosen row overrides it
                    // with "31".
                    var indexador = _dadosConfiguracoes.Indexador.Substring(1, 2);
                    if (indicePosDeContr.HasValue)
                        if (indicePosDeContr.Value == 1) indexador = "31";


                    var pcIndex = opSaida.Count() > 0 ? opSaida.Max(a => a.PcIndice) : opPosicao.Max(a => a.PcIndice);

                    // When the operation carries no usable modality, it is looked up by title type
                    // in deParaTipoTitulos. A missing mapping yields an empty string.
                    if (!string.IsNullOrEmpty(posicao.TipoTitulo) && (modalidade == "0000" || modalidade == ""))
                    {
                        var deParaTp = deParaTipoTitulos.FirstOrDefault(x => x.TipoTitulo == posicao.TipoTitulo);
                        modalidade = deParaTp?.Codigo ?? string.Empty;
                    }
                    // A title still without a modality aborts the whole export. The message starts
                    // with "t1;" and names the document and SeuNumero.
                    if (modalidade == "" || modalidade == "0000")
                    {
                        var txtErro = $"t1;Título [Nr Doc:{posicao.NumeroDocumento}, Seu Nr: {posicao.SeuNumero} sem cadastro 'De Para 3040'";
                        throw new Exception(txtErro);
                    }

                    //Montando o bloco do cliente
                    if (contadorCli == 1)
                    {
                        // The fallback date is the earliest data among _listaClientes rows with
                        // the same root.
                        dtCadastro = dtCadastro.Year == 1 ? _listaClientes.Where(x => x.tronco == clienteCli).Select(x => x.data).Min() : dtCadastro;
                        // A missing size and a zero revenue fall back to configured values. Size
                        // "0" then forces revenue to 0.01 whatever was found.
                        porteCli = string.IsNullOrEmpty(porteCli) ? _dadosConfiguracoes.PorteCliente : porteCli;
                        faturamentoAnual = faturamentoAnual == 0M ? Convert.ToDecimal(_dadosConfiguracoes.FaturamentoAnual) : faturamentoAnual;
                        faturamentoAnual = porteCli == "0" ? 0.01M : faturamentoAnual;

                        // The Cli start tag is written only on the first receivable that survives
                        // all skips, so clients whose every receivable was skipped produce no Cli
                        // element.
                        xml.WriteStartElement("Cli");
                        xml.WriteAttributeString("Cd", cnpj);
                        xml.WriteAttributeString("Tp", tipoCliente);
                        xml.WriteAttributeString("Autorzc", _dadosConfiguracoes.AutorizacaoConsulta);
                        xml.WriteAttributeString("PorteCli", porteCli);
                        // Only non-individual clients get the control-type attribute.
                        if (tipoCliente == "2")
                            xml.WriteAttributeString("TpCtrl", _dadosConfiguracoes.TipoControle);
                        xml.WriteAttributeString("IniRelactCli", dtCadastro.ToString("yyyy-MM-dd"));
                        // Individuals always report a fixed revenue: "0.01" for size "0" or "1",
                        // "1.01" otherwise. Companies report the computed revenue with two
                        // decimals.
                        xml.WriteAttributeString("FatAnual", tipoCliente == "1" ? (porteCli == "0" || porteCli == "1") ? "0.01" : "1.01" : ConverterDecimalNCasas(faturamentoAnual, 2));
                        // Emission type 2 adds TipoAcao "A" to the Cli element; the same rule
                        // applies to each Op.
                        if (_tpEmissao == 2) xml.WriteAttributeString("TipoAcao", "A");
                        contadorCli++;
                    }

                    // Incremented before the contract code is built, so the first Op of a client
                    // is numbered 2.
                    contador++;

                    //Obtendo a data de vencimento
                    var DtVenc = opSaida.Count() > 0 ? opSaida.Max(a => a.DataVencimento) : opPosicao.Max(a => a.DataVencimento);

                        //Percentual do indexador

                        string percIndex = pcIndex.HasValue && indexador != "11"
                            ? ConverterDecimalNCasas(pcIndex.Value, 8)
                            : ConverterDecimalNCasas(Convert.ToDecimal(_dadosConfiguracoes.PercentualIndex), 8);

                    //Obtendo a matriz da operação
                    var opMed = opSaida.Union(opPosicao).OrderBy(x => x.TipoBaixa == EventoEnum.Posicao.ToString() ? 1 : 2).OrderByDescending(x => x.DataPos).FirstOrDefault();
                        // Nominal, present and provision values all come from one chosen row,
                        // opMed, drawn from exits and position rows; they are not summed.
                        var valNominal = opMed.ValorNominal;
                    var valPresAtual = opMed.ValorPresenteAtualizado;
                    var valPDD = opMed.ValorPDD;

                    //Coobrigação;
                    var coobrig = string.IsNullOrEmpty(posicao.Coobrigacao) ? "N" : posicao.Coobrigacao.ToUpper().Substring(0, 1);

                        // Sfn 2 gives "1001". Otherwise no co-obligation ("N") gives "1002", and
                        // anything else gives "0701". The nature code then follows: "1002" maps to
                        // "03", "1001" to "02", and "0701" to the configured nature.
                        var tipoFinanac = posicao.Sfn.GetValueOrDefault() == 2 ? "1001" : coobrig == "N" ? "1002" : "0701";
                    var naturezaOperacaoTipoFin = tipoFinanac == "1002" ? "03" : tipoFinanac == "1001" ? "02" : _dadosConfiguracoes.NaturezaOperacao;

                    var dtReferencia = _dataBase;
                    // Days from the base date to the due date, negative when overdue. A due date
                    // ten days before _dataBase gives -10.
                    var flagRating = DtVenc.Value.Subtract(dtReferencia).Days;

                    // The receivable's status overrides the day count: "A vencer" never goes below
                    // 0, and "Vencidos" is forced to at least one day late (-1).
                    if (op.StatusRecebivel == "A vencer" && flagRating < 0) flagRating = 0;
                    else if (op.StatusRecebivel == "Vencidos" && flagRating >= 0) flagRating = -1;

                    // 0 gives "1", anything above -90 (including positive values) gives "2", and
                    // -90 or less gives "3". Example: -30 gives "2".
                    var flagRatingRes4966 = flagRating == 0 ? "1" : flagRating > -90 ? "2" : "3";
                    var codCliRating = tipoCliente == "2" ? CNPJtxt.Substring(0, 8) : cpfMatriz.PadLeft(11, '0');
                    // The contract code is the trimmed SeuNumero followed by the counter,
                    // left-padded with zeros to 20 characters. For example, "ABC" and 2 give
                    // sixteen zeros followed by "ABC2". IPOC then joins the first eight digits of
                    // the portfolio CNPJ, the modality, the client type, the client code and this
                    // contract code.
                    var codContrato = $"{posicao.SeuNumero.TrimCompleto() ?? ""}{contador}".PadLeft(20, '0');

                    //Montando o cod de cada operação
                    string IPOC = $"{_carteira.Cnpj.LimparCnpj().Substring(0, 8)}{modalidade}{tipoCliente}{codCliRating}{codContrato}";

                    //Data de contrato
                    var DtContr = DtVenc;

                    // The contract date is the earlier of the issue date and the due date.
                    var dtContrato = posicao.DataEmissaoTitulo > DtContr ? DtContr : posicao.DataEmissaoTitulo;

                    // Annual rates above 9999.99 are replaced by the period rate.
                    var taxaAARecebivel = posicao.TaxaAARecebivel > Convert.ToDecimal(9999.99) ? posicao.TaxaPeriodo : posicao.TaxaAARecebivel;

                    //Montando o bloco das operações
                    xml.WriteStartElement("Op");

                    // Only non-individual clients get DetCli, built from the operation's own
                    // document with dots, slashes, dashes and spaces removed.
                    if (tipoCliente == "2")
                    {
                        //Removendo pontos, barras e traço e o espaços do cpf/cnpj
                        var det = posicao.CpfCnpjUnificado.Replace(".", "").Replace("/", "").Replace("-", "").Replace(" ", "");
                        var leng = det.Length;
                        var valido = leng > 14 ? det.Substring(14 - leng, 14) : det.PadRight(14 - leng, '0');

                        xml.WriteAttributeString("DetCli", valido);
                    }

                    xml.WriteAttributeString("IPOC", IPOC);
                    xml.WriteAttributeString("Contrt", codContrato);
                    xml.WriteAttributeString("Mod", modalidade);
                    xml.WriteAttributeString("OrigemRec", _dadosConfiguracoes.OrigemRecurso);

                    xml.WriteAttributeString("Indx", indexador);
                    // Any comma produced by the formatter is turned into a dot.
                    xml.WriteAttributeString("PercIndx", percIndex.Replace(",", "."));
                    xml.WriteAttributeString("VarCamb", _dadosConfiguracoes.VariacaoCambial);

                    xml.WriteAttributeString("CEP", LimparCep(posicao.CEP));
                    xml.WriteAttributeString("TaxEft", ConverterDecimalNCasas(taxaAARecebivel ?? 0, 2));
                    xml.WriteAttributeString("DtContr", dtContrato.ConvertDateSqlNull());
                    xml.WriteAttributeString("VlrContr", ConverterDecimalNCasas(valNominal ?? 0, 2));

                    xml.WriteAttributeString("NatuOp", naturezaOperacaoTipoFin);
                    xml.WriteAttributeString("DtVencOp", DtVenc.ConvertDateSqlNull());
                    if (_tpEmissao == 2) xml.WriteAttributeString("TipoAcao", "A");

                    //Montando o elemento 'Inf', observando se existe Pagamento para essa operação
                    //e se sim, observar o tipo do evento para gerar a tag correta.
                    string linkInFluxBase = "Liquidacao";

                    // Set when a Venc element was written; it then stops the exit loop from
                    // assigning the "0301"/"0302" codes.
                    var flagAbertoPago = false;
                    // A position row outside nature "16" writes the provision, optional delay
                    // days, special characteristic and a Venc bucket. Only this branch changes
                    // linkInFluxBase, to "Posicao;v" plus the bucket code.
                    if (opPosicao.Count() > 0 && _dadosConfiguracoes.NaturezaOperacao != "16")
                    {
                        xml.WriteAttributeString("ProvConsttd", ConverterDecimalNCasas(valPDD ?? 0, 2));
                        var codVenc = DeParaCodigoVencimento(flagRating);
                        // Delay days are written as an absolute value, and only when the bucket
                        // code from DeParaCodigoVencimento is 205 or higher and the day count is
                        // non-zero.
                        if (flagRating != 0 && int.Parse(codVenc) >= 205) xml.WriteAttributeString("DiaAtraso", Math.Abs(flagRating).ToString());
                        if (flagRatingRes4966 == "3") xml.WriteAttributeString("CaracEspecial", "19");

                        //Elemento Venc
                        xml.WriteStartElement("Venc");
                        // The bucket code becomes the attribute name, for example "v" plus the
                        // code, holding the updated present value.
                        xml.WriteAttributeString("v" + codVenc, ConverterDecimalNCasas(valPresAtual ?? 0, 2));
                        linkInFluxBase = "Posicao;v" + codVenc;
                        xml.WriteEndElement();

                        flagAbertoPago = true;
                    }
                    else if (_dadosConfiguracoes.NaturezaOperacao == "16")
                    {
                        //Elemento Venc
                        xml.WriteAttributeString("ProvConsttd", ConverterDecimalNCasas(valPDD ?? 0, 2));
                        // Nature "16" writes the same provision and Venc data even without a
                        // position row, but leaves linkInFluxBase as "Liquidacao".
                        var codVenc = DeParaCodigoVencimento(flagRating);
                        if (flagRating != 0 && int.Parse(codVenc) >= 205) xml.WriteAttributeString("DiaAtraso", Math.Abs(flagRating).ToString());
                        if (flagRatingRes4966 == "3") xml.WriteAttributeString("CaracEspecial", "19");

                        xml.WriteStartElement("Venc");
                        xml.WriteAttributeString("v" + codVenc, ConverterDecimalNCasas(valPresAtual ?? 0, 2));
                        xml.WriteEndElement();

                        flagAbertoPago = true;
                    }


                    // These counters let each Op carry at most one "0301" or "0302" Inf and limit
                    // "0309" to the first exit record that reaches its check.
                    var controleOpTotalNoDia = 0;
                    var controleOpParcialRetirada = 0;
                    var controleOpRecompra = 0;
                    var linkInFluxBaseLiq = "";



                    foreach (var registro in opSaida)
                    {
                        // Under nature "16", every exit record writes its own "1003" Inf with its
                        // updated present value. The code-selection logic below is bypassed.
                        if (_dadosConfiguracoes.NaturezaOperacao == "16")
                        {
                            //Registro da Promessa de Compra
                            xml.WriteStartElement("Inf");
                            xml.WriteAttributeString("Tp", "1003"); //Códigos de aquisição de ativos financeiros. Formalizações.
                            xml.WriteAttributeString("Cd", posicao.DataAquisicaoTitulo.ConvertDateSqlNull());
                            xml.WriteAttributeString("Ident", "43076509");
                            xml.WriteAttributeString("Valor", ConverterDecimalNCasas(registro.ValorPresenteAtualizado ?? 0M, 2));
                            xml.WriteEndElement();
                        }
                        else
                        {
                            var codTp = "";
                            // A total write-off is ignored when a position row exists for the same
                            // receivable.
                            if (registro.TipoBaixa.ToUpper().Contains("TOTAL") && opPosicao.Count() > 0)
                            {
                                continue;
                            }
                            if (registro.TipoBaixa.ToUpper().Contains("PARCIAL") && opPosicao.Count() > 0 && !registro.TipoBaixa.ToUpper().Contains("PARCIAL"))
                            {
                                continue;
                            }

                            // Without a Venc element, a record paid on or after its due date gets
                            // "0301" once; otherwise the first such record gets "0302".
                            if (flagAbertoPago == false)
                            {
                                if (registro.DataPos >= registro.DataVencimento && controleOpTotalNoDia == 0)
                                {
                                    codTp = "0301";
                                    controleOpTotalNoDia++;
                                }
                                else
                                {
                                    if (controleOpParcialRetirada == 0)
                                    {
                                        codTp = "0302";
                                        controleOpParcialRetirada++;
                                    }
                                }
                            }

                            // A non-total repurchase overrides any code set above with "0309". The
                            // counter rises for every record reaching this line, so only the first
                            // record checked here can become "0309".
                            if (registro.TipoBaixa.ToUpper().Contains("RECOMPRA") && controleOpRecompra == 0 && !registro.TipoBaixa.ToUpper().Contains("TOTAL")) codTp = "0309";
                            controleOpRecompra++;

                            if (registro.TipoBaixa.ToUpper().Contains("TOTAL") && flagAbertoPago == false)
                            {
                                if (registro.DataPos >= registro.DataVencimento && controleOpTotalNoDia == 0)
                                {
                                    codTp = "0301";
                                    controleOpTotalNoDia++;
                                }
                                else
                                {
                                    if (controleOpParcialRetirada == 0)
                                    {
                                        codTp = "0302";
                                        controleOpParcialRetirada++;
                                    }
                                }
                            }

                            // Withdrawal or exit rows can still take "0302" if no "0302" was
                            // assigned yet and no Venc was written.
                            if ((registro.TipoBaixa.ToUpper().Contains("RETIRADA") || registro.TipoBaixa.ToUpper().Contains("SAÍDA")) && flagAbertoPago == false && controleOpParcialRetirada == 0)
                            {
                                codTp = "0302";
                                controleOpParcialRetirada++;
                            }

                            // Records that end up without a code write no Inf element.
                            if (string.IsNullOrEmpty(codTp)) continue;

                            xml.WriteStartElement("Inf");
                            xml.WriteAttributeString("Tp", codTp);
                            // Only the "0309" Inf carries a value, taken from the record's paid
                            // amount.
                            if (codTp == "0309") xml.WriteAttributeString("Valor", ConverterDecimalNCasas(registro.ValorPago, 2));

                            // Overwritten for each Inf written, so only the last exit code
                            // survives into the saved base record.
                            linkInFluxBaseLiq = codTp + ";";
                            xml.WriteEndElement();
                        }
                    }

                    //Registro do FIDC
                    if (_dadosConfiguracoes.NaturezaOperacao != "16")
                    {
                        // Outside nature "16", every Op ends its Inf list with one entry for the
                        // financing type. It carries the acquisition date, the assignor's
                        // eight-digit root and the nominal value.
                        xml.WriteStartElement("Inf");
                        xml.WriteAttributeString("Tp", tipoFinanac);
                        xml.WriteAttributeString("Cd", posicao.DataAquisicaoTitulo.ConvertDateSqlNull());
                        xml.WriteAttributeString("Ident", cnpjCedente);
                        xml.WriteAttributeString("Valor", ConverterDecimalNCasas(valNominal ?? 0, 2));
                        // Only type "0701" carries a 100.00 percentage.
                        if (tipoFinanac == "0701") xml.WriteAttributeString("Perc", "100.00");

                        // Example: after an exit code "0302" this gives "0302;;1001"; with no exit
                        // Inf it gives ";1001".
                        linkInFluxBaseLiq = linkInFluxBaseLiq + ";" + tipoFinanac;
                        xml.WriteEndElement();
                    }

                    ///Montando o apontamento de Perdas

                    if (_carteira.MetodologiaApuracaoPerdas.GetValueOrDefault() == 2) //Se for Individual
                    {
                        //Classificação de Perda
                        var vlrContaBr = (valPresAtual - valPDD) ?? 0;
                        // Carrying value is present value minus provision, for example 1000 - 150
                        // = 850. If either value is null, the result falls back to 0.
                        var vlrContabRes4966 = ConverterDecimalNCasas(vlrContaBr, 2);
                        var vlrContrRes4966 = ConverterDecimalNCasas(valPresAtual ?? 0, 2);

                        // The loss-classification element is written only when the portfolio's
                        // loss methodology is 2. It is fixed to class "3" and uses the stage
                        // computed from the day count.
                        xml.WriteStartElement("ContInstFinRes4966");
                        xml.WriteAttributeString("ClasAtFin", "3");
                        xml.WriteAttributeString("EstInstFin", flagRatingRes4966);
                        xml.WriteAttributeString("VlrJusto", vlrContrRes4966);
                        xml.WriteAttributeString("VlrContBr", vlrContabRes4966);
                        if (cartPerdaBC != "") xml.WriteAttributeString("CartProvMin", cartPerdaBC);
                        xml.WriteEndElement();

                        //Montando a provisão da operação
                        foreach (var resOpPerda in opSaida.Where(x => x.LP_Operacao < 0m && x.MotivoPerdaBC != (int)MotivoPerdaBancoCentral.SemMotivo))
                        {
                            // One Perda element per exit record with a negative LP_Operacao and a
                            // loss motive other than SemMotivo.
                            xml.WriteStartElement("Perda");
                            xml.WriteAttributeString("MotPerda", resOpPerda.MotivoPerdaBC.ToString());
                            xml.WriteAttributeString("VlrPerda", ConverterDecimalNCasas(resOpPerda.LP_Operacao, 2));
                            xml.WriteEndElement();
                        }
                    }

                    //Fechando o elemento Op
                    xml.WriteEndElement();

                    //Salvando o dado base
                    GravarInfoBaseBC3040(_idCarteira, _dataBase, linkInFluxBase, modalidade, posicao.SeuNumero,
                        cnpj, valNominal ?? 0, valPresAtual ?? 0, valPDD ?? 0, linkInFluxBaseLiq);
                }

                //Fechando o bloco do cliente
                if (contadorCli > 1)
                {
                    // contadorCli above 1 means the Cli start tag was written, so only then is it
                    // closed. This keeps the XML balanced for clients whose receivables were all
                    // skipped.
                    xml.WriteEndElement();
                }
                }
            
        }
        #endregion
    }
}
