using System;
using System.Collections.Generic;

namespace ALROREN.Model
{
    /// <summary>Imported files of one portfolio, for the grouped import list.</summary>
    public class CarteiraAgrupamento
    {
        public string IdCarteira { get; set; }
        public string NomeCarteira { get; set; }
        public List<HeaderArquivo> Itens { get; set; }
    }

    /// <summary>A queued request for the concentration summary report.</summary>
    public class ExportacaoRelatorioResumoConcentracao
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime Data { get; set; }
    }
}
