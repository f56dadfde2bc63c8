/*
 * Builds the XML document for one carteira on one data base: ExportarArquivo stores the id, date
 * and emission type in fields, checks the settings and clears earlier base data, then assembles
 * the client list, positions and sacado/cedente records that the writer methods read. The
 * XmlWriter lives in the _xml field so the methods that write elements can share it while the
 * export runs. The query wrappers each build the same filter from carteira, date and originador.
 * Small helpers format decimals, maturity bands, CEPs and phone numbers, and helper classes hold
 * the client keys.
 */
using ALROREN.Model;
using ClosedXML.Excel;
using Dapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Transactions;
using static System.Net.Mime.MediaTypeNames;
using static NPOI.HSSF.Util.HSSFColor;
using AtlasRecUtils = Atlas.Rec.Utils;
using System.IO.Compression;
using ClosedXML.Excel.Drawings;

namespace EvraTix
{
    public partial class ExportarBc3040Negocio : IDisposable
    {
        #region Campos da geração

        /// <summary>
        /// Read once, when the instance is created, so every query made through this instance uses
        /// the same connection string.
        /// </summary>
        private readonly string connStr = EvraTix.Helpers.ConnectionStringHelper.GetAtlasRecConnectionString();
        /// <summary>
        /// Held as a field so Dispose can release a writer left open if the export throws before
        /// its using block ends.
        /// </summary>
        private System.Xml.XmlWriter _xml;
        private CarteiraModel _carteira;
        private ConfiguracaoInforme3040 _dadosConfiguracoes;
        private DateTime _dataBase;
        private int _idCarteira;
        private int _tpEmissao;
        private List<ListaCliente> _listaClientes;
        private List<ListaClienteUnica> _listaClientesUnica;
        private List<DadosRecCalculadoModel> _opAbertas;
        private IEnumerable<FaixaPDDModel> _faixaPDDModel;
        private int _contadorCliente;
        private List<ALROREN.Model.Sacado.SacadoModel> _cadSacados;
        private List<ALROREN.Model.Cedente.CedenteModel> _cadCedentes;
        private string _Cliente;

        #endregion

        /// <summary>
        /// Gera o documento 3040 (tpEmissao 1) ou 3042 (os demais) da carteira na data base e devolve o XML.
        /// </summary>
        public byte[] ExportarArquivo(int idCarteira, DateTime dataBase, int tpEmissao)
        {
            // These fields must be set first, because the methods called below read them rather
            // than taking parameters.
            _idCarteira = idCarteira;
            _dataBase = dataBase;
            _tpEmissao = tpEmissao;
            _carteira = ObterCarteira(idCarteira);

            // The de-para mapping is passed on to MontarElementoCli instead of being kept in a
            // field.
            var deParaTipoTitulos = ValidarConfiguracoesIniciais();
            // Existing base rows for this carteira and date are deleted before new data is
            // assembled.
            DeleteInfoBaseBC3040(_idCarteira, _dataBase);

            MontarListaClientes(ConsultarDadosProcessamento());

            // A null Originador becomes 0, and that value is passed to both queries.
            var originador = _carteira.Originador.GetValueOrDefault();
            // Open and settled positions go into one list, and any duplicates between the two
            // results stay in it.
            _opAbertas = ConsultaDadosRecCalculado(_idCarteira, _dataBase, originador)
                .Concat(ConsultaDadosRecCalculadoBaixados(_idCarteira, _dataBase, originador)).ToList();

            // Each business object is disposed right after its query, and records with a null
            // CpfCnpj are dropped.
            using (var sacadoNegocio = new SacadoNegocio())
                _cadSacados = sacadoNegocio.ConsultaTodos().Where(x => x.CpfCnpj != null).ToList();
            using (var cedenteNegocio = new CedenteNegocio())
                _cadCedentes = cedenteNegocio.ConsultaTodos().Where(x => x.CpfCnpj != null).ToList();

            using (var memoria = new System.IO.MemoryStream())
            {
                // UTF8Encoding(false) writes no byte order mark at the start of the output.
                var settings = new System.Xml.XmlWriterSettings { Encoding = new System.Text.UTF8Encoding(false), Indent = true };
                using (_xml = System.Xml.XmlWriter.Create(memoria, settings))
                {
                    _xml.WriteStartDocument();
                    EscreverCabecalhoXML();
                    MontarElementoCli(_listaClientesUnica, _xml, deParaTipoTitulos);
                    // Closes the innermost element still open after MontarElementoCli has written
                    // the client elements.
                    _xml.WriteEndElement();
                    _xml.WriteEndDocument();
                }
                // The using block has already disposed the writer, so it is cleared here and a
                // later Dispose finds nothing to release.
                _xml = null;
                // The array is read after the writer is disposed, so all buffered output has been
                // flushed into the stream.
                return memoria.ToArray();
            }
        }

        #region Consultas

        /// <summary>
        /// Each wrapper creates a fresh PosicaoNegocio for its call and does not dispose it.
        /// </summary>
        private IEnumerable<BuscaSacadosCedentesModel> ConsultaDadosCnpjSacados(int idCarteira, DateTime dataBase, int originador)
        {
            return new PosicaoNegocio().ConsultarCnpjSacadoPosicaoCalculada(new FiltroDadosCalculadosModel { IdCarteira = idCarteira, Data = dataBase, Originador = originador });
        }

