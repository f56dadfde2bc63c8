/*
 * Builds fixed-width remittance files whose header, detail and trailer lines are sized to total
 * 444 characters when every field fits its width, and returns them as UTF-8 bytes.
 * GerarArquivoCnab dispatches on the file type, and GerarArquivoCnab444PeloRecCessao serves
 * cession imports; both produce a header, then detail lines, then a trailer, and join them through
 * MontarArquivoCnab. The detail generators share a record counter passed by ref that starts at 2
 * because the header is record 1, so the trailer receives the number after the last detail. Detail
 * data comes from manual write-offs, manual inclusions, imported CNAB 400 returns, REC write-off
 * imports or REC cession imports, each matched to stored positions through SATDao or business
 * classes before formatting. Building a header also advances a persisted file counter.
 */
using ALROREN.Model.ConversaoNf;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.GeradorCnab;
using EvraTix.Dados;
using EvraTix.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Importacao;
using Model = ALROREN.Model;

namespace EvraTix.GeradorCnab
{
	public class GeradorCnabNegocio
	{
		/// <summary>
		/// Resolved once per instance; every SATDao created below uses it to query stored
		/// positions.
		/// </summary>
		private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

		/// <summary>
		/// Only one TipoCnab identifier is recognised; every other value yields null rather than an
		/// exception, so callers must handle a null result.
		/// </summary>
		public byte[] GerarArquivoCnab(GeradorCnabViewModel model)
		{
			switch (model.TipoCnab)
			{
				case "71f94251-425f-4dce-b631-c695224001a4":
					return GerarArquivoCnab444(model);
				default:
					return null;
			}
		}

