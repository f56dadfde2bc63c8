/*
 * Plain holder for bank account data keyed by a PAS account id, with the same bank fields as
 * ContaCorrente.
 */
namespace ALROREN.Model
{
    public class DadosContaCorrentePAS
    {
        public int IdContaPas { get; set; }
        public string CodigoBanco { get; set; }
        public string NomeBanco { get; set; }
        public string CodigoAgencia { get; set; }
        public string NomeAgencia { get; set; }
        public string Conta { get; set; }
        public string DigitoConta { get; set; }
    }
}
