/*
 * Defines the Sacado record: stored fields with validation and display metadata, plus read-only
 * computed strings that turn codes, dates and amounts into Portuguese labels. Attributes split the
 * members into groups: NotMapped ones stay out of the table mapping, JsonIgnore ones stay out of
 * JSON, and Display ones carry a name and an Order. ObterNomesColunas reads those Display
 * attributes by reflection to build an ordered list of column headers, so adding, removing or
 * reordering a Display attribute changes that list. The private DeParaX methods back the computed
 * properties and return an empty string for any code they do not know.
 */
using Atlas.Rec.Utils.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;

namespace ALROREN.Model.Sacado
{
    /// <summary>
    /// Binds the class to the table named Sacado for the Data Annotations schema mapping.
    /// </summary>
    [Table("Sacado")]
    public class SacadoModel : BaseModel
    {
        /// <summary>
        /// Order 0 makes "Guid" the first entry returned by ObterNomesColunas.
        /// </summary>
        [Display(Name="Guid",Order = 0)]
        public Guid Guid { get; set; }

        /// <summary>
        /// The {0} in the message is filled with the Display name, giving for example "O campo
        /// 'Nome' é obrigatório".
        /// </summary>
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Nome", Order = 1)]
        public string Nome { get; set; }

        /// <summary>
        /// The inline note maps 1 to a natural person and 2 to a legal entity. On Int32 and
        /// DateTime fields, Required is always satisfied because a value type always holds a value
        /// (0 or DateTime.MinValue).
        /// </summary>
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Tipo Pessoa", Order = 2)]
        public Int32 TipoPessoa { get; set; } //1-F,2-J

