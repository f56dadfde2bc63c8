/*
 * Holds one imported PadraoRec assignment row, tied to its header through IdHeader. It carries the
 * parties, the title values and the eligibility result, along with the text returned from the
 * Registradora. Unlike the PadraoRec settlement row, it has no exclusion fields and no TipoBaixa
 * label.
 */
using System;

namespace ALROREN.Model.Importacao.PadraoRec
{
    public class ArquivoPadraoRecCessao : BaseModel
    {

        #region Properties
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataImportacao { get; set; }
        public string CnpjCarteira { get; set; }
        public string NomeCarteira { get; set; }
        public string CpfCnpjOriginador { get; set; }
        public string NomeOriginador { get; set; }
        public string CpfCnpjCedente { get; set; }
        public string NomeCedente { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string NomeSacado { get; set; }
        public string NumeroDocumento { get; set; }
        public string Endereco { get; set; }
        public string Cep { get; set; }
        public string TipoTitulo { get; set; }
        public string Coobrigacao { get; set; }
        /// <summary>
        /// The four title dates are non-nullable, so an unset date reads DateTime.MinValue.
        /// </summary>
        public DateTime DataEmissaoTitulo { get; set; }
        public DateTime DataAquisicaoTitulo { get; set; }
        public DateTime DataVencimento { get; set; }
        public DateTime DataPagamento { get; set; }
        /// <summary>
        /// ValorNominal and ValorAquisicao are non-nullable decimals that read 0 when unset.
        /// </summary>
        public decimal ValorNominal { get; set; }
        public decimal ValorAquisicao { get; set; }
        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        public int IdHeader { get; set; }
        /// <summary>
        /// RetornoRegistradora and RetornoRegistradoraParcela are plain strings, and nothing in
        /// this class parses them.
        /// </summary>
        public string RetornoRegistradora { get; set; }
        public string RetornoRegistradoraParcela { get; set; }
        /// <summary>
        /// IndicePos, PcIndice, TipoOperacao and TaxaPre are nullable, so null marks a value not
        /// given, distinct from 0.
        /// </summary>
        public int? IndicePos { get; set; }
        public decimal? PcIndice { get; set; }
        public string SeuNumero { get; set; }
        public string ModalidadeOperacao { get; set; }
        public int? TipoOperacao { get; set; }
        /// <summary>
        /// TitulosSubstituidos is one string, not a list, so it is stored as a single value.
        /// </summary>
        public string TitulosSubstituidos { get; set; }
        public string Lastro { get; set; }
        public string InfoComplementar { get; set; }
        public string CriteriosAplicados { get; set; }
        public decimal? TaxaPre { get; set; }
        #endregion
    }
}
