namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// ProcessamentoCvm489
    /// </summary>
    public class ProcessamentoCvm489
    {
        /// <summary>
        /// Conta
        /// </summary>
        public string Conta { get; set; }

        /// <summary>
        /// SubConta
        /// </summary>
        public string SubConta { get; set; }

        /// <summary>
        /// Detalha1
        /// </summary>
        public string Detalha1 { get; set; }

        /// <summary>
        /// Detalha2
        /// </summary>
        public string Detalha2 { get; set; }

        /// <summary>
        /// Detalha3
        /// </summary>
        public string Detalha3 { get; set; }

        /// <summary>
        /// Detalha4
        /// </summary>
        public string Detalha4 { get; set; }

        /// <summary>
        /// Serie
        /// </summary>
        public string Serie { get; set; }

        /// <summary>
        /// Descricao
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Quantidade
        /// </summary>
        public decimal Quantidade { get; set; }

        /// <summary>
        /// Valor
        /// </summary>
        public decimal? Valor { get; set; }

        /// <summary>
        /// TAGXMLn1
        /// </summary>
        public string TAGXMLn1 { get; set; }

        /// <summary>
        /// TAGXMLn2
        /// </summary>
        public string TAGXMLn2 { get; set; }

        /// <summary>
        /// TAGXMLn3
        /// </summary>
        public string TAGXMLn3 { get; set; }

        /// <summary>
        /// TAGXMLn4
        /// </summary>
        public string TAGXMLn4 { get; set; }

        /// <summary>
        /// TAGXMLn5
        /// </summary>
        public string TAGXMLn5 { get; set; }
    }
}
