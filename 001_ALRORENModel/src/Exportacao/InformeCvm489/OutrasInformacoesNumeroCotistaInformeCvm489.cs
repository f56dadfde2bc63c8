namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// OutrasInformacoesNumeroCotistaInformeCvm489
    /// </summary>
    public class OutrasInformacoesNumeroCotistaInformeCvm489
    {
        /// <summary>
        /// ClasseSenior
        /// </summary>
        public string ClasseSenior { get; set; }

        /// <summary>
        /// DescricaoClasseSubordinada
        /// </summary>
        public string DescricaoClasseSubordinada { get; set; }

        /// <summary>
        /// ClasseSubordinada
        /// </summary>
        public string ClasseSubordinada { get; set; }

        /// <summary>
        /// Ordem
        /// </summary>
        public int Ordem { get; set; }
    }
}
