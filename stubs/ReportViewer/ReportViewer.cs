// Stand-in for Microsoft.Reporting.WebForms (the ReportViewer control and its LocalReport), which no
// registry here serves. It does not read the .rdlc layout: Render("PDF") writes the report's title,
// parameters and one table per data source into a PDF (PDFsharp); Render("EXCELOPENXML"/"Excel")
// writes an XLSX workbook with a sheet of parameters and a sheet per data source (ClosedXML).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public enum ProcessingMode
    {
        Local,
        Remote
    }

    public class ReportViewer : WebControl
    {
        public ProcessingMode ProcessingMode { get; set; }
        public bool SizeToReportContent { get; set; }
        public bool AsyncRendering { get; set; } = true;
        public LocalReport LocalReport { get; } = new LocalReport();

        public override void Dispose()
        {
            LocalReport.Dispose();
            base.Dispose();
        }
    }

    public class ReportParameter
    {
        public ReportParameter() { }

        public ReportParameter(string name) { Name = name; }

        public ReportParameter(string name, string value) : this(name, new[] { value }) { }

        public ReportParameter(string name, string value, bool visible) : this(name, new[] { value }) { Visible = visible; }

        public ReportParameter(string name, string[] values)
        {
            Name = name;
            Values.AddRange(values);
        }

        public string Name { get; set; }
        public StringCollection Values { get; } = new StringCollection();
        public bool Visible { get; set; } = true;
    }

    public class ReportDataSource
    {
        public ReportDataSource() { }

        public ReportDataSource(string name) { Name = name; }

        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public ReportDataSource(string name, DataTable dataSourceValue) : this(name, (object)dataSourceValue) { }

        public ReportDataSource(string name, IEnumerable dataSourceValue) : this(name, (object)dataSourceValue) { }

        public string Name { get; set; }
        public object Value { get; set; }

        /// <summary>The rows as a table: a DataTable as it is, a DataView's table, or one column per
        /// public property of the items of an IEnumerable.</summary>
        internal DataTable ComoTabela()
        {
            switch (Value)
            {
                case DataTable tabela: return tabela;
                case DataView visao: return visao.ToTable();
                case DataSet conjunto when conjunto.Tables.Count > 0: return conjunto.Tables[0];
            }
            var resultado = new DataTable(Name);
            if (!(Value is IEnumerable itens)) return resultado;
            var lista = itens.Cast<object>().Where(i => i != null).ToList();
            var tipo = Value.GetType().GetInterfaces().Concat(new[] { Value.GetType() })
                .Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                .Select(t => t.GetGenericArguments()[0]).FirstOrDefault() ?? lista.FirstOrDefault()?.GetType();
            if (tipo == null) return resultado;
            var propriedades = tipo.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            foreach (var p in propriedades)
                resultado.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? (p.PropertyType.IsValueType || p.PropertyType == typeof(string) ? p.PropertyType : typeof(string)));
            foreach (var item in lista)
                resultado.Rows.Add(propriedades.Select(p =>
                {
                    var valor = p.GetValue(item);
                    return valor == null ? DBNull.Value : resultado.Columns[p.Name].DataType == typeof(string) ? valor.ToString() : valor;
                }).ToArray());
            return resultado;
        }
    }

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        public ReportDataSource this[string name] => this.FirstOrDefault(d => d.Name == name);
    }

    public sealed class Warning
    {
        internal Warning(string code, string message)
        {
            Code = code;
            Message = message;
        }

        public string Code { get; }
        public string Message { get; }
    }

    /// <summary>What a local report and a server report share: parameters and rendering.</summary>
    public abstract class Report
    {
        internal readonly List<ReportParameter> Parametros = new List<ReportParameter>();

        public string DisplayName { get; set; }

        public void SetParameters(ReportParameter parameter) => SetParameters(new[] { parameter });

        /// <summary>A parameter set again replaces its earlier values.</summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            // Any parameter name is accepted here, while Microsoft's control throws when the name
            // is not defined in the report.
            foreach (var p in parameters)
            {
                Parametros.RemoveAll(x => x.Name == p.Name);
                Parametros.Add(p);
            }
        }

        /// <summary>
        /// GetParameters here gives only the parameters set so far, as ReportParameter objects;
        /// Microsoft's LocalReport returns a ReportParameterInfoCollection that describes every
        /// parameter the report defines.
        /// </summary>
        public IList<ReportParameter> GetParameters() => Parametros.AsReadOnly();

        /// <summary>
        /// Refresh does nothing in this stub, while Microsoft's control processes the report again
        /// with its current data.
        /// </summary>
        public virtual void Refresh() { }

        public byte[] Render(string format) => Render(format, null);

        public byte[] Render(string format, string deviceInfo) =>
            Render(format, deviceInfo, out _, out _, out _, out _, out _);

        public abstract byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings);
    }

    public class LocalReport : Report, IDisposable
    {
        public string ReportPath { get; set; }
        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

        public override byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            encoding = null;
            streams = new string[0];
            warnings = new Warning[0];
            // deviceInfo is ignored, every data source is rendered whether or not the layout uses
            // it, and warnings always come back empty.
            var titulo = Titulo();
            var fontes = DataSources.Select(d => (d.Name, d.ComoTabela())).ToList();
            switch ((format ?? "").ToUpperInvariant())
            {
                case "PDF":
                    mimeType = "application/pdf";
                    fileNameExtension = "pdf";
                    return Renderizador.Pdf(titulo, Parametros, fontes);
                // "EXCEL" gives an XLSX workbook here, while Microsoft's control renders the older
                // .xls format (application/vnd.ms-excel).
                case "EXCEL":
                case "EXCELOPENXML":
                    mimeType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    fileNameExtension = "xlsx";
                    return Renderizador.Xlsx(titulo, Parametros, fontes);
                // Formats such as WORD, WORDOPENXML and IMAGE, which Microsoft's control renders,
                // throw NotSupportedException here.
                default:
                    throw new NotSupportedException($"Formato de relatório não suportado: {format}");
            }
        }

        /// <summary>The report's name: DisplayName, else the file name of ReportPath (either slash).</summary>
        private string Titulo()
        {
            if (!string.IsNullOrEmpty(DisplayName)) return DisplayName;
            var nome = (ReportPath ?? "").Split('\\', '/').Last();
            return nome.EndsWith(".rdlc", StringComparison.OrdinalIgnoreCase) ? nome.Substring(0, nome.Length - 5) : nome;
        }

        public void Dispose() { }
    }
}
