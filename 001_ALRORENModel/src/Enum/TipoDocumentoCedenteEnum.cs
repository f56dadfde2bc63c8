namespace ALROREN.Model.Enum
{
    /// <summary>
    /// Kind of an assignor document (DocumentoCedenteModel.Tipo). The order follows the document
    /// folders "001-" to "012-".
    /// </summary>
    public enum TipoDocumentoCedenteEnum
    {
        ContratoSocial = 1,
        CartaoCnpj = 2,
        CertidaoInteiroTeor = 3,
        ComprovanteEndereco = 4,
        Declaracao = 5,
        DeclaracaoCredito = 6,
        DocumentoIdentificacaoRepresentante = 7,
        DocumentoIdentificacaoDevedorSolidario = 8,
        Procuracao = 9,
        CertidaoCasamento = 10,
        Consultas = 11,
        Pendencias = 12
    }
}
