/*
 * Holds one queried record of 23 string properties on top of BaseConsulta, labelled and positioned
 * by DisplayAttribute with Order running 1 to 23 without gaps. Values are kept as the text
 * assigned, with no parsing or checking here, and every property from IdCarteira to DataPagamento
 * shares its name with CessaoRecPadraoConsulta.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class BaixaRecPadraoConsulta : BaseConsulta
    {

        [Display(Name = "Id", Order = 1)]
        public string? Id { get; set; }

        [Display(Name = "Id Carteira", Order = 2)]
        public string? IdCarteira { get; set; }// Carteira.IdCarteira

        [Display(Name = "Data Importação", Order = 3)]
        public string DataImportacao { get; set; }// Data em que o arquivo está sendo importado
       
        /// <summary>
        /// DataImportacao, CnpjCarteira, NomeCarteira, CpfCnpjSacado, NomeSacado, NumeroDocumento,
        /// DataPagamento, ValorPago and StatusElegibilidade are declared non-nullable; the rest
        /// accept null.
        /// </summary>
        [Display(Name = "CNPJ Carteira", Order = 4)]
        public string CnpjCarteira { get; set; }

        [Display(Name = "Nome Carteira", Order = 5)]
        public string NomeCarteira { get; set; }
       
        [Display(Name = "CPF/CNPJ Cedente", Order = 6)]
        public string? CpfCnpjCedente { get; set; }
        
        [Display(Name = "Nome Cedente", Order = 7)]
        public string? NomeCedente { get; set; }  

        [Display(Name = "CPF/CNPJ Sacado", Order = 8)]
        public string CpfCnpjSacado { get; set; }
       
        [Display(Name = "Nome Sacado", Order = 9)]
        public string NomeSacado{ get; set; }
        
        [Display(Name = "Número Documento", Order = 10)]
        public string NumeroDocumento { get; set; }

        [Display(Name = "Seu Número", Order = 11)]
        public string? SeuNumero { get; set; }

        [Display(Name = "Data Emissão Título", Order = 12)]
        public string? DataEmissaoTitulo{ get; set; }

        [Display(Name = "Data Aquisição Título", Order = 13)]
        public string? DataAquisicaoTitulo { get; set; }

        [Display(Name = "Data Vencimento", Order = 14)]
        public string? DataVencimento { get; set; }
        
        [Display(Name = "Data Pagamento", Order = 15)]
        public string DataPagamento { get; set; }

        /// <summary>
        /// ValorPago is text, so any arithmetic on it needs an explicit conversion first.
        /// </summary>
        [Display(Name = "Valor Pago", Order = 16)]
        public string ValorPago { get; set; } 

        /// <summary>
        /// The property is TipoBaixaDs although its label reads "Tipo Baixa"; code binding by
        /// property name must use TipoBaixaDs.
        /// </summary>
        [Display(Name = "Tipo Baixa", Order = 17)]
        public string? TipoBaixaDs { get; set; }

        [Display(Name = "Status Elegibilidade", Order = 18)]
        public string StatusElegibilidade { get; set; }

        [Display(Name = "Motivos Elegibilidade", Order = 19)]
        public string? MotivosElegibilidade { get; set; }

        /// <summary>
        /// The same four exclusion properties close BaixaBancoBrasilConsulta and
        /// BaixaSelverenConsulta.
        /// </summary>
        [Display(Name = "Data Exclusão", Order = 20)]
        public string? DataExclusao { get; set; }

        [Display(Name = "Usuário Exclusão", Order = 21)]
        public string? UsuarioExclusao { get; set; }

        [Display(Name = "Justificativa Exclusão", Order = 22)]
        public string? JustificativaExclusao { get; set; }

        [Display(Name = "Status Exclusão", Order = 23)]
        public string? StatusExclusao { get; set; }


    }
}
