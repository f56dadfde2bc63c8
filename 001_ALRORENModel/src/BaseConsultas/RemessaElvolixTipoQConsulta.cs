/*
 * Describes the columns of a query grid for type Q detail rows. Each property is a text column
 * whose header and position come from its Display Name and Order. Because every value is text,
 * nothing here parses or formats numbers or dates; the grid shows what was stored.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    /// <summary>
    /// One type Q detail row of an Elvolix file as shown in a query grid (columns of
    /// ArquivoRemessaElvolixTipoQ, all as text).
    /// </summary>
    public class RemessaElvolixTipoQConsulta : BaseConsulta
    {
        /// <summary>
        /// Order values run from 1 to 31 without gaps and give the column position; a new column
        /// needs an Order that keeps that sequence.
        /// </summary>
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }

        [Display(Name = "Banco", Order = 2)]
        public string Banco { get; set; }

        [Display(Name = "Lote", Order = 3)]
        public string Lote { get; set; }

        [Display(Name = "Tipo Registro", Order = 4)]
        public string TipoRegistro { get; set; }

        [Display(Name = "Sequencial Detalhe", Order = 5)]
        public string SequencialDetalhe { get; set; }

        [Display(Name = "Identificação Segmento", Order = 6)]
        public string IdentificacaoSeguimento { get; set; }

        /// <summary>
        /// Header texts repeat: Reservado appears here and at Order 22, and Valor Fixo at Orders 8,
        /// 9 and 17. Only the property names and Order tell these columns apart.
        /// </summary>
        [Display(Name = "Reservado", Order = 7)]
        public string Reservado { get; set; }

        [Display(Name = "Valor Fixo", Order = 8)]
        public string ValorFixo { get; set; }

        [Display(Name = "Valor Fixo", Order = 9)]
        public string ValorFixo1 { get; set; }

        [Display(Name = "Cpf Cliente", Order = 10)]
        public string CpfCliente { get; set; }

        [Display(Name = "Nome Cliente", Order = 11)]
        public string NomeCliente { get; set; }

        [Display(Name = "Endereço Cliente", Order = 12)]
        public string EnderecoCliente { get; set; }

        [Display(Name = "Bairro Cliente", Order = 13)]
        public string BairroCliente { get; set; }

        [Display(Name = "Cep Cliente", Order = 14)]
        public string CepCliente { get; set; }

        [Display(Name = "Cidade Cliente", Order = 15)]
        public string CidadeCliente { get; set; }

        [Display(Name = "Uf Cliente", Order = 16)]
        public string UfCliente { get; set; }

        [Display(Name = "Valor Fixo", Order = 17)]
        public string ValorFixo2 { get; set; }

        [Display(Name = "Cnpj Órgão Contrato", Order = 18)]
        public string CnpjOrgaoContrato { get; set; }

        [Display(Name = "Órgão Contrato", Order = 19)]
        public string OrgaoContrato { get; set; }

        /// <summary>
        /// Age and birth date are both text, so the age is shown as stored and is not worked out
        /// from the birth date here.
        /// </summary>
        [Display(Name = "Idade Cliente Data Cessão", Order = 20)]
        public string IdadeClienteDataCessao { get; set; }

        [Display(Name = "Data Nascimento Cliente", Order = 21)]
        public string DataNascimentoCliente { get; set; }

        [Display(Name = "Reservado", Order = 22)]
        public string Reservado2 { get; set; }

        [Display(Name = "Quantidade Parcelas", Order = 23)]
        public string QuantidadeParcelas { get; set; }

        [Display(Name = "Código Contrato", Order = 24)]
        public string CodigoContrato { get; set; }

        [Display(Name = "Código Órgão Contrato", Order = 25)]
        public string CodigoOrgaoContrato { get; set; }

        /// <summary>
        /// The last six columns hold the row's eligibility result and exclusion record.
        /// DataExclusao is text, so it gets no date formatting here.
        /// </summary>
        [Display(Name = "Status Elegibilidade", Order = 26)]
        public string StatusElegibilidade { get; set; }

        [Display(Name = "Motivos Elegibilidade", Order = 27)]
        public string MotivosElegibilidade { get; set; }

        [Display(Name = "Data Exclusão", Order = 28)]
        public string DataExclusao { get; set; }

        [Display(Name = "Usuário Exclusão", Order = 29)]
        public string UsuarioExclusao { get; set; }

        [Display(Name = "Justificativa Exclusão", Order = 30)]
        public string JustificativaExclusao { get; set; }

        [Display(Name = "Status Exclusão", Order = 31)]
        public string StatusExclusao { get; set; }
    }
}
