/*
 * Holds a CNAB generation request: originator, account, IdCarteira, CNAB type, Dados as a string
 * and the operation date, which DataOperacaoFormatada renders as ddMMyy.
 */
using System;

namespace ALROREN.Model.GeradorCnab
{
    public class GeradorCnabViewModel
    {
        public int Originador { get; set; }
        public int IdConta { get; set; }
        public int IdCarteira { get; set; }
        public string TipoCnab { get; set; }
        public DateTime DataOperacao { get; set; }
        public string DataOperacaoFormatada => DataOperacao.ToString("ddMMyy");
        public string Dados { get; set; }
    }
}
