/*
 * Holds one Elvolix detail row as 52 string properties derived from BaseConsulta, each tagged with
 * a DataAnnotations Display label and Order. RemessaElvolixBaseConsulta carries these rows in its
 * DadosDetalhes header, beside separate row types for TipoQ, TipoR and TipoS. The columns cover
 * bank, batch and record identifiers, branch and account, contract and installment, many
 * fixed-value fields, and a Código Rúbrica column. The shared eligibility and exclusion columns
 * come at the end.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    /// <summary>
    /// One row of an Elvolix receivables file as shown in a query grid. Every column is a string,
    /// so values come through as read and any parsing of dates or amounts happens elsewhere. The
    /// Display Order values run 1 to 52 without gaps; keep them unique and contiguous when adding a
    /// column, since two columns with the same Order have no defined relative position.
    /// </summary>
    public class RemessaElvolixConsulta : BaseConsulta
    {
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
        /// Reservado is the first of five columns labelled "Reservado", at Orders 7, 15, 21, 22 and
        /// 29. They differ only by property name and Order.
        /// </summary>
        [Display(Name = "Reservado", Order = 7)]
        public string Reservado { get; set; }

        /// <summary>
        /// Valor Fixo is the first of nineteen columns labelled "Valor Fixo": ValorFixo at 8,
        /// ValorFixo1 to 3 at 18 to 20, ValorFixo4 and 5 at 30 and 31, and ValorFixo6 to 18 at 33
        /// to 45. The label alone cannot tell them apart.
        /// </summary>
        [Display(Name = "Valor Fixo", Order = 8)]
        public string ValorFixo { get; set; }

        [Display(Name = "Agência", Order = 9)]
        public string Agencia { get; set; }

        [Display(Name = "Dígito Agência", Order = 10)]
        public string DigitaAgencia { get; set; }

        /// <summary>
        /// The blank line between this attribute and Conta does not detach it; the attribute still
        /// applies to the Conta property.
        /// </summary>
        [Display(Name = "Conta", Order = 11)]

        public string Conta { get; set; }
        [Display(Name = "Dígito Conta", Order = 12)]
        public string DigitoConta { get; set; }

        /// <summary>
        /// Conta Repetição and Dígito Conta Repetição are stored independently of Conta and Dígito
        /// Conta, and this class does not keep the copies equal. The same holds for the contract,
        /// installment and branch repetition columns further down.
        /// </summary>
        [Display(Name = "Conta Repetição", Order = 13)]
        public string ContaRepeticao { get; set; }

        [Display(Name = "Dígito Conta Repetição", Order = 14)]
        public string DigitoContaRepeticao { get; set; }

        [Display(Name = "Reservado", Order = 15)]
        public string Reservado2 { get; set; }

        [Display(Name = "Contrato", Order = 16)]
        public string Contrato { get; set; }

        [Display(Name = "Número Parcela", Order = 17)]
        public string NumeroParcela { get; set; }

        [Display(Name = "Valor Fixo", Order = 18)]
        public string ValorFixo1 { get; set; }

        [Display(Name = "Valor Fixo", Order = 19)]
        public string ValorFixo2 { get; set; }

        [Display(Name = "Valor Fixo", Order = 20)]
        public string ValorFixo3 { get; set; }

        [Display(Name = "Reservado", Order = 21)]
        public string Reservado3 { get; set; }


        [Display(Name = "Reservado", Order = 22)]
        public string Reservado4 { get; set; }

        [Display(Name = "Contrato Repetição", Order = 23)]
        public string ContratoRepeticao { get; set; }

        [Display(Name = "Número Contrato Repetição", Order = 24)]
        public string NumeroParcelaRepeticao { get; set; }

        /// <summary>
        /// Data Vencimento Fundo and Data Liberação Contrato at Order 32 are dates held as strings.
        /// Ordering them as text follows character order, not date order, unless they are converted
        /// first.
        /// </summary>
        [Display(Name = "Data Vencimento Fundo", Order = 25)]
        public string DataVencimentoFundo { get; set; }

        [Display(Name = "Valor Parcela", Order = 26)]
        public string ValorParcela { get; set; }

        [Display(Name = "Agência Repetição", Order = 27)]
        public string AgenciaRepeticao { get; set; }

        [Display(Name = "Dígito Agência Repetição", Order = 28)]
        public string DigitoAgenciaRepeticao { get; set; }


        [Display(Name = "Reservado", Order = 29)]
        public string Reservado5 { get; set; }

        [Display(Name = "Valor Fixo", Order = 30)]
        public string ValorFixo4 { get; set; }

        [Display(Name = "Valor Fixo", Order = 31)]
        public string ValorFixo5 { get; set; }

        [Display(Name = "Data Liberação Contrato", Order = 32)]
        public string DataLiberacaoContrato { get; set; }

        [Display(Name = "Valor Fixo", Order = 33)]
        public string ValorFixo6 { get; set; }

        [Display(Name = "Valor Fixo", Order = 34)]
        public string ValorFixo7 { get; set; }

        [Display(Name = "Valor Fixo", Order = 35)]
        public string ValorFixo8 { get; set; }

        [Display(Name = "Valor Fixo", Order = 36)]
        public string ValorFixo9 { get; set; }

        [Display(Name = "Valor Fixo", Order = 37)]
        public string ValorFixo10 { get; set; }

        [Display(Name = "Valor Fixo", Order = 38)]
        public string ValorFixo11 { get; set; }

        [Display(Name = "Valor Fixo", Order = 39)]
        public string ValorFixo12 { get; set; }

        [Display(Name = "Valor Fixo", Order = 40)]
        public string ValorFixo13 { get; set; }

        [Display(Name = "Valor Fixo", Order = 41)]
        public string ValorFixo14 { get; set; }

        [Display(Name = "Valor Fixo", Order = 42)]
        public string ValorFixo15 { get; set; }

        [Display(Name = "Valor Fixo", Order = 43)]
        public string ValorFixo16 { get; set; }

        [Display(Name = "Valor Fixo", Order = 44)]
        public string ValorFixo17 { get; set; }

        [Display(Name = "Valor Fixo", Order = 45)]
        public string ValorFixo18 { get; set; }

        /// <summary>
        /// Código Rúbrica at Order 46 is the last file-specific column. Orders 47 to 52 hold the
        /// eligibility and exclusion columns, whose labels match the other row models.
        /// </summary>
        [Display(Name = "Código Rúbrica", Order = 46)]
        public string CodigoRubrica { get; set; }


        [Display(Name = "Status Elegibilidade", Order = 47)]
        public string StatusElegibilidade { get; set; }

        [Display(Name = "Motivos Elegibilidade", Order = 48)]
        public string MotivosElegibilidade { get; set; }

        [Display(Name = "Data Exclusão", Order = 49)]
        public string DataExclusao { get; set; }

        [Display(Name = "Usuário Exclusão", Order = 50)]
        public string UsuarioExclusao { get; set; }

        [Display(Name = "Justificativa Exclusão", Order = 51)]
        public string JustificativaExclusao { get; set; }

        [Display(Name = "Status Exclusão", Order = 52)]
        public string StatusExclusao { get; set; }
    }
}
