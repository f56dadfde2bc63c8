/*
 * Holds one record's fields as forty-two string properties added to whatever BaseConsulta
 * declares. Each property carries a Display attribute with a Portuguese label and an Order, and
 * the Orders run from 1 to 42 with no gaps or repeats. Code that sorts fields with
 * DisplayAttribute.GetOrder therefore sees them in declaration order. A field inserted in the
 * middle needs every later Order raised by one to keep that sequence. Apart from the attributes,
 * the class has no behaviour: nothing here converts, validates or fills these values.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class BaixaNorreviaConsulta : BaseConsulta
    {
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }
        [Display(Name = "Identificação do Registro", Order = 2)]
        public string IdRegistro { get; set; }
        /// <summary>
        /// The code and the CPF/CNPJ value are held in two separate properties, so code that reads
        /// or writes the document number must set both of them.
        /// </summary>
        [Display(Name = "Código Cpf Cnpj Favorecido", Order = 3)]
        public string CodigoCpfCnpjFavorecido { get; set; }
        [Display(Name = "Cpf Cnpj Favorecido", Order = 4)]
        public string CpfCnpjFavorecido { get; set; }
        /// <summary>
        /// The bank, branch, branch check digit and account are four separate strings, and the
        /// class does not tie them together. A branch and its digit are only checked against each
        /// other if some other code does it.
        /// </summary>
        [Display(Name = "Código Banco", Order = 5)]
        public string CodigoBanco { get; set; }
        [Display(Name = "Agência Reembolso", Order = 6)]
        public string AgenciaReembolso { get; set; }
        [Display(Name = "Dígito Verificador Agência", Order = 7)]
        public string DigitoVerificadorAgencia { get; set; }
        [Display(Name = "Conta Corrente Reembolso", Order = 8)]
        public string ContaCorrenteReembolso { get; set; }
        [Display(Name = "Nome Cedente Reembolso", Order = 9)]
        public string NomeCedenteReembolso { get; set; }
        [Display(Name = "Número Titulo Banco", Order = 10)]
        public string NumeroTituloBanco { get; set; }
        /// <summary>
        /// The label is shown to users exactly as written here. The property name and the label
        /// differ in wording, and code that looks fields up by label must use the label string.
        /// </summary>
        [Display(Name = "Chava Identificação Titulo", Order = 11)]
        public string ChavaIdTitulo { get; set; }
        [Display(Name = "Status Ativo", Order = 12)]
        public string StatusAtivo { get; set; }
        [Display(Name = "Código Carteira", Order = 13)]
        public string CodigoCarteira { get; set; }
        [Display(Name = "Identificação Ocorrência", Order = 14)]
        public string IdOcorrencia { get; set; }
        [Display(Name = "Número Titulo NF Atribuida Cedente", Order = 15)]
        public string NumeroTituloNfAtribuidaCedente { get; set; }
        /// <summary>
        /// Due date, amounts and interest are typed as string, so the class applies no format,
        /// range or numeric check. Leading zeros, empty text or null all pass through as given.
        /// </summary>
        [Display(Name = "Data Vencimento Titulo", Order = 16)]
        public string DataVencimentoTitulo { get; set; }
        [Display(Name = "Valor Efetivo Operação", Order = 17)]
        public string ValorEfetivoOperacao { get; set; }
        [Display(Name = "Código Banco Camara Compensacao", Order = 18)]
        public string CodigoBancoCamaraCompensacao { get; set; }
        [Display(Name = "Pagamento Parcial", Order = 19)]
        public string PagamentoParcial { get; set; }
        [Display(Name = "Código Identificação Documento", Order = 20)]
        public string CodigoIdDocumento { get; set; }
        [Display(Name = "Instritução Cobranca", Order = 21)]
        public string InstritucaoCobranca { get; set; }
        [Display(Name = "Cessionário", Order = 22)]
        public string Cessionario { get; set; }
        [Display(Name = "Identificação Depósito", Order = 23)]
        public string IdDeposito { get; set; }
        [Display(Name = "Valor Nominal", Order = 24)]
        public string ValorNominal { get; set; }
        [Display(Name = "Juros", Order = 25)]
        public string Juros { get; set; }
        [Display(Name = "Valor Abatimento", Order = 26)]
        public string ValorAbatimento { get; set; }
        [Display(Name = "Código Inscrição", Order = 27)]
        public string CodigoInscricao { get; set; }
        [Display(Name = "Cpf Cnpj Sacado", Order = 28)]
        public string CpfCnpjSacado { get; set; }
        [Display(Name = "Nome Sacado", Order = 29)]
        public string NomeSacado { get; set; }
        /// <summary>
        /// The four complementary deposit fields differ only by their numeric suffix and Order (30
        /// to 33). A fifth field would take Order 34 and push the reversal fields down.
        /// </summary>
        [Display(Name = "Identificação Depósito Complementar1", Order = 30)]
        public string IdDepositoComplementar1 { get; set; }
        [Display(Name = "Identificação Depósito Complementar2", Order = 31)]
        public string IdDepositoComplementar2 { get; set; }
        [Display(Name = "Identificação Depósito Complementar3", Order = 32)]
        public string IdDepositoComplementar3 { get; set; }
        [Display(Name = "Identificação Depósito Complementar4", Order = 33)]
        public string IdDepositoComplementar4 { get; set; }
        [Display(Name = "Movimento Estornado", Order = 34)]
        public string MovimentoEstornado { get; set; }
        [Display(Name = "Movimento Estornado Parcial", Order = 35)]
        public string MovimentoEstornadoParcial { get; set; }
        [Display(Name = "Saldo Remanescente", Order = 36)]
        public string SaldoRemanescente { get; set; }
        [Display(Name = "Descrição Tarifa Reembolso", Order = 37)]
        public string DescricaoTarifaReembolso { get; set; }
        /// <summary>
        /// Order 38 closes the fields that make up the record itself. The exclusion fields after it
        /// (39 to 42) are grouped at the end.
        /// </summary>
        [Display(Name = "Número Sequencial do Registro", Order = 38)]
        public string NumeroSequencial { get; set; }
        [Display(Name = "Data Exclusão", Order = 39)]
        public string DataExclusao { get; set; }
        [Display(Name = "Usuário Exclusão", Order = 40)]
        public string UsuarioExclusao { get; set; }
        [Display(Name = "Justificativa Exclusão", Order = 41)]
        public string JustificativaExclusao { get; set; }
        [Display(Name = "Status Exclusão", Order = 42)]
        public string StatusExclusao { get; set; }
    }
}
