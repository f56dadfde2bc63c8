using System.IO;
using System.Linq;
using System.Xml;
using AtlasRec.Negocio.Helpers;

namespace ALROREN.Portal
{
    /// <summary>
    /// Arquivo de configuração do appSetting PathConfig, o mesmo que EvraTix.Criptografia.LerConfig lê:
    /// <code>
    /// &lt;configuration&gt;
    ///   &lt;appSettings&gt;&lt;add key="PAS" value="(criptografado)" /&gt;&lt;add key="BSMapping" value="(criptografado)" /&gt;&lt;/appSettings&gt;
    ///   &lt;ArquivoTXTCotista value="..." /&gt;&lt;ExportacaoPosicaoMovimento value="..." /&gt;&lt;ExportacaoCadastroBradesco value="..." /&gt;
    /// &lt;/configuration&gt;
    /// </code>
    /// </summary>
    public class Util
    {
        private readonly string _caminho = AppSettingsProvider.Get("PathConfig");

        /// <summary>
        /// "PAS|BSMapping" (criptografados), ou vazio quando o arquivo não existe.
        /// </summary>
        public string LerConfig()
        {
            if (string.IsNullOrEmpty(_caminho) || !File.Exists(_caminho))
                return string.Empty;

            return EvraTix.Criptografia.LerConfig();
        }

        /// <summary>
        /// O valor do elemento de posição indice (1 a 3) do arquivo.
        /// </summary>
        public string LerConfig(int indice)
        {
            var doc = new XmlDocument();
            doc.Load(_caminho);

            return doc.DocumentElement.ChildNodes.OfType<XmlElement>().ElementAt(indice).GetAttribute("value");
        }

        public void AtualizarConfig(string pas, string bsMapping, string arquivoTxtCotista, string exportacaoPosicaoMovimento, string exportacaoCadastroBradesco)
        {
            var pasta = Path.GetDirectoryName(Path.GetFullPath(_caminho));
            Directory.CreateDirectory(pasta);

            using (var xml = XmlWriter.Create(_caminho, new XmlWriterSettings { Indent = true }))
            {
                xml.WriteStartElement("configuration");
                xml.WriteStartElement("appSettings");
                Valor(xml, "add", "PAS", pas);
                Valor(xml, "add", "BSMapping", bsMapping);
                xml.WriteEndElement();
                Valor(xml, "ArquivoTXTCotista", null, arquivoTxtCotista);
                Valor(xml, "ExportacaoPosicaoMovimento", null, exportacaoPosicaoMovimento);
                Valor(xml, "ExportacaoCadastroBradesco", null, exportacaoCadastroBradesco);
                xml.WriteEndElement();
            }
        }

        private static void Valor(XmlWriter xml, string elemento, string chave, string valor)
        {
            xml.WriteStartElement(elemento);
            if (chave != null)
                xml.WriteAttributeString("key", chave);
            xml.WriteAttributeString("value", valor ?? string.Empty);
            xml.WriteEndElement();
        }
    }
}
