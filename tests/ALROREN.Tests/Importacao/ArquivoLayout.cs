using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ALROREN.Model;
using Atlas.Rec.ExternalServices.PAS;
using AtlasRec.Negocio.Helpers;
using Newtonsoft.Json;

namespace ALROREN.Tests.Importacao
{
    /// <summary>
    /// Arquivo de posições fixas no formato de registro de um layout, montado pelos campos que o
    /// barramento devolve para o layout (os mesmos que o leitor do arquivo usa): cada campo do
    /// registro vai na sua posição; os não informados ficam em branco, exceto valores (1.000,00),
    /// datas (a data do arquivo, ddMMyy) e inteiros (1).
    /// </summary>
    internal class ArquivoLayout
    {
        private readonly List<Layout> _campos;
        private readonly StringBuilder _conteudo = new StringBuilder();

        public DateTime Data { get; }

        public ArquivoLayout(string guidLayout, DateTime data)
        {
            var retorno = new BarramentoService().GetLayout(AppSettingsProvider.Get("ClienteControle"), guidLayout, "teste");
            _campos = JsonConvert.DeserializeObject<LayoutRec>(retorno.Content).layoutArquivo;
            Data = data;
        }

        /// <summary>
        /// Um registro do tipo (HEADER ou DETAIL) do registro da classe T; prefixo vai no início da
        /// linha (tipo do registro, banco/lote/segmento) e valores por campo, já no texto do arquivo.
        /// </summary>
        public ArquivoLayout Registro<T>(string tipo, string prefixo, IDictionary<string, string> valores = null)
        {
            var campos = _campos.Where(c => c.Tipo == tipo).ToList();
            var linha = new char[campos.Max(c => c.PosicaoInicio + c.Tamanho)];
            for (var i = 0; i < linha.Length; i++) linha[i] = ' ';

            foreach (var campo in campos)
            {
                string valor;
                if (valores == null || !valores.TryGetValue(campo.NomeCampoClasse, out valor))
                    valor = Padrao(typeof(T).GetProperty(campo.NomeCampoClasse)?.PropertyType, campo.Tamanho);
                Escrever(linha, campo.PosicaoInicio, valor.PadRight(campo.Tamanho).Substring(0, campo.Tamanho));
            }
            Escrever(linha, 0, prefixo);
            _conteudo.Append(linha).Append("\r\n");
            return this;
        }

        public ArquivoLayout Linha(string texto)
        {
            _conteudo.Append(texto).Append("\r\n");
            return this;
        }

        public byte[] Bytes => Encoding.UTF8.GetBytes(_conteudo.ToString());

        public static string Valor(decimal valor, int tamanho = 13) =>
            ((long)(valor * 100)).ToString(CultureInfo.InvariantCulture).PadLeft(tamanho, '0');

        public static string Data6(DateTime data) => data.ToString("ddMMyy");

        private string Padrao(Type tipo, int tamanho)
        {
            if (tipo == typeof(DateTime)) return Data6(Data);
            if (tipo == typeof(decimal)) return Valor(1000m, tamanho);
            if (tipo == typeof(int)) return "1".PadLeft(tamanho, '0');
            return "";
        }

        private static void Escrever(char[] linha, int inicio, string texto)
        {
            for (var i = 0; i < texto.Length && inicio + i < linha.Length; i++)
                linha[inicio + i] = texto[i];
        }
    }
}
