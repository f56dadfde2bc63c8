/*
 * Holds the header of a standard receivables settlement file. It has three parallel approval
 * tracks, for Gestor, Administrador and Consultor, and each track is kept as status, user, date
 * and justification strings.
 */
using System.Data.SqlTypes;


namespace ALROREN.Model.ViewModel.API.Arquivos.Baixa
{
    /// <summary>
    /// Unlike the detail row type in this namespace, this header has no Guid property. It shares
    /// only IdCarteira and DataImportacao with the rows.
    /// </summary>
    public class ArquivoHeaderBaixaPadraoRecVM
    {
        //Informações extras
        public int IdCarteira { get; set; }
        public string DataImportacao { get; set; }
        //Controle aprovações
        public string StatusAprovacaoGestor { get; set; }
        public string UsuarioGestor { get; set; }
        public string DataGestor { get; set; }
        public string JustificativaGestor { get; set; }
        public string StatusAprovacaoAdministrador { get; set; }
        public string UsuarioAdministrador { get; set; }
        public string DataAdministrador { get; set; }
        public string JustificativaAdministrador { get; set; }
        public string StatusAprovacaoConsultor { get; set; }
        public string UsuarioConsultor { get; set; }
        public string DataConsultor { get; set; }
        public string JustificativaConsultor { get; set; }

        public string NomeArquivo { get; set; }
    }
}
