/*
 * Defines storage shapes for position data and settings. PosicaoAProcessarModel and
 * DadosRecCalculadoBaixados are table rows with largely the same columns. The second adds payment,
 * fine, interest and loss-reason fields, plus getters that format dates as dd/MM/yyyy and amounts
 * as N2 or N6, returning an empty string for nulls. DadosParametros maps a parameters table with
 * images and integration settings. BuscaSacadosCedentesModel and TotaisPosicao carry no mapping
 * attributes or base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    /// <summary>
    /// Apart from DataPos and IdCarteira, every stored value is nullable, so a row can be saved
    /// with any other field missing; no member has a validation attribute.
    /// </summary>
    [Table("PosicaoAProcessar")]
    public class PosicaoAProcessarModel : BaseModel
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

        public int? TipoSacado { get; set; }

        public string RaizSacado { get; set; }

        public string StatusRecebivel { get; set; }

        public decimal? ValorNominalMoeda { get; set; }

        public decimal? ValorAquisicaoMoeda { get; set; }

        public decimal? ValorPresenteMoeda { get; set; }

        public decimal? ValorPresenteAtualizadoMoeda { get; set; }

        public string DsMoeda { get; set; }

        public int? IdMoeda { get; set; }

        public decimal? Cotacao { get; set; }

        public int? IndicePos { get; set; }

        public decimal? PcIndice { get; set; }

        /// <summary>
        /// TipoCli, TroncoCNPJ and CpfCnpjUnificado have no columns and no JSON output; they exist
        /// only on the instance, and TipoCli and TroncoCNPJ also appear on
        /// BuscaSacadosCedentesModel below.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public int TipoCli { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string TroncoCNPJ { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string CpfCnpjUnificado { get; set; }
    }

    /// <summary>
    /// Shares most columns with PosicaoAProcessarModel, lacking the currency, index, TipoSacado,
    /// RaizSacado, PDD2682 and PDD489 fields. It adds ValorPago, ValorMulta, ValorJuros, TipoBaixa,
    /// InfoComplementar, LP_Operacao and MotivoPerdaBC.
    /// </summary>
    [Table("DadosRecCalculadoBaixados")]
    public class DadosRecCalculadoBaixados : BaseModel
    {
        public DateTime DataPos { get; set; }

        /// <summary>
        /// In the custom pattern, day and month are zero-padded to two digits and the year has
        /// four. The slash is replaced by the current culture's date separator.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string DataPosString { get { return DataPos.ToString("dd/MM/yyyy"); } }
        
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

        /// <summary>
        /// A null date yields an empty string instead of throwing on Value; the same check guards
        /// every nullable String getter in this class.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string DataEmissaoTituloString { get { return !DataEmissaoTitulo.HasValue ? "" : DataEmissaoTitulo.Value.ToString("dd/MM/yyyy"); } }

        public DateTime? DataAquisicaoTitulo { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string DataAquisicaoTituloString { get { return !DataAquisicaoTitulo.HasValue ? "" : DataAquisicaoTitulo.Value.ToString("dd/MM/yyyy"); } }

        public DateTime? DataVencimento { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string DataVencimentoString { get { return !DataVencimento.HasValue ? "" : DataVencimento.Value.ToString("dd/MM/yyyy"); } }

        public DateTime? DataPagamento { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string DataPagamentoString { get { return !DataPagamento.HasValue ? "" : DataPagamento.Value.ToString("dd/MM/yyyy"); } }

        public decimal? ValorNominal { get; set; }

        /// <summary>
        /// N2 rounds to two decimals with culture group separators, for example 1234.5 becomes
        /// 1,234.50 under an English culture or 1.234,50 under pt-BR.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string ValorNominalString { get { return !ValorNominal.HasValue ? "" : ValorNominal.Value.ToString("N2"); } }

        public decimal? ValorAquisicao { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string ValorAquisicaoString { get { return !ValorAquisicao.HasValue ? "" : ValorAquisicao.Value.ToString("N2"); } }

        public decimal? ValorPresente { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string ValorPresenteString { get { return !ValorPresente.HasValue ? "" : ValorPresente.Value.ToString("N2"); } }

        public int? DiasUteis { get; set; }

        public int? DiasCalculados { get; set; }

        public decimal? ValorPresenteAtualizado { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string ValorPresenteAtualizadoString { get { return !ValorPresenteAtualizado.HasValue ? "" : ValorPresenteAtualizado.Value.ToString("N2"); } }

        public decimal? TaxaAACessao { get; set; }

        /// <summary>
        /// Rates use N6, so 0.0123456789 is rounded to six decimals and shown as 0.012346.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string TaxaAACessaoString { get { return !TaxaAACessao.HasValue ? "" : TaxaAACessao.Value.ToString("N6"); } }

        public decimal? TaxaAARecebivel { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string TaxaAARecebivelString { get { return !TaxaAARecebivel.HasValue ? "" : TaxaAARecebivel.Value.ToString("N6"); } }

        public decimal? TaxaPeriodo { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string TaxaPeriodoString { get { return !TaxaPeriodo.HasValue ? "" : TaxaPeriodo.Value.ToString("N6"); } }

        public decimal? TaxaDia { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string TaxaDiaString { get { return !TaxaDia.HasValue ? "" : TaxaDia.Value.ToString("N6"); } }

        public decimal? ValorDiaDcAtualizado { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string ValorDiaDcAtualizadoString { get { return !ValorDiaDcAtualizado.HasValue ? "" : ValorDiaDcAtualizado.Value.ToString("N2"); } }

        /// <summary>
        /// FaixaPDD has no String getter. DescricaoRiscoPdd below is a plain settable property and
        /// is not derived from the band in this class.
        /// </summary>
        public int? FaixaPDD { get; set; }

        public decimal? ValorPDD { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string ValorPDDString { get { return !ValorPDD.HasValue ? "" : ValorPDD.Value.ToString("N2"); } }

        public string NumeroRemessa { get; set; }

        public int? RecebivelImplantado { get; set; }

        public string Justificativa { get; set; }

        public decimal? ValorPago { get; set; }

        public string StatusRecebivel { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string ValorPagoString { get { return !ValorPago.HasValue ? "" : ValorPago.Value.ToString("N2"); } }

        public decimal? ValorMulta { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string ValorMultaString { get { return !ValorMulta.HasValue ? "" : ValorMulta.Value.ToString("N2"); } }
        public decimal? ValorJuros { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string ValorJurosString { get { return !ValorJuros.HasValue ? "" : ValorJuros.Value.ToString("N2"); } }

        public string TipoBaixa { get; set; }

        public string InfoComplementar { get; set; }
        public decimal?  LP_Operacao { get; set; }
        public int? MotivoPerdaBC { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string DescricaoRiscoPdd { get; set; }

        /// <summary>
        /// A null MotivoPerdaBC gives an empty string; otherwise the text comes from
        /// DeParaMotivoBC.
        /// </summary>
        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string MotivoPerdaBCFormatada { get { return !MotivoPerdaBC.HasValue ? "" : DeParaMotivoBC(); } }

        /// <summary>
        /// Turns the loss-reason code into fixed Portuguese text, for example the code of
        /// MotivoPerdaBancoCentral.B yields the remeasurement text. A null code is treated as
        /// SemMotivo and returns an empty string, and so does any number matching none of the four
        /// cases. Being a method, Newtonsoft does not serialize it.
        /// </summary>
        public string DeParaMotivoBC()
        {
            switch (MotivoPerdaBC.GetValueOrDefault((int)MotivoPerdaBancoCentral.SemMotivo))
            {
                case (int)MotivoPerdaBancoCentral.A: return "Perda por abatimento, incluindo deságio em recuperação judicial";
                case (int)MotivoPerdaBancoCentral.B: return "Perda por remensuração de Juros";
                case (int)MotivoPerdaBancoCentral.C: return "Perda por abatimento na liquidação total ou cessão";
                case (int)MotivoPerdaBancoCentral.SemMotivo: return "";
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Logo and ImagemFundo are stored as bytes but skipped in JSON. The other members, including
    /// the integration fields, have no serialization attributes.
    /// </summary>
    [Table("DadosParametros")]
    public class DadosParametros : BaseModel
    {
        public string RazaoSocial { get; set; }

        public string Cnpj { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public Byte[] Logo { get; set; }

        public string Disclaimer { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public Byte[] ImagemFundo { get; set; }

        public decimal PercentualAlerta { get; set; }
        public int PrazoVencimentoSenha { get; set; }
        public string NotificacaoIntegracao { get; set; }
        /// <summary>
        /// Nullable, so a missing setting is distinguishable from an explicit false.
        /// </summary>
        public bool? HabilitarNotificacaoIntegracao { get; set; }
        public string UsuarioIntegracao { get; set; }
        public string PsIntegracao { get; set; }
    }

    /// <summary>
    /// A plain class with no table, no base class and no attributes. Its members mirror the key
    /// fields of the position rows above: debtor and assignor documents, TroncoCNPJ, DataPos and
    /// TipoCli, plus an int Origem.
    /// </summary>
    public class BuscaSacadosCedentesModel
    {
        public string CpfCnpjSacado { get; set; }

        public string CpfCnpjCedente { get; set; }

        public string TroncoCNPJ { get; set; }

        public int Origem { get; set; }
        public DateTime DataPos { get; set; }
        public int TipoCli { get; set; }
    }

    /// <summary>
    /// Holds a single record count and carries no mapping attributes.
    /// </summary>
    public class TotaisPosicao
    {
        public int TotalRegistros { get; set; }
    }
}
