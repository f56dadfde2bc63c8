/*
 * Builds two outputs from cession files imported in the standard REC layout. ExportarVORTX loads a
 * header and its titles that are accepted or not yet assessed. It matches the assignors by
 * digits-only CPF/CNPJ to registered assignors and their bank accounts, and gives each assignor
 * one acquisition and one payment. The result is serialized to UTF-8 XML bytes. Integracao444
 * marks the header as sending and copies the header and detail records, property by property, into
 * the CNAB 500 types. It hands them to the CNAB 500 sender, records the outcome on the header, and
 * throws any error text returned.
 */
using Atlas.Rec.Utils.Enums;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Integracao;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace EvraTix
{
    /// <summary>
    /// Saídas no padrão CNAB 444 / VORTX dos arquivos de cessão importados no layout REC padrão.
    /// </summary>
    public class IntegracaoCnab444Negocio
    {
        /// <summary>
        /// Remessa VORTX (XML &lt;Remessa&gt;) da cessão do header: fundo, uma aquisição por cedente
        /// com os títulos não rejeitados e um pagamento por cedente, na conta principal dele.
        /// </summary>
        public byte[] ExportarVORTX(int idHeader, string layoutPadrao)
        {
            ArquivoHeaderCessaoPadraoRec header;
            List<ArquivoPadraoRecCessao> titulos;
            using (var repositorioHeader = new Repositorio<ArquivoHeaderCessaoPadraoRec>())
            using (var repositorioTitulos = new Repositorio<ArquivoPadraoRecCessao>())
            {
                // Both repositories are disposed when this block ends, which is why the data is
                // turned into lists inside it.
                header = repositorioHeader.First(x => x.Id == idHeader) ?? throw new Exception("Não encontrado dados para o header solicitado.");
                // The eligibility filter runs in memory after ToList. A null or empty status
                // counts as eligible, and any status other than "Aceito" drops the title.
                titulos = repositorioTitulos.Get(x => x.IdHeader == idHeader).ToList()
                                            .Where(x => string.IsNullOrEmpty(x.StatusElegibilidade) || x.StatusElegibilidade == "Aceito").ToList();
            }

            var carteira = new CarteiraNegocio().GetCarteiraById(header.IdCarteira);
            // Documents are reduced to digits, so "12.345.678/0001-90" and "12345678000190" count
            // as the same assignor.
            var documentosCedentes = titulos.Select(x => Limpar(x.CpfCnpjCedente)).Distinct().ToList();

            List<CedenteModel> cedentes;
            List<ContaBancariaCedenteModel> contas;
            using (var repositorioCedente = new Repositorio<CedenteModel>())
            using (var repositorioConta = new Repositorio<ContaBancariaCedenteModel>())
            {
                // All registered assignors are loaded and filtered in memory, because the match
                // needs the digits-only form of CpfCnpj.
                cedentes = repositorioCedente.GetTodos().ToList().Where(x => documentosCedentes.Contains(Limpar(x.CpfCnpj))).ToList();
                var guids = cedentes.Select(x => x.Guid).ToList();
                // Accounts are linked to an assignor through CedenteId, which holds the assignor's
                // Guid.
                contas = repositorioConta.Get(x => guids.Contains(x.CedenteId)).ToList();
            }

            var remessa = new RemessaVortx
            {
                Identificacao = header.NomeArquivo ?? idHeader.ToString(),
                DataGeracao = DateTime.Now.ToString("yyyy-MM-dd"),
                Fundo = new FundoVortx { CNPJ = Limpar(carteira?.Cnpj), Nome = carteira?.Nome?.Trim() },
                Instrucoes = new InstrucoesVortx { Aquisicoes = new AquisicoesVortx { Aquisicao = new List<AquisicaoVortx>() } },
                Pagamentos = new PagamentosVortx { PagamentoCessao = new List<PagamentoCessaoVortx>() }
            };

            // There is one group per digits-only assignor document. The group key becomes the
            // document, and the name and Coobrigacao are taken from the group's first title.
            foreach (var grupo in titulos.GroupBy(x => Limpar(x.CpfCnpjCedente)))
            {
                var primeiro = grupo.First();
                remessa.Instrucoes.Aquisicoes.Aquisicao.Add(new AquisicaoVortx
                {
                    Cedente = new CedenteVortx
                    {
                        TipoPessoaMF = TipoPessoa(grupo.Key),
                        CPFCNPJ = grupo.Key,
                        Nome = primeiro.NomeCedente?.Trim(),
                        Coobrigacao = primeiro.Coobrigacao,
                        Titulos = new TitulosVortx { Titulo = grupo.Select(MontarTitulo).ToList() }
                    }
                });

                var cadastro = cedentes.FirstOrDefault(x => Limpar(x.CpfCnpj) == grupo.Key);
                // Sorting by ContaPrincipal descending puts a main account first, so any other
                // account is used only when none is main. Without a registration or an account,
                // the bank is null, and the agency and account are empty strings.
                var conta = cadastro == null ? null
                    : contas.Where(x => x.CedenteId == cadastro.Guid).OrderByDescending(x => x.ContaPrincipal).FirstOrDefault();
                var numeroConta = Limpar(conta?.NumeroConta);
                var agencia = Limpar(conta?.Agencia);
                remessa.Pagamentos.PagamentoCessao.Add(new PagamentoCessaoVortx
                {
                    CodigoBanco = conta?.Banco,
                    CodigoAgencia = agencia,
                    Conta = numeroConta.Length > 1 ? numeroConta.Substring(0, numeroConta.Length - 1) : numeroConta,
                    dvConta = numeroConta.Length > 1 ? numeroConta.Substring(numeroConta.Length - 1) : null,
                    CPFCNPJ = grupo.Key,
                    ValorTransacao = Valor(grupo.Sum(x => x.ValorAquisicao)),
                    NomeTitular = cadastro?.Nome?.Trim() ?? primeiro.NomeCedente?.Trim()
                });
            }

            var serializador = new XmlSerializer(typeof(RemessaVortx));
            using (var stream = new MemoryStream())
            using (var escritor = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
            {
                var namespaces = new XmlSerializerNamespaces();
                // Registering an empty prefix and namespace stops the serializer from adding the
                // xsi and xsd declarations to the root.
                namespaces.Add(string.Empty, string.Empty);
                serializador.Serialize(escritor, remessa, namespaces);
                // Flushing pushes any buffered XML into the stream before its bytes are copied
                // out.
                escritor.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Envia a remessa CNAB 444 do header à certificadora da carteira pelo mesmo caminho da CNAB
        /// 500 (os registros têm os mesmos campos) e grava no header o status, o usuário e a data.
        /// </summary>
        public string Integracao444(int idHeader, string usuarioIntegracao, Certificadora certificadora,
            int? idDemaisParticipante = null, byte[] termoCessaoQCertifica = null)
        {
            // The header is set to "Enviando" before anything is loaded or sent. The failures
            // thrown below therefore leave the header in that state.
            AtualizarIntegracao(idHeader, usuarioIntegracao, "Enviando", idDemaisParticipante);

            var importacaoNegocio = new ImportacaoNegocio();
            var dadosHeader = importacaoNegocio.GetHeaderRemessaRalrotroById(idHeader) ?? throw new Exception("Não encontrado dados para o header solicitado.");
            var dadosOperacoes = importacaoNegocio.ListarDetalhesRemessaRalrotroPorHeader(idHeader);
            // A header with no detail records stops here, before the sender is called.
            if (dadosOperacoes is null || !dadosOperacoes.Any()) throw new Exception("Não encontrado dados dos detalhes, para o header solicitado.");

            var retornoIntegracao = new IntegracaoCnab500Negocio().EnviarCertificadora(Copiar<ArquivoHeaderCnab500RemessaRalrotro>(dadosHeader),
                dadosOperacoes.Select(Copiar<ArquivoCnab500RemessaRalrotro>).ToList(), certificadora, termoCessaoQCertifica);
            // An empty return means success. Any other text is stored on the header and then
            // thrown.
            AtualizarIntegracao(idHeader, usuarioIntegracao, retornoIntegracao, idDemaisParticipante);

            if (!string.IsNullOrEmpty(retornoIntegracao))
                throw new Exception(retornoIntegracao);

            return string.Empty;
        }

        // Como na CNAB 500: "PENDENTE…" vira "Pendente Assinatura" e vazio é "Enviado"; um header já
        // integrado, ou o status "Assinado", não muda de status.
        private static void AtualizarIntegracao(int idHeader, string usuarioIntegracao, string status, int? idDemaisParticipante)
        {
            var negocio = new ImportacaoNegocio();
            var header = negocio.GetHeaderRemessaRalrotroById(idHeader);
            header.DataIntegracao = DateTime.Now;
            header.UsuarioIntegracao = usuarioIntegracao;
            // Once the header is Integrado, or when the new status is Assinado, only the date, the
            // user and the consultant change.
            if (header.StatusIntegracao != StatusIntegracao.Integrado.GetDisplayString()
                && status != StatusIntegracao.Assinado.GetDisplayString())
            {
                // For example, "pendente de assinatura" contains PENDENTE after ToUpper and
                // becomes "Pendente Assinatura". An empty status becomes the Enviado display text,
                // and anything else is stored as given. status must be non-null because ToUpper is
                // called on it.
                header.StatusIntegracao = status.ToUpper().Contains("PENDENTE") ? "Pendente Assinatura" : status == string.Empty
                    ? StatusIntegracao.Enviado.GetDisplayString() : status;
                header.DescricaoIntegracao = status == string.Empty
                    ? StatusIntegracao.Enviado.GetDisplayString() : status;
            }
            // The consultant is overwritten on every call, including with null.
            header.ConsultorId = idDemaisParticipante;
            negocio.AtualizarHeaderRemessaRalrotro(header);
        }

        // Cópia, pelo nome, das propriedades de mesmo tipo de um registro para o seu equivalente.
        private static T Copiar<T>(object origem) where T : new()
        {
            var destino = new T();
            // Only writable properties of T are filled, and only from a source property with the
            // same name and exactly the same type. The rest keep T's defaults.
            foreach (var propriedade in typeof(T).GetProperties().Where(p => p.CanWrite))
            {
                var fonte = origem.GetType().GetProperty(propriedade.Name);
                // An int on one side and an int? on the other is not copied.
                if (fonte != null && fonte.PropertyType == propriedade.PropertyType)
                    propriedade.SetValue(destino, fonte.GetValue(origem));
            }
            return destino;
        }

        private static TituloVortx MontarTitulo(ArquivoPadraoRecCessao titulo)
        {
            var sacado = Limpar(titulo.CpfCnpjSacado);
            return new TituloVortx
            {
                Sacado = new SacadoVortx
                {
                    TipoPessoaMF = TipoPessoa(sacado),
                    CPFCNPJ = sacado,
                    Nome = titulo.NomeSacado?.Trim(),
                    Endereco = new EnderecoVortx { CEP = Limpar(titulo.Cep), Logradouro = titulo.Endereco?.Trim() }
                },
                DadosTitulos = new DadosTitulosVortx
                {
                    TipoAtivo = titulo.TipoTitulo,
                    ModalidadeOperacao = titulo.ModalidadeOperacao,
                    NumeroControleParticipante = titulo.SeuNumero,
                    NumeroDocumento = titulo.NumeroDocumento,
                    DataEmissao = titulo.DataEmissaoTitulo.ToString("yyyy-MM-dd"),
                    DataAquisicao = titulo.DataAquisicaoTitulo.ToString("yyyy-MM-dd"),
                    DataVencimento = titulo.DataVencimento.ToString("yyyy-MM-dd"),
                    ValorPresente = Valor(titulo.ValorAquisicao),
                    ValorNominal = Valor(titulo.ValorNominal),
                    ValorCusto = Valor(titulo.ValorAquisicao)
                }
            };
        }

        private static string TipoPessoa(string documento)
        {
            // This is applied to documents already reduced to digits: 11 digits give "F", and any
            // other length, including empty, gives "J".
            return documento.Length == 11 ? "F" : "J";
        }

        private static string Valor(decimal valor)
        {
            // The invariant culture keeps a dot as the decimal separator: 1234.5 becomes
            // "1234.50".
            return valor.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static string Limpar(string documento)
        {
            // Null gives an empty string, so callers can read Length without a null check.
            return new string((documento ?? string.Empty).Where(char.IsDigit).ToArray());
        }
    }
}
