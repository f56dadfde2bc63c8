/*
 * One repricing batch: a Guid identifier, the carteira, the repricing date with a dd/MM/yyyy text
 * computed on read, and the record count.
 */
using System;

namespace ALROREN.Model.ViewModel
{
    public class NovosPrecosVM
    {
        public Guid Guid { get; set; }

        public int IdCarteira { get; set; }

        public DateTime DataReprecificacao { get; set; }

        public string DataReprecificacaoString => DataReprecificacao.ToString("dd/MM/yyyy");

        public int QuantidadeRegistros { get; set; }
    }
}
