using System;
using System.Data.SqlTypes;


namespace ALROREN.Model.ViewModel.API.Arquivos.Baixa.Garretix
{
    /// <summary>
    /// Header for a Garretix settlement file, with manager and administrator approvals only.
    /// </summary>
    public class ArquivoHeaderBaixaGarretixVM
    {
        //Informações extras
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public string DataImportacao { get; set; }
        //Controle aprovações
        public string StatusAprovacaoGestor { get; set; }
        public string UsuarioGestor { get; set; }
        public string DataGestor { get; set; }
        public string StatusAprovacaoAdministrador { get; set; }
        public string UsuarioAdministrador { get; set; }
        public string DataAdministrador { get; set; }
        public string JustificativaGestor { get; set; }
        public string JustificativaAdministrador { get; set; }
        public string NomeArquivo { get; set; }
    }
}
