using System.ComponentModel;

namespace ALROREN.Model
{
    /// <summary>Usuario.TipoUsuario: the role with which a user approves files.</summary>
    public enum TipoUsuarioEnum
    {
        GESTOR = 1,
        ADMINISTRADOR = 2,
        CONSULTOR = 3,
        CUSTODIANTE = 4
    }

    /// <summary>Usuario.AcessoUsuario: internal (back office) or external user.</summary>
    public enum TipoAcessoUsuarioEnum
    {
        INTERNO = 1
    }

    /// <summary>Usuario.TipoUsuario of a back-office user, whose password does not expire.</summary>
    public static class EUsuario
    {
        public const int USUARIO_BACK_OFFICE = 0;
    }

    /// <summary>CedenteModel.Status codes (see CedenteModel.StatusString).</summary>
    public static class EStatusCedente
    {
        public const int Aprovado = 2;
    }

    /// <summary>DemaisParticipantesModel.Status codes (see its StatusString).</summary>
    public enum StatusEnum
    {
        Aprovado = 2
    }

    /// <summary>DemaisParticipantesModel.TipoParticipante codes (see TipoParticipanteString).</summary>
    public enum TipoParticipanteEnum
    {
        Originador = 1,
        Consultor = 2
    }

    /// <summary>The same codes, looked up by their description on the portfolio form.</summary>
    public enum TipoParticipanteCarteira
    {
        [Description("Originador")] Originador = 1,
        [Description("Consultor")] Consultor = 2,
        [Description("Administrador")] Administrador = 3,
        [Description("Gestor")] Gestor = 4,
        [Description("Custodiante")] Custodiante = 5
    }

    /// <summary>Page names used as screen ids of the query screen.</summary>
    public enum TelasQuery
    {
        Nenhuma = 0,
        Cargas = 1
    }
}
