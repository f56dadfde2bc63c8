/*
 * Models two result sets of detail rows as display-ready text columns. RetornoSantanderConsulta
 * and RetornoSantanderTipoUConsulta both derive from BaseConsulta, and
 * RetornoSantanderBaseConsulta bundles one ConsultaHeader of each. Every field is a string, so
 * dates, amounts and codes keep whatever form the producer wrote, and any parsing happens outside
 * these classes. Each property carries a DataAnnotations Display attribute whose Name and Order
 * give the label and position that metadata-aware code can read.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas.RetornoSantander
{
    /// <summary>
    /// Container only: it holds one ConsultaHeader per row class and does no work of its own.
    /// Either property stays null until it is assigned.
    /// </summary>
    public class RetornoSantanderBaseConsulta
    {
        public ConsultaHeader<RetornoSantanderConsulta> DadosDetalhes { get; set; }
        public ConsultaHeader<RetornoSantanderTipoUConsulta> DadosDetalhesTipoU { get; set; }
    }

    /// <summary>
    /// Properties are nullable strings, so an absent field stays null rather than empty. Orders run
    /// from 2 to 30 without gaps, so a new field needs a free Order or the later ones shifted.
    /// </summary>
    public class RetornoSantanderConsulta : BaseConsulta
    {
        [Display(Name = "Código Banco", Order = 2)]
        public string? CodigoBanco { get; set; }

        [Display(Name = "Código Lote", Order = 3)]
        public string? LoteRetorno { get; set; }

        [Display(Name = "Tipo Registro", Order = 4)]
        public string? TipoRegistro { get; set; }

        [Display(Name = "Número Sequencial", Order = 5)]
        public string? NumeroSequencial { get; set; }

        [Display(Name = "Código Segmento", Order = 6)]
        public string? CodigoSegmentoRegistroDetalhe { get; set; }


        /// <summary>
        /// Display names repeat in this class: Brancos appears three times and Dígito Agência
        /// Beneficiário twice. The property names, not the labels, are what tell these columns
        /// apart.
        /// </summary>
        [Display(Name = "Brancos", Order = 7)]
        public string? Brancos { get; set; }


        [Display(Name = "Código Movimento", Order = 8)]
        public string? CodigoMovimento { get; set; }

        [Display(Name = "Agência Beneficiário", Order = 9)]
        public string? AgenciaBeneficiario { get; set; }

        [Display(Name = "Dígito Agência Beneficiário", Order = 10)]
        public string? DigitoAgenciaBeneficiario { get; set; }

        [Display(Name = "Número Conta Corrente", Order = 11)]
        public string? NumeroContaCorrente { get; set; }

        [Display(Name = "Dígito Verificador Conta", Order = 12)]
        public string? DigitoVerificadorConta { get; set; }

        [Display(Name = "Brancos", Order = 13)]
        public string? Brancos2 { get; set; }

        [Display(Name = "Identificação Título Banco", Order = 14)]
        public string? IdentificacaoTituloBanco { get; set; }

        [Display(Name = "Código Carteira", Order = 15)]
        public string? CodigoCarteira { get; set; }

        [Display(Name = "Número Documento Cobrança", Order = 16)]
        public string? NumeroDocCobranca { get; set; }

        /// <summary>
        /// Date kept as text; no format is enforced here, so callers must parse it using the layout
        /// the source uses.
        /// </summary>
        [Display(Name = "Data Vencimento", Order = 17)]
        public string? DataVencimento { get; set; }

        /// <summary>
        /// Amount kept as text as well, with no decimal-point handling in this class.
        /// </summary>
        [Display(Name = "Valor Nominal", Order = 18)]
        public string? ValorNominal { get; set; }

        [Display(Name = "Número Banco Cobrador", Order = 19)]
        public string? NumeroBancoCobrador { get; set; }

        [Display(Name = "Agência Cobradora", Order = 20)]
        public string? AgenciaCobradora { get; set; }

        /// <summary>
        /// Shares its label with DigitoAgenciaBeneficiario at Order 10; the suffix 2 only keeps the
        /// property name unique.
        /// </summary>
        [Display(Name = "Dígito Agência Beneficiário", Order = 21)]
        public string? DigitoAgenciaBeneficiario2 { get; set; }

        [Display(Name = "Identificação Título Empresa", Order = 22)]
        public string? IdentificacaoTituloEmpresa { get; set; }

        [Display(Name = "Código Moeda", Order = 23)]
        public string? CodigoMoeda { get; set; }

        [Display(Name = "Tipo Inscrição Pagador", Order = 24)]
        public string? TipoInscricaoPagador { get; set; }

        [Display(Name = "Número Inscrição Pagador", Order = 25)]
        public string? NumeroInscricaoPagador { get; set; }

        [Display(Name = "Nome Pagador", Order = 26)]
        public string? NomePagador { get; set; }

        [Display(Name = "Conta Cobrança", Order = 27)]
        public string? ContaCobranca { get; set; }

        [Display(Name = "Valor Tarifa/Custas", Order = 28)]
        public string? ValorTarifaCustas { get; set; }

        [Display(Name = "Identificação Rejeicoes", Order = 29)]
        public string? IdentificacaoRejeicoes { get; set; }

        [Display(Name = "Brancos", Order = 30)]
        public string? Brancos3 { get; set; }
    }

    /// <summary>
    /// Properties here are non-nullable strings with no initializer, so they still start as null
    /// and must be set by whatever fills the row. Orders run from 2 to 24 with no gaps.
    /// </summary>
    public class RetornoSantanderTipoUConsulta : BaseConsulta
    {
        [Display(Name = "Código Compensação", Order = 2)]
        public string CodigoCompensacao { get; set; }

        [Display(Name = "Lote Serviço", Order = 3)]
        public string LoteServico { get; set; }

        [Display(Name = "Tipo Registro", Order = 4)]
        public string TipoRegistro { get; set; }

        /// <summary>
        /// The label reads Número Registro while the property is NumeroSequencialRegistroLote. Code
        /// that reads Display metadata shows the label, while binding by name uses the property.
        /// </summary>
        [Display(Name = "Número Registro", Order = 5)]
        public string NumeroSequencialRegistroLote { get; set; }

        [Display(Name = "Código Segmento", Order = 6)]
        public string CodigoSegmentoRegistro { get; set; }

        [Display(Name = "Brancos", Order = 7)]
        public string Brancos { get; set; }

        [Display(Name = "Código Movimento", Order = 8)]
        public string CodigoMovimento { get; set; }

        [Display(Name = "Juros Mora/Multa", Order = 9)]
        public string JurosMultaEncargos { get; set; }

        [Display(Name = "Valor Desconto Concedido", Order = 10)]
        public string ValorDescontoConcedido { get; set; }

        [Display(Name = "Valor Abatimento Concedido", Order = 11)]
        public string ValorAbatimento { get; set; }

        [Display(Name = "Valor IOF Recolhido", Order = 12)]
        public string ValorIof { get; set; }

        [Display(Name = "Valor Pago", Order = 13)]
        public string ValorPago { get; set; }

        [Display(Name = "Valor Líquido", Order = 14)]
        public string ValorLiquido { get; set; }

        [Display(Name = "Valor Outras Despesas", Order = 15)]
        public string ValorOutrasDespesas { get; set; }

        [Display(Name = "Valor Outros Créditos", Order = 16)]
        public string ValorOutrosCreditos { get; set; }

        /// <summary>
        /// Dates in this class are text too, with parsing left to callers.
        /// </summary>
        [Display(Name = "Data Ocorrência", Order = 17)]
        public string DataOcorrencia { get; set; }

        [Display(Name = "Data Efetivação", Order = 18)]
        public string DataEfetivacao { get; set; }

        [Display(Name = "Código Ocorrência Pagador", Order = 19)]
        public string CodigoOcorrenciaPagador { get; set; }

        [Display(Name = "Data Ocorrência Pagador", Order = 20)]
        public string DataOcorrenciaPagador { get; set; }

        [Display(Name = "Valor Ocorrência Pagador", Order = 21)]
        public string ValorOcorrenciaPagador { get; set; }

        [Display(Name = "Complemento Ocorrência Pagador", Order = 22)]
        public string ComplementoOcorrenciaPagador { get; set; }

        [Display(Name = "Código Banco Correspondente", Order = 23)]
        public string CodigoBancoCorrespondente { get; set; }

        [Display(Name = "Brancos", Order = 24)]
        public string Brancos2 { get; set; }
    }
}
