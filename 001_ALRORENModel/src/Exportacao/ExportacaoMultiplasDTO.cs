using System.Collections.Generic;

namespace ALROREN.Model.Exportacao
{
    /// <summary>
    /// Classe de exportação para classes que utilizar a herda <seealso cref="ExportacaoTratamento<T>"/>.
    /// Deve ser utilizada para a criação de instancias que poderão ser novamente exportadas.
    /// Da forma que é possível ter exportações que utilizam classes distintas na criação do arquivo.
    /// É possível ter exportações que possuem mais de uma planilha.
    /// Cada planilha pode utilizar uma classe diferente para sua escrita.
    /// </summary>
    public class ExportacaoMultiplasDTO<T> where T: class
    {
        /// <summary>
        /// Rows written to one sheet. T may differ from one sheet to another in the same export.
        /// </summary>
        public List<T> Data { get; set; }
        /// <summary>
        /// Refere-se como o nome da planilha/aba que os dados serapa exportados.
        /// </summary>
        public string SheetName { get; set; }
        /// <summary>
        /// Columns and Headers are two parallel arrays. Each header labels the column at the same
        /// index, so both need the same length and order.
        /// </summary>
        public string[] Columns { get; set; }
        public string[] Headers { get; set; }
    }
}
