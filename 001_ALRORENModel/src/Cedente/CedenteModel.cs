/*
 * Describes a Cedente record mapped to the "Cedente" table, with its display labels, validation
 * rules and read-only text views of coded fields. Stored properties carry DisplayAttribute names
 * and orders, and ObterNomesColunas reads them by reflection to build an ordered list of column
 * headings. Computed properties marked NotMapped and JsonIgnore turn numeric or letter codes into
 * Portuguese text through the private DeParaStatus, DeParaPorteClientePF/PJ, DeParaRisco and
 * DeParaStatusIntegracao lookups, and they are neither stored nor serialized. The Representantes,
 * Documentos and ContasBancarias collections are likewise kept out of the table mapping and out of
 * JSON.
 */
using Atlas.Rec.Utils.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace ALROREN.Model.Cedente
{
    [Table("Cedente")]
    public class CedenteModel : BaseModel
    {
        [Display(Name = "Guid", Order = 0)]
        public Guid Guid { get; set; }

        /// <summary>
        /// Required only rejects null or empty values, and ErrorMessage fills {0} with the Display
        /// name, so a missing Nome reports "O campo 'Nome' é obrigatório".
        /// </summary>
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Nome", Order = 1)]
        public string Nome { get; set; }

        /// <summary>
        /// An int is never null, so Required accepts any value here, including 0. TipoPessoaString
        /// and PorteClienteFormatada treat 1 as Física and every other value as Jurídica.
        /// </summary>
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Tipo Pessoa", Order = 2)]
        public int TipoPessoa { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "CPF/CNPJ", Order = 3)]
        public string CpfCnpj { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Data Constituição", Order = 4)]
        public DateTime DataConstituicao { get; set; }

        public DateTime? DataCadastroItem { get; set; }
        public DateTime? DataVencimento { get; set; }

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
        /// This numeric code has no Display attribute, so ObterNomesColunas skips it. Its text
        /// form, StatusString, fills the "Status" column at Order 15 instead.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Orders 27 and 28 place these after TipoSociedade (26) in the column list, even though
        /// they are declared earlier. As NotMapped properties, they are not filled from this table
        /// row.
        /// </summary>
        [Display(Name = "Grupo Econômico", Order = 27)]
        [NotMapped]
        [JsonIgnore]
        public string GrupoEconomico { get; set; }

        [Display(Name = "Carteira", Order = 28)]
        [NotMapped]
        [JsonIgnore]
        public string NmCarteira { get; set; }

        /// <summary>
        /// Codes outside 1–5 produce an empty string, so Status 0 shows as "".
        /// </summary>
        [Display(Name = "Status", Order = 15)]
        [NotMapped]
        [JsonIgnore]
        public string StatusString => DeParaStatus(Status);

        [Display(Name = "Observação", Order = 16)]
        public string Observacao { get; set; }

        /// <summary>
        /// TipoPessoa 1 gives "Física", and 2, 0 or any other value gives "Jurídica". It has no
        /// Display attribute, so it is not listed as a column.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string TipoPessoaString => TipoPessoa == 1 ? "Física" : "Jurídica";

        /// <summary>
        /// The comparison is against the current local time including the hour, so a due date of
        /// today at 00:00 already reads "Vencido" later that day. A null DataVencimento makes the
        /// lifted comparison false and yields "".
        /// </summary>
        [NotMapped, JsonIgnore]
        public string DataVencimentoString => DataVencimento < DateTime.Now ? "Vencido" : "";

        [NotMapped, JsonIgnore]
        public string DataConstituicaoString => DateTimeUtils.ConvertBrazilDate(DataConstituicao);

        [Display(Name = "Limite Crédito", Order = 29)]
        public decimal? LimiteCredito { get; set; }

        [Display(Name = "Porte Cliente", Order = 30)]
        public int PorteCliente { get; set; }

        [Display(Name = "Risco", Order = 31)]
        public string Risco { get; set; }

        [Display(Name = "Regiao", Order = 33)]
        public int? Regiao { get; set; }

        [Display(Name = "Faturamento Anual", Order = 32)]
        public decimal? FaturamentoAnual { get; set; }

        public int? Sfn { get; set; }

        public int? StatusRegistradoraId { get; set; }

        /// <summary>
        /// Only StatusRegistradoraId 1 reads "Integrado"; null or any other value reads "Não
        /// Integrado".
        /// </summary>
        [NotMapped, JsonIgnore]
        public string StatusRegistradoraIdFormatada => DeParaStatusIntegracao();

        /// <summary>
        /// The lookup is chosen by TipoPessoa. TipoPessoa 1 with PorteCliente 3 gives "Mais de 1 a
        /// 2 salários mínimos", while TipoPessoa 2 with PorteCliente 3 gives "Médio". Values
        /// outside either table give "".
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string PorteClienteFormatada => TipoPessoa == 1 ? DeParaPorteClientePF(PorteCliente) : DeParaPorteClientePJ(PorteCliente);

        [NotMapped]
        [JsonIgnore]
        public string RiscoFormatada => DeParaRisco(Risco);

        /// <summary>
        /// N2 uses the current culture with two decimals, so 1234567.5 becomes "1.234.567,50" under
        /// pt-BR or "1,234,567.50" under en-US. A null value gives "".
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string FaturamentoAnualFormatada => FaturamentoAnual.HasValue ? FaturamentoAnual.Value.ToString("N2") : "";

        [Display(Name = "Usuário Cadastro", Order = 17)]
        public string UsuarioCadastro { get; set; }

        [Display(Name = "Data Cadastro", Order = 18)]
        public DateTime DataCadastro { get; set; }

        [NotMapped, JsonIgnore]
        public string DataCadastroString => DateTimeUtils.ConvertBrazilDate(DataCadastro);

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

        public int? IdGrupoEconomico { get; set; }
        public int? IdCarteira { get; set; }

        [NotMapped, JsonIgnore]
        public string DataAlteracaoString => DataAlteracao.HasValue ? DateTimeUtils.ConvertBrazilDate(DataAlteracao.Value) : "";
        /// <summary>
        /// These related records are kept off the table mapping and out of JSON, and they stay null
        /// unless assigned.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public IEnumerable<RepresentanteCedenteModel> Representantes { get; set; }
        [NotMapped]
        [JsonIgnore]
        public IEnumerable<DocumentoCedenteModel> Documentos { get; set; }
        [NotMapped]
        [JsonIgnore]
        public IEnumerable<ContaBancariaCedenteModel> ContasBancarias { get; set; }

        /// <summary>
        /// Returns the Display names of CedenteModel properties in ascending Order, for example
        /// "Guid", "Nome", "Tipo Pessoa", "CPF/CNPJ", ending with "Regiao" at 33. Properties
        /// without a DisplayAttribute, such as Status, Sfn and TipoPessoaString, are skipped. It
        /// reflects on typeof(CedenteModel), not the runtime type, so a derived instance gets the
        /// same list.
        /// </summary>
        public List<string> ObterNomesColunas()
        {
            var list = new List<string>();
            var props = typeof(CedenteModel)
                    .GetProperties()
                    .Select(p => new { p, orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault() })
                    .Where(p => p.orderAtribute != null)
                    .OrderBy(p => p.orderAtribute.Order)
                    .Select(p => p.p);

            foreach (var p in props)
            {
                // The list receives the attribute's Name, which is the heading text, not the
                // property name.
                var attribute = (DisplayAttribute)Attribute.GetCustomAttribute(p, typeof(DisplayAttribute));
                list.Add(attribute.Name);
            }

            return list;
        }

        /// <summary>
        /// Maps the stored status code to its label. Unknown codes map to an empty string rather
        /// than throwing.
        /// </summary>
        private string DeParaStatus(int status)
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
                case 5:
                    return "Em preenchimento";
                default:
                    return "";
            }
        }

        private string DeParaPorteClientePJ(int porteCliente)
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
        /// These are income brackets for pessoa física, codes 0 to 8; the PJ table above covers
        /// company size, codes 0 to 4.
        /// </summary>
        private string DeParaPorteClientePF(int porteCliente)
        {
            switch (porteCliente)
            {
                case 0:
                    return "Indisponível";
                case 1:
                    return "Sem rendimento";
                case 2:
                    return "Até 1 salário mínimo";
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
        /// Codes AA, A through H, and "01" each get their own label. Null or any other string falls
        /// to the default "Classificação de Risco A", so "Z" shows as risk A.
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
                    return "Classificação de Risco A";
            }
        }

        /// <summary>
        /// The switch runs on the nullable property directly, so a null value matches no case and
        /// reaches default.
        /// </summary>
        private string DeParaStatusIntegracao()
        {
            switch (StatusRegistradoraId)
            {
                case 1:
                    return "Integrado";
                default:
                    return "Não Integrado";
            }
        }
    }
}
