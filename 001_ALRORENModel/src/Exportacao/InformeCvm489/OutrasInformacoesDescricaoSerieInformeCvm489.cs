namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// OutrasInformacoesDescricaoSerieInformeCvm489
    /// </summary>
    public class OutrasInformacoesDescricaoSerieInformeCvm489
    {
        /// <summary>
        /// ClasseSenior
        /// </summary>
        public string ClasseSenior { get; set; }

        /// <summary>
        /// Serie
        /// </summary>
        public string Serie { get; set; }

        /// <summary>
        /// QuantidadeCotas
        /// </summary>
        public string QuantidadeCotas { get; set; }

        /// <summary>
        /// ValorCota
        /// </summary>
        public string ValorCota { get; set; }

        /// <summary>
        /// ClasseSubordinada
        /// </summary>
        public string ClasseSubordinada { get; set; }

        /// <summary>
        /// DescricaoClasseSubordinada
        /// </summary>
        public string DescricaoClasseSubordinada { get; set; }

        /// <summary>
        /// Ordem
        /// </summary>
        public int Ordem { get; set; }
    }
}
