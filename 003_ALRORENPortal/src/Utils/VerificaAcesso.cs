using System.Collections.Generic;
using System.Linq;
using System.Web;
using ALROREN.Model;
using Atlas.Rec.Utils;
using EvraTix.Repositorio;
using Newtonsoft.Json;

namespace ALROREN.Portal.Utils
{
    /// <summary>
    /// Verifica se o usuário logado (cookie "nomeUsuarioLogado") tem acesso a uma tela: o usuário SAT
    /// tem acesso a tudo; os demais, quando o seu perfil (PerfilPermissao) ou o próprio usuário
    /// (UsuarioPermissao) tem uma Permissao com Tela = tela e Acesso = nível pedido.
    /// </summary>
    public class VerificaAcesso
    {
        public bool AcessoLiberado(string tela, PermissionType permissao)
        {
            var contexto = HttpContext.Current == null ? null : new HttpContextWrapper(HttpContext.Current);
            return AcessoLiberado(UsuarioLogado(contexto), tela, (int)permissao);
        }

        /// <summary>
        /// Usuário gravado no cookie pelo login, ou null sem cookie ou com um cookie que Decode não abre.
        /// </summary>
        public static Usuario UsuarioLogado(HttpContextBase contexto)
        {
            var cookie = contexto?.Request.Cookies["nomeUsuarioLogado"];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
                return null;

            var json = Atlas.Rec.Utils.Utils.Criptography.Decode(cookie.Value);
            return json == null ? null : JsonConvert.DeserializeObject<Usuario>(json);
        }

        /// <summary>
        /// acesso null: qualquer nível de acesso à tela basta.
        /// </summary>
        public static bool AcessoLiberado(Usuario usuario, string tela, int? acesso)
        {
            if (usuario == null)
                return false;

            if (usuario.UserSat)
                return true;

            return PermissoesDoUsuario(usuario).Any(p => p.Tela == tela && (acesso == null || p.Acesso == acesso));
        }

        // Lidas uma vez por requisição (o menu pergunta por todas as telas).
        private static List<Permissao> PermissoesDoUsuario(Usuario usuario)
        {
            var chave = "PermissoesUsuario_" + usuario.Id;
            var itens = HttpContext.Current?.Items;
            if (itens?[chave] is List<Permissao> lidas)
                return lidas;

            List<Permissao> permissoes;
            using (var repositorio = new Repositorio<Permissao>())
            {
                var contexto = repositorio.Context;
                var perfilId = usuario.PerfilId.GetValueOrDefault();

                var ids = contexto.PerfilPermissao.Where(x => x.PerfilId == perfilId).Select(x => x.PermissaoId).ToList();
                ids.AddRange(contexto.UsuarioPermissao.Where(x => x.UsuarioId == usuario.Id).Select(x => x.PermissaoId).ToList());
                ids = ids.Distinct().ToList();

                permissoes = ids.Count == 0 ? new List<Permissao>() : repositorio.Get(x => ids.Contains(x.Id)).ToList();
            }

            if (itens != null)
                itens[chave] = permissoes;

            return permissoes;
        }
    }
}
