using CA.Atacado;
using ALROREN.Model;
using ClosedXML.Excel;
using Dapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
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
    }

    #region Classes

    /// <summary>
    /// Holds the query results for sacados and cedentes, each with a movement counterpart.
    /// </summary>
    internal class DadosConsultados
    {
        public IEnumerable<BuscaSacadosCedentesModel> DadosSacados { get; set; }

        public IEnumerable<BuscaSacadosCedentesModel> DadosCedentes { get; set; }

        public IEnumerable<BuscaSacadosCedentesModel> DadosSacadosMov { get; set; }

        public IEnumerable<BuscaSacadosCedentesModel> DadosCedenteMov { get; set; }
    }

    /// <summary>
    /// Entry keyed by tronco and tipoCli, suited to HashSet or Distinct deduplication.
    /// </summary>
    internal class ListaClienteUnica
    {
        public string tronco { get; set; }
        public int tipoCli { get; set; }

        public override bool Equals(object obj)
        {
            // Two entries are equal only when both tronco and tipoCli match; a null or
            // non-ListaClienteUnica argument is never equal.
            return (obj as ListaClienteUnica) != null ? (obj as ListaClienteUnica).tronco == this.tronco && (obj as ListaClienteUnica).tipoCli == this.tipoCli : false;
        }

        public override int GetHashCode()
        {
            // Hashes a null tronco like an empty string so it never throws; stays consistent with
            // Equals, since equal entries share both fields.
            return (this.tronco ?? "").GetHashCode() ^ this.tipoCli.GetHashCode();
        }
    }

    /// <summary>
    /// Unlike ListaClienteUnica, keeps default reference equality, so duplicates are not merged.
    /// </summary>
    internal class ListaCliente
    {
        public string tronco { get; set; }
        public int tipoCli { get; set; }
        public DateTime data { get; set; }
    }
    #endregion
}
