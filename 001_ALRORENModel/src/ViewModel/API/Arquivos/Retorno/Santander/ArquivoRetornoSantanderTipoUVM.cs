/*
 * Holds one Santander return detail record of type U as settable properties without behavior.
 * Apart from Guid and IdCarteira, every member is a string, so amounts such as ValorPago or
 * ValorLiquido and dates such as DataEfetivacao are never converted or checked here.
 */
using System;

namespace ALROREN.Model.ViewModel.API.Arquivos.Retorno.Santander
{
    public class ArquivoRetornoSantanderTipoUVM
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public string CodigoCompensacao { get; set; }
        public string LoteServico { get; set; }
        public string TipoRegistro { get; set; }
        public string NumeroSequencialRegistroLote { get; set; }
        public string CodigoSegmentoRegistro { get; set; }
        public string Brancos { get; set; }
        public string CodigoMovimento { get; set; }
        public string JurosMultaEncargos { get; set; }
        public string ValorDescontoConcedido { get; set; }
        public string ValorAbatimento { get; set; }
        public string ValorIof { get; set; }
        public string ValorPago { get; set; }
        /// <summary>
        /// ValorLiquido is stored independently of ValorPago and the discount and fee fields, so
        /// nothing recomputes it when they change.
        /// </summary>
        public string ValorLiquido { get; set; }
        public string ValorOutrasDespesas { get; set; }
        public string ValorOutrosCreditos { get; set; }
        public string DataOcorrencia { get; set; }
        public string DataEfetivacao { get; set; }
        public string CodigoOcorrenciaPagador { get; set; }
        public string DataOcorrenciaPagador { get; set; }
        public string ValorOcorrenciaPagador { get; set; }
        public string ComplementoOcorrenciaPagador { get; set; }
        public string CodigoBancoCorrespondente { get; set; }
        public string Brancos2 { get; set; }
    }
}
