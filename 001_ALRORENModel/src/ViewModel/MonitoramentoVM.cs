/*
 * Result of a monitoring run for one carteira on one processing date. Each checked limit is a
 * group of five members: a Validar flag, the configured limit, the value apurado, their difference
 * and a status text. There are ten such groups plus StatusGlobal. The class only stores values, so
 * each difference and status is whatever the filler assigns.
 */
using System;

namespace ALROREN.Model.ViewModel
{
    public class MonitoramentoVM
    {
        public int IdCarteira { get; set; }

        public string NomeCarteira { get; set; }

        public DateTime DataProcessamento { get; set; }

        /// <summary>
        /// Formatted on each read with the fixed day, month, four-digit-year pattern; "/" follows
        /// the current culture's date separator.
        /// </summary>
        public string DataProcessamentoDescricao => DataProcessamento.ToString("dd/MM/yyyy");

        /// <summary>
        /// The DC group starts here in the order flag, limit, apurado, difference, status. The PDD
        /// group after it repeats that order, with a maximum in place of a minimum.
        /// </summary>
        public bool ValidarDc { get; set; }

        public decimal ValorDcMinimo { get; set; }

        public decimal ValorDcApurado { get; set; }

        public decimal DiferencaDc { get; set; }

        public string StatusDc { get; set; }

        public bool ValidarPdd { get; set; }

        public decimal ValorPddMaximo { get; set; }

        public decimal ValorPddApurado { get; set; }

        public decimal DiferencaPdd { get; set; }

        public string StatusPdd { get; set; }

        public bool ValidarConcentracaoCedente { get; set; }

        public decimal ValorConcentracaoCedente { get; set; }

        public decimal ValorConcentracaoCedenteApurado { get; set; }

        public decimal DiferencaConcentracaoCedente { get; set; }

        public string StatusMaximoCedente { get; set; }

        public bool ValidarConcentracaoSacado { get; set; }

        public decimal ValorConcentracaoSacado { get; set; }

        public decimal ValorConcentracaoSacadoApurado { get; set; }

        public decimal DiferencaConcentracaoSacado { get; set; }

        public string StatusMaximoSacado { get; set; }

        public bool ValidarPrazoMedio { get; set; }

        public decimal ValorPrazoMedio { get; set; }

        public decimal ValorPrazoMedioApurado { get; set; }

        public decimal DiferencaPrazoMedio { get; set; }

        public string StatusPrazoMedio { get; set; }

        /// <summary>
        /// Groups with Agrupado in their names keep the same five-member layout. Several of them
        /// drop the Valor prefix on the limit or Concentracao on the apurado, as in
        /// MaximaCoobrigacaoApurado, so members do not share one naming prefix per group.
        /// </summary>
        public bool ValidarConcentracaoSacadoAgrupado { get; set; }

        public decimal ConcentracaoSacadoAgrupado { get; set; }

        public decimal ConcentracaoSacadoAgrupadoApurado { get; set; }

        public decimal DiferencaConcentracaoSacadoAgrupado { get; set; }

        public string StatusConcentracaoSacadoAgrupado { get; set; }

        public bool ValidarConcentracaoMaximaCoobrigacao { get; set; }

        public decimal ConcentracaoMaximaCoobrigacao { get; set; }

        public decimal MaximaCoobrigacaoApurado { get; set; }

        public decimal DiferencaMaximaCoobrigacao { get; set; }

        public string StatusMaximaCoobrigacao { get; set; }

        public bool ValidarConcentracaoMaximaGrupoEconomico { get; set; }

        public decimal ConcentracaoMaximaGrupoEconomico { get; set; }

        public decimal ConcentracaoMaximaGrupoEconomicoApurado { get; set; }

        public decimal DiferencaConcentracaoMaximaGrupoEconomico { get; set; }

        public string StatusConcentracaoMaximaGrupoEconomico { get; set; }

        public bool ValidarConcentracaoMaximaCoobrigacaoAgrupado { get; set; }

        public decimal ConcentracaoMaximaCoobrigacaoAgrupado { get; set; }

        public decimal MaximaCoobrigacaoApuradoAgrupado { get; set; }

        public decimal DiferencaMaximaCoobrigacaoAgrupado { get; set; }

        public string StatusMaximaCoobrigacaoAgrupado { get; set; }

        public bool ValidarConcentracaoMaximaGrupoEconomicoAgrupado { get; set; }

        public decimal ConcentracaoMaximaGrupoEconomicoAgrupado { get; set; }

        public decimal ConcentracaoMaximaGrupoEconomicoApuradoAgrupado { get; set; }

        public decimal DiferencaConcentracaoMaximaGrupoEconomicoAgrupado { get; set; }

        public string StatusConcentracaoMaximaGrupoEconomicoAgrupado { get; set; }

        /// <summary>
        /// Set independently of the ten per-group statuses; this class does not derive it from them
        /// or from the Validar flags.
        /// </summary>
        public string StatusGlobal { get; set; }
    }
}
