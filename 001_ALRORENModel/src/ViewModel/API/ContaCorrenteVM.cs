/*
 * Holds one bank account entry as settable properties without logic.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class ContaCorrenteVM
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        /// <summary>
        /// Nullable, so an account can exist without this id.
        /// </summary>
        public int? IdContaPas { get; set; }
        public string CodigoBanco { get; set; }
        public string NomeBanco { get; set; }
        public string CodigoAgencia { get; set; }
        public string NomeAgencia { get; set; }
        public string Conta { get; set; }
        public string DigitoConta { get; set; }
        /// <summary>
        /// Flags are strings, not booleans.
        /// </summary>
        public string ContaPrincipal { get; set; }
        public string IntegracaoBaixa { get; set; }
    }
}
