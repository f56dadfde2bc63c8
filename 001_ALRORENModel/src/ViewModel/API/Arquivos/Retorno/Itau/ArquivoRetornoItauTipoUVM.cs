/*
 * Holds one Itau return detail record of type U as settable properties with no logic. Apart from
 * Guid and IdCarteira, everything is a string, so values such as JurosMulta or DataCredito are
 * never parsed here.
 */
using System;

namespace ALROREN.Model.ViewModel.API.Arquivos.Retorno.Itau
{
    public class ArquivoRetornoItauTipoUVM
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public string CodigoBanco { get; set; }
        public string CodigoLote { get; set; }
        public string Registro { get; set; }
        public string NumeroRegistro { get; set; }
        public string Segmento { get; set; }
        public string Brancos { get; set; }
        public string CodigoOcorrencia { get; set; }
        public string JurosMulta { get; set; }
        public string ValorDesconto { get; set; }
        public string ValorAbatimento { get; set; }
        public string ValorIof { get; set; }
        /// <summary>
        /// ValorCreditado and ValorCreditado2 are independent properties, and setting one does not
        /// affect the other.
        /// </summary>
        public string ValorCreditado { get; set; }
        public string ValorCreditado2 { get; set; }
        public string Zeros { get; set; }
        public string DataOcorrencia { get; set; }
        public string DataCredito { get; set; }
        public string OcorrenciaPagador { get; set; }
        public string DataOcorrenciaPagador { get; set; }
        public string ValorOcorrencia { get; set; }
        public string Brancos2 { get; set; }
        public string Zeros2 { get; set; }
        public string Brancos3 { get; set; }
    }
}
