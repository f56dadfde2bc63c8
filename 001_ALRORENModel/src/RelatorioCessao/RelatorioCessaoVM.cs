/*
 * Aggregates every section of one cession report: participants, financial lines, bank data, four
 * credit-right lists and the term configuration.
 */
using ALROREN.Model.TermoCessao;
using System.Collections.Generic;

namespace ALROREN.Model.RelatorioCessao
{
    public class RelatorioCessaoVM
    {
        public List<ParticipantesRelatorioCessaoVM> Participantes { get; set; }
        public List<FinanceiroRelatorioCessaoVM> Financeiro { get; set; }
        public List<FinanceiroDadosBancariosRelatorioCessaoVM> FinanceiroDadosBancario { get; set; }
        /// <summary>
        /// Cedidos, Recomprados, Substituidos and Baixados share one row type, so only the list a
        /// row sits in tells which group it belongs to.
        /// </summary>
        public List<InformacaoDireitoCreditorioRelatorioCessaoVM> Cedidos { get; set; }
        public List<InformacaoDireitoCreditorioRelatorioCessaoVM> Recomprados { get; set; }
        public List<InformacaoDireitoCreditorioRelatorioCessaoVM> Substituidos { get; set; }
        public List<InformacaoDireitoCreditorioRelatorioCessaoVM> Baixados { get; set; }
        public DadosTermoCessao ConfigTermoCessao { get; set; }
    }
}
