/*
 * Authenticates users and records logins. Login and LoginLc find a user by login ignoring case and
 * surrounding spaces, compare the SHA-256 hash of "login.password.salt" with the stored Senha,
 * then apply the password expiry period from the first parameter record before checking user
 * flags. Login rejects cedente users, while LoginLc accepts only active cedente users.
 * PegarUsuarioPAS copies a user read from the PAS database into the repository, inserting or
 * updating it and committing. Login logs are written and read through SATDao with the SAT
 * connection string.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using ALROREN.Model;

using System.Security.Cryptography;
using SatModel = ALROREN.Model;
using Atlas.Rec.Utils;

namespace EvraTix.Security
{
    public class UsuarioNegocio : IDisposable
    {
        /// <summary>
        /// Owned by this instance and released in Dispose.
        /// </summary>
        private readonly Repositorio<Usuario> _repositorio;
        /// <summary>
        /// Both connection strings are read once, when the instance is created.
        /// </summary>
        private readonly string connStrPAS = ConnectionStringHelper.GetAtlasPASConnectionString();
        private readonly string connStrSAT = ConnectionStringHelper.GetAtlasSATConnectionString();

        public UsuarioNegocio()
        {
            _repositorio = new Repositorio<Usuario>();
        }

        public void Dispose() => _repositorio.Dispose();

        //Primeiro Estágio - Recuperar o usuário
        public bool ValidarSenha(string login, string password)
        {
            // Failure is reported by throwing, never by returning false: an unknown login and a
            // wrong password each throw. No expiry or status check is made here.
            var usuarioBd = ConsultaUsuarioPorLogin(login);

            //Verifica se o usuário existe
            if (usuarioBd == null) throw new Exception("Não foi achado o usuário cadastrado para o Login: " + login);

            //computa o Hash da senha atual e verifica se o hash confere com a senha do usuario no banco
            bool login_ok = (GetPasswordHash(usuarioBd.Login, password, usuarioBd.Salt) == usuarioBd.Senha);

            // Verifica se a senha passa
            if (!login_ok) throw new Exception("A autenticação falhou para o usuário " + login);

            return true;
        }

        public Usuario Login(string username, string password)
        {

            // The catch rethrows a new plain Exception carrying only the message, so callers lose
            // the original exception type and stack trace, including those from
            // DadosParametrosNegocio.
            try
            {
                //Recupere o usuario atraves do Login
                var user = ConsultaUsuarioPorLogin(username);

                //Verifica se o usuário existe
                
                if (user == null) throw new Exception("Não foi achado o usuário cadastrado para o Login: " + username);

                //computa o Hash da senha atual e verifica se o hash confere com a senha do usuario no banco
                bool senhaConfere = (GetPasswordHash(user.Login, password, user.Salt) == user.Senha);

                // Verifica se a senha passa

                if (!senhaConfere) throw new Exception("A autenticação falhou para o usuário " + username);

                #region Prazo Vencimento Senha

                //Verifica se o prazo de vencimento da senha está expirado
                DadosParametrosNegocio DadosParametrosNegocio = new DadosParametrosNegocio();
                // Only the first parameter record is used; when there is none, the user is
                // returned without the expiry and cedente checks.
                var parametro = DadosParametrosNegocio.Listar().FirstOrDefault();
                if (parametro == null)
                    return user;

                // Code 1 disables expiry; codes 2 to 6 add 30, 60, 90, 180 or 365 days to the last
                // password change. Any other code leaves dt as the change date itself.
                if(parametro.PrazoVencimentoSenha != 1)
                {
                    DateTime dt = user.DataAlteracaoSenha;
                    switch (parametro.PrazoVencimentoSenha)
                    {
                        case 2:
                            {
                                dt = dt.AddDays(30);
                                break;
                            }
                        case 3:
                            {
                                dt = dt.AddDays(60);
                                break;
                            }
                        case 4:
                            {
                                dt = dt.AddDays(90);
                                break;
                            }
                        case 5:
                            {
                                dt = dt.AddDays(180);
                                break;
                            }
                        case 6:
                            {
                                dt = dt.AddDays(365);
                                break;
                            }
                    }

                    // Compared by date only. Example: code 4 and a password changed 100 days ago
                    // gives a dt 10 days in the past, so a non back-office user gets the expiry
                    // error; back-office users skip it.
                    if (user.TipoUsuario != EUsuario.USUARIO_BACK_OFFICE && dt.Date < DateTime.Now.Date)
                        throw new Exception(string.Format("Senha expirada em {0:dd/MM/yyyy}, por favor atualize a senha.", dt));
                }

                // Reached only when a parameter record exists; cedente users are refused here, the
                // opposite of LoginLc.
                if (user.IsUsuarioCedente)
                    throw new Exception("Usuário cedente");

                #endregion

                return user;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same steps as Login, except that expiry applies to every user type and, afterwards, the
        /// user must be both active and cedente.
        /// </summary>
        public Usuario LoginLc(string username, string password)
        {

            try
            {
                //Recupere o usuario atraves do Login
                var user = ConsultaUsuarioPorLogin(username);

                //Verifica se o usuário existe

                if (user == null) throw new Exception("Não foi achado o usuário cadastrado para o Login: " + username);

                //computa o Hash da senha atual e verifica se o hash confere com a senha do usuario no banco
                bool senhaConfere = (GetPasswordHash(user.Login, password, user.Salt) == user.Senha);

                // Verifica se a senha passa

                if (!senhaConfere) throw new Exception("A autenticação falhou para o usuário " + username);

                #region Prazo Vencimento Senha

                //Verifica se o prazo de vencimento da senha está expirado
                DadosParametrosNegocio DadosParametrosNegocio = new DadosParametrosNegocio();
                var parametro = DadosParametrosNegocio.Listar().FirstOrDefault();
                // As in Login, a missing parameter record returns the user without the active and
                // cedente checks.
                if (parametro == null)
                    return user;

                if (parametro.PrazoVencimentoSenha != 1)
                {
                    DateTime dt = user.DataAlteracaoSenha;
                    switch (parametro.PrazoVencimentoSenha)
                    {
                        case 2:
                            {
                                dt = dt.AddDays(30);
                                break;
                            }
                        case 3:
                            {
                                dt = dt.AddDays(60);
                                break;
                            }
                        case 4:
                            {
                                dt = dt.AddDays(90);
                                break;
                            }
                        case 5:
                            {
                                dt = dt.AddDays(180);
                                break;
                            }
                        case 6:
                            {
                                dt = dt.AddDays(365);
                                break;
                            }
                    }



                    // No back-office exemption here, unlike Login.
                    if (dt.Date < DateTime.Now.Date)
                        throw new Exception(string.Format("Senha expirada em {0:dd/MM/yyyy}, por favor atualize a senha.", dt));
                }
                if(!user.IsStatusAtivo)
                    throw new Exception("Usuário não ativo");
                if (!user.IsUsuarioCedente)
                    throw new Exception("Usuário não cedente");

                #endregion

                return user;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public Usuario ConsultaUsuarioPorLogin(string login)
        {

            // Both sides are trimmed and lowercased, so " User1 " matches "user1"; if several rows
            // normalize to the same login, the first one returned wins.
            return _repositorio.GetTodos().FirstOrDefault(x => x.Login.Trim().ToLower() ==  login.Trim().ToLower() );

        }

        private void PegarUsuarioPAS(string username)
        {
            List<UsuarioPAS> listaUsuariosPAS = new List<UsuarioPAS>();
            // The query result is materialized with ToList inside the using block, so the dao is
            // disposed before the list is read.
            using (var dao = new SATDao(connStrPAS))
            {
                listaUsuariosPAS = dao.Consulta<UsuarioPAS>("ConsultaUsuarioPAS", username)
                    .ToList();
            }

            // A login unknown to PAS leaves the local users unchanged.
            if (!listaUsuariosPAS.Any())
                return;

            try
            {
                var usuarioPas = listaUsuariosPAS.FirstOrDefault();
                var usuariosSat = _repositorio.GetTodos();

                // Exact Login comparison, unlike the trimmed, case-insensitive match in
                // ConsultaUsuarioPorLogin.
                var usuario = usuariosSat.FirstOrDefault(x => x.Login == username);
                var tipo = "PAS";
                // Fallback email: the username with every "@" removed, followed by a fixed domain
                // suffix.
                var email = username.Replace("@", "") + "@email.com.br";
                // A PAS login equal to ADMIN in any case gets a fixed password; any other gets its
                // PAS Senha decrypted by VerificaCriptografia.
                var senha = usuarioPas.Login.ToUpper() == "ADMIN" ? "<ADMIN_PASSWORD>" : new VerificaCriptografia().Descriptografar(usuarioPas.Senha);
                

                if (usuario == null)
                {
                    // Email falls back to the built address when the PAS email is null or empty,
                    // the hash uses the literal "PAS" as salt, and Ativo is true only for
                    // StatusAtivo "S".
                    var novoUsuario = new Usuario
                    {
                        Nome = usuarioPas.Login,
                        Email = usuarioPas.Email == null ? email : usuarioPas.Email == "" ? email : usuarioPas.Email,
                        Senha = GetPasswordHash(username, senha, tipo),
                        Ativo = usuarioPas.StatusAtivo == "S",
                        
                    };

                    _repositorio.Adicionar(novoUsuario);
                }
                else
                {
                    
                    var emailUsuario = usuarioPas.Email == null ? email : usuarioPas.Email == "" ? email : usuarioPas.Email;
                    var senhaHash = GetPasswordHash(username, senha, tipo);
                    var ativo = usuarioPas.StatusAtivo == "S";
                    // The update is staged only when email, hash or active flag differ; Atualizar
                    // then marks every column modified.
                    if (usuario.Email != emailUsuario || usuario.Senha != senhaHash || usuario.Ativo != ativo)
                    {
                        usuario.Email = usuarioPas.Email == null ? email : usuarioPas.Email == "" ? email : usuarioPas.Email;
                        usuario.Senha = GetPasswordHash(username, senha, tipo);
                        usuario.Ativo = usuarioPas.StatusAtivo == "S";
                        _repositorio.Atualizar(usuario);
                    }

                }
                // Runs after either branch; with nothing staged, SaveChanges writes nothing.
                _repositorio.Commit();

            }
            catch (Exception exc)
            {
                // Any failure is rethrown with a fixed prefix plus the inner message only.
                throw new Exception("Falha ao tentar criar ou editar um usuário com origem no PAS. Segue a exceção: " + exc.Message);
            }

        }

        public static string GetPasswordHash(string username, string password, string salt)
        {
            // The parts are joined with dots in a fixed order, so for username "u1", password "p"
            // and salt "s" the hashed text is "u1.p.s"; changing the order or separator
            // invalidates every stored Senha.
            return Atlas.Rec.Utils.Utils.Criptography.ComputeHash(username + "." + password + "." + salt, SHA256.Create());

        }

        public void InserirLogLogin(SatModel.LoginLog login)
        {
            using (var dao = new SATDao(connStrSAT))
            {
                // Each value has its single quotes doubled before being formatted into the
                // InsertLoginLog template; string.Format renders a null argument as an empty
                // string.
                var sql = string.Format(
                    SqlQuery.GetQuery("InsertLoginLog"),
                    EscaparSql(login.LoginUsuario), EscaparSql(login.Cliente), EscaparSql(login.NomeAplicacao), EscaparSql(login.Produto));

                dao.Executar(sql, connStrSAT);
            }
        }

        private static string EscaparSql(object valor)
        {
            // Example: "d'a" becomes "d''a"; a null input returns null.
            return valor?.ToString().Replace("'", "''");
        }

        public List<SatModel.LoginLog> ConsultarLogLogin(string produto)
        {
            using (var dao = new SATDao(connStrSAT))
            {
                // Rows are filtered by an exact Produto comparison after Consulta returns them,
                // and the list is built before the dao is disposed.
                return dao.Consulta<SatModel.LoginLog>(
                    "ConsultarLoginLog",
                    connStrSAT
                ).Where(a => a.Produto == produto).ToList();


            }
        }

    }
}
