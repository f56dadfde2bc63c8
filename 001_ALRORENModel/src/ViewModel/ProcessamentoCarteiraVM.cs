/*
 * Processing status of one carteira: last position date and status text, a nullable StatusProc
 * code, whether files await processing, and the pending layouts listed as LayoutProcessamentoVM
 * messages.
 */
using System;
using System.Collections.Generic;

namespace ALROREN.Model.ViewModel
{
    public class ProcessamentoCarteiraVM
    {
        public string IdCarteira { get; set; }

        public string NomeCarteira { get; set; }

        public DateTime DataPosicao { get; set; }

        public string StatusUltimoProcessamento { get; set; }

        public int? StatusProc { get; set; }

        public bool TemArquivosProcessar { get; set; }

        public IEnumerable<LayoutProcessamentoVM> MensagemProcessar { get; set; }
    }
}
