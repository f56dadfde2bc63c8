#nullable disable

using System.Collections.Generic;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// DadosInformeCvm489
    /// </summary>
    public class DadosInformeCvm489
    {
        /// <summary>
        /// CabecalhoInformeCvm489
        /// </summary>
        public IEnumerable<CabecalhoInformeCvm489> CabecalhoInformeCvm489 { get; set; }

        /// <summary>
        /// AplicacoesInformeCvm489
        /// </summary>
        public IEnumerable<AplicacoesInformeCvm489> AplicacoesInformeCvm489 { get; set; }

        /// <summary>
        /// CarteiraSegmentoInformeCvm489
        /// </summary>
        public IEnumerable<CarteiraSegmentoInformeCvm489> CarteiraSegmentoInformeCvm489 { get; set; }

        /// <summary>
        /// ComportamentoCarteiraInformeCvm489
        /// </summary>
        public IEnumerable<ComportamentoCarteiraInformeCvm489> ComportamentoCarteiraInformeCvm489 { get; set; }

        /// <summary>
        /// MaioresDevedoresInformeCvm489
        /// </summary>
        public IEnumerable<MaioresDevedoresInformeCvm489> MaioresDevedoresInformeCvm489 { get; set; }

        /// <summary>
        /// NegociosDireitosCreditoriosInformeCvm489
        /// </summary>
        public IEnumerable<NegociosDireitosCreditoriosInformeCvm489> NegociosDireitosCreditoriosInformeCvm489 { get; set; }

        /// <summary>
        /// OutrasInformacoesCaptacaoInformeCvm489
        /// </summary>
        public IEnumerable<OutrasInformacoesCaptacaoInformeCvm489> OutrasInformacoesCaptacaoInformeCvm489 { get; set; }

        /// <summary>
        /// OutrasInformacoesDescricaoSerieInformeCvm489
        /// </summary>
        public IEnumerable<OutrasInformacoesDescricaoSerieInformeCvm489> OutrasInformacoesDescricaoSerieInformeCvm489 { get; set; }

        /// <summary>
        /// OutrasInformacoesDesempenhoInformeCvm489
        /// </summary>
        public IEnumerable<OutrasInformacoesDesempenhoInformeCvm489> OutrasInformacoesDesempenhoInformeCvm489 { get; set; }

        /// <summary>
        /// OutrasInformacoesLiquidezInformeCvm489
        /// </summary>
        public IEnumerable<OutrasInformacoesLiquidezInformeCvm489> OutrasInformacoesLiquidezInformeCvm489 { get; set; }

        /// <summary>
        /// OutrasInformacoesNumeroCotistaInformeCvm489
        /// </summary>
        public IEnumerable<OutrasInformacoesNumeroCotistaInformeCvm489> OutrasInformacoesNumeroCotistaInformeCvm489 { get; set; }

        /// <summary>
        /// OutrasInformacoesRentabilidadeInformeCvm489
        /// </summary>
        public IEnumerable<OutrasInformacoesRentabilidadeInformeCvm489> OutrasInformacoesRentabilidadeInformeCvm489 { get; set; }

        /// <summary>
        /// TaxasPraticadasInformeCvm489
        /// </summary>
        public IEnumerable<TaxasPraticadasInformeCvm489> TaxasPraticadasInformeCvm489 { get; set; }
    }
}
