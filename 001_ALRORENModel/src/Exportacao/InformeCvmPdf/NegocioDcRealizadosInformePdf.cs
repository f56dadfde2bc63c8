/*
 * Flattens one month's realized Dc deals record from the InformeCvm489 model into string
 * properties for the PDF informe. The mapping constructor walks the source sections in a fixed
 * order. The five acquisition sections each give a quantity and a single value. The alienation,
 * substitution and repurchase sections each give a quantity, a total value and a total book value.
 * Quantities are copied as they arrive, while every monetary value first passes through
 * NumberUtils.ConverterStringValorReal.
 */
namespace ALROREN.Model.Exportacao.InformeCvmPdf
{
    public class NegocioDcRealizadosInformePdf
    {
        /// <summary>
        /// Acquisition rows carry only a quantity and a value, with no book-value column, unlike
        /// the alienation-type rows further down.
        /// </summary>
        public string AquisicoesBaseQuantidade { get; set; }
        public string AquisicoesBaseValor { get; set; }

        public string AquisicoesComAquisicoesQuantidade { get; set; }
        public string AquisicoesComAquisicoesValor { get; set; }

        public string AquisicoesSemAquisicoesQuantidade { get; set; }
        public string AquisicoesSemAquisicoesValor { get; set; }

        public string AquisicoesVencerInadimplentesQuantidade { get; set; }
        public string AquisicoesVencerInadimplentesValor { get; set; }

        public string AquisicoesInadimplentesQuantidade { get; set; }
        public string AquisicoesInadimplentesValor { get; set; }

        /// <summary>
        /// From here on each group adds a ValorContabil property, filled from the source section's
        /// ValorContabilTotal.
        /// </summary>
        public string AlienacoesBaseQuantidade { get; set; }
        public string AlienacoesBaseValor { get; set; }
        public string AlienacoesBaseValorContabil { get; set; }

        public string AlienacoesParaCedenteQuantidade { get; set; }
        public string AlienacoesParaCedenteValor { get; set; }
        public string AlienacoesParaCedenteValorContabil { get; set; }

        public string AlienacoesParaPrestadoresQuantidade { get; set; }
        public string AlienacoesParaPrestadoresValor { get; set; }
        public string AlienacoesParaPrestadoresValorContabil { get; set; }

        public string AlienacoesParaTerceirosQuantidade { get; set; }
        public string AlienacoesParaTerceirosValor { get; set; }
        public string AlienacoesParaTerceirosValorContabil { get; set; }

        public string SubstituicoesQuantidade { get; set; }
        public string SubstituicoesValor { get; set; }
        public string SubstituicoesValorContabil { get; set; }

        public string RecomprasQuantidade { get; set; }
        public string RecomprasValor { get; set; }
        public string RecomprasValorContabil { get; set; }

        /// <summary>
        /// Leaves every property null, for callers that fill the fields through the setters.
        /// </summary>
        public NegocioDcRealizadosInformePdf()
        {
        }

        /// <summary>
        /// Requires negocio and each of its eleven Secao sub-objects to be non-null. None is
        /// checked before use, so a null throws NullReferenceException partway through and no
        /// object is returned.
        /// </summary>
        public NegocioDcRealizadosInformePdf(InformeCvm489.NegocioDcRealizadosMesInformeCvm489 negocio)
        {
            // Quantities are assigned without formatting, so whatever text the source holds
            // appears in the PDF unchanged.
            this.AquisicoesBaseQuantidade = negocio.NegocioDcRealizadosSecaoAquisicao.Quantidade;
            // Acquisition sections are read through Valor, whereas the alienation, substitution
            // and repurchase sections below expose ValorTotal and ValorContabilTotal.
            this.AquisicoesBaseValor = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoAquisicao.Valor);

            this.AquisicoesComAquisicoesQuantidade = negocio.NegocioDcRealizadosSecaoComAquisicao.Quantidade;
            this.AquisicoesComAquisicoesValor = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoComAquisicao.Valor);

            this.AquisicoesSemAquisicoesQuantidade = negocio.NegocioDcRealizadosSecaoSemAquisicao.Quantidade;
            this.AquisicoesSemAquisicoesValor = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoSemAquisicao.Valor);

            this.AquisicoesVencerInadimplentesQuantidade = negocio.NegocioDcRealizadosSecaoVencerInadimplentes.Quantidade;
            this.AquisicoesVencerInadimplentesValor = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoVencerInadimplentes.Valor);

            this.AquisicoesInadimplentesQuantidade = negocio.NegocioDcRealizadosSecaoInadimplentes.Quantidade;
            this.AquisicoesInadimplentesValor = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoInadimplentes.Valor);

            // The alienation base row takes both its total value and its total book value through
            // the same conversion as the acquisition values.
            this.AlienacoesBaseQuantidade = negocio.NegocioDcRealizadosSecaoAlienacoes.Quantidade;
            this.AlienacoesBaseValor = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoAlienacoes.ValorTotal);
            this.AlienacoesBaseValorContabil = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoAlienacoes.ValorContabilTotal);

            this.AlienacoesParaCedenteQuantidade = negocio.NegocioDcRealizadosSecaoAlienacoesParaCedente.Quantidade;
            this.AlienacoesParaCedenteValor = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoAlienacoesParaCedente.ValorTotal);
            this.AlienacoesParaCedenteValorContabil = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoAlienacoesParaCedente.ValorContabilTotal);

            this.AlienacoesParaPrestadoresQuantidade = negocio.NegocioDcRealizadosSecaoAlienacoesParaPrestadores.Quantidade;
            this.AlienacoesParaPrestadoresValor = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoAlienacoesParaPrestadores.ValorTotal);
            this.AlienacoesParaPrestadoresValorContabil = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoAlienacoesParaPrestadores.ValorContabilTotal);

            this.AlienacoesParaTerceirosQuantidade = negocio.NegocioDcRealizadosSecaoAlienacoesParaTerceiros.Quantidade;
            this.AlienacoesParaTerceirosValor = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoAlienacoesParaTerceiros.ValorTotal);
            this.AlienacoesParaTerceirosValorContabil = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoAlienacoesParaTerceiros.ValorContabilTotal);

            // Substitutions follow the same three-column pattern as the alienation rows: quantity
            // as-is, then two converted totals.
            this.SubstituicoesQuantidade = negocio.NegocioDcRealizadosSecaoSubstituicoes.Quantidade;
            this.SubstituicoesValor = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoSubstituicoes.ValorTotal);
            this.SubstituicoesValorContabil = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoSubstituicoes.ValorContabilTotal);

            // Repurchases close the mapping with the same three-column pattern, read from
            // NegocioDcRealizadosSecaoRecompras.
            this.RecomprasQuantidade = negocio.NegocioDcRealizadosSecaoRecompras.Quantidade;
            this.RecomprasValor = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoRecompras.ValorTotal);
            this.RecomprasValorContabil = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(negocio.NegocioDcRealizadosSecaoRecompras.ValorContabilTotal);
        }


    }
}
