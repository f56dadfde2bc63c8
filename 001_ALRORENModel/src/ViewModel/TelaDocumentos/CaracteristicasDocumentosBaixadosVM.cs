/*
 * Holds one document's detail fields plus display strings derived from its dates and value. Only
 * DataEmissao is nullable, so it alone needs a fallback when formatted.
 */
using System;

namespace ALROREN.Model.ViewModel.TelaDocumentos
{
    public class CaracteristicasDocumentosBaixadosVM
    {
        public int Id { get; set; }
        public int IdCarteira { get; set; }
        public string NomeCedente { get; set; }
        public string CpfCnpjCedente { get; set; }
        public string Sacado { get; set; }
        public string EnderecoSacado { get; set; }
        public string TipoTitulo { get; set; }
        public string NumeroDocumento { get; set; }
        public string SeuNumero { get; set; }
        public DateTime? DataEmissao { get; set; }
        /// <summary>
        /// A missing DataEmissao yields an empty string instead of throwing on .Value.
        /// </summary>
        public string DataEmissaoFormatada => DataEmissao.HasValue ? DataEmissao.Value.ToString("dd/MM/yyyy") : "";
        public DateTime DataVencimentoOriginal { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value formats DateTime's default instead of an empty string.
        /// </summary>
        public string DataVencimentoOriginalFormatada => DataVencimentoOriginal.ToString("dd/MM/yyyy");
        public decimal ValorTitulo { get; set; }
        /// <summary>
        /// N2 gives two decimals with the current culture's separators.
        /// </summary>
        public string ValorTituloFormatada => ValorTitulo.ToString("N2");
        public string Nf { get; set; }  
        public string NFe { get; set; }  
        public string AssinaturaCertificadora { get; set; }
        public string ArquivoEntrada { get; set; }
    }
}
