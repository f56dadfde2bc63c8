/*
 * Plain request object with two string properties, ArquivoBase64 and NomeArquivo, and no behavior.
 */
using System;

namespace ALROREN.Model.ImportacaoXmlAnbima
{
    public class ImportacaoAnbimaRequestDTO
    {
        public String ArquivoBase64{ get; set; }
        public String NomeArquivo { get; set; }
    }
}
