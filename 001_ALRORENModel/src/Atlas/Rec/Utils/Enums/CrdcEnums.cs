namespace Atlas.Rec.Utils.Enums
{
    /// <summary>Values of the "tipo" field of a CRDC party (CRDCModel.Sacado.tipo).</summary>
    public static class tipoPessoaEnum
    {
        public const string FISICA = "FISICA";
        public const string JURIDICA = "JURIDICA";
        public const string PESSOAFISICA = "PESSOAFISICA";
        public const string PESSOAJURIDICA = "PESSOAJURIDICA";
    }

    /// <summary>Values of the "tipo" field of a CRDC title (CRDCModel.Titulo.tipo).</summary>
    public static class tipoTituloEnum
    {
        public const string DUPLICATA = "DUPLICATA";
        public const string boleto = "boleto";
    }
}
