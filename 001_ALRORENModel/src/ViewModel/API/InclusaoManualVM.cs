/*
 * Holds one manually entered receivable as settable properties without logic. Guid and IdCarteira
 * are typed, and every other field is a string.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class InclusaoManualVM
    {
        public Guid Guid { get; set; }
        public string DataOperacao { get; set; }
        public int IdCarteira { get; set; }
        public string Originador { get; set; }
        public string CnpjOriginador { get; set; }
        public string Cedente { get; set; }
        public string CnpjCedente { get; set; }
        public string Sacado { get; set; }
        public string CnpjSacado { get; set; }
        public string TipoTitulo { get; set; }
        public string SeuNumero { get; set; }
        public string NumeroTitulo { get; set; }
        public string IdentificacaoAdicional { get; set; }
        /// <summary>
        /// ValorNominal, ValorEmissao, ValorAquisicao and TaxaCessao are strings, so entered
        /// amounts and rates are not parsed or range-checked here, and neither are the three dates
        /// that follow.
        /// </summary>
        public string ValorNominal { get; set; }
        public string ValorEmissao { get; set; }
        public string ValorAquisicao { get; set; }
        public string TaxaCessao { get; set; }
        public string DataEmissao { get; set; }
        public string DataAquisicao { get; set; }
        public string DataVencimento { get; set; }
        public string TipoRegistro { get; set; }
        public string NomeArquivo { get; set; }
    }
}
