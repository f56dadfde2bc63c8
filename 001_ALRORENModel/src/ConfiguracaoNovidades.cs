using System;

namespace ALROREN.Model
{
    /// <summary>
    /// "What's new" text (HTML) shown to users after an update. Only the row marked Ativo is shown.
    /// </summary>
    public class ConfiguracaoNovidades : BaseModel
    {
        public Guid Guid { get; set; }
        public string HtmlConteudo { get; set; }
        public bool Ativo { get; set; }
        public DateTime? DataAtualizacao { get; set; }
        public string UsuarioAtualizacao { get; set; }
    }
}
