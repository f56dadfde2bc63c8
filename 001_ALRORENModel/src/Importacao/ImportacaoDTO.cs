/*
 * Carries an import request as data: the file content in a MemoryStream, its name and type, the
 * portfolio id and user, plus an optional cedente id, settlement date and attachment list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ALROREN.Model.Importacao
{
    public class ImportacaoDTO
    {
        public string Tipo { get; set; }
        /// <summary>
        /// A MemoryStream is held by reference, so any code that reads it shares its position and
        /// disposal with the code that created it.
        /// </summary>
        public MemoryStream Arquivo { get; set; }
        public int IdCarteira { get; set; }
        public string Usuario { get; set; }
        public string NomeArquivo { get; set; }
        /// <summary>
        /// IdCedente and DataBaixa are nullable and can be left empty when a request does not use
        /// them.
        /// </summary>
        public int? IdCedente { get; set; }  
        public DateTime? DataBaixa { get; set; }
        public List<AnexosDTO> Anexos { get; set; }
    }
    public class AnexosDTO
    {
        /// <summary>
        /// Attachment content is held as a string, unlike the main file, which arrives as a stream.
        /// </summary>
        public string ArquivoAnexo { get; set; }
        public string NomeArquivo { get; set; }
    }
}
