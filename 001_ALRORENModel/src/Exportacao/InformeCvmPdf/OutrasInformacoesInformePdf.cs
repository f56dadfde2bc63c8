/*
 * Holds PDF-side string models for the other-information part of the informe: a monthly
 * profitability row, a class description row and a cotista count breakdown. Only the cotista class
 * has a mapping constructor. It reads OutrasInformacoesInformeCvm489, taking the totals from
 * OutrasInformacoesNumeroCotistas and the per-investor-type counts from the senior and subordinate
 * description objects. Unlike the monetary models in the other files, no value here goes through
 * ConverterStringValorReal, so all counts are copied verbatim. The other two classes have only
 * setters and a parameterless constructor.
 */
namespace ALROREN.Model.Exportacao.InformeCvmPdf
{
    /// <summary>
    /// Ordem is the only numeric property, while Padding, Descricao and Quantidade are plain text.
    /// Nothing in this class sets or validates them.
    /// </summary>
    public class OutrasInformacoesRentabilidadeApuradaMesInformePdf
    {
        public int Ordem { get; set; }
        public string Padding { get; set; }
        public string Descricao { get; set; }
        public string Quantidade { get; set; }

        public OutrasInformacoesRentabilidadeApuradaMesInformePdf() { }
    }

    /// <summary>
    /// Three string columns (Serie, Descricao, Quantidade) with no mapping constructor, so every
    /// value comes from whatever code assigns the setters.
    /// </summary>
    public class OutrasInformacoesDescricaoClasseInformePdf
    {
        public string Serie { get; set; }
        public string Descricao { get; set; }
        public string Quantidade { get; set; }

        public OutrasInformacoesDescricaoClasseInformePdf() { }
    }

    /// <summary>
    /// Senior and subordinate counts are split into two parallel sets of sixteen investor-type
    /// properties. Each Senior property is paired with a Subordinada property of the same stem.
    /// </summary>
    public class OutrasInformacoesNumeroCotistasInformePdf
    {
        /// <summary>
        /// Filled from QuantidadeTotalCotistas by the mapping constructor.
        /// </summary>
        public string NumeroCotistas { get; set; }


        /// <summary>
        /// The mapping constructor sets this to the literal text "Serie 0" rather than reading it
        /// from the source.
        /// </summary>
        public string DescricaoClasseSenior { get; set; }
        public string QuantidadeClasseSenior { get; set; }


        public string DescricaoClasseSubordinada { get; set; }
        public string QuantidadeClasseSubordinada { get; set; }


        public string PessoaFisicaSenior { get; set; }
        public string PessoaJuridicaSenior { get; set; }
        public string BancoComercialSenior { get; set; }
        public string CorretoraSenior { get; set; }
        public string OutrasPessoasJuridicasSenior { get; set; }
        /// <summary>
        /// Its source is QuantidadeInvestidores, a name that does not match this property, so trace
        /// it by the source name.
        /// </summary>
        public string InvstNaoResidentesSenior { get; set; }

        /// <summary>
        /// Its source is QuantidadePessoaOutrasEntidadeAberta, another case where source and target
        /// names differ.
        /// </summary>
        public string EntidadeAbertaSenior { get; set; }
        public string EntidadeFechadaSenior { get; set; }
        public string RegimeProprioSenior { get; set; }
        public string SociedadeSeguradoraSenior { get; set; }
        public string SociedadeCapitalizacaoSenior { get; set; }
        public string FundosInvestimentosSenior { get; set; }
        public string FundosInvestimentosImobSenior { get; set; }
        public string OutrosFundosSenior { get; set; }
        public string ClubesInvestimentosSenior { get; set; }
        public string OutrosSenior { get; set; }


        /// <summary>
        /// Mirrors the senior set property for property, filled from the ClasseSubordinada
        /// description object.
        /// </summary>
        public string PessoaFisicaSubordinada { get; set; }
        public string PessoaJuridicaSubordinada { get; set; }
        public string BancoComercialSubordinada { get; set; }
        public string CorretoraSubordinada { get; set; }
        public string OutrasPessoasJuridicasSubordinada { get; set; }
        public string InvstNaoResidentesSubordinada { get; set; }

        public string EntidadeAbertaSubordinada { get; set; }
        public string EntidadeFechadaSubordinada { get; set; }
        public string RegimeProprioSubordinada { get; set; }
        public string SociedadeSeguradoraSubordinada { get; set; }
        public string SociedadeCapitalizacaoSubordinada { get; set; }
        public string FundosInvestimentosSubordinada { get; set; }
        public string FundosInvestimentosImobSubordinada { get; set; }
        public string OutrosFundosSubordinada { get; set; }
        public string ClubesInvestimentosSubordinada { get; set; }
        public string OutrosSubordinada { get; set; }