        /// <summary>
        /// Any value other than 1, including an unset 0, yields "Jurídica".
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string TipoPessoaString { get => TipoPessoa == 1 ? "Física" : "Jurídica"; }


        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "CPF/CNPJ", Order = 3)]
        public string CpfCnpj { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Data Constituição", Order = 4)]
        public DateTime DataConstituicao { get; set; }

        /// <summary>
        /// Neither date carries a Display attribute, so both are left out of the column list.
        /// </summary>
        public DateTime? DataCadastroItem { get; set; }
        public DateTime? DataVencimento { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string DataVencimentoString { get => DataVencimento != null && DataVencimento<DateTime.Now ? "Vencido" :""; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string DataConstituicaoString { get => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(DataConstituicao); }

        [Display(Name = "CNAE", Order = 5)]
        public string Cnae { get; set; }

        [Display(Name = "CEP", Order = 6)]
        public string Cep { get; set; }

        [Display(Name = "Endereço", Order = 7)]
        public string Endereco { get; set; }

        [Display(Name = "Número", Order = 8)]
        public string Numero { get; set; }

        [Display(Name = "Complemento", Order = 9)]
        public string Complemento { get; set; }

        [Display(Name = "Bairro", Order = 10)]
        public string Bairro { get; set; }

        [Display(Name = "Cidade", Order = 11)]
        public string Cidade { get; set; }

        [Display(Name = "UF", Order = 12)]
        public string UF { get; set; }

        [Display(Name = "País", Order = 13)]
        public string Pais { get; set; }

        [Display(Name = "Atividade Principal", Order = 14)]
        public string AtividadePrincipal { get; set; }

        /// <summary>
        /// Raw status code; it has no Display attribute, so the column list shows only the
        /// StatusString label.
        /// </summary>
        public Int32 Status { get; set; }

        /// <summary>
        /// Unlike the other computed strings, this one has a Display attribute, so
        /// ObterNomesColunas lists "Status" at order 15. It carries no JsonIgnore.
        /// </summary>
        [Display(Name = "Status", Order = 15)]
        public string StatusString { get => DeParaStatus(Status); }

        [Display(Name = "Observação", Order = 16)]
        public string Observacao { get; set; }

        [Display(Name = "Usuário Cadastro", Order = 17)]
        public string UsuarioCadastro { get; set; }

        /// <summary>
        /// Non-nullable, unlike DataAlteracao, so the formatted string below always has a date to
        /// convert.
        /// </summary>
        [Display(Name = "Data Cadastro", Order = 18)]
        public DateTime DataCadastro { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string DataCadastroString { get => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(DataCadastro); }

        [Display(Name = "Usuário Alteração", Order = 19)]
        public string UsuarioAlteracao { get; set; }

        [Display(Name = "Data Alteração", Order = 20)]
        public DateTime? DataAlteracao { get; set; }

        [Display(Name = "Inscrição Estadual Isento", Order = 21)]
        public string InscricaoEstadualIsento { get; set; }

        [Display(Name = "Inscrição Estadual", Order = 22)]
        public string InscricaoEstadual { get; set; }

        [Display(Name = "Inscrição Municipal", Order = 23)]
        public string InscricaoMunicipal { get; set; }

        [Display(Name = "E-mail", Order = 24)]
        public string Email { get; set; }

        [Display(Name = "Porte", Order = 25)]
        public string Porte { get; set; }

        [Display(Name = "Tipo de Sociedade", Order = 26)]
        public string TipoSociedade { get; set; }

        public Int32? IdGrupoEconomico { get; set; }
        public Int32? IdCarteira { get; set; }


        /// <summary>
        /// NotMapped but not JsonIgnore: stays out of the table mapping yet is still written to
        /// JSON. NmCarteira is excluded from both.
        /// </summary>
        [Display(Name = "Grupo Econômico", Order = 27)]
        [NotMapped]
        public string GrupoEconomico { get; set; }

        [Display(Name = "Carteira", Order = 28)]
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public String NmCarteira { get; set; }

        /// <summary>
        /// The meaning of this code depends on TipoPessoa; see PorteClienteFormatada.
        /// </summary>
        [Display(Name = "Porte Cliente", Order = 30)]
        public Int32 PorteCliente { get; set; } //PF ou PJ
        
        /// <summary>
        /// Example: PorteCliente 3 gives "Mais de 1 a 2 salários mínimos" when TipoPessoa is 1, and
        /// "Médio" for any other TipoPessoa.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string PorteClienteFormatada { get => TipoPessoa == 1 ? DeParaPorteClientePF(PorteCliente) : DeParaPorteClientePJ(PorteCliente); }
        
        [Display(Name="Risco", Order = 31)]
        public string Risco { get; set; }
        
        /// <summary>
        /// Order 33 sorts after FaturamentoAnual's 32 even though Regiao is declared first; no
        /// property uses order 29 or 34.
        /// </summary>
        [Display(Name = "Regiao", Order = 33)]
        public int? Regiao { get; set; }
        
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string RiscoFormatada { get => DeParaRisco(Risco); }
        
        [Display(Name = "Faturamento Anual", Order = 32)]
        public decimal? FaturamentoAnual { get; set; }

        [Display(Name = "Limite Crédito", Order = 35)]
        public decimal? LimiteCredito { get; set; }

        [Display(Name = "Tipo Limite Crédito", Order = 36)]
        public Int32 TipoLimiteCredito { get; set; }

        [Display(Name="% Perda Esperada", Order = 37)]
        public decimal? PerdaEsperada { get; set; }

        /// <summary>
        /// "N2" follows the current culture: 1234.5 becomes "1,234.50" under en-US or "1.234,50"
        /// under pt-BR. Null gives "".
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string FaturamentoAnualFormatada { get => FaturamentoAnual.HasValue ? FaturamentoAnual.Value.ToString("N2") : ""; }
         
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string DataAlteracaoString { get => DataAlteracao != null ? DateTimeUtils.ConvertBrazilDate((DateTime)DataAlteracao) : ""; }

        /// <summary>
        /// These three child collections are excluded from both mapping and JSON, and nothing in
        /// this class fills them.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public IEnumerable<RepresentanteSacadoModel> Representantes { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public IEnumerable<DocumentoSacadoModel> Documentos { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public IEnumerable<ContaBancariaSacadoModel> ContasBancarias { get; set; }

        

        /// <summary>
        /// Uses typeof(SacadoModel), not GetType(), so properties added by a subclass are not
        /// listed. Reading DisplayAttribute.Order throws when Order was never set, so every Display
        /// attribute here must assign it. OrderBy is stable, so equal orders keep reflection order.
        /// With the current attributes the list starts "Guid", "Nome", "Tipo Pessoa", "CPF/CNPJ".
        /// </summary>
        public List<string> ObterNomesColunas()
        {
            List<string> lista = new List<string>();
            var properties = typeof(SacadoModel).GetProperties().Select(p => new { p = p, orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault() })
                            .Where(p => p.orderAtribute != null)
                            .OrderBy(p => p.orderAtribute.Order).Select(p => p.p);

            foreach (var prop in properties)
            {
                // Reads the attribute again per property to take its Name; each property has at
                // most one Display attribute.
                var attr = (DisplayAttribute)Attribute.GetCustomAttribute(prop, typeof(DisplayAttribute));
                lista.Add(attr.Name);
            }
            return lista;
        }

        /// <summary>
        /// Codes 1 to 4 map to labels; any other value, including the 0 of a new instance, maps to
        /// "".
        /// </summary>
        private string DeParaStatus(Int32 status)
        {
            switch (status)
            {
                case 1:
                    return "Em Avaliação";
                case 2:
                    return "Aprovado";
                case 3:
                    return "Rejeitado";
                case 4:
                    return "Inativo";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Legal-entity size scale, codes 0 to 4; 0 means unavailable and anything above 4 gives
        /// "".
        /// </summary>
        private string DeParaPorteClientePJ(Int32 porteCliente)
        {
            switch (porteCliente)
            {
                case 0:
                    return "Indisponível";
                case 1:
                    return "Micro";
                case 2:
                    return "Pequeno";
                case 3:
                    return "Médio";
                case 4:
                    return "Grande";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Natural-person income bands, codes 0 to 8; 0 means unavailable and values outside 0 to 8
        /// give "".
        /// </summary>
        private string DeParaPorteClientePF(Int32 porteCliente)
        {
            switch (porteCliente)
            {
                case 0:
                    return "Indisponível";
                case 1:
                    return "Sem rendimento";
                case 2:
                    return "até 1 salário mínimo";
                case 3:
                    return "Mais de 1 a 2 salários mínimos";
                case 4:
                    return "Mais de 2 a 3 salários mínimos";
                case 5:
                    return "Mais de 3 a 5 salários mínimos";
                case 6:
                    return "Mais de 5 a 10 salários mínimos";
                case 7:
                    return "Mais de 10 a 20 salários mínimos";
                case 8:
                    return "Acima de 20 salários mínimos";
                default:
                    return "";
            }
        }
        
        /// <summary>
        /// Matching is exact and case-sensitive: "a" or "A " falls to the default "", as does a
        /// null Risco. "01" is its own code, separate from the letter grades.
        /// </summary>
        private string DeParaRisco(string risco)
        {
            switch (risco)
            {
                case "AA":
                    return "Classificação de risco AA";
                case "A":
                    return "Classificação de risco A";
                case "B":
                    return "Classificação de risco B";
                case "C":
                    return "Classificação de risco C";
                case "D":
                    return "Classificação de risco D";
                case "E":
                    return "Classificação de risco E";
                case "F":
                    return "Classificação de risco F";
                case "G":
                    return "Classificação de risco G";
                case "H":
                    return "Classificação de risco H";
                case "01":
                    return "Classificação de risco default para Fundos Administrados";
                default:
                    return "";
            }
        }
    }
}
