/*
 * Entity for a bank account linked to a portfolio. It holds bank, branch and account fields that
 * DataAnnotations validation requires, two integration flags and an optional link to a PAS account
 * id.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace ALROREN.Model
{
    [Table("ContaCorrente")]
    public class ContaCorrente : BaseModel
    {
        public Guid Guid { get; set; }

        /// <summary>
        /// The {0} placeholder is filled with the member name, IdCarteira, because this property
        /// has no DisplayName.
        /// </summary>
        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public int IdCarteira { get; set; }
        /// <summary>
        /// Nullable, so an account can exist with no PAS account link.
        /// </summary>
        public int? IdContaPas { get; set; }
        
        [Required(ErrorMessage = "O campo Código Banco é obrigatório")]
        public string CodigoBanco { get; set; }

        [Required(ErrorMessage = "O campo Nome Banco é obrigatório")]
        public string NomeBanco { get; set; }

        [Required(ErrorMessage = "O campo Código Agência é obrigatório")]
        public string CodigoAgencia { get; set; }

        [Required(ErrorMessage = "O campo Nome Agência é obrigatório")]
        public string NomeAgencia { get; set; }

        [Required(ErrorMessage = "O campo Conta é obrigatório")]
        public string Conta { get; set; }

        [Required(ErrorMessage = "O campo Dígito Conta é obrigatório")]
        public string DigitoConta { get; set; }

        /// <summary>
        /// Labels show ContaPrincipal as Integração Remessa, but the literal error message does not
        /// use that display name.
        /// </summary>
        [DisplayName("Integração Remessa")]
        [Required(ErrorMessage = "O campo Integração Remessa é obrigatório")]
        public bool ContaPrincipal { get; set; }

        [DisplayName("Integração Baixa")]
        [Required(ErrorMessage = "O campo Integração Baixa é obrigatório")]
        public bool IntegracaoBaixa { get; set; }

        /// <summary>
        /// IdContaPasSet is kept only in memory, excluded from both the table and JSON, unlike the
        /// mapped IdContaPas.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public int? IdContaPasSet { get; set; }
    }
}
