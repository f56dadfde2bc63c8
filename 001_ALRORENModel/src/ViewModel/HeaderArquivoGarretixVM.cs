/*
 * Header of an imported file: carteira, file name and import date, plus a dd/MM/yyyy text of that
 * date formatted on each read.
 */
using System;

namespace ALROREN.Model.ViewModel
{
    public class HeaderArquivoGarretixVM
    {
        public int IdCarteira { get; set; }

        public string NomeArquivo { get; set; }

        public DateTime DataImportacao { get; set; }

        public string DataImportacaoString => DataImportacao.ToString("dd/MM/yyyy");
    }
}
