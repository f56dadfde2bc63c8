/*
 * Describes one detail record as a string row for BaseConsulta's table export, with Display Name
 * giving each header and Orders 1 to 35 giving the column position.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class RemessaNorreviaLConsulta : BaseConsulta
    {
        /// <summary>
        /// Id is text like every other property, so ObterValorLinhas never has a value type to
        /// convert.
        /// </summary>
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }
        [Display(Name = "Identificação do Registro Detalhe", Order = 2)]
        public string IdResistroDetalhe { get; set; }
        [Display(Name = "Código de Identificação do Documento", Order = 3)]
        public string CodigoIdDocumento { get; set; }
        [Display(Name = "Número Titulo", Order = 4)]
        public string NumeroTitulo { get; set; }
        /// <summary>
        /// Filler, Filler2 and Filler3 all export under the header Filler, so header text alone
        /// does not identify a column; its position from Order does.
        /// </summary>
        [Display(Name = "Filler", Order = 5)]
        public string Filler { get; set; }
        /// <summary>
        /// Values keep whatever text they were set to, and ObterValorLinhas does no number or date
        /// formatting.
        /// </summary>
        [Display(Name = "Valor Nominal", Order = 6)]
        public string ValorNominal { get; set; }
        [Display(Name = "Código de Inscrição", Order = 7)]
        public string CodigoInscricao { get; set; }
        [Display(Name = "Número de Inscrição", Order = 8)]
        public string NumeroInscricao { get; set; }
        [Display(Name = "Nome do Sacado", Order = 9)]
        public string NomeSacado { get; set; }
        [Display(Name = "Endereço Completo", Order = 10)]
        public string EnderecoCompleto { get; set; }
        [Display(Name = "CEP", Order = 11)]
        public string Cep { get; set; }
        [Display(Name = "Nome da Cidade", Order = 12)]
        public string NomeCidade { get; set; }
        [Display(Name = "Sigla do Estado", Order = 13)]
        public string SiglaEstado { get; set; }
        [Display(Name = "Número do Pedido", Order = 14)]
        public string NumeroPedido { get; set; }
        [Display(Name = "Tipo de Lastro", Order = 15)]
        public string TipoLastro { get; set; }
        [Display(Name = "Data de Emissão", Order = 16)]
        public string DataEmissao { get; set; }
        [Display(Name = "Valor Total", Order = 17)]
        public string ValorTotal { get; set; }
        [Display(Name = "Data de Vencimento", Order = 18)]
        public string DataVencimento { get; set; }
        [Display(Name = "Rating Sacado", Order = 19)]
        public string RatingSacado { get; set; }
        [Display(Name = "Código de Verificação da Nota Fiscal", Order = 20)]
        public string CodigoVerificacaoNf { get; set; }
        [Display(Name = "Inscrição Municipal", Order = 21)]
        public string InscricaoMunicipal { get; set; }
        [Display(Name = "Código do Municipio", Order = 22)]
        public string CodigoMunicipio { get; set; }
        /// <summary>
        /// Shares the Filler header with Filler at Order 5, while ObterNomesPropriedades keeps them
        /// apart by property name.
        /// </summary>
        [Display(Name = "Filler", Order = 23)]
        public string Filler2 { get; set; }
        [Display(Name = "Identificação do Cupom", Order = 24)]
        public string IdCupom { get; set; }
        [Display(Name = "Número NotaFiscal", Order = 25)]
        public string NumeroNF { get; set; }
        [Display(Name = "Valor da Nota Fiscal", Order = 26)]
        public string ValorNF { get; set; }
        [Display(Name = "Chave de Acesso", Order = 27)]
        public string ChaveAcesso { get; set; }
        [Display(Name = "Filler", Order = 28)]
        public string Filler3 { get; set; }
        [Display(Name = "Número Sequencial", Order = 29)]
        public string NumeroSequencial { get; set; }
        /// <summary>
        /// The eligibility and exclusion fields close the row at Orders 30 to 35, and this class
        /// has no token column.
        /// </summary>
        [Display(Name = "Status Elegibilidade", Order = 30)]
        public string StatusElegibilidade { get; set; }
        [Display(Name = "Motivos Elegibilidade", Order = 31)]
        public string MotivosElegibilidade { get; set; }
        [Display(Name = "Data Exclusão", Order = 32)]
        public string DataExclusao { get; set; }
        [Display(Name = "Usuário Exclusão", Order = 33)]
        public string UsuarioExclusao { get; set; }
        [Display(Name = "Justificativa Exclusão", Order = 34)]
        public string JustificativaExclusao { get; set; }
        [Display(Name = "Status Exclusão", Order = 35)]
        public string StatusExclusao { get; set; }
    }
}
