using System;
using System.Data.SqlTypes;


namespace ALROREN.Model.ViewModel.API.Arquivos.Baixa.Elnodor
{
    /// <summary>
    /// Header of a Norrevia settlement file. IdCarteiraImportada is the system portfolio id;
    /// IdCarteira is the string carteira field from the file, and the two must not be confused.
    /// </summary>
    public class ArquivoHeaderBaixaNorreviaVM
    {
        //Informações extras
        public Guid Guid { get; set; }
        public int IdCarteiraImportada { get; set; }
        //Informações arquivo
        public string IdRegistro { get; set; }
        public string IdArquivoRemessa { get; set; }
        public string IdTipoMovimentoExtenso { get; set; }
        public string IdCarteira { get; set; }
        public string IdTipoServico { get; set; }
        public string IdTipoCobranca { get; set; }
        /// <summary>
        /// Filler fields keep layout positions.
        /// </summary>
        public string Filler { get; set; }
        public string Identificacao { get; set; }
        public string NumeroConvenio { get; set; }
        public string IndicadorNecessidadeCalculo { get; set; }
        public string Filler2 { get; set; }
        public string NomeCliente { get; set; }
        public string NumeroBancoCamara { get; set; }
        public string NomeBanco { get; set; }
        public string DataGravacaoArquivo { get; set; }
        /// <summary>
        /// Densidade and LiteralDensidade hold the declared recording density.
        /// </summary>
        public string Densidade { get; set; }
        public string LiteralDensidade { get; set; }
        public string Filler3 { get; set; }
        public string VersaoLayout { get; set; }
        public string CnpjConsultora { get; set; }
        public string Filler4 { get; set; }
        public string Filler5 { get; set; }
        public string Filler6 { get; set; }
        public string NumeroSequencial { get; set; }
        /// <summary>
        /// NomeArquivo and DataImportacao are import metadata, not record fields.
        /// </summary>
        public string NomeArquivo { get; set; }
        public string DataImportacao { get; set; }
    }
}
