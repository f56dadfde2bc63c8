namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// OutrasInformacoesRentabilidadeInformeCvm489
    /// </summary>
    public class OutrasInformacoesRentabilidadeInformeCvm489
    {
        /// <summary>
        /// ClasseSenior
        /// </summary>
        public string ClasseSenior { get; set; }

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
