/*
 * Manages user accounts: it lists users with their profile attached, creates, updates and deletes
 * them with salted SHA-256 password hashes, and runs password recovery with tokens that MachineKey
 * protects and that expire after two hours. Every method shares the user and profile repositories
 * built in the constructor, plus the PAS connection string and the client name read from
 * configuration. ListarPorId and Atualizar cooperate through a fixed placeholder literal:
 * ListarPorId puts it in Senha, and Atualizar keeps the stored hash when the same literal comes
 * back. Recovery runs EnviarEmailRecuperacaoSenha, then GerarTokenRecuperacaoSenha, then a link,
 * and later RedefinirSenhaComToken, ValidarTokenRecuperacao and AlterarSenha; emails are queued on
 * background tasks.
 */
using AtlasRec.Negocio.Helpers;
using ALROREN.Model;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using Atlas.Rec.Utils.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Threading.Tasks;

namespace EvraTix
{
    /// <summary>
    /// Business layer for users; create it in a using block so Dispose releases the user
    /// repository, as Deletar does with the other business classes it opens.
    /// </summary>
    public class UsuarioNegocio : IDisposable
    {
        /// <summary>
        /// Repository for users; Commit must follow Adicionar, Atualizar or Deletar before the
        /// change is saved.
        /// </summary>
        private readonly Repositorio<Usuario> _repositorio;
        /// <summary>
        /// Repository used only to look up each user's Perfil by PerfilId.
        /// </summary>
        private readonly Repositorio<Perfil> _repositorioPerfil;

        /// <summary>
        /// Connection string for the separate PAS database that UsuarioIsPAS queries.
        /// </summary>
        private readonly string connStrPAS = ConnectionStringHelper.GetAtlasPASConnectionString();
        /// <summary>
        /// Client name taken from the AplicationIIS setting and shown as the team name in the
        /// account confirmation email.
        /// </summary>
        private readonly string nmCliente = AppSettingsProvider.Get("AplicationIIS");

        public UsuarioNegocio()
        {
            _repositorio = new Repositorio<Usuario>();
            _repositorioPerfil = new Repositorio<Perfil>();
        }

        /// <summary>
        /// Disposes _repositorio.
        /// </summary>
        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Loads every user, then looks up the profile once per user that has a PerfilId, so a list
        /// of N such users makes N Find calls; users without one keep Perfil unset.
        /// </summary>
        public List<Usuario> Listar()
        {
            var usuarios = _repositorio.GetTodos().ToList();
            foreach (var usuario in usuarios.Where(item => item.PerfilId.HasValue))
            {
                if (usuario.PerfilId.HasValue) usuario.Perfil = _repositorioPerfil.Find(usuario.PerfilId.Value);
            }
            return usuarios;
        }

        /// <summary>
        /// Looks up a user by exact login match through the repository's First; the recovery
        /// methods rely on a null result to fall back to ListarPorEmail.
        /// </summary>
        public Usuario ListarPorLogin(string login)
        {
            return _repositorio.First(x => x.Login == login);
        }

        /// <summary>
        /// Returns the user with profile and PAS flag filled, or null when the id is not found; for
        /// non-PAS users the hash is moved out of Senha so it is not handed to edit screens.
        /// </summary>
        public Usuario ListarPorId(int id)
        {
            var usuario = _repositorio.GetTodos().FirstOrDefault(x => x.Id == id);
            if (usuario == null) return null;
            if (usuario?.PerfilId != null)
            {
                usuario.Perfil = _repositorioPerfil.Find(usuario.PerfilId.Value);
            }

            // The PAS check runs on every call and opens its own database connection.
            usuario.UserPAS = UsuarioIsPAS(usuario.Login);
            if (!usuario.UserPAS)
            {
                // The stored hash is kept in SenhaAntiga and Senha gets the placeholder literal;
                // Atualizar compares against this same literal, so both must change together.
                usuario.SenhaAntiga = usuario.Senha;
                usuario.Senha = "cb976467-cd67-eb11-a2c2-005056011cbf";
            }

            return usuario;
        }

