namespace EvraTix.Cadastros
{
    /// <summary>
    /// Uma chave de configuração de um sistema (ex.: "REC") para um cliente, na tabela
    /// ConfiguracaoSistema da base SAT.
    /// </summary>
    public class ConfiguracaoSistemaModel
    {
        public int Id { get; set; }
        public string Sistema { get; set; }
        public string Cliente { get; set; }
        public string Chave { get; set; }
        public string Valor { get; set; }
        public bool Ativo { get; set; }
    }
}
