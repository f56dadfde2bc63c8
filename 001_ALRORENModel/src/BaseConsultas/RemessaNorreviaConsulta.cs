/*
 * Describes one remittance record as a row for BaseConsulta's table export. Every property is a
 * string whose Display Name is the column header and whose Order places the column, and
 * ObterNomesColunas and ObterValorLinhas both read these.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class RemessaNorreviaConsulta : BaseConsulta
    {
        /// <summary>
        /// The column sequence follows Order, not declaration position. Declaration matters only
        /// between properties with equal Order, where the stable sort keeps the sequence
        /// GetProperties returns.
        /// </summary>
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }
        [Display(Name = "Identificação do Registro", Order = 2)]
        public string IdRegistro { get; set; }
        [Display(Name = "Código do Cedente", Order = 3)]
        public string CodigoCedente { get; set; }
        [Display(Name = "Número de Inscrição Cedente", Order = 4)]
        public string NumeroInscricaoCedente { get; set; }
        [Display(Name = "Código do Banco", Order = 5)]
        public string CodigoBanco { get; set; }
        [Display(Name = "Agência", Order = 6)]
        public string Agencia { get; set; }
        [Display(Name = "Dígito Agência", Order = 7)]
        public string DigitoAgencia { get; set; }
        [Display(Name = "Conta Corrente", Order = 8)]
        public string ContaCorrente { get; set; }
        [Display(Name = "Nome Cedente", Order = 9)]
        public string NomeCedente { get; set; }
        [Display(Name = "Número Título Banco", Order = 10)]
        public string NumeroTituloBanco { get; set; }
        [Display(Name = "Taxa de Cessão", Order = 11)]
        public string TaxaCessao { get; set; }
        [Display(Name = "Chave Identificação do Título", Order = 12)]
        public string ChaveIdTitulo { get; set; }
        [Display(Name = "Status Ativo", Order = 13)]
        public string StatusAtivo { get; set; }
        /// <summary>
        /// Any property with a Display attribute becomes a column, so Branco is exported like the
        /// rest, whatever it holds.
        /// </summary>
        [Display(Name = "Branco", Order = 14)]
        public string Branco { get; set; }
        [Display(Name = "Identificação Ocorrência", Order = 15)]
        public string IdOcorrencia { get; set; }
        [Display(Name = "Número Título", Order = 16)]
        public string NumeroTitulo { get; set; }
        /// <summary>
        /// Dates and amounts are kept as strings, so ToString passes them through unchanged, and a
        /// null value becomes a null cell.
        /// </summary>
        [Display(Name = "Data Vencimento", Order = 17)]
        public string DataVencimento { get; set; }
        [Display(Name = "Valor Presente Título", Order = 18)]
        public string ValorPresenteTitulo { get; set; }
        [Display(Name = "Código Banco de Compensação", Order = 19)]
        public string CodigoBancoCompensacao { get; set; }
        [Display(Name = "Coobrigação Cedente", Order = 20)]
        public string CoobrigacaoCedente { get; set; }
        [Display(Name = "Código Identificação Documento", Order = 21)]
        public string CodigoIdDocumento { get; set; }
        [Display(Name = "Data Emissão Nota Fiscal", Order = 22)]
        public string DataEmissaoNF { get; set; }
        /// <summary>
        /// The header and the property name are separate: renaming a property changes the
        /// ObterNomesPropriedades output but not the header, which comes only from Name.
        /// </summary>
        [Display(Name = "Instrução Protesto", Order = 23)]
        public string InstrutucaoProtesto { get; set; }
        [Display(Name = "Taxa Multa do Boleto", Order = 24)]
        public string TaxaMultaBoleto { get; set; }
        [Display(Name = "Impressão Boleto", Order = 25)]
        public string ImpressaoBoleto { get; set; }
        [Display(Name = "Cobrança Bancaria", Order = 26)]
        public string CobrancaBancaria { get; set; }
        [Display(Name = "Valor Nominal Sacado", Order = 27)]
        public string ValorNominalSacado { get; set; }
        [Display(Name = "Mora Atraso", Order = 28)]
        public string MoraAtraso { get; set; }
        [Display(Name = "Valor do Abatimento", Order = 29)]
        public string ValorAbatimento { get; set; }
        [Display(Name = "Código de Inscrição", Order = 30)]
        public string CodigoInscricao { get; set; }
        [Display(Name = "Número de Inscrição", Order = 31)]
        public string NumeroInscricao { get; set; }
        [Display(Name = "Nome do Sacado", Order = 32)]
        public string NomeSacado { get; set; }
        [Display(Name = "Endereço", Order = 33)]
        public string Endereco { get; set; }
        [Display(Name = "CEP", Order = 34)]
        public string Cep { get; set; }
        [Display(Name = "Nome da Cidade", Order = 35)]
        public string NomeCidade { get; set; }
        [Display(Name = "Sigla UF", Order = 36)]
        public string SiglaUF { get; set; }
        [Display(Name = "CMC7", Order = 37)]
        public string Cmc7 { get; set; }
        [Display(Name = "Lastro do Documento Fiscal", Order = 38)]
        public string LastroDocFiscal { get; set; }
        [Display(Name = "Banco Cobrador", Order = 39)]
        public string BancoCobrador { get; set; }
        [Display(Name = "Conta Cobrança", Order = 40)]
        public string ContaCobranca { get; set; }
        [Display(Name = "Valor do Seguro", Order = 41)]
        public string ValorSeguro { get; set; }
        [Display(Name = "Desconto", Order = 42)]
        public string Desconto { get; set; }
        /// <summary>
        /// Every value here, including CNPJ and birth date, is free text, and nothing in the class
        /// checks its length or format.
        /// </summary>
        [Display(Name = "Cnpj Empresa Consignante", Order = 43)]
        public string CnpjEmpresaConsignante { get; set; }
        [Display(Name = "Data de Nascimento", Order = 44)]
        public string DataNascimento { get; set; }
        [Display(Name = "Número Sequencial do Registro", Order = 45)]
        public string NumeroSequencialRegistro { get; set; }
        [Display(Name = "Status Elegibilidade", Order = 46)]
        public string StatusElegibilidade { get; set; }
        [Display(Name = "Motivos Elegibilidade", Order = 47)]
        public string MotivosElegibilidade { get; set; }
        /// <summary>
        /// Guid at the end of the class also uses Order 48, so it sorts before Orders 49 to 51 even
        /// though it is declared last. The two are placed relative to each other by GetProperties
        /// order.
        /// </summary>
        [Display(Name = "Data Exclusão", Order = 48)]
        public string DataExclusao { get; set; }
        [Display(Name = "Usuário Exclusão", Order = 49)]
        public string UsuarioExclusao { get; set; }
        [Display(Name = "Justificativa Exclusão", Order = 50)]
        public string JustificativaExclusao { get; set; }
        [Display(Name = "Status Exclusão", Order = 51)]
        public string StatusExclusao { get; set; }
        /// <summary>
        /// Exported under the header Token, while ObterNomesPropriedades reports it as Guid, so the
        /// header list and the property-name list differ here.
        /// </summary>
        [Display(Name = "Token", Order = 48)]
        public string Guid { get; set; }
    }
}