        private IEnumerable<BuscaSacadosCedentesModel> ConsultaDadosCnpjSacadosMov(int idCarteira, DateTime dataBase, int originador)
        {
            return new PosicaoNegocio().ConsultarCnpjSacadoMovimento(new FiltroDadosCalculadosModel { IdCarteira = idCarteira, Data = dataBase, Originador = originador });
        }

        private IEnumerable<BuscaSacadosCedentesModel> ConsultaDadosCnpjCedentes(int idCarteira, DateTime dataBase, int originador)
        {
            return new PosicaoNegocio().ConsultarCnpjCedentesPosicaoCalculada(new FiltroDadosCalculadosModel { IdCarteira = idCarteira, Data = dataBase, Originador = originador });
        }

        private IEnumerable<BuscaSacadosCedentesModel> ConsultaDadosCnpjCedentesMov(int idCarteira, DateTime dataBase, int originador)
        {
            return new PosicaoNegocio().ConsultarCnpjCedentesMovimento(new FiltroDadosCalculadosModel { IdCarteira = idCarteira, Data = dataBase, Originador = originador });
        }

        /// <summary>
        /// Gets the tipo de título mapping from DeParaTipoTituloNegocio with no filter applied.
        /// </summary>
        private IEnumerable<DeParaTipoTitulo> ConsultadeParaTipoTitulos()
        {
            return new DeParaTipoTituloNegocio().ListarTodos();
        }

        #endregion

        #region Formatação

        /// <summary>
        /// Valor com n casas decimais e ponto como separador (formato do XML do BC).
        /// </summary>
        private string ConverterDecimalNCasas(decimal valor, int casas)
        {
            // Rounds half away from zero before formatting: 2.345 with 2 casas gives "2.35", and
            // 10 gives "10.00".
            return Math.Round(valor, casas, MidpointRounding.AwayFromZero).ToString("F" + casas, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Faixa de vencimento do 3040 pelos dias entre a data base e o vencimento: 1xx a vencer, 2xx vencidos.
        /// </summary>
        private string DeParaCodigoVencimento(int dias)
        {
            // Zero days falls in "110", and 45 days gives "120". A negative count is overdue, so
            // -20 becomes atraso 20 and maps to "210".
            if (dias >= 0)
            {
                if (dias <= 30) return "110";
                if (dias <= 60) return "120";
                if (dias <= 90) return "130";
                if (dias <= 180) return "140";
                if (dias <= 360) return "150";
                if (dias <= 720) return "160";
                if (dias <= 1080) return "165";
                if (dias <= 1440) return "170";
                if (dias <= 1800) return "175";
                // Anything above 5400 days ahead falls through to "190".
                if (dias <= 5400) return "180";
                return "190";
            }

            var atraso = -dias;
            if (atraso <= 14) return "205";
            if (atraso <= 30) return "210";
            if (atraso <= 60) return "220";
            if (atraso <= 90) return "230";
            if (atraso <= 120) return "240";
            if (atraso <= 150) return "245";
            if (atraso <= 180) return "250";
            if (atraso <= 240) return "255";
            if (atraso <= 300) return "260";
            if (atraso <= 360) return "270";
            if (atraso <= 540) return "280";
            return "290";
        }

        /// <summary>CEP com 8 algarismos, sem máscara.</summary>
        private string LimparCep(string cep)
        {
            // Non-digits are removed and the result is padded on the left: "01310-100" gives
            // "01310100", "123" gives "00000123" and null gives "00000000". Input with more than 8
            // digits is not cut.
            var numeros = new string((cep ?? string.Empty).Where(char.IsDigit).ToArray());
            return numeros.PadLeft(8, '0');
        }

        /// <summary>Telefone só com os algarismos.</summary>
        private string LimparTelefone(string telefone)
        {
            // Null input gives an empty string.
            return new string((telefone ?? string.Empty).Where(char.IsDigit).ToArray());
        }

        #endregion

        public void Dispose()
        {
            _xml?.Dispose();
            // No finalizer is declared here, so suppressing finalization only matters if one
            // exists elsewhere in the class.
            GC.SuppressFinalize(this);
        }
    }

    #region Classes

    /// <summary>
    /// Groups four result sets of the same model type under separate properties.
    /// </summary>
    internal class DadosConsultados
    {
        public IEnumerable<BuscaSacadosCedentesModel> DadosSacados { get; set; }

        public IEnumerable<BuscaSacadosCedentesModel> DadosCedentes { get; set; }

        public IEnumerable<BuscaSacadosCedentesModel> DadosSacadosMov { get; set; }

        public IEnumerable<BuscaSacadosCedentesModel> DadosCedenteMov { get; set; }
    }

    internal class ListaClienteUnica
    {
        public string tronco { get; set; }
        public int tipoCli { get; set; }

        /// <summary>
        /// Two instances are equal when both tronco and tipoCli match, so Distinct and hash sets
        /// keep one entry per pair. Two null troncos count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj as ListaClienteUnica) != null ? (obj as ListaClienteUnica).tronco == this.tronco && (obj as ListaClienteUnica).tipoCli == this.tipoCli : false;
        }

        public override int GetHashCode()
        {
            // A null tronco hashes like an empty string, which keeps the hash consistent with
            // Equals.
            return (this.tronco ?? "").GetHashCode() ^ this.tipoCli.GetHashCode();
        }
    }

    /// <summary>
    /// Equals is not overridden, so two instances with the same tronco, tipoCli and data are still
    /// different objects.
    /// </summary>
    internal class ListaCliente
    {
        public string tronco { get; set; }
        public int tipoCli { get; set; }
        public DateTime data { get; set; }
    }
    #endregion
}
