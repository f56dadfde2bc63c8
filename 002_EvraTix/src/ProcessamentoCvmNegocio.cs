/*
 * Builds the CVM 489 report for a portfolio on a base date and returns it as XML bytes.
 * Processamento first replaces the stored InformeCVM rows for that portfolio and date with rows
 * loaded from two databases. GerarXml then reads those rows back and fills a report object tree.
 * MapearTags walks the tree's sections by reflection, creates each one, and records a setter for
 * every string element under its element name. Rows sorted by Ordem take the first unused setter
 * with a matching tag, while class-description and return rows are written into lists by
 * PreencherClasses. One repository, created in the constructor and released by Dispose, serves
 * every method.
 */
using ALROREN.Model;
using ALROREN.Model.Exportacao.InformeCvm489;
using ALROREN.Model.Exportacao.InformeCvm489Xml;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public partial class ProcessamentoCvmNegocio : IDisposable
    {
        private readonly Repositorio<InformeCVM> _repositorio;

        public ProcessamentoCvmNegocio()
        {
            _repositorio = new Repositorio<InformeCVM>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Monta as bases do informe e devolve o XML do Informe CVM 489 da carteira na data base.
        /// mensagemErro lista as linhas da base que não encontraram posição no informe.
        /// </summary>
        public byte[] Processamento(int idCarteira, DateTime dataBase, out string mensagemErro)
        {
            // GerarXml reads only stored rows, so the bases must be rewritten first; each call
            // therefore overwrites what was saved for this portfolio and date.
            ProcessamentoBases(idCarteira, dataBase);
            var informe = GerarXml(idCarteira, dataBase, out mensagemErro);

            using (var memoria = new MemoryStream())
            {
                var namespaces = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops the serializer from adding
                // xmlns:xsi and xmlns:xsd declarations to the root element.
                namespaces.Add(string.Empty, string.Empty);
                // UTF8Encoding(false) writes no byte order mark. The writer is disposed before
                // ToArray, which flushes its buffer, and MemoryStream.ToArray still works on a
                // closed stream.
                using (var writer = new StreamWriter(memoria, new UTF8Encoding(false)))
                {
                    // The XmlRootAttribute passed here names the root element DOC_ARQ, whatever
                    // the class itself declares.
                    new XmlSerializer(typeof(ArquivoXmlInformeCvmRoot), new XmlRootAttribute("DOC_ARQ")).Serialize(writer, informe, namespaces);
                }
                return memoria.ToArray();
            }
        }

        /// <summary>
        /// Regrava as linhas do informe (InformeCVM) da carteira na data base a partir das cargas do REC
        /// (CargaCvmREC: {0} id da carteira, {1} data yyyyMMdd) e do PAS (CargaCvmPAS: {0} código PAS, {1} data yyyyMMdd).
        /// </summary>
        public void ProcessamentoBases(int idCarteira, DateTime dataBase)
        {
            // Only CodigoPas is read from the portfolio here, for the PAS query, so the portfolio
            // must exist.
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);
            var data = dataBase.ToString("yyyyMMdd");

            // REC rows are added before PAS rows, and a null query result counts as empty. This
            // order becomes Ordem: with 3 REC rows and 2 PAS rows, REC gets 1 to 3 and PAS gets 4
            // and 5.
            var bases = new List<ProcessamentoCvm489>();
            using (var dao = new SATDao(ConnectionStringHelper.GetAtlasRecConnectionString()))
                bases.AddRange(dao.Consulta<ProcessamentoCvm489>("CargaCvmREC", idCarteira.ToString(), data) ?? Enumerable.Empty<ProcessamentoCvm489>());
            using (var dao = new SATDao(ConnectionStringHelper.GetAtlasPASConnectionString()))
                bases.AddRange(dao.Consulta<ProcessamentoCvm489>("CargaCvmPAS", carteira.CodigoPas.ToString(), data) ?? Enumerable.Empty<ProcessamentoCvm489>());

            // All rows of one run share a single creation timestamp.
            var agora = DateTime.Now;
            // TagXML takes the deepest non-blank level, checked from n5 down to n1. If every level
            // is blank it is null, and GerarXml skips the row.
            var linhas = bases.Select((x, i) => new InformeCVM
            {
                Guid = Guid.NewGuid(),
                IdCarteira = idCarteira,
                DataBaseInforme = dataBase,
                Ordem = i + 1,
                Conta = x.Conta,
                SubConta = x.SubConta,
                Detalhe1 = x.Detalha1,
                Detalhe2 = x.Detalha2,
                Detalhe3 = x.Detalha3,
                Detalhe4 = x.Detalha4,
                Serie = x.Serie,
                Descricao = x.Descricao,
                Quantidade = x.Quantidade,
                Valor = x.Valor,
                TagXML = new[] { x.TAGXMLn5, x.TAGXMLn4, x.TAGXMLn3, x.TAGXMLn2, x.TAGXMLn1 }.FirstOrDefault(t => !string.IsNullOrWhiteSpace(t)),
                DataCreate = agora
            }).ToList();

            // The delete and the insert run in one transaction, so if either fails the rollback
            // keeps the previous rows, and the exception is rethrown.
            _repositorio.BeginTransaction();
            try
            {
                _repositorio.Deletar(x => x.IdCarteira == idCarteira && x.DataBaseInforme == dataBase);
                _repositorio.AdicionarLista(linhas, false);
                _repositorio.Commit();
                _repositorio.CommitTransaction();
            }
            catch
            {
                _repositorio.RollBackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Monta o informe a partir das linhas gravadas: cada linha, na ordem (Ordem), vai para a próxima
        /// tag de mesmo nome (TagXML) ainda livre, na ordem em que as tags aparecem no informe.
        /// </summary>
        public ArquivoXmlInformeCvmRoot GerarXml(int idCarteira, DateTime dataBase, out string mensagemErro)
        {
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);
            // The portfolio may be null here, which gives a null name and an empty CNPJ. The CNPJ
            // keeps only its digits, so dots, slash and dash are dropped.
            var informe = new ArquivoXmlInformeCvmRoot
            {
                CabecalhoInformeCvm489 = new CabecalhoInformeCvm489
                {
                    DataBase = dataBase.ToString("MM/yyyy"),
                    NomeFundo = carteira?.Nome,
                    CnpjFundo = new string((carteira?.Cnpj ?? string.Empty).Where(char.IsDigit).ToArray())
                },
                ArquivoXmlInformeCvmListaInformacoes = new ArquivoXmlInformeCvmListaInformacoes()
            };

            // A list is used instead of a dictionary because one tag name can occur in several
            // sections, and each occurrence is a separate slot kept in tree order.
            var posicoes = new List<KeyValuePair<string, Action<string>>>();
            MapearTags(informe.ArquivoXmlInformeCvmListaInformacoes, posicoes);

            // Sorting by Ordem makes REC rows claim slots before PAS rows.
            var linhas = ConsultaDados(idCarteira, dataBase).Where(x => !string.IsNullOrEmpty(x.TagXML)).OrderBy(x => x.Ordem).ToList();
            // && binds tighter than ||, so this selects class rows tagged QT_COTAS plus every
            // rentabilidade row, whatever its tag. All of them are kept out of slot matching.
            var classes = linhas.Where(x => x.SubConta == SubContaClasses && x.TagXML == "QT_COTAS" || x.SubConta == SubContaRentabilidade).ToList();
            PreencherClasses(informe.ArquivoXmlInformeCvmListaInformacoes.OutrasInformacoesInformeCvm489, classes);

            var erros = new StringBuilder();
            var usadas = new HashSet<int>();
            foreach (var linha in linhas.Except(classes))
            {
                var indice = -1;
                // A linear search finds the first slot with the same name that is still free. With
                // two slots named X, the first X row fills the first slot, the second fills the
                // second, and a third X row produces an error entry.
                for (var i = 0; i < posicoes.Count && indice < 0; i++)
                    if (posicoes[i].Key == linha.TagXML && !usadas.Contains(i)) indice = i;
                if (indice < 0)
                {
                    erros.Append($"Tag {linha.TagXML} ({linha.Conta} {linha.SubConta}) sem posição no informe; ");
                    continue;
                }
                usadas.Add(indice);
                // Tags starting with QT take Quantidade, and all other tags take Valor.
                var valor = linha.TagXML.StartsWith("QT") ? linha.Quantidade : linha.Valor;
                // A null value becomes 0, written with two decimals and a dot separator: 1234.5
                // becomes "1234.50".
                posicoes[indice].Value((valor ?? 0M).ToString("0.00", CultureInfo.InvariantCulture));
            }

            // The message is empty when every row found a slot.
            mensagemErro = erros.ToString();
            return informe;
        }

        /// <summary>
        /// SubConta must match these texts exactly, including the numbering and accents.
        /// </summary>
        private const string SubContaClasses = "2) Descrição da Série/Classe (separar por classe e série)";
        private const string SubContaRentabilidade = "3) Rentabilidade Apurada no Mês";

        /// <summary>
        /// Cada classe de cota (linhas QT_COTAS e RENT_CLASSE_* do CargaCvmPAS) vira uma entrada das listas
        /// de DESC_SERIE_CLASSE e RENT_MES, sênior ou subordinada como o PDF do informe as separa.
        /// </summary>
        private static void PreencherClasses(OutrasInformacoesInformeCvm489 outras, List<InformeCVM> linhas)
        {
            // Values use the same formatting as the slot values in GerarXml.
            Func<decimal?, string> formatar = v => (v ?? 0M).ToString("0.00", CultureInfo.InvariantCulture);
            var cotas = linhas.Where(x => x.SubConta == SubContaClasses).ToList();
            // Detalhe1 decides the list by exact text, and rows with any other Detalhe1 go into
            // neither list. Each assignment replaces the list rather than appending to it.
            outras.OutrasInformacoesDescricaoClasse.OutrasInformacoesDescricaoClasseSenior = cotas.Where(x => x.Detalhe1 == "Classe Sênior")
                .Select(x => new OutrasInformacoesDescricaoClasseSenior { Serie = x.Serie, Quantidade = formatar(x.Quantidade), Valor = formatar(x.Valor) }).ToList();
            outras.OutrasInformacoesDescricaoClasse.OutrasInformacoesDescricaoClasseSubordinadas = cotas.Where(x => x.Detalhe1 == "Classe Subordinada")
                .Select(x => new OutrasInformacoesDescricaoClasseSubordinadas { Serie = x.Serie, Quantidade = formatar(x.Quantidade), Valor = formatar(x.Valor) }).ToList();
            // Return rows are picked only by tag, so rentabilidade rows with other tags are
            // written nowhere.
            outras.OutrasInformacoesRentabilidadeApurada.OutrasInformacoesRentabilidadeApuradaSenior = linhas.Where(x => x.TagXML == "RENT_CLASSE_SENIOR")
                .Select(x => new OutrasInformacoesRentabilidadeApuradaSenior { Serie = x.Serie, PrApurada = formatar(x.Valor) }).ToList();
            outras.OutrasInformacoesRentabilidadeApurada.OutrasInformacoesRentabilidadeApuradaSubordinada = linhas.Where(x => x.TagXML == "RENT_CLASSE_SUBORD")
                .Select(x => new OutrasInformacoesRentabilidadeApuradaSubordinada { Serie = x.Serie, PrApurada = formatar(x.Valor) }).ToList();
        }

        /// <summary>
        /// Percorre as seções do informe na ordem do XML, criando cada uma, e guarda as tags de texto.
        /// </summary>
        private static void MapearTags(object secao, List<KeyValuePair<string, Action<string>>> posicoes)
        {
            foreach (var propriedade in secao.GetType().GetProperties())
            {
                var elemento = propriedade.GetCustomAttribute<XmlElementAttribute>();
                // Only writable properties marked with XmlElement are visited. Properties that are
                // neither strings nor classes with a parameterless constructor are ignored.
                if (elemento == null || !propriedade.CanWrite) continue;

                if (propriedade.PropertyType == typeof(string))
                {
                    var alvo = secao;
                    // The setter closes over this section instance, so filling the slot later
                    // writes into the exact object that will be serialized.
                    posicoes.Add(new KeyValuePair<string, Action<string>>(elemento.ElementName, v => propriedade.SetValue(alvo, v)));
                }
                else if (propriedade.PropertyType.IsClass && propriedade.PropertyType.GetConstructor(Type.EmptyTypes) != null)
                {
                    // An existing child is reused and a missing one is created and assigned. The
                    // whole tree therefore exists, and all its slots are recorded, before any row
                    // is placed.
                    var filho = propriedade.GetValue(secao) ?? Activator.CreateInstance(propriedade.PropertyType);
                    propriedade.SetValue(secao, filho);
                    MapearTags(filho, posicoes);
                }
            }
        }

        /// <summary>
        /// Returns every stored row for the portfolio and date, unfiltered and unsorted. GerarXml
        /// does the filtering and sorting.
        /// </summary>
        public List<InformeCVM> ConsultaDados(int idCarteira, DateTime dataBase)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira
                       && x.DataBaseInforme == dataBase).ToList();
        }
    }
}
