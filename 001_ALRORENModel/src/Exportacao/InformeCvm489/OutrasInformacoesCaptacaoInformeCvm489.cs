namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// OutrasInformacoesCaptacaoInformeCvm489
    /// </summary>
    public class OutrasInformacoesCaptacaoInformeCvm489
    {
        /// <summary>
        /// Descricao
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Valor
        /// </summary>
        public string Valor { get; set; }

        /// <summary>
        /// Ordem
        /// </summary>
        public int Ordem { get; set; }
    }
}
