using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    /// <summary>
    /// User of the portal. The logged user travels as JSON in the "nomeUsuarioLogado" cookie.
    /// Senha holds the hash of login, password and Salt.
    /// </summary>
    public class Usuario : BaseModel
    {
        public Guid Guid { get; set; }
        public string Nome { get; set; }
        public string Login { get; set; }
        public string Senha { get; set; }
        public string Salt { get; set; }
        public string Email { get; set; }
        public bool Ativo { get; set; }
        /// <summary>1 active, 2 pending confirmation, any other value inactive.</summary>
        public int Status { get; set; }
        public DateTime DataAlteracaoSenha { get; set; }
        /// <summary>TipoUsuarioEnum value (approval role).</summary>
        public int TipoUsuario { get; set; }
        /// <summary>TipoAcessoUsuarioEnum value.</summary>
        public int AcessoUsuario { get; set; }
        public int? PerfilId { get; set; }
        public int? IdGrupo { get; set; }
        public bool MenuFixado { get; set; }
        public bool IsUsuarioCedente { get; set; }
        public bool UserSat { get; set; }
        public bool UserMaster { get; set; }
        public string Token { get; set; }

        [NotMapped, JsonIgnore]
        public Perfil Perfil { get; set; }

        /// <summary>Set at run time when the login also exists in PAS.</summary>
        [NotMapped]
        public bool UserPAS { get; set; }

        /// <summary>The stored hash, kept while Senha holds the form's placeholder.</summary>
        [NotMapped]
        public string SenhaAntiga { get; set; }

        [NotMapped, JsonIgnore]
        public bool IsStatusAtivo => Status == 1;

        [NotMapped, JsonIgnore]
        public string StatusFormatado => Status == 1 ? "Ativo" : Status == 2 ? "Pendente" : "Inativo";
    }

    /// <summary>Assignor a cedente user may see (like UsuarioCarteira for portfolios).</summary>
    public class UsuarioCedente : BaseModel
    {
        public int IdUsuario { get; set; }
        public int IdCedente { get; set; }
    }
}

namespace ALROREN.Model
{
    /// <summary>Row of Users read by DatabaseService.GetUserAsync.</summary>
    public class User
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Login { get; set; }
        public string Email { get; set; }
    }
}
