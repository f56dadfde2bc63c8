using System.Collections.Generic;

namespace Atlas.Rec.Utils.Configuracoes
{
    /// <summary>
    /// Configurações do cliente carregadas da tabela Configuracao (ids dos ativos no PAS, layouts
    /// liberados) e o logo do cliente, guardados em memória para o processo todo.
    /// </summary>
    public static class ConfiguracoesRec
    {
        public static List<string> LayoutsLiberados { get; set; }
        public static string DC { get; set; }
        public static string VNP { get; set; }
        public static string PDD { get; set; }
        public static string OutroAtivoDC { get; set; }
        public static string OutroAtivoVNP { get; set; }
        public static string OutroAtivoPDD { get; set; }
        public static string Clearing { get; set; }
        public static string Base64Logo { get; set; }
    }
}
