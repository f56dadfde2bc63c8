/*
 * Describes a participant record kept in the DemaisParticipantes table and adds read-only display
 * text for its coded fields. Integer codes for person type, participant type, status and size, and
 * the string risk code, are stored as they are. [NotMapped] [JsonIgnore] properties turn these
 * codes into Portuguese labels through the private switch methods at the end, and format dates
 * through DateTimeUtils.ConvertBrazilDate. Those labels are worked out again on every read, so
 * they always follow the stored codes. Lookup names, preformatted amounts and the representative,
 * document and bank account collections are neither persisted nor serialized, and they stay null
 * unless a caller assigns them.
 */
namespace ALROREN.Model.DemaisParticipantes
{
    using ALROREN.Model;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;


    /// <summary>
    /// The Display Name and Order values on the properties give the label and position for each
    /// field. The computed string properties marked [NotMapped] get no table column.
    /// </summary>
    [Table("DemaisParticipantes")]
    public class DemaisParticipantesModel : BaseModel
    {
        [Display(Name = "Guid", Order = 0)]
        public Guid Guid { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Nome", Order = 1)]
        public string Nome { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Tipo Pessoa", Order = 2)]
        public int TipoPessoa { get; set; }

        /// <summary>
        /// Only code 1 gives "Física". Every other value, including the default 0, falls through to
        /// "Jurídica".
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string TipoPessoaString => TipoPessoa == 1 ? "Física" : "Jurídica";


        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Tipo Participante", Order = 2)]
        public int TipoParticipante { get; set; }

        /// <summary>
        /// This is a chained conditional over codes 1 to 5. For example, 4 gives "Gestor", and 0 or
        /// 6 gives an empty string.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string TipoParticipanteString => TipoParticipante == 1 ? "Originador" : TipoParticipante == 2 ? "Consultor" : TipoParticipante == 3 ? "Administrador" : TipoParticipante == 4 ? "Gestor" : TipoParticipante == 5 ? "Custodiante" : "";

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "CPF/CNPJ", Order = 3)]
        public string CpfCnpj { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Código Originador", Order = 4)]
        public string CodigoOriginador { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Data Constituição", Order = 4)]
        public DateTime DataConstituicao { get; set; }

        public DateTime? DataCadastroItem { get; set; }

        public DateTime? DataVencimento { get; set; }

        /// <summary>
        /// The date is compared with the local DateTime.Now on every read, so a record becomes
        /// "Vencido" as time passes without being saved again. When DataVencimento is null, the
        /// lifted comparison is false and the result is an empty string.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataVencimentoString => DataVencimento < DateTime.Now ? "Vencido" : "";

        public int? IdCarteira { get; set; }

        /// <summary>
        /// This is formatted from the stored DateTimeUtils value each time it is read and is never
        /// written to the table or to JSON.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataConstituicaoString => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(DataConstituicao);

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
        /// This is a raw status code. Screens read its label through StatusString, which knows only
        /// codes 1 to 4.
        /// </summary>
        public int Status { get; set; }



        /// <summary>
        /// The label comes from DeParaStatus. For example, Status 2 gives "Aprovado", and 0 gives
        /// an empty string.
        /// </summary>
        [Display(Name = "Status", Order = 15)]
        [NotMapped]
        [JsonIgnore]
        public string StatusString => DeParaStatus(Status);

        [Display(Name = "Observação", Order = 16)]
        public string Observacao { get; set; }

        [Display(Name = "Usuário Cadastro", Order = 17)]
        public string UsuarioCadastro { get; set; }

        [Display(Name = "Data Cadastro", Order = 18)]
        public DateTime DataCadastro { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string DataCadastroString => Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(DataCadastro);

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

        /// <summary>
        /// Only the id is persisted. The matching name in GrupoEconomico has to be set separately.
        /// </summary>
        public int? IdGrupoEconomico { get; set; }

        /// <summary>
        /// This name is not loaded through the table mapping, and nothing in this class derives it
        /// from IdGrupoEconomico.
        /// </summary>
        [Display(Name = "Grupo Econômico", Order = 27)]
        [NotMapped]
        [JsonIgnore]
        public string GrupoEconomico { get; set; }

        /// <summary>
        /// This is the display name for IdCarteira. Like GrupoEconomico, it is not mapped and has
        /// no source in this class.
        /// </summary>
        [Display(Name = "Carteira", Order = 28)]
        [NotMapped]
        [JsonIgnore]
        public string NmCarteira { get; set; }

        [Display(Name = "Limite Crédito", Order = 29)]
        public decimal? LimiteCredito { get; set; }

        [Display(Name = "Porte Cliente", Order = 30)]
        public int PorteCliente { get; set; }

        /// <summary>
        /// The table is chosen by TipoPessoa. For example, with TipoPessoa 1 and PorteCliente 3 the
        /// result is "Mais de 1 a 2 salários mínimos". With TipoPessoa 2 and PorteCliente 3 it is
        /// "Médio", and with PorteCliente 5 it is an empty string.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string PorteClienteFormatada => TipoPessoa == 1 ? DeParaPorteClientePF(PorteCliente) : DeParaPorteClientePJ(PorteCliente);

        [Display(Name = "Risco", Order = 31)]
        public string Risco { get; set; }

        /// <summary>
        /// The match is exact and case-sensitive. "a" or a null Risco reaches the default branch
        /// and gives an empty string.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string RiscoFormatada => DeParaRisco(Risco);

        [Display(Name = "Faturamento Anual", Order = 32)]
        public decimal? FaturamentoAnual { get; set; }

        [Display(Name = "Código CNAB", Order = 33)]
        public string CodigoCNAB { get; set; }

        /// <summary>
        /// This holds preformatted text that a caller sets. Nothing here keeps it in step with
        /// FaturamentoAnual.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string FaturamentoAnualFormatada { get; set; }

        /// <summary>
        /// This holds preformatted text that a caller sets. Nothing here keeps it in step with
        /// LimiteCredito.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string LimiteCreditoString { get; set; }

        /// <summary>
        /// A null DataAlteracao gives an empty string, so ConvertBrazilDate only ever receives a
        /// value.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataAlteracaoString => DataAlteracao.HasValue ? Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertBrazilDate(DataAlteracao.Value) : "";

        /// <summary>
        /// The collections in this block are excluded from both the table mapping and JSON, so they
        /// are null until assigned.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public IEnumerable<RepresentanteDemaisParticipantesModel> Representantes { get; set; }

        [NotMapped]
        [JsonIgnore]
        public IEnumerable<DocumentoDemaisParticipantesModel> Documentos { get; set; }

        [NotMapped]
        [JsonIgnore]
        public IEnumerable<ContaBancariaDemaisParticipantesModel> ContasBancarias { get; set; }

        /// <summary>
        /// This maps status codes 1 to 4 to labels. Any other code gives an empty string.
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
                default:
                    return "";
            }
        }

        /// <summary>
        /// This is the size table used when TipoPessoa is anything but 1. Codes 0 to 4 have labels,
        /// and others give an empty string.
        /// </summary>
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
        /// This is the income-band table used only when TipoPessoa is 1. Codes 0 to 8 have labels,
        /// and others give an empty string.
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
        /// This accepts the letter grades "AA" and "A" to "H" plus the code "01". Any other string,
        /// including null, gives an empty string.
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
