namespace ALROREN.Portal
{
    // Nomes de telas (Permissao.Tela) que as telas pedem a RecAuthorize/VerificaAcesso por constante.

    public static class ModuleCode
    {
        /// <summary>
        /// The string value is the screen name that is requested; the member name is not.
        /// </summary>
        public const string DeParaTipoTitulo = "DeParaTipoTitulo";
    }

    public static class RecurseNames
    {
        public const string CadastroPermissao = "CadastroPermissao";
        public const string Configuracoes = "Configuracoes";
    }

    public static class EFuncionalidade
    {
        public const string ConversorNf = "ConversorNf";
    }

    /// <summary>
    /// Conciliacao is 0, the value of an unset CargaEnum.
    /// </summary>
    public enum CargaEnum
    {
        Conciliacao
    }
}

namespace ALROREN.Portal.Common.Enums
{
    public enum EnumPaginas
    {
        /// <summary>
        /// InclusaoManual is 0, the value of an unset EnumPaginas.
        /// </summary>
        InclusaoManual
    }
}
