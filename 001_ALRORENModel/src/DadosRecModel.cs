/*
 * Defines two row types on BaseModel: DadosRecModel, mapped to the DadosRec table, and
 * DadosRecCalculadoModel, mapped to DadosRecCalculado. The first keeps a record's raw fields. The
 * second repeats many of them as nullable values and adds rates, PDD figures, currency amounts and
 * status. A region at the end of the second class holds properties that are neither stored nor
 * serialized, so they live only on an in-memory instance.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    /// <summary>
    /// DataVencimento, DataEmissaoTitulo, ValorNominal and ValorPresente are non-nullable here, so
    /// an unset value reads DateTime.MinValue or zero rather than null. The calculated model
    /// declares the same fields nullable.
    /// </summary>
    [Table("DadosRec")]
    public class DadosRecModel : BaseModel
    {
        public string Cnpj { get; set; }
        public string NomeCedente { get; set; }
        public string SeuNumero { get; set; }
        public string NumeroDocumento { get; set; }
        public DateTime DataVencimento { get; set; }
        public decimal ValorNominal { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string NomeSacado { get; set; }
        public decimal ValorPresente { get; set; }
        public string Endereco { get; set; }
        public string CEP { get; set; }
        public string TipoTitulo { get; set; }
        public DateTime DataEmissaoTitulo { get; set; }
        /// <summary>
        /// Coobrigacao is a string here and in DadosRecCalculadoModel but an int in ArquivoBaixa,
        /// so copying between them needs a conversion.
        /// </summary>
        public string Coobrigacao { get; set; }
        public string CpfCnpjCedente { get; set; }
        public string NFE { get; set; }
    }


    /// <summary>
    /// Among the stored properties only DataPos and IdCarteira are non-nullable value types, so
    /// every row carries a position date and a carteira id, defaulting to DateTime.MinValue and
    /// zero when unset.
    /// </summary>
    [Table("DadosRecCalculado")]
    public class DadosRecCalculadoModel : BaseModel
    {
        public DateTime DataPos { get; set; }
        public int IdCarteira { get; set; }
        public string Cnpj { get; set; }
        public string CpfCnpjOriginador { get; set; }
        public string NomeOriginador { get; set; }
        public string CNAE { get; set; }
        public string CpfCnpjCedente { get; set; }
        public string NomeCedente { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string NomeSacado { get; set; }
        public string SeuNumero { get; set; }
        public string NumeroDocumento { get; set; }
        public string TipoNF { get; set; }
        public string NFE { get; set; }
        public string NumeroBanco { get; set; }
        public string Endereco { get; set; }
        public string CEP { get; set; }
        public string TipoTitulo { get; set; }
        public string Coobrigacao { get; set; }
        public DateTime? DataEmissaoTitulo { get; set; }
        public DateTime? DataAquisicaoTitulo { get; set; }
        public DateTime? DataVencimento { get; set; }
        public DateTime? DataPagamento { get; set; }
        public decimal? ValorNominal { get; set; }
        public decimal? ValorAquisicao { get; set; }
        public decimal? ValorPresente { get; set; }
        public int? DiasUteis { get; set; }
        public int? DiasCalculados { get; set; }
        public decimal? ValorPresenteAtualizado { get; set; }
        public decimal? TaxaAACessao { get; set; }
        public decimal? TaxaAARecebivel { get; set; }
        public decimal? TaxaPeriodo { get; set; }
        public decimal? TaxaDia { get; set; }
        public decimal? ValorDiaDcAtualizado { get; set; }
        public int? FaixaPDD { get; set; }
        public decimal? ValorPDD { get; set; }
        public decimal? PDD2682 { get; set; }
        public decimal? PDD489 { get; set; }
        public string NumeroRemessa { get; set; }
        public int? RecebivelImplantado { get; set; }
        public string Justificativa { get; set; }
        /// <summary>
        /// The Moeda amounts are separate columns next to ValorNominal, ValorAquisicao,
        /// ValorPresente and ValorPresenteAtualizado. Nothing in this class derives one set from
        /// the other or from Cotacao.
        /// </summary>
        public decimal? ValorNominalMoeda { get; set; }
        public decimal? ValorAquisicaoMoeda { get; set; }
        public decimal? ValorPresenteMoeda { get; set; }
        public decimal? ValorPresenteAtualizadoMoeda { get; set; }
        public string DsMoeda { get; set; }
        public int? IdMoeda { get; set; }
        public decimal? Cotacao { get; set; }
        public int? TipoSacado { get; set; }
        public string RaizSacado { get; set; }
        public string StatusRecebivel { get; set; }
        public int? IndicePos { get; set; }
        public decimal? PcIndice { get; set; }
        public string ModalidadeOperacao { get; set; }

        #region Adicionados esta versao para ser calculado o resultado 
        /// <summary>
        /// NotMapped keeps each property in this region out of the table mapping, and JsonIgnore
        /// drops it from Newtonsoft serialization. Values set here are therefore lost once the
        /// object is saved and reloaded, or sent as JSON and read back.
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public int TipoCli { get; set; }

        [JsonIgnore]
        [NotMapped]
        public string TroncoCNPJ { get; set; }

        [JsonIgnore]
        [NotMapped]
        public string CpfCnpjUnificado { get; set; }

        [JsonIgnore]
        [NotMapped]
        public string DescricaoRiscoPdd { get; set; }

        [JsonIgnore]
        [NotMapped]
        public string TipoBaixa { get; set; }

        [JsonIgnore]
        [NotMapped]
        public decimal ValorPago { get; set; }

        /// <summary>
        /// Sfn is the only nullable property in the region; the other int and decimal ones read
        /// zero when unset.
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public int? Sfn { get; set; }

        [JsonIgnore]
        [NotMapped]
        public string IPOC { get; set; }

        [JsonIgnore]
        [NotMapped]
        public int CarteiraPrevPerdasBC { get; set; }

        [JsonIgnore]
        [NotMapped]
        public decimal ValorPrevisaoPerdasBC { get; set; }

        [JsonIgnore]
        [NotMapped]
        public decimal LP_Operacao { get; set; }

        [JsonIgnore]
        [NotMapped]
        public int MotivoPerdaBC { get; set; }

        [JsonIgnore]
        [NotMapped]
        public int DiasAtraso { get; set; }
        #endregion
    }

}