        /// <summary>
        /// Leaves all properties null.
        /// </summary>
        public OutrasInformacoesNumeroCotistasInformePdf() { }

        /// <summary>
        /// Requires outras.OutrasInformacoesNumeroCotistas to be non-null.
        /// OutrasInformacoesNumeroCotistasDescricao and both of its ClasseSenior and
        /// ClasseSubordinada children must also be non-null. None is checked, so a missing one
        /// throws NullReferenceException and no object is returned.
        /// </summary>
        public OutrasInformacoesNumeroCotistasInformePdf(Model.Exportacao.InformeCvm489.OutrasInformacoesInformeCvm489 outras)
        {
            this.NumeroCotistas = outras.OutrasInformacoesNumeroCotistas.QuantidadeTotalCotistas;

            // Both class descriptions get the fixed "Serie 0" whatever the input, so only the
            // quantities vary with the source data.
            this.DescricaoClasseSenior = "Serie 0";
            this.QuantidadeClasseSenior = outras.OutrasInformacoesNumeroCotistas.QuantidadeTotalCotistasSenior;

            this.DescricaoClasseSubordinada = "Serie 0";
            this.QuantidadeClasseSubordinada = outras.OutrasInformacoesNumeroCotistas.QuantidadeTotalCotistasSubordinada;

            // Senior block: sixteen counts are copied one-to-one with no conversion or defaulting,
            // so a null source value stays null in the PDF model.
            this.PessoaFisicaSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadePessoaFisica;
            this.PessoaJuridicaSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadePessoaJuridica;
            this.BancoComercialSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeBancoComercial;
            this.CorretoraSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeCorretora;
            this.OutrasPessoasJuridicasSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeOutrasPessoasJuridicas;
            // Non-resident investors map from QuantidadeInvestidores, not from a property named
            // after them.
            this.InvstNaoResidentesSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeInvestidores;

            // EntidadeAberta takes QuantidadePessoaOutrasEntidadeAberta, and the remaining senior
            // assignments follow a direct stem-to-stem pattern.
            this.EntidadeAbertaSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadePessoaOutrasEntidadeAberta;
            this.EntidadeFechadaSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeEntidadeFechada;
            this.RegimeProprioSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeRegimeProprio;
            this.SociedadeSeguradoraSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeSociedadeSeguradora;
            this.SociedadeCapitalizacaoSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeSociedadeCapitalizacao;
            this.FundosInvestimentosSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeFundosInvestimentoCotas;
            this.FundosInvestimentosImobSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeFundosInvestimentoImobiliario;
            this.OutrosFundosSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeOutrosFundosInvestimentos;
            this.ClubesInvestimentosSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeClubesInvestimento;
            this.OutrosSenior = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSenior.QuantidadeOutros;

            // The subordinate block repeats the senior mapping field for field against
            // ClasseSubordinada. Keeping both blocks in the same order makes a mismatch between
            // them easy to spot.
            this.PessoaFisicaSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadePessoaFisica;
            this.PessoaJuridicaSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadePessoaJuridica;
            this.BancoComercialSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeBancoComercial;
            this.CorretoraSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeCorretora;
            this.OutrasPessoasJuridicasSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeOutrasPessoasJuridicas;
            this.InvstNaoResidentesSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeInvestidores;

            // The same two name mismatches as the senior block apply here, for InvstNaoResidentes
            // and EntidadeAberta.
            this.EntidadeAbertaSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadePessoaOutrasEntidadeAberta;
            this.EntidadeFechadaSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeEntidadeFechada;
            this.RegimeProprioSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeRegimeProprio;
            this.SociedadeSeguradoraSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeSociedadeSeguradora;
            this.SociedadeCapitalizacaoSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeSociedadeCapitalizacao;
            this.FundosInvestimentosSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeFundosInvestimentoCotas;
            this.FundosInvestimentosImobSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeFundosInvestimentoImobiliario;
            this.OutrosFundosSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeOutrosFundosInvestimentos;
            this.ClubesInvestimentosSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeClubesInvestimento;
            this.OutrosSubordinada = outras.OutrasInformacoesNumeroCotistasDescricao.OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada.QuantidadeOutros;
        }
    }
}