        /// <summary>
        /// Returns true when the stored query ConsultaUsuarioPAS returns at least one row for the
        /// login; any exception, such as a connection failure, gives false, so the user is then
        /// handled as non-PAS.
        /// </summary>
        public bool UsuarioIsPAS(string login)
        {
            try
            {
                List<UsuarioPAS> ListUsuarioPAS;
                using (SATDao fornecedorDao = new SATDao(connStrPAS))
                {
                    ListUsuarioPAS = fornecedorDao.Consulta<UsuarioPAS>("ConsultaUsuarioPAS", login).ToList();
                }
                return ListUsuarioPAS.Any();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets a new password for the user with this login: a fresh salt each time, so even the
        /// same password gives a new hash, and the change timestamp is updated before the commit.
        /// </summary>
        public void AlterarSenha(string login, string senha)
        {
            try
            {
                var record = _repositorio.First(x => (x.Login == login));

                record.Salt = Guid.NewGuid().ToString("N");
                record.Senha = GetPasswordHash(record.Login, senha, record.Salt);
                record.DataAlteracaoSenha = DateTime.Now;
                _repositorio.Atualizar(record);
                _repositorio.Commit();
            }
            catch (Exception)
            {
                // Rethrows unchanged, so callers see the original exception and stack.
                throw;
            }
        }

        /// <summary>
        /// Método retorna uma string não vazia caso ocorra algum erro na inserção
        /// </summary>
        public string Criar(Usuario model)
        {
            // Uniqueness is checked in memory against the full list, comparing logins exactly, so
            // "Ana" and "ana" count as different.
            var usuarios = Listar();
            if (usuarios.Any(x => x.Login == model.Login))
            {
                return "Existe um usuário com o mesmo login cadastrado!";
            }

            // Must run before the hash replaces model.Senha, because the welcome body includes
            // model.Senha as it stands at this point.
            EnviarEmailBoasVindas(model);

            // Guid format "N" gives 32 hex digits without hyphens, stored as the salt next to the
            // hash.
            model.Salt = Guid.NewGuid().ToString("N");
            model.Senha = GetPasswordHash(model.Login, model.Senha, model.Salt);
            model.Ativo = true;
            // Every user created here or by CriarLC gets the same fixed IdGrupo.
            model.IdGrupo = 8;
            model.DataAlteracaoSenha = DateTime.Now;

            // Nothing is saved until Commit; when the login already exists, the method returns the
            // message above before reaching this point.
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();

            return String.Empty;
        }
        /// <summary>
        /// Método retorna uma string não vazia caso ocorra algum erro na inserção
        /// </summary>
        public string CriarLC(Usuario model)
        {
            // Same flow as Criar except that MenuFixado is set and the confirmation email goes out
            // after saving instead of before hashing.
            var usuarios = Listar();
            if (usuarios.Any(x => x.Login == model.Login))
            {
                return "Existe um usuário com o mesmo login cadastrado!";
            }

            model.Salt = Guid.NewGuid().ToString("N");
            model.Senha = GetPasswordHash(model.Login, model.Senha, model.Salt);
            model.Ativo = true;
            model.IdGrupo = 8;
            model.DataAlteracaoSenha = DateTime.Now;
            model.MenuFixado = true;

            _repositorio.Adicionar(model, true);
            _repositorio.Commit();

            // The activation hash is built from model.Id, so this call comes after Adicionar and
            // Commit; by now model.Senha holds the hash, which still passes the non-empty check in
            // the email method.
            EnviarEmailBoasVindasCedente(model);

            return String.Empty;
        }

        /// <summary>
        /// Método retorna uma string não vazia caso ocorra algum erro na atualização
        /// </summary>
        public string Atualizar(Usuario model, bool atualizarSenha = true)
        {
            // The duplicate check skips the user's own Id, so saving an unchanged login succeeds.
            var usuarios = Listar();
            if (usuarios.Any(x => x.Login == model.Login && x.Id != model.Id))
            {
                return "Existe um usuário com o mesmo login cadastrado!";
            }

            // Enumerable.First throws InvalidOperationException when no user has model.Id.
            var gravado = usuarios.First(x => x.Id == model.Id);
            // The password is rehashed only for non-PAS users with atualizarSenha true; in every
            // other case the stored hash and salt are copied back, so the update never blanks
            // them.
            if (!model.UserPAS && atualizarSenha)
            {
                // A value other than the placeholder is a new password, hashed with the salt the
                // model already carries; the placeholder, still as ListarPorId set it, means
                // unchanged and restores the stored hash and salt.
                if (model.Senha != "cb976467-cd67-eb11-a2c2-005056011cbf") model.Senha = Criptography.GetPasswordHash(model.Login, model.Senha, model.Salt);
                else { model.Senha = gravado.Senha; model.Salt = gravado.Salt; }
            }
            else { model.Senha = gravado.Senha; model.Salt = gravado.Salt; }
            // The change timestamp is refreshed on every update, even when the password was kept.
            model.DataAlteracaoSenha = DateTime.Now;

            try
            {
                _repositorio.Atualizar(model);
                _repositorio.Commit();

                return String.Empty;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes and commits the user first, then removes the user's carteira and cedente links
        /// by id through their own business classes; a failure in those later steps leaves the user
        /// already deleted.
        /// </summary>
        public void Deletar(int id)
        {
            _repositorio.Deletar(a => a.Id == id);
            _repositorio.Commit();

            using (UsuarioCarteiraNegocio ucNeg = new UsuarioCarteiraNegocio())
            {
                ucNeg.DeletarPorIdUsuario(id);
            }

            using (UsuarioCedenteNegocio ucNeg = new UsuarioCedenteNegocio())
            {
                ucNeg.DeletarPorIdUsuario(id);
            }
        }

        /// <summary>
        /// Hashes login, password and salt joined with dots; for login "ana", password "x1" and
        /// salt "abc", SHA-256 runs over "ana.x1.abc", so a changed login also changes the hash.
        /// </summary>
        public static string GetPasswordHash(string username, string password, string salt)
        {
            return Criptography.ComputeHash(username + "." + password + "." + salt, System.Security.Cryptography.SHA256.Create());
        }

        /// <summary>
        /// Sends a plain welcome email with login and password; returns without sending when email,
        /// name or password is empty.
        /// </summary>
        private void EnviarEmailBoasVindas(Usuario model)
        {
            if (string.IsNullOrEmpty(model.Email)
                || string.IsNullOrEmpty(model.Nome)
                || string.IsNullOrEmpty(model.Senha))
                return;

            string pIis = AppSettingsProvider.Get("AplicationIIS");
            var url = AppSettingsProvider.Get("PortalUrl");
            // With AplicationIIS empty, the URL is PortalUrl unchanged; otherwise "/", the
            // application name and a trailing "/" are appended.
            if (!string.IsNullOrEmpty(pIis)) url += "/" + pIis + "/";

            var bodyModelo = $"<p>Seja bem vindo {model.Nome}! Acesse a plataforma de gestão de recebívei através das credencias abaixo:</p>{Environment.NewLine}";
            bodyModelo += $"<p>URL: <a href=\"{url}\">{url}</a></p>";
            bodyModelo += $"<p>Usuário: {model.Login} </p>";
            bodyModelo += $"<p>Senha: {model.Senha} </p>";
            bodyModelo += $"<p>Att, </p>{Environment.NewLine}";

            EmailNegocio emailNegocio = new EmailNegocio();
            // Fire-and-forget: Criar does not wait for the send, and any SMTP failure is not
            // reported to it.
            Task.Run(() => emailNegocio.SendEmailSmtp(model.Email, "Seja Bem Vindo ao REC", bodyModelo, true));
        }
        
        /// <summary>
        /// Sends the account confirmation email with an activation link; like the plain welcome
        /// email, it is skipped when email, name or password is empty.
        /// </summary>
        private void EnviarEmailBoasVindasCedente(Usuario model)
        {
            if (string.IsNullOrEmpty(model.Email)
                || string.IsNullOrEmpty(model.Nome)
                || string.IsNullOrEmpty(model.Senha))
                return;

            string pIis = AppSettingsProvider.Get("AplicationIIS");
            var url = AppSettingsProvider.Get("PortalUrl");
            // Unlike the plain welcome email, a "/" is appended even with AplicationIIS empty, so
            // the relative Login path below always follows a slash.
            url += string.IsNullOrEmpty(pIis) ? "/" : "/" + pIis + "/";
            // Adicionar o link de ativação com hash
            string hash = $"{model.Id}${model.Email}".EncodeTo64();
            url += $"Login/ConfirmarConta?hash={hash}";

            var bodyModelo = @"<!doctype html>
                                <html lang=""pt-BR"">
                                <head>
                                  <meta charset=""utf-8"" />
                                  <meta name=""viewport"" content=""width=device-width,initial-scale=1"" />
                                  <title>Ative seu cadastro</title>
                                  <style>
                                    /* Reset simples para e-mails */
                                    body,table,td,a{ -webkit-text-size-adjust:100%; -ms-text-size-adjust:100%; }
                                    table,td{ mso-table-lspace:0pt; mso-table-rspace:0pt; }
                                    img{ -ms-interpolation-mode:bicubic; }
                                    img{ border:0; height:auto; line-height:100%; outline:none; text-decoration:none; }
                                    body{ margin:0; padding:0; width:100% !important; font-family: ""Helvetica Neue"", Arial, sans-serif; background-color:#f4f6f8; color:#334155; }
                                    .container{ width:100%; max-width:600px; margin:0 auto; }
                                    .card{ background:#ffffff; border-radius:12px; box-shadow:0 6px 18px rgba(20,28,45,0.08); padding:32px; }
                                    .preheader{ display:none !important; visibility:hidden; opacity:0; color:transparent; height:0; width:0; }
                                    h1{ font-size:20px; margin:0 0 8px 0; color:#0f172a; }
                                    p{ margin:0 0 16px 0; line-height:1.5; color:#334155; }
                                    .button{ display:inline-block; padding:12px 20px; border-radius:8px; text-decoration:none; font-weight:600; background:linear-gradient(180deg,#0ea5a2,#02848b); color:#ffffff; box-shadow:0 6px 18px rgba(2,132,139,0.18); }
                                    .muted{ color:#64748b; font-size:13px; }
                                    .footer{ font-size:13px; color:#94a3b8; text-align:center; padding:20px 10px; }
                                    .logo{ width:56px; height:56px; border-radius:10px; display:inline-block; vertical-align:middle; margin-right:12px; background:#e6f6f5; text-align:center; line-height:56px; font-weight:700; color:#03635f; }
                                    @media only screen and (max-width:480px){
                                      .card{ padding:20px; }
                                      h1{ font-size:18px; }
                                      .button{ width:100%; display:inline-block; text-align:center; }
                                    }
                                  </style>
                                </head>
                                <body>
                                  <!-- preheader text (some inboxes show this) -->
                                  <div class=""preheader"">Ative seu cadastro na plataforma de recebíveis em um clique.</div>

                                  <table role=""presentation"" width=""100%"" cellspacing=""0"" cellpadding=""0"" align=""center"">
                                    <tr>
                                      <td align=""center"" style=""padding:28px 16px;"">
                                        <table role=""presentation"" class=""container"" cellpadding=""0"" cellspacing=""0"">
                                          <tr>
                                            <td class=""card"" align=""left"">

                                              <!-- Conteúdo principal -->
                                              <h1>Seja bem-vindo à plataforma de recebíveis</h1>
                                              <p>
                                                   {1NOME}
                                              </p>
                                              <p>
                                                Obrigado por se cadastrar. Para ativar seu cadastro e começar a usar a plataforma, basta clicar no botão abaixo.
                                              </p>

                                              <p style=""text-align:center; margin:26px 0;"">
                                                <a class=""button"" href=""{2LINK}"" target=""_blank"" rel=""noopener noreferrer"">Ativar meu cadastro</a>
                                              </p>

                                              <p class=""muted"" style=""font-size:13px;"">
                                                Caso o botão acima não funcione, copie e cole o link abaixo no seu navegador:
                                                <br />
                                                <a href=""{2LINK}"" target=""_blank"" style=""color:#0f766e; word-break:break-all;"">{2LINK}</a>
                                              </p>

                                              <hr style=""border:none; border-top:1px solid #eef2f7; margin:22px 0;"" />

                                              <p style=""margin-bottom:6px;"">Att,</p>
                                              <p style=""margin-top:0; font-weight:600;"">Equipe: {3NMCLIENTE}</p>

                                              <p class=""muted"" style=""margin-top:12px;"">Se você não solicitou este e-mail, ignore esta mensagem.</p>
                                            </td>
                                          </tr>

                                          <!-- Rodapé -->
                                          <tr>
                                            <td class=""footer"">
                                              Desenvolvido por mivenex.com<br />
                                              <span style=""display:block; margin-top:8px;"">© <span id=""year""></span> W'REC. Todos os direitos reservados.</span>
                                            </td>
                                          </tr>
                                        </table>
                                      </td>
                                    </tr>
                                  </table>

                                  <script>
                                    // Apenas para clientes que suportam scripts (a maioria de e-mail desktop/webmail ignora scripts).
                                    (function(){ var y = new Date().getFullYear(); var el = document.getElementById('year'); if(el) el.innerText = y; })();
                                  </script>
                                </body>
                                </html>";

            // Replace swaps every occurrence, so the link fills the button, the href and the
            // visible fallback text, all three places where {2LINK} appears.
            bodyModelo = bodyModelo.Replace("{2LINK}", url).Replace("{1NOME}", model.Nome).Replace("{3NMCLIENTE}", nmCliente);
            EmailNegocio emailNegocio = new EmailNegocio();
            // Queued on a background task without awaiting; the subject also carries the client
            // name.
            Task.Run(() => emailNegocio.SendEmailSmtp(model.Email, $"Seja Bem Vindo ao W'REC - {nmCliente}", bodyModelo, true));
        }

        #region Recuperação de Senha

        /// <summary>
        /// Builds a URL-safe recovery token for a user found by login, or by email when the login
        /// lookup gives null; unknown or inactive users (Ativo false or Status other than 1) throw.
        /// </summary>
        public string GerarTokenRecuperacaoSenha(string emailOuLogin)
        {
            var usuario = ListarPorLogin(emailOuLogin) ?? ListarPorEmail(emailOuLogin);

            if (usuario == null)
                throw new Exception("Usuário não encontrado.");

            if (!usuario.Ativo || usuario.Status != 1)
                throw new Exception("Usuário não está ativo.");

            // Current local time in ticks serves as the token's timestamp; ValidarTokenRecuperacao
            // rebuilds a DateTime from it to check the age.
            var numRandom = DateTime.Now.Ticks.ToString();
            // Token payload is "id|email|ticks"; the validator requires exactly three
            // '|'-separated parts.
            var dataToken = $"{usuario.Id}|{ usuario.Email}|{numRandom}";

            // The purpose string "RecuperacaoSenha" must match the one in Unprotect, or the
            // payload cannot be recovered.
            var protegido = MachineKey.Protect(Encoding.UTF8.GetBytes(dataToken), "RecuperacaoSenha");
            return HttpServerUtility.UrlTokenEncode(protegido);
        }

        /// <summary>
        /// Returns the user a token belongs to, or throws; the token must decode, have three parts,
        /// be at most two hours old, match the user's current email and belong to an active user.
        /// </summary>
        public Usuario ValidarTokenRecuperacao(string token)
        {
            try
            {

                // Reverses UrlTokenEncode, then MachineKey.Unprotect.
                var dadosProtegidos = HttpServerUtility.UrlTokenDecode(token);
                var Base64Decode = Encoding.UTF8.GetString(MachineKey.Unprotect(dadosProtegidos, "RecuperacaoSenha"));

                var dadosToken = Base64Decode.Split('|');
                if (dadosToken.Length != 3)
                    throw new Exception("Token inválido.");

                var usuarioId = int.Parse(dadosToken[0]);
                var email = dadosToken[1];
                var timestamp = long.Parse(dadosToken[2]);

                var tokenTime = new DateTime(timestamp);
                // Age is measured in local time: a token issued at 10:00 passes at 11:59 and fails
                // at 12:30, when TotalHours is 2.5.
                if (DateTime.Now.Subtract(tokenTime).TotalHours > 2)
                    throw new Exception("Token expirado. Solicite um novo link de recuperação.");

                // ListarPorId also swaps Senha for the placeholder on non-PAS users; callers here
                // only need Id, Email and Login.
                var usuario = ListarPorId(usuarioId);

                // Comparing with the current email means a token stops working once the user's
                // email changes.
                if (usuario == null || usuario.Email != email)
                    throw new Exception("Token inválido.");

                if (!usuario.Ativo || usuario.Status != 1)
                    throw new Exception("Usuário não está ativo.");

                return usuario;
            }
            catch (Exception)
            {
                // Every failure above, including its specific message, is replaced by this single
                // generic message.
                throw new Exception("Token inválido ou expirado.");
            }
        }

        /// <summary>
        /// Validates the token first, then the new password's strength; either failure throws
        /// before anything is written.
        /// </summary>
        public void RedefinirSenhaComToken(string token, string novaSenha)
        {
            var usuario = ValidarTokenRecuperacao(token);

            if (!Atlas.Rec.Utils.Utils.Criptography.ValidarSenha(novaSenha))
                throw new Exception("A senha deve conter mínimo de 8 caracteres, letras maiúscula, minúscula e número.");

            // Goes through AlterarSenha, so the reset also gets a fresh salt and an updated change
            // date.
            AlterarSenha(usuario.Login, novaSenha);
        }
        private Usuario ListarPorEmail(string email)
        {
            // Case-insensitive match by lowering both sides; returns the first match or null.
            return _repositorio.GetTodos().FirstOrDefault(x => x.Email.ToLower() == email.ToLower());
        }

        /// <summary>
        /// Finds the user, requires an email, builds the reset link and queues the email; an
        /// inactive user makes GerarTokenRecuperacaoSenha throw, so no email is sent.
        /// </summary>
        public void EnviarEmailRecuperacaoSenha(string emailOuLogin)
        {
            var usuario = ListarPorLogin(emailOuLogin) ?? ListarPorEmail(emailOuLogin);

            if (usuario == null)
                throw new Exception("Usuário não encontrado.");

            if (string.IsNullOrEmpty(usuario.Email))
                throw new Exception("Usuário não possui email cadastrado.");

            // The raw emailOuLogin is passed on, so the token method repeats the same
            // login-then-email lookup.
            var token = GerarTokenRecuperacaoSenha(emailOuLogin);

            string pIis = AppSettingsProvider.Get("AplicationIIS");
            var baseUrl = AppSettingsProvider.Get("PortalUrl");
            baseUrl += string.IsNullOrEmpty(pIis) ? "/" : "/" + pIis + "/";

            // The token is already URL-safe from UrlTokenEncode; UrlEncode is applied on top
            // before it goes into the query string.
            var resetUrl = $"{baseUrl}Login/RedefinirSenha?token={System.Web.HttpUtility.UrlEncode(token)}";

            // In this interpolated verbatim string the CSS braces are doubled so they print as
            // literal braces; single braces would be read as interpolation holes.
            var bodyModelo = $@"
<!DOCTYPE html>
<html>
<head>
    <meta charset='utf-8'>
    <meta name='viewport' content='width=device-width, initial-scale=1.0'>
    <title>Recuperação de Senha - REC</title>
</head>
<body style='margin: 0; padding: 0; font-family: Arial, sans-serif; background-color: #f8f9fa;'>
    <div style='max-width: 600px; margin: 0 auto; background-color: #ffffff; border-radius: 8px; overflow: hidden; box-shadow: 0 4px 6px rgba(211, 255, 0, 0.2);'>

        <!-- Header -->
        <div style='background: #242424; padding: 30px 20px; text-align: center;'>
            <h1 style='color: #D3FF00; margin: 0; font-size: 28px; font-weight: bold;'>
                🔐 Recuperação de Senha
            </h1>
            <p style='color: #D3FF00; margin: 10px 0 0 0; font-size: 16px; opacity: 0.8;'>
                Plataforma REC - Gestão de Recebíveis
            </p>
        </div>

        <!-- Content -->
        <div style='padding: 40px 30px; background-color: #ffffff;'>
            <h2 style='color: #242424; margin: 0 0 20px 0; font-size: 24px;'>
                Olá, {usuario.Nome}! 👋
            </h2>

            <p style='color: #242424; font-size: 16px; line-height: 1.6; margin: 0 0 20px 0;'>
                Você solicitou a recuperação de senha para sua conta na <strong style='color: #242424;'>plataforma REC</strong>.
            </p>

            <p style='color: #242424; font-size: 16px; line-height: 1.6; margin: 0 0 30px 0;'>
                Para redefinir sua senha, clique no botão abaixo:
            </p>

            <!-- CTA Button -->
            <div style='text-align: center; margin: 30px 0;'>
                <a href='{resetUrl}'
                   style='display: inline-block; padding: 15px 30px; background-color:#242424 ;
                          color: #D3FF00; text-decoration: none; border-radius: 6px; font-size: 16px; font-weight: bold;
                          box-shadow: 0 4px 8px rgba(211, 255, 0, 0.6); transition: all 0.3s ease; border: 2px solid #D3FF00;'>
                    🔑 Redefinir Minha Senha
                </a>
            </div>

            <!-- Warning Box -->
            <div style='background-color: #D3FF00; border: 2px solid #D3FF00; border-radius: 6px; padding: 15px; margin: 25px 0;'>
                <p style='color: #242424; margin: 0; font-size: 14px; font-weight: bold;'>
                    ⏰ <strong>Atenção:</strong> Este link expira em <span style='color: #242424;'>2 horas</span>.
                </p>
            </div>

            <p style='color: #797676ff; font-size: 14px; line-height: 1.5; margin: 20px 0 0 0;'>
                Se você não solicitou esta recuperação, pode ignorar este email com segurança.
                Sua senha permanecerá inalterada.
            </p>

            <!-- Link alternativo -->
            <div style='background-color: #333333; border: 1px solid #D3FF00; border-radius: 6px; padding: 15px; margin: 25px 0;'>
                <p style='color: #D3FF00; font-size: 12px; margin: 0 0 5px 0;'>
                    <strong>Problema com o botão?</strong> Copie e cole o link abaixo no seu navegador:
                </p>
                <p style='color: #D3FF00; font-size: 12px; margin: 0; word-break: break-all;'>
                    {resetUrl}
                </p>
            </div>
        </div>

        <!-- Footer -->
        <div style='background-color: #242424; padding: 20px 30px; text-align: center;'>
            <p style='color: #ffffff; margin: 0; font-size: 14px;'>
                Atenciosamente,<br/>
                <strong style='color: #D3FF00;'>Equipe mivenex</strong>
            </p>
            <p style='color: #D3FF00; margin: 10px 0 0 0; font-size: 12px; opacity: 0.8;'>
                © 2025 mivenex - Plataforma de Gestão de Recebíveis
            </p>
        </div>
    </div>

    <!-- Responsive styles -->
    <style>
        @media only screen and (max-width: 600px) {{
            .container {{ width: 100% !important; }}
            .content {{ padding: 20px !important; }}
        }}
    </style>
</body>
</html>";

            // Enviar email
            EmailNegocio emailNegocio = new EmailNegocio();
            // Runs without awaiting, so the method returns before the email is sent and SMTP
            // errors do not reach the caller.
            Task.Run(() => emailNegocio.SendEmailSmtp(usuario.Email, "Recuperação de Senha - REC", bodyModelo, true));
        }
        #endregion


    }
}
