namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// OutrasInformacoesDesempenhoInformeCvm489
    /// </summary>
    public class OutrasInformacoesDesempenhoInformeCvm489
    {
        /// <summary>
        /// Descricao
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Valor
        /// </summary>
        public string Valor { get; set; }
    }
}