		/// <summary>
		/// Appends CRLF after each line, including the last, and encodes as UTF-8, so characters
		/// outside ASCII take more than one byte each. An empty list gives an empty array.
		/// </summary>
		private byte[] MontarArquivoCnab(IReadOnlyList<string> linhas)
		{
			try
			{
				var sb = new StringBuilder();

				for (int i = 0; i < linhas.Count; i++)
				{
					sb.Append(linhas[i]);
					sb.Append("\r\n");
				}

				return Encoding.UTF8.GetBytes(sb.ToString());
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Only the origin names in model.Dados matter here: the parsed ids are not passed on, and
		/// every source query filters by model.IdCarteira and model.DataOperacao.
		/// </summary>
		private byte[] GerarArquivoCnab444(GeradorCnabViewModel model)
		{
			var gridList = new List<GeradorCnabGridViewModel>();

			// Each comma-separated entry is read as id$origin$portfolio; int.Parse throws on a
			// non-numeric first or third part, an entry with fewer than three parts throws on
			// indexing, and an empty Dados string yields one empty entry, which also throws.
			var origemCarteiraList = model.Dados.Split(',').ToList();

			foreach (var item in origemCarteiraList)
			{
				var idOrigem = int.Parse(item.Split('$')[0]);
				var origemCadastro = item.Split('$')[1];
				var idCarteira = int.Parse(item.Split('$')[2]);

				gridList.Add(new GeradorCnabGridViewModel()
				{
					IdOrigem = idOrigem,
					IdCarteira = idCarteira,
					OrigemCadastro = origemCadastro
				});
			}

			// Built before the details, so the persisted counter in BuscarSequencial is already
			// advanced if a later step throws.
			var headerCnab = GerarHeaderCnab444(model);

			var detalhes = new List<string>();

			// Record 1 is the header; details start at 2, and this counter is passed by ref
			// through every source so numbering stays continuous across them.
			var sequencial = 2;

			// Sources are emitted in a fixed order: manual write-offs, manual inclusions, CNAB 400
			// returns, REC write-offs. Because Any is used, a source listed several times in Dados
			// is still generated once.
			if (gridList.Any(x => x.OrigemCadastro == "Baixa Manual"))
			{
				var nfProcessadaBaixaManual = GerarDadosBaixaManual(model);
				detalhes.AddRange(GerarDetalhesCnab444(model, nfProcessadaBaixaManual, ref sequencial));
			}

			if (gridList.Any(x => x.OrigemCadastro == "Inclusao Manual"))
			{
				var nfProcessadaInclusaoManual = GerarDadosInclusaoManual(model);
				detalhes.AddRange(GerarDetalhesCnab444(model, nfProcessadaInclusaoManual, ref sequencial));
			}

			if (gridList.Any(x => x.OrigemCadastro == "CNAB 400"))
				detalhes.AddRange(GerarDetalhesCnab444PeloCnab400(model, ref sequencial));

			if (gridList.Any(x => x.OrigemCadastro == "REC Baixa"))
				detalhes.AddRange(GerarDetalhesBaixaREC(model, ref sequencial));

			var listCnab = detalhes.ToList();

			// After the sources run, sequencial is one past the last detail; for example, three
			// details numbered 2, 3 and 4 leave 5, which becomes the trailer's record number.
			var trailer = GerarTrailer(sequencial);

			listCnab.Add(trailer);
			// The header is inserted at index 0 after the trailer is appended, giving header,
			// details, trailer.
			listCnab.Insert(0, headerCnab);

			var arquivo = MontarArquivoCnab(listCnab);

			return arquivo;
		}

		/// <summary>
		/// Layout: 26 fixed characters, 20-digit originator code, 30-character name, 3-digit bank
		/// code, 15-character bank name, the operation date, 8 blanks, MX, the 7-digit file
		/// counter, 321 blanks and record number 000001. With a 6-character date this totals 444.
		/// </summary>
		private string GerarHeaderCnab444(GeradorCnabViewModel model)
		{
			var dadosDemaisParticipante = BuscarOriginador(model.Originador);

			var codigoOriginador = dadosDemaisParticipante.CodigoOriginador ?? string.Empty;
			var nomeOriginador = dadosDemaisParticipante.Nome ?? string.Empty;
			var (codigoBanco, nomeBanco) = BuscarDadosBanco(dadosDemaisParticipante);

			var informacoesFixas = "01REMESSA01COBRANCA       ";
			// The code is zero-filled on the left and the name space-filled on the right, then
			// each is cut, so these two fields are always exactly 20 and 30 characters wide.
			var empresaMae = codigoOriginador.PadLeft(20, '0').Substring(0, 20);
			var nomeDaEmpresa = nomeOriginador.PadRight(30, ' ').Substring(0, 30);
			var dataGeracao = model.DataOperacaoFormatada;
			var numeroSequencial = BuscarSequencial();

			var header = informacoesFixas + empresaMae + nomeDaEmpresa + codigoBanco + nomeBanco +
						 dataGeracao + Brancos(8) + "MX" + numeroSequencial + Brancos(321) + "000001";

			return header;
		}

		/// <summary>
		/// Reads every return header of the portfolio, then the details under those headers whose
		/// occurrence date equals the operation date and whose occurrence code is in the list
		/// below, and turns each into a detail line.
		/// </summary>
		private IEnumerable<string> GerarDetalhesCnab444PeloCnab400(GeradorCnabViewModel model, ref int sequencial)
		{
			var detalhes = new List<string>();

			var importacaoNegocio = new ImportacaoNegocio();

			var BaixaCnab400 = importacaoNegocio.ListarHeaderBaixaRetRalrotroPor(x => x.IdCarteira == model.IdCarteira);

			var idsHeaderCnab = BaixaCnab400.Select(x => x.Id).Distinct();

			var listOcorrencia = new List<string>()
			{
				"06",
				"10",
				"16",
				"15",
				"17",
				"19",
				"20"
			};

			var detalhesBaixa = importacaoNegocio.ListarDetalhesBaixaRetRalrotroPor(x => idsHeaderCnab.Contains(x.IdHeaderRemessa) && x.DataOcorrencia == model.DataOperacao && listOcorrencia.Contains(x.IdentificacaoOcorrencia));

			foreach (var item in detalhesBaixa)
			{
				// One position query per detail row, keyed by portfolio id, trimmed document
				// number and the operation date as yyyy-MM-dd. Rows without a matching position
				// produce no line and do not consume a sequence number.
				var daosat = new SATDao(ConnectionStringSat);

				var nfProcessada = daosat.Consulta<PosicaoAProcessarRecompra>("ConsultaPosicaoBaixaGeracaoCnab", model.IdCarteira.ToString(), item.NumeroDocumento.Trim(), model.DataOperacao.ToString("yyyy-MM-dd")).FirstOrDefault();

				if (nfProcessada is null)
					continue;

				// The initial 77 is always replaced: 02 when the amount paid covers the nominal
				// value, 14 otherwise. For example, paid 100 against nominal 120 gives 14, and
				// paid 120 gives 02.
				var tipoOperacao = "77";

				if (item.ValorPago >= nfProcessada.ValorNominal)
					tipoOperacao = "02";
				else
					tipoOperacao = "14";

				var numeroNota = nfProcessada.NumeroNotaFiscalDuplicata ?? string.Empty;

				var serieNota = (nfProcessada.NumeroSerieNotaFiscalDuplicata ?? string.Empty).PadRight(3, ' ').Substring(0, 3);
				var dataEmissaoNota = nfProcessada.DataEmissaoTitulo.Value.ToString("ddMMyy");
				var chaveNota = (nfProcessada.ChaveNota ?? string.Empty).Replace("NFe", "");

				// True when the cleaned originator document has more than 11 digits, that is,
				// longer than a CPF. It later selects 02 over 01 for tipoInscricaoSacado.
				var tipoCpfCnpjOriginador = (nfProcessada.CpfCnpjOriginador?.LimparCnpj() ?? string.Empty).Length > 11;
				var codigoMatrizCedente = new CedenteNegocio().ConsultaMatrizCpfCnpj(nfProcessada.CpfCnpjCedente?.LimparCnpj() ?? string.Empty);
				var cpfCnpjOriginador = nfProcessada.CpfCnpjOriginador?.LimparCnpj() ?? string.Empty;

				var tipoSacado = tipoCpfCnpjOriginador;

				// The cedente name is cut to 45 characters and padded to 46, then the matrix code
				// from CedenteNegocio is appended; the line reaches 444 characters when that code
				// is 14 characters long.
				var tamanhoNome = nfProcessada.NomeCedente.Length > 45 ? 45 : nfProcessada.NomeCedente.Length;

				var nomeCedente = (nfProcessada.NomeCedente ?? string.Empty).Substring(0, tamanhoNome).PadRight(46, ' ') + codigoMatrizCedente;

				var cpfCnpjSacado = nfProcessada.CpfCnpjSacado?.LimparCnpj() ?? string.Empty;
				var cnpjSacado = nfProcessada.CpfCnpjSacado?.LimparCnpj() ?? string.Empty;

				var tipoCpfCnpjSacado = cpfCnpjSacado.Length > 11;
				var nomeSacado = (nfProcessada.NomeSacado ?? string.Empty).PadRight(40, ' ').Substring(0, 40);
				var enderecoSacado = (nfProcessada.Endereco ?? string.Empty).PadRight(40, ' ').Substring(0, 40);

				var cepSacado = (nfProcessada.CEP ?? string.Empty).LimparCep();

				// Only the first letter of Coobrigacao is checked: S in either case gives 01,
				// anything else 02. An empty value throws in Substring.
				var coobrigacao = nfProcessada.Coobrigacao.ToUpper().Substring(0, 1) == "S" ? "01" : "02";

				// A 37-character block: 1, 19 blanks, the co-obligation code, 00, 4 blanks, 6
				// zeros, 2 blanks and 0.
				var vendorInfo = "1" + Brancos(19) + coobrigacao + "00" + Brancos(4) + Zeros(6) + Brancos(2) + "0";

				var seuNumero = item.NumeroControleParticipante.PadRight(25, ' ');
				var valorNominal = item.ValorTitulo.ConvertToDecimalLimpo().PadLeft(10, '0');
				var valorPago = item.ValorPago.ConvertToDecimalLimpo().PadLeft(10, '0');

				var tipoInscricaoSacado = tipoSacado ? "02" : "01";

				var dataOcorrencia = model.DataOperacaoFormatada;
				var numeroDocumento = (nfProcessada.NumeroDocumento ?? string.Empty).PadRight(10, ' ').Substring(0, 10);
				var vencimentoTitulo = item.DataVencimento.ToString("ddMMyy");
				// The sequence number appears twice: left-aligned in a 19-character field here,
				// and zero-filled to 6 digits as the record number at the end of the line.
				var notaSeqDetalhe = sequencial.ToString().PadRight(19, ' ');
				var valorPresente = item.ValorTitulo.ConvertToDecimalLimpo().PadLeft(13, '0');
				var tipoInscricaoCedente = tipoCpfCnpjSacado ? "02" : "01";
				var codigoInscricao = (tipoCpfCnpjSacado ? cpfCnpjSacado : cnpjSacado).PadLeft(14, '0');
				var sequencialDetalhe = sequencial.ToString().PadLeft(6, '0');
				var especieTitulo = "01";

				// Widths in order: 37 vendor block, 25, 8 zeros, 12 blanks, 10 paid value, 2
				// blanks, 6 date, 8 blanks, 2 operation code, 10 document, 6 due date, 13 nominal,
				// 8 zeros, 2, 1 blank, 6 issue date, 3 zeros, 2, 12 zeros, 19, 13 present value,
				// 13 zeros, 2, 14 inscription, 40 name, 40 address, 9 note number, 3 series, 8
				// CEP, 60 cedente block, 44 key and 6 record number, totalling 444. Fields that
				// are only padded, not cut, widen the line when their value is longer.
				var fixoSegmentoP = vendorInfo +
									seuNumero + Zeros(8) + Brancos(12) + valorPago + Brancos(2) +
									dataOcorrencia +
									Brancos(8) + tipoOperacao + numeroDocumento +
									vencimentoTitulo + valorNominal.PadLeft(13, '0') + Zeros(8) +
									especieTitulo + Brancos(1) + dataEmissaoNota + Zeros(3) +
									tipoInscricaoSacado + Zeros(12) + notaSeqDetalhe + valorPresente + Zeros(13) + tipoInscricaoCedente +
									codigoInscricao + nomeSacado + enderecoSacado + numeroNota.PadLeft(9, '0') + serieNota + cepSacado.PadLeft(8, ' ') + nomeCedente + chaveNota.PadLeft(44, ' ') + sequencialDetalhe;

				sequencial++;

				detalhes.Add(fixoSegmentoP);
			}

			return detalhes;
		}

		/// <summary>
		/// Uses the same layout as the CNAB 400 path, built from REC write-off imports for the
		/// portfolio and operation date, but fetches positions in one batched query and caches
		/// cedente matrix codes. Returns an empty list, leaving sequencial unchanged, when there
		/// are no rows.
		/// </summary>
		private IEnumerable<string> GerarDetalhesBaixaREC(GeradorCnabViewModel model, ref int sequencial)
		{
			var list = new List<string>();
			var importacaoNegocio = new ImportacaoNegocio();

			var listOcorrencia = new List<string>()
			{
				"06",
				"10",
				"16",
				"15",
				"17",
				"19",
				"20"
			};

			var detalhesBaixa = importacaoNegocio.ListarDetalhesBaixaRecPadraoFiltro(model.IdCarteira, model.DataOperacao);

			if (!detalhesBaixa.Any())
				return list;

			try
			{
				var numerosDocumento = detalhesBaixa
					.Select(x => x.NumeroDocumento.Trim())
					.Distinct()
					.ToList();

				// Distinct trimmed document numbers are sent to the batch query as a single
				// comma-joined parameter.
				var documentosParams = string.Join(",", numerosDocumento);

				var daosat = new SATDao(ConnectionStringSat);
				var posicoes = daosat
					.Consulta<PosicaoAProcessarRecompra>(
						"ConsultaPosicaoBaixaGeracaoCnabLote",
						model.IdCarteira.ToString(),
						documentosParams,
						model.DataOperacao.ToString("yyyy-MM-dd"))
					.ToList();

				// Keyed by trimmed document number. When the query returns several positions for
				// one document, the first is used for every detail row with that number.
				var posicoesPorDocumento = posicoes
					.GroupBy(x => x.NumeroDocumento.Trim())
					.ToDictionary(g => g.Key, g => g.First());

				var cpfCnpjCedentes = posicoes
					.Select(x => x.CpfCnpjCedente?.LimparCnpj())
					.Where(x => !string.IsNullOrEmpty(x))
					.Distinct()
					.ToList();

				var cedenteNegocio = new CedenteNegocio();
				// One matrix lookup per distinct cleaned cedente document. A failed lookup is
				// stored as an empty string, so those rows are still written, only without the
				// code, which makes the line shorter.
				var cedentesMatrizCache = new Dictionary<string, string>();
				foreach (var cpfCnpj in cpfCnpjCedentes)
				{
					try
					{
						cedentesMatrizCache[cpfCnpj] = cedenteNegocio.ConsultaMatrizCpfCnpj(cpfCnpj);
					}
					catch
					{
						cedentesMatrizCache[cpfCnpj] = string.Empty;
					}
				}

				foreach (var item in detalhesBaixa)
				{
					// Rows whose document has no position are skipped without consuming a sequence
					// number.
					if (!posicoesPorDocumento.TryGetValue(item.NumeroDocumento.Trim(), out var nfProcessada))
						continue;

					var tipoOperacao = "77";

					if (item.ValorPago >= nfProcessada.ValorNominal)
						tipoOperacao = "02";
					else
						tipoOperacao = "14";

					var numeroNota = nfProcessada.NumeroNotaFiscalDuplicata ?? string.Empty;

					var serieNota = (nfProcessada.NumeroSerieNotaFiscalDuplicata ?? string.Empty).PadRight(3, ' ').Substring(0, 3);
					var dataEmissaoNota = nfProcessada.DataEmissaoTitulo.Value.ToString("ddMMyy");
					var chaveNota = (nfProcessada.ChaveNota ?? string.Empty).Replace("NFe", "");

					var tipoCpfCnpjOriginador = (nfProcessada.CpfCnpjOriginador?.LimparCnpj() ?? string.Empty).Length > 11;
					var cpfCnpjCedente = nfProcessada.CpfCnpjCedente?.LimparCnpj() ?? string.Empty;
					var codigoMatrizCedente = cedentesMatrizCache.ContainsKey(cpfCnpjCedente) ? cedentesMatrizCache[cpfCnpjCedente] : string.Empty;
					var cpfCnpjOriginador = nfProcessada.CpfCnpjOriginador?.LimparCnpj() ?? string.Empty;

					var tipoSacado = tipoCpfCnpjOriginador;

					var tamanhoNome = nfProcessada.NomeCedente.Length > 45 ? 45 : nfProcessada.NomeCedente.Length;

					var nomeCedente = (nfProcessada.NomeCedente ?? string.Empty).Substring(0, tamanhoNome).PadLeft(46, ' ') + codigoMatrizCedente;

					var cpfCnpjSacado = nfProcessada.CpfCnpjSacado?.LimparCnpj() ?? string.Empty;
					var cnpjSacado = nfProcessada.CpfCnpjSacado?.LimparCnpj() ?? string.Empty;

					var tipoCpfCnpjSacado = cpfCnpjSacado.Length > 11;
					var nomeSacado = (nfProcessada.NomeSacado ?? string.Empty).PadRight(40, ' ').Substring(0, 40);
					var enderecoSacado = (nfProcessada.Endereco ?? string.Empty).PadRight(40, ' ').Substring(0, 40);

					var cepSacado = (nfProcessada.CEP ?? string.Empty).LimparCep();

					var coobrigacao = nfProcessada.Coobrigacao.ToUpper().Substring(0, 1) == "S" ? "01" : "02";

					var vendorInfo = "1" + Brancos(19) + coobrigacao + "00" + Brancos(4) + Zeros(6) + Brancos(2) + "0";

					var seuNumero = item.SeuNumero.PadRight(25, ' ');
					// Unlike the CNAB 400 path, the nominal and present values come from the
					// stored position rather than the imported row; .Value throws if either is
					// null.
					var valorNominal = nfProcessada.ValorNominal.Value.ConvertToDecimalLimpo().PadLeft(10, '0');
					var valorPago = item.ValorPago.ConvertToDecimalLimpo().PadLeft(10, '0');

					var tipoInscricaoSacado = tipoSacado ? "02" : "01";

					var dataOcorrencia = model.DataOperacaoFormatada;
					var numeroDocumento = (nfProcessada.NumeroDocumento ?? string.Empty).PadRight(10, ' ').Substring(0, 10);
					var vencimentoTitulo = item.DataVencimento.ToString("ddMMyy");
					var notaSeqDetalhe = sequencial.ToString().PadRight(19, ' ');
					var valorPresente = nfProcessada.ValorPresente.Value.ConvertToDecimalLimpo().PadLeft(13, '0');
					var tipoInscricaoCedente = tipoCpfCnpjSacado ? "02" : "01";
					var codigoInscricao = (tipoCpfCnpjSacado ? cpfCnpjSacado : cnpjSacado).PadLeft(14, '0');
					var sequencialDetalhe = sequencial.ToString().PadLeft(6, '0');
					var especieTitulo = "01";

					var fixoSegmentoP = vendorInfo +
										seuNumero + Zeros(8) + Brancos(12) + valorPago + Brancos(2) +
										dataOcorrencia +
										Brancos(8) + tipoOperacao + numeroDocumento +
										vencimentoTitulo + valorNominal.PadLeft(13, '0') + Zeros(8) +
										especieTitulo + Brancos(1) + dataEmissaoNota + Zeros(3) +
										tipoInscricaoSacado + Zeros(12) + notaSeqDetalhe + valorPresente + Zeros(13) + tipoInscricaoCedente +
										codigoInscricao + nomeSacado + enderecoSacado + numeroNota.PadLeft(9, '0') + serieNota + cepSacado.PadLeft(8, ' ') + nomeCedente + chaveNota.PadLeft(44, ' ') + sequencialDetalhe;

					sequencial++;

					list.Add(fixoSegmentoP);
				}
			}
			catch (Exception e)
			{
				throw e;
			}

			return list;
		}

		/// <summary>
		/// Formats NfProcessada notes, real or built by the two GerarDados methods, with one line
		/// per duplicata, so a note with three duplicatas consumes three sequence numbers. Notes
		/// without duplicatas are skipped, but only after their cedente lookup has already run.
		/// </summary>
		private IEnumerable<string> GerarDetalhesCnab444(GeradorCnabViewModel model, IEnumerable<NfProcessada> nfProcessadas, ref int sequencial)
		{
			var detalhes = new List<string>();

			foreach (var item in nfProcessadas)
			{
				// Positions 5–6 of NatOp give the operation code. Anything other than "01" or "02"
				// is treated as "01".
				var tipoOperacaoOriginal = item.NFe.InfNFe.Ide.NatOp.Substring(5, 2);
				// For example, a synthesised NatOp of REC8102 yields 02 and passes through
				// unchanged. A NatOp shorter than 7 characters throws in Substring.
				tipoOperacaoOriginal = tipoOperacaoOriginal != "01" && tipoOperacaoOriginal != "02" ? "01" : tipoOperacaoOriginal;
				var vendorInfo = "1" + Brancos(19) + tipoOperacaoOriginal + "00" + Brancos(4) + Zeros(6) + Brancos(2) + "0";

				// Reset for each note but not for each duplicata: a duplicata with an empty
				// TipoBaixa reuses the code of the previous duplicata in the same note, and the
				// first one falls back to 77.
				var tipoOperacao = "77";
				var numeroNota = item.NFe.InfNFe?.Ide?.NumeroNotaFiscal;
				var serieNota = item.NFe.InfNFe?.Ide?.Serie.PadRight(3, ' ');
				var dataEmissaoNota = item.NFe.InfNFe?.Ide?.DataEmissaoTitulo.ToString("ddMMyy");
				var chaveNota = item.NFe.InfNFe?.Id?.Replace("NFe", "");

				var opCnpj = item.NFe.InfNFe?.Emit?.CNPJ;
				var codigoMatrizCedente = new CedenteNegocio().ConsultaMatrizCpfCnpj(opCnpj);

				var opCpf = item.NFe.InfNFe?.Emit?.CPF;
				// Decided from the emitter's CPF field. The GerarDados methods put the same
				// cleaned document in both CPF and CNPJ, so its length alone decides.
				var tipoCpfCnpjOriginador = opCpf.LimparCpfCnpj().Length > 11 ? true : false;
				var tipoSacado = tipoCpfCnpjOriginador;

				var nomeCedente = $"{item.NFe.InfNFe.Emit.XNome.Substring(0, item.NFe.InfNFe.Emit.XNome.Length > 45 ? 45 : item.NFe.InfNFe.Emit.XNome.Length).PadRight(46, ' ')}{codigoMatrizCedente}";

				var sqCnpj = item.NFe.InfNFe?.Destinatario?.CNPJ;
				var sqCpf = item.NFe.InfNFe?.Destinatario?.CPF;
				var tipoCpfCnpjSacado = sqCpf.LimparCpfCnpj().Length > 11 ? true : false;
				var nomeSacado = item.NFe.InfNFe?.Destinatario?.XNome?.PadRight(40, ' ').Substring(0, 40);
				// Street, number, city and state are concatenated without separators before being
				// cut to 40; null parts contribute nothing.
				var enderecoSacado = (item.NFe.InfNFe?.Destinatario?.EnderDest.XLgr + item.NFe.InfNFe?.Destinatario?.EnderDest.Nro + item.NFe.InfNFe?.Destinatario?.EnderDest.XMun + item.NFe.InfNFe?.Destinatario?.EnderDest.UF).PadRight(40, ' ').Substring(0, 40);

				var cepSacado = (item.NFe.InfNFe?.Destinatario?.EnderDest?.CEP ?? string.Empty).LimparCep();

				var listaDuplicatas = item.NFe?.InfNFe?.Cobranca?.Duplicatas;

				if (!(listaDuplicatas?.Any() ?? false))
					continue;

				foreach (var duplicata in listaDuplicatas)
				{
					tipoOperacao = string.IsNullOrEmpty(duplicata.TipoBaixa) ? tipoOperacao : duplicata.TipoBaixa;

					var vencimento = duplicata.DataVencimentoDuplicata;

					var seuNumero = duplicata.SeuNumero.PadRight(25, ' ');
					var valorNominal = duplicata.ValorDuplicata.ConvertToDecimalLimpo().PadLeft(10, '0');

					var tipoInscricaoSacado = tipoSacado ? "02" : "01";

					var dataOcorrencia = model.DataOperacaoFormatada;
					var numeroDocumento = duplicata.NumeroDuplicata.PadRight(10, ' ').Substring(0, 10);
					var vencimentoTitulo = vencimento.ToString("ddMMyy");
					var notaSeqDetalhe = sequencial.ToString().PadRight(19, ' ');
					// The present value is the duplicata value itself, so it equals the nominal
					// value in both 13-character fields.
					var valorPresente = duplicata.ValorDuplicata.ConvertToDecimalLimpo().PadLeft(13, '0');
					var tipoInscricaoCedente = tipoCpfCnpjSacado ? "02" : "01";
					// Takes the CNPJ field when the CPF field has more than 11 digits, otherwise
					// the CPF field, and zero-fills it to 14.
					var codigoInscricao = (tipoCpfCnpjSacado ? sqCnpj : sqCpf).PadLeft(14, '0');
					var sequencialDetalhe = sequencial.ToString().PadLeft(6, '0');
					var especieTitulo = "01";

					var valorPago = duplicata.ValorPago.ConvertToDecimalLimpo().PadLeft(10, '0');

					var fixoSegmentoP = vendorInfo +
										seuNumero + Zeros(8) + Brancos(12) + valorPago + Brancos(2) +
										dataOcorrencia +
										Brancos(8) + tipoOperacao + numeroDocumento +
										vencimentoTitulo + valorNominal.PadLeft(13, '0') + Zeros(8) +
										especieTitulo + Brancos(1) + dataEmissaoNota + Zeros(3) +
										tipoInscricaoSacado + Zeros(12) + notaSeqDetalhe + valorPresente + Zeros(13) + tipoInscricaoCedente +
										codigoInscricao + nomeSacado + enderecoSacado + numeroNota.PadLeft(9, '0') + serieNota + cepSacado.PadLeft(8, ' ') + nomeCedente + chaveNota.PadLeft(44, ' ') + sequencialDetalhe;

					sequencial++;
					detalhes.Add(fixoSegmentoP);
				};
			}

			return detalhes;
		}

		/// <summary>
		/// Rebuilds each manual write-off of the portfolio on the operation date as a
		/// single-duplicata NfProcessada so that GerarDetalhesCnab444 can format it. Positions are
		/// looked up by trimmed boleto and write-off date; write-offs with no position are dropped.
		/// </summary>
		private IEnumerable<NfProcessada> GerarDadosBaixaManual(GeradorCnabViewModel model)
		{
			var dadosDemaisParticipante = new DemaisParticipantesNegocio().ListarPrimeiroPor(x => x.Id == model.Originador);
			var codigoOriginador = dadosDemaisParticipante.CpfCnpj.LimparCnpj();

			var baixasManuais = new BaixaManualNegocio().ListarPor(x => x.IdCarteira == model.IdCarteira && x.DataBaixa == model.DataOperacao);

			var list = new List<NfProcessada>();

			foreach (var item in baixasManuais)
			{
				var daosat = new SATDao(ConnectionStringSat);

				var nfProcessada = daosat.Consulta<PosicaoAProcessarRecompra>("ConsultaPosicaoBaixaGeracaoCnab", item.IdCarteira.ToString(), item.Boleto.Trim(), item.DataBaixa.ToString("yyyy-MM-dd")).FirstOrDefault();

				if (nfProcessada is null)
					continue;

				var nfBaixaManual = new NfProcessada()
				{
					NFe = new NFe
					{
						InfNFe = new InfNFe
						{
							Ide = new Ide()
						}
					}
				};

				// Uses the same first-letter rule as elsewhere: S gives 01, anything else 02. The
				// result ends up in the synthesised NatOp.
				var coobriga = nfProcessada.Coobrigacao.ToUpper().Substring(0, 1) == "S" ? "01" : "02";

				nfBaixaManual.NFe.InfNFe.Ide.NumeroNotaFiscal = nfProcessada.NumeroNotaFiscalDuplicata ?? string.Empty;
				nfBaixaManual.NFe.InfNFe.Ide.Serie = nfProcessada.NumeroSerieNotaFiscalDuplicata ?? string.Empty;
				// Missing emission or due dates fall back to the current time, so the dates
				// written depend on when the file is generated.
				nfBaixaManual.NFe.InfNFe.Ide.DataEmissaoTitulo = nfProcessada.DataEmissaoTitulo ?? DateTime.Now;
				nfBaixaManual.NFe.InfNFe.Id = nfProcessada.ChaveNota ?? string.Empty;
				// NatOp is synthesised as "REC81" followed by the co-obligation code, so positions
				// 5–6 feed the vendor field.
				nfBaixaManual.NFe.InfNFe.Ide.NatOp = "REC81" + coobriga;
				nfBaixaManual.NFe.InfNFe.Emit = new Emit
				{
					CNPJ = nfProcessada.CpfCnpjCedente?.LimparCnpj() ?? string.Empty,
					CPF = nfProcessada.CpfCnpjCedente?.LimparCnpj() ?? string.Empty,
					XNome = nfProcessada.NomeCedente ?? string.Empty
				};
				nfBaixaManual.NFe.InfNFe.Destinatario = new Destinatario
				{
					CNPJ = nfProcessada.CpfCnpjSacado?.LimparCnpj() ?? string.Empty,
					CPF = nfProcessada.CpfCnpjSacado?.LimparCnpj() ?? string.Empty,
					XNome = nfProcessada.NomeSacado ?? string.Empty,
					EnderDest = new EnderDest
					{
						CEP = nfProcessada.CEP ?? string.Empty,
						XLgr = nfProcessada.Endereco ?? string.Empty
					}
				};
				// Full settlement (Quitacao) maps to 02 and partial settlement to 14;
				// GerarDetalhesCnab444 writes this code as the operation type.
				nfBaixaManual.NFe.InfNFe.Cobranca = new Cobranca()
				{
					Duplicatas = new List<Duplicata>
					{
						new Duplicata
						{
							ValorDuplicata = Convert.ToDouble(nfProcessada.ValorNominal ?? 0),
							DataVencimentoDuplicata = nfProcessada.DataVencimento ?? DateTime.Now,
							NumeroDuplicata = nfProcessada.NumeroDocumento ?? string.Empty,
							ValorPago = item.Valor,
							SeuNumero = nfProcessada.SeuNumero ?? string.Empty,
							TipoBaixa = item.Quitacao ? "02" : "14",
						}
					}
				};

				list.Add(nfBaixaManual);
			}

			return list;
		}

		/// <summary>
		/// Mirrors GerarDadosBaixaManual for manual inclusions of record types 2 and 3, keyed by
		/// trimmed title number and operation date. It differs in using the originator name as the
		/// emitter name and in treating a null paid value as 0.
		/// </summary>
		private IEnumerable<NfProcessada> GerarDadosInclusaoManual(GeradorCnabViewModel model)
		{
			var dadosDemaisParticipante = new DemaisParticipantesNegocio().ListarPrimeiroPor(x => x.Id == model.Originador);
			var codigoOriginador = dadosDemaisParticipante.CpfCnpj.LimparCnpj();

			var baixasManuais = new InclusaoManualNegocio().ListarPor(x => x.IdCarteira == model.IdCarteira && x.DataOperacao == model.DataOperacao && (x.TipoRegistro == 2 || x.TipoRegistro == 3));

			var list = new List<NfProcessada>();

			foreach (var item in baixasManuais)
			{
				var daosat = new SATDao(ConnectionStringSat);

				var nfProcessada = daosat.Consulta<PosicaoAProcessarRecompra>("ConsultaPosicaoBaixaGeracaoCnab", item.IdCarteira.ToString(), item.NumeroTitulo.Trim(), item.DataOperacao.ToString("yyyy-MM-dd")).FirstOrDefault();

				if (nfProcessada is null)
					continue;

				var nfBaixaManual = new NfProcessada()
				{
					NFe = new NFe
					{
						InfNFe = new InfNFe
						{
							Ide = new Ide()
						}
					}
				};

				var coobriga = nfProcessada.Coobrigacao.ToUpper().Substring(0, 1) == "S" ? "01" : "02";

				nfBaixaManual.NFe.InfNFe.Ide.NumeroNotaFiscal = nfProcessada.NumeroNotaFiscalDuplicata ?? string.Empty;
				nfBaixaManual.NFe.InfNFe.Ide.Serie = nfProcessada.NumeroSerieNotaFiscalDuplicata ?? string.Empty;
				nfBaixaManual.NFe.InfNFe.Ide.DataEmissaoTitulo = nfProcessada.DataEmissaoTitulo ?? DateTime.Now;
				nfBaixaManual.NFe.InfNFe.Id = nfProcessada.ChaveNota ?? string.Empty;
				nfBaixaManual.NFe.InfNFe.Ide.NatOp = "REC81" + coobriga;
				nfBaixaManual.NFe.InfNFe.Emit = new Emit
				{
					CNPJ = nfProcessada.CpfCnpjCedente?.LimparCnpj() ?? string.Empty,
					CPF = nfProcessada.CpfCnpjCedente?.LimparCnpj() ?? string.Empty,
					XNome = nfProcessada.NomeOriginador ?? string.Empty
				};
				nfBaixaManual.NFe.InfNFe.Destinatario = new Destinatario
				{
					CNPJ = nfProcessada.CpfCnpjSacado?.LimparCnpj() ?? string.Empty,
					CPF = nfProcessada.CpfCnpjSacado?.LimparCnpj() ?? string.Empty,
					XNome = nfProcessada.NomeSacado ?? string.Empty,
					EnderDest = new EnderDest
					{
						CEP = nfProcessada.CEP ?? string.Empty,
						XLgr = nfProcessada.Endereco ?? string.Empty
					}
				};
				// Record type 2 gives 02 and type 3 gives 14, the two types the filter above
				// admits.
				nfBaixaManual.NFe.InfNFe.Cobranca = new Cobranca()
				{
					Duplicatas = new List<Duplicata>
					{
						new Duplicata
						{
							ValorDuplicata = Convert.ToDouble(nfProcessada.ValorNominal ?? 0),
							DataVencimentoDuplicata = nfProcessada.DataVencimento ?? DateTime.Now,
							NumeroDuplicata = nfProcessada.NumeroDocumento ?? string.Empty,
							ValorPago = item.ValorPago ?? 0,
							SeuNumero = nfProcessada.SeuNumero ?? string.Empty,
							TipoBaixa = item.TipoRegistro == 2 ? "02" : item.TipoRegistro == 3 ? "14" : "02",
						}
					}
				};

				list.Add(nfBaixaManual);
			}

			return list;
		}

		/// <summary>
		/// One 9, 437 blanks and the six-digit record number make 444 characters; for example,
		/// sequencial 5 ends the line with 000005. A number longer than six digits is not cut and
		/// widens the line.
		/// </summary>
		private string GerarTrailer(int sequencial)
		{
			var sequencialTrailer = sequencial.ToString().PadLeft(6, '0');

			return "9" + Brancos(437) + sequencialTrailer;
		}

		/// <summary>
		/// Builds a complete file for one REC cession import: a header dated with the import date,
		/// one detail per non-null line, then the trailer. Numbering starts at 2, as in
		/// GerarArquivoCnab444.
		/// </summary>
		public byte[] GerarArquivoCnab444PeloRecCessao(int idHeader, int originador, string especieTitulo, string numeroTermoCessao)
		{
			var header = new ImportacaoNegocio().ListarHeaderCessaoRecPadraoPorId(idHeader);

			var headerCnab = GerarHeaderCnab444PeloRecCessao(originador, header.DataImportacao);

			var linhasCessao = new ImportacaoNegocio().ListarDetalhesCessaoRecPadraoPorIdHeader(idHeader);

			var sequencial = 2;

			var lote = GerarDetalhesCnab444PeloRecCessao(linhasCessao, especieTitulo, numeroTermoCessao, ref sequencial);

			var listCnab = lote.ToList();

			var trailer = GerarTrailer(sequencial);

			listCnab.Add(trailer);
			listCnab.Insert(0, headerCnab);

			var arquivo = MontarArquivoCnab(listCnab);

			return arquivo;
		}

		/// <summary>
		/// Same layout as GerarHeaderCnab444, with the date taken from the import and written as
		/// ddMMyy.
		/// </summary>
		private string GerarHeaderCnab444PeloRecCessao(int originador, DateTime dataImportacao)
		{
			var dadosDemaisParticipante = BuscarOriginador(originador);

			var codigoOriginador = dadosDemaisParticipante.CodigoOriginador ?? string.Empty;
			var nomeOriginador = dadosDemaisParticipante.Nome ?? string.Empty;
			var (codigoBanco, nomeBanco) = BuscarDadosBanco(dadosDemaisParticipante);

			var informacoesFixas = "01REMESSA01COBRANCA       ";
			var empresaMae = codigoOriginador.PadLeft(20, '0').Substring(0, 20);
			var nomeDaEmpresa = nomeOriginador.PadRight(30, ' ').Substring(0, 30);
			var dataGeracao = dataImportacao.ToString("ddMMyy");
			var numeroSequencial = BuscarSequencial();

			var header = informacoesFixas + empresaMae + nomeDaEmpresa + codigoBanco + nomeBanco +
						 dataGeracao + Brancos(8) + "MX" + numeroSequencial + Brancos(321) + "000001";

			return header;
		}

		/// <summary>
		/// Uses the same 444 frame with different content: rate data in the vendor block, a zero
		/// paid value, the purchase value in the present-value slot, TipoOperacao in the
		/// operation-code slot, and the cession term number where the other paths put the sequence
		/// number.
		/// </summary>
		private IEnumerable<string> GerarDetalhesCnab444PeloRecCessao(List<ArquivoPadraoRecCessao> linhas, string especieTitulo,
			string numeroTermoCessao, ref int sequencial)
		{
			var listDetalhes = new List<string>();

			foreach (var rec in linhas.Where(x => x != null))
			{
				// Lastro is right-aligned in 9 columns with spaces and cut to 9; the series and
				// access key are left blank.
				var numerNotaFiscal = rec.Lastro.PadLeft(9, ' ').Substring(0, 9);
				var serieNota = string.Empty.PadRight(3, ' ').Substring(0, 3);
				var dataEmissaoNota = rec.DataEmissaoTitulo.ToString("ddMMyy");
				var chaveNota = string.Empty.Replace("NFe", "").PadLeft(44, ' ').Substring(0, 44);

				var tipoCpfCnpjOriginador = (rec.CpfCnpjOriginador?.LimparCnpj() ?? string.Empty).Length > 11;
				var tipoSacado = tipoCpfCnpjOriginador;
				var cpfCnpjCedente = rec.CpfCnpjCedente?.LimparCnpj() ?? string.Empty;
				// There is no lookup here: the cedente's own cleaned document, zero-filled to 14,
				// fills the matrix-code slot, which keeps the cedente block at 60 characters when
				// the document has at most 14 digits.
				var codigoMatrizCedente = cpfCnpjCedente.PadLeft(14, '0');

				var nomeCedente = (rec.NomeCedente ?? string.Empty).PadLeft(46, ' ').Substring(0, 46) + codigoMatrizCedente;

				var cpfCnpjSacado = rec.CpfCnpjSacado?.LimparCnpj() ?? string.Empty;
				var cnpjSacado = rec.CpfCnpjSacado?.LimparCnpj() ?? string.Empty;

				var tipoCpfCnpjSacado = cpfCnpjSacado.Length > 11;
				var nomeSacado = (rec.NomeSacado ?? string.Empty).PadRight(40, ' ').Substring(0, 40);
				var enderecoSacado = (rec.Endereco ?? string.Empty).PadRight(40, ' ').Substring(0, 40);

				var cepSacado = (rec.Cep ?? string.Empty).LimparCep().PadLeft(8, ' ').Substring(0, 8);

				var coobrigacao = rec.Coobrigacao.ToUpper().Substring(0, 1) == "S" ? "01" : "02";

				// IndicePos 1 maps to 2, 2 maps to 4, and any other value maps to 1.
				var tipoTaxa = rec.IndicePos switch
				{
					1 => "2",
					2 => "4",
					_ => "1"
				};

				// A null TaxaPre counts as 0. The rate is multiplied by 100 before being formatted
				// with seven places and zero-filled to 10.
				decimal taxaOperacao = (rec.TaxaPre ?? 0) * 100;
				var txDesc = taxaOperacao.ConvertToDecimalLimpo7Places().PadLeft(10, '0');

				// Still 37 characters: 1, 6 blanks, the rate type, 2 blanks, the 10-character
				// rate, the co-obligation code, 00, 4 blanks, 6 zeros, 2 blanks and 0.
				var vendorInfo = "1" + Brancos(6) + tipoTaxa + Brancos(2) + txDesc + coobrigacao + "00" + Brancos(4) + Zeros(6) + Brancos(2) + "0";

				var seuNumero = (rec.SeuNumero ?? string.Empty).PadRight(25, ' ').Substring(0, 25);
				var valorNominal = rec.ValorNominal.ConvertToDecimalLimpo().PadLeft(13, '0');
				var valorPago = Zeros(10);

				var tipoInscricaoSacado = tipoSacado ? "02" : "01";

				var dataPagamento = rec.DataPagamento.ToString("ddMMyy");
				var numeroDocumento = (rec.NumeroDocumento ?? string.Empty).PadRight(10, ' ').Substring(0, 10);
				var vencimentoTitulo = rec.DataVencimento.ToString("ddMMyy");
				var notaSeqDetalhe = numeroTermoCessao.PadRight(19, ' ');
				var valorCompra = rec.ValorAquisicao.ConvertToDecimalLimpo().PadLeft(13, '0');
				var tipoInscricaoCedente = tipoCpfCnpjSacado ? "02" : "01";
				var codigoInscricao = (tipoCpfCnpjSacado ? cpfCnpjSacado : cnpjSacado).PadLeft(14, '0');
				var sequencialDetalhe = sequencial.ToString().PadLeft(6, '0');
				// Zero-filled to 2 and cut to 2; for example, 1 gives 01 and 123 gives 12.
				var especieTituloPadding = especieTitulo.PadLeft(2, '0').Substring(0, 2);
				var tipoFormaCalculo = rec.TipoOperacao.ToString().PadLeft(2, '0');

				var fixoSegmentoP = vendorInfo + seuNumero + Zeros(8) + Brancos(12) + valorPago + Brancos(2) +
									dataPagamento + Brancos(8) + tipoFormaCalculo + numeroDocumento + vencimentoTitulo +
									valorNominal + Zeros(8) + especieTituloPadding + Brancos(1) + dataEmissaoNota +
									Zeros(3) + tipoInscricaoSacado + Zeros(12) + notaSeqDetalhe + valorCompra + Zeros(13) +
									tipoInscricaoCedente + codigoInscricao + nomeSacado + enderecoSacado +
									numerNotaFiscal + serieNota + cepSacado + nomeCedente + chaveNota + sequencialDetalhe;

				sequencial++;
				listDetalhes.Add(fixoSegmentoP);
			}

			return listDetalhes;
		}

		/// <summary>
		/// Reads, increments and writes back the persisted "SequencialCnab" value. For example, a
		/// stored 41 becomes 42 and is returned as "0000042". When no value is stored yet, "1" is
		/// saved and returned zero-filled to 7 characters.
		/// </summary>
		private string BuscarSequencial()
		{
			var configNegocio = new ConfiguracaoNegocio();

			var sequencialAtlas = configNegocio.ListarSequencialCnab();

			if (sequencialAtlas is null)
			{
				var config = new Model.Configuracao()
				{
					Chave = "SequencialCnab",
					Valor = "1"
				};

				configNegocio.Inserir(config);

				return "1".PadLeft(7, '0');
			}

			// int.Parse throws when the stored value is not an integer, before anything is written
			// back.
			var sequencialAtual = int.Parse(sequencialAtlas.Valor);
			sequencialAtual++;
			sequencialAtlas.Valor = sequencialAtual.ToString();

			configNegocio.Atualizar(sequencialAtlas);

			return sequencialAtual.ToString().PadLeft(7, '0');
		}

		private string BuscarSequencialDetalhes()
		{
			var configNegocio = new ConfiguracaoNegocio();

			var sequencialAtlas = configNegocio.ListarSequencialCnab();

			if (sequencialAtlas is null)
			{
				var config = new Model.Configuracao()
				{
					Chave = "SequencialCnabDetalhes",
					Valor = "1"
				};

				configNegocio.Inserir(config);

				return "1".PadRight(25, '0');
			}

			var sequencialAtual = int.Parse(sequencialAtlas.Valor);
			sequencialAtual++;
			sequencialAtlas.Valor = sequencialAtual.ToString();

			configNegocio.Atualizar(sequencialAtlas);

			// On the update path the counter is zero-filled on the left to 25 characters; for
			// example, 42 becomes 23 zeros followed by 42.
			return sequencialAtual.ToString().PadLeft(25, '0');
		}

		/// <summary>
		/// tipoCalculo 1 compounds over business days: valorNominal / (1 + taxa/100)^(days/base),
		/// with base 252 for baseTaxa 1 and 21 for baseTaxa 2. tipoCalculo 2 is linear over
		/// calendar days: valorNominal × (1 − taxa/100 × days/base), with base 360 for baseTaxa 1.
		/// Every other combination uses base 30.
		/// </summary>
		private string CalcularValorPresenteV2(DateTime dataInicial, DateTime dataFinal, double taxaAnual, double valorNominal, int baseTaxa, int tipoCalculo)
		{
			var conversao = ((baseTaxa == 1 && tipoCalculo == 1) ? 252 :
							(baseTaxa == 1 && tipoCalculo == 2) ? 360 :
							(baseTaxa == 2 && tipoCalculo == 1) ? 21 : 30);
			var days = (tipoCalculo == 2 ? dataFinal.Subtract(dataInicial).Days : CalcularDiasUteis(dataInicial, dataFinal));
			var taxaCalculo = (tipoCalculo == 1 ? ((taxaAnual / 100) + 1) : taxaAnual / 100);
			// Compound example: taxa 12, 126 business days and base 252 give 1.12^0.5 ≈ 1.0583, so
			// 1000 becomes about 944.91. Linear example: taxa 12, 90 days and base 360 give 0.03 −
			// 1 = −0.97, which the next step negates into 1000 × 0.97 = 970.
			var valorExponencial = tipoCalculo == 1 ? Math.Pow((double)taxaCalculo, ((double)days / (double)conversao)) : taxaCalculo / conversao * days - 1;

			var valorPresente = (tipoCalculo == 1 ? (valorNominal / valorExponencial) : (valorNominal * valorExponencial) * -1);

			return valorPresente.ConvertToDecimalLimpo().PadLeft(13, '0');
		}

		/// <summary>
		/// Counts weekdays after dataInicial up to and including dataFinal that are not in the
		/// non-business list. For example, Monday to the following Friday with that Wednesday
		/// listed counts Tuesday, Thursday and Friday, giving 3. Returns 0 whenever the list holds
		/// no date after dataInicial.
		/// </summary>
		private int CalcularDiasUteis(DateTime dataInicial, DateTime dataFinal)
		{
			var datasNaoUteis = new DatasNegocio().ListarDiasNaoUteis().Where(x => x.Data > dataInicial).Select(x => x.Data.Date);

			if (!datasNaoUteis.Any())
				return 0;

			var diasContados = 0;
			for (var dia = dataInicial.AddDays(1); dia <= dataFinal; dia = dia.AddDays(1))
			{
				if (!datasNaoUteis.Contains(dia.Date) && dia.DayOfWeek != DayOfWeek.Saturday && dia.DayOfWeek != DayOfWeek.Sunday)
					diasContados++;
			}

			return diasContados;
		}

		/// <summary>
		/// Both helpers return a string of the given length: 0 gives an empty string, and a
		/// negative count throws.
		/// </summary>
		private string Brancos(int quantidade)
		{
			return string.Empty.PadLeft(quantidade, ' ');
		}

		private string Zeros(int quantidade)
		{
			return string.Empty.PadLeft(quantidade, '0');
		}

		/// <summary>
		/// Defaults are 000 and 15 blanks, returned as they are when the participant has no
		/// accounts. The principal account is preferred, otherwise the first one. Its Banco text is
		/// split on hyphens; for example, 1-NOME gives 001 and NOME padded to 15. A value without a
		/// hyphen keeps the defaults, and any text after a second hyphen is dropped.
		/// </summary>
		private (string codBanco, string nomeBanco) BuscarDadosBanco(DemaisParticipantesModel dadosDemaisParticipante)
		{
			var codBanco = Zeros(3);
			var nomeBanco = Brancos(15);

			var contasDP = new DemaisParticipantesNegocio().ConsultaContasPorIdDemaisParticipantes(dadosDemaisParticipante.Guid.ToString());

			if (contasDP != null && !contasDP.Any())
				return (codBanco, nomeBanco);

			var contaDP = !contasDP.Any(x => x.ContaPrincipal) ? contasDP.FirstOrDefault() : contasDP.FirstOrDefault(x => x.ContaPrincipal);

			var banco = contaDP.Banco.Split('-').ToList();

			if (banco.Count <= 1)
				return (codBanco, nomeBanco);

			codBanco = banco[0].PadLeft(3, '0').Substring(0, 3);
			nomeBanco = banco[1].PadRight(15, ' ').Substring(0, 15);

			return (codBanco, nomeBanco);
		}

		/// <summary>
		/// Looked up by numeric Id; the header builders read its code, name and Guid, the Guid
		/// being used by BuscarDadosBanco.
		/// </summary>
		private DemaisParticipantesModel BuscarOriginador(int originador)
		{
			return new DemaisParticipantesNegocio().ListarPrimeiroPor(x => x.Id == originador);
		}

		private ContaBancariaDemaisParticipantesModel BuscarContaDemaisParticipantes(int idConta)
		{
			return new DemaisParticipantesNegocio().ConsultaContaBancariaPorId(idConta);
		}
	}
}
