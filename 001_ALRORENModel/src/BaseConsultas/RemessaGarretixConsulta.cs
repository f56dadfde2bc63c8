/*
 * Defines one row of a RemessaGarretix query result on top of BaseConsulta, with every column held
 * as a string. Each property carries a DisplayAttribute whose Name is the Portuguese column header
 * and whose Order is its position. A consumer that reads these attributes by reflection can build
 * headers and column order from this class alone. The last four properties record an exclusion:
 * its date, user, justification and status.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class RemessaGarretixConsulta : BaseConsulta
    {
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }

        [Display(Name = "Originador", Order = 2)]
        public string Originador { get; set; }

        [Display(Name = "Cedente", Order = 3)]
        public string Cedente { get; set; }

        [Display(Name = "Emissão", Order = 4)]
        public string Emissao { get; set; }

        [Display(Name = "CCB", Order = 5)]
        public string CCB { get; set; }
        
        [Display(Name = "Tipo de CCB", Order = 6)]
        public string TipoCCB { get; set; }

        [Display(Name = "Cliente", Order = 7)]
        public string Cliente { get; set; }

        [Display(Name = "CPF/CNPJ", Order = 8)]
        public string CpfCnpj { get; set; }

        [Display(Name = "Endereço", Order = 9)]
        public string Endereco { get; set; }

        [Display(Name = "CEP", Order = 10)]
        public string Cep { get; set; }

        [Display(Name = "Cidade", Order = 11)]
        public string Cidade { get; set; }

        [Display(Name = "UF", Order = 12)]
        public string Uf { get; set; }

        /// <summary>
        /// Money, rates and counts such as this one are plain strings, so the text is kept exactly
        /// as loaded. Nothing in this class parses, rounds or checks it, and a null or empty value
        /// stays as it is.
        /// </summary>
        [Display(Name = "Valor do Empréstimo", Order = 13)]
        public string ValorEmprestimo { get; set; }

        [Display(Name = "Taxa de Juros (a.m)", Order = 14)]
        public string TaxaJuros { get; set; }

        [Display(Name = "Parcela R$", Order = 15)]
        public string Parcela { get; set; }

        [Display(Name = "Principal R$", Order = 16)]
        public string Principal { get; set; }

        [Display(Name = "Juros R$", Order = 17)]
        public string Juros { get; set; }

        [Display(Name = "IOF R$", Order = 18)]
        public string Iof { get; set; }

        [Display(Name = "Comissão R$", Order = 19)]
        public string Comissao { get; set; }

        [Display(Name = "Total Parcelas", Order = 20)]
        public string TotalParcelas { get; set; }

        /// <summary>
        /// Parcela2 is a separate property from Parcela (Order 15). Its header is "Parcela" without
        /// the "R$" suffix, so in a display the two columns differ only by that suffix.
        /// </summary>
        [Display(Name = "Parcela", Order = 21)]
        public string Parcela2 { get; set; }

        /// <summary>
        /// Dates are text as well, so their format is whatever the source supplied. Any string
        /// comparison or sort on them compares characters, not calendar order.
        /// </summary>
        [Display(Name = "Data de Emissão", Order = 22)]
        public string DataEmissao { get; set; }

        [Display(Name = "Data de Vencimento", Order = 23)]
        public string DataVencimento { get; set; }

        [Display(Name = "Data de Compra CCB", Order = 24)]
        public string DataCompraCCB { get; set; }

        [Display(Name = "Carência", Order = 25)]
        public string Carencia { get; set; }

        [Display(Name = "Taxa Ajustada", Order = 26)]
        public string TaxaAjustada { get; set; }

        [Display(Name = "Informações Adicionais 1", Order = 27)]
        public string InformacoesAdicionais1 { get; set; }

        [Display(Name = "Informações Adicionais 2", Order = 28)]
        public string InformacoesAdicionais2 { get; set; }

        [Display(Name = "Informações Adicionais 3", Order = 29)]
        public string InformacoesAdicionais3 { get; set; }

        [Display(Name = "Id Carteira", Order = 30)]
        public string IdCarteira { get; set; }

        [Display(Name = "Data Importação Arquivo", Order = 31)]
        public string DataImportacao { get; set; }

        /// <summary>
        /// Named Guid but typed string and shown as "Token", so no GUID format is enforced here.
        /// </summary>
        [Display(Name = "Token", Order = 32)]
        public string Guid { get; set; }

        /// <summary>
        /// The exclusion fields close the column order. Because they are strings, a row that was
        /// never excluded simply holds null in all four.
        /// </summary>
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
