/*
 * Holds a Ralrotro settlement header as plain properties: a Guid, the system portfolio id as an
 * int, and the layout fields as strings.
 */
using System;
using System.Data.SqlTypes;


namespace ALROREN.Model.ViewModel.API.Arquivos.Baixa.Ralrotro
{
    /// <summary>
    /// Header of a Ralrotro settlement file, with layout fields and no approval control.
    /// </summary>
    public class ArquivoHeaderBaixaRalrotroVM
    {
        //Informações extras
        public Guid Guid { get; set; }
        /// <summary>
        /// IdCarteira reads 0 until set. The string properties default to null, so an unmapped
        /// layout field reads as null rather than empty.
        /// </summary>
        public int IdCarteira { get; set; }
        //Informações arquivo
        public string LiteralRemessa { get; set; }
        public string CodigoServico { get; set; }
        public string LiteralServico { get; set; }
        public string CodigoOriginador { get; set; }
        public string NomeOriginador { get; set; }
        public string NumeroBanco { get; set; }
        public string NomeBanco { get; set; }
        public string DataGravacaoArquivo { get; set; }
        public string Branco { get; set; }
        public string IdentificacaoSistema { get; set; }
        public string NumeroSequencialArquivo { get; set; }
        public string Branco2 { get; set; }
        public string NumeroSequencialRegistro { get; set; }
        public string NomeArquivo { get; set; }
    }
}
