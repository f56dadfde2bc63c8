/*
 * Entity mapping a portfolio's title type to a CVM category code, with an optional document number
 * and an XML tag. CodigoDescricao turns the code into its readable category through a fixed lookup
 * table that ConsultaDeParas builds. The description is computed on every read and is never stored
 * or serialized.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace ALROREN.Model
{
    [Table("DeParaTipoTituloCvm")]
    public class DeParaTipoTituloCvm : BaseModel
    {
        public Guid Guid { get; set; }
        [Required(ErrorMessage = "O campo 'Carteira' é obrigatório")]
        public int IdCarteira { get; set; }
        [Required(ErrorMessage = "O campo 'Tipo Título' é obrigatório")]
        public string TipoTitulo { get; set; }
        [Required(ErrorMessage = "O campo 'Código' é obrigatório")]
        public string Codigo { get; set; }
        public string NumeroDocumento { get; set; }
        /// <summary>
        /// Computed through FazDePara on each access, so it always reflects the current Codigo.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string CodigoDescricao => FazDePara();
        public string TagXml { get; set; }

        /// <summary>
        /// Returns an empty string when Codigo is null or empty. Otherwise it returns the value of
        /// the first entry whose key equals Codigo exactly, so D2 gives Serviços Públicos. An
        /// unknown or differently cased code, such as c1, matches nothing, and FirstOrDefault
        /// returns a default pair whose Value is null.
        /// </summary>
        private string FazDePara()
        {
            return string.IsNullOrEmpty(Codigo) ? string.Empty : ConsultaDeParas().FirstOrDefault(x => x.Key == Codigo).Value;
        }
        /// <summary>
        /// Builds a new dictionary on every call. Keys are case-sensitive codes made of one letter
        /// with an optional digit, and each maps to a category description.
        /// </summary>
        private Dictionary<string, string> ConsultaDeParas()
        {
            return new Dictionary<string, string>
            {
                { "A", "Industrial" },
                { "B", "Mercado Imobiliário" },
                { "C1", "Comercial" },
                { "C2", "Comercial - Varejo" },
                { "C3", "Arrendamento Mercantil" },
                { "D1", "Serviços" },
                { "D2", "Serviços Públicos" },
                { "D3", "Serviços Educacionais" },
                { "D4", "Entretenimento" },
                { "E", "Agronegócio" },
                { "F1", "Crédito Pessoal" },
                { "F2", "Crédito Pessoal Consignado" },
                { "F3", "Crédito Corporativo" },
                { "F4", "Middle Market" },
                { "F5", "Veículos" },
                { "F6", "Carteira Imobiliária - Empresarial" },
                { "F7", "Carteira Imobiliária - Residencial" },
                { "F8", "Financeiro Outros" },
                { "G", "Cartão de Crédito" },
                { "H1", "Factoring - Pessoal" },
                { "H2", "Factoring - Corporativo" },
                { "I1", "Precatórios" },
                { "I2", "Créditos Tributários" },
                { "I3", "Royalties" },
                { "I4", "Setor Público - Outros" },
                { "J", "Ações Judiciais" },
                { "K", "Propriedade Intelectual e Marcas & Patentes" },
            };
        }
    }
}
