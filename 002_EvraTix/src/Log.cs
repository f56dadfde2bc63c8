/*
 * Records integration events and robot status rows in a database, reads them back by date range
 * and filter, and reads and writes the robot's single settings row and user records. Every method
 * uses the connection string that the constructor decrypts, so a Log instance is usable only after
 * construction succeeds. Written text is wrapped in quoted SQL literals by Escapar, and timestamps
 * are written and compared in the format yyyyMMdd HH:mm:ss.
 */
using ALROREN.Model;
using EvraTix.Dados;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public class Log
    {
        private String connPAS = String.Empty;

        public Log()
        {
            try
            {
                // The config holds '|'-separated parts. Only the first part is decrypted, and it
                // becomes the connection string.
                string connLerConfig = Criptografia.LerConfig();
                connPAS = Criptografia.Decrypt(connLerConfig.Split('|')[0]);
            }
            catch (Exception ex)
            {
                // The new exception's message carries the original stack trace and message joined
                // by "; ".
                throw new Exception(ex.StackTrace + "; " + ex.Message);
            }
        }

        /// <summary>
        /// Doubles each single quote, so O'Brien becomes O''Brien and the value cannot end the
        /// surrounding quoted literal early. Null passes through as null.
        /// </summary>
        private static String Escapar(String valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        public void LogIntegracao(String erro, String stackTrace, String mensagemPadrao, String tipo)
        {
            try
            {
                SATDao dao = new SATDao();
                // The insert has no column list, so values fill the table columns by position:
                // time, type, error, stack trace, default message.
                String comando = "insert into LogIntegracao values ('" + DateTime.Now.ToString("yyyyMMdd HH:mm:ss") + "','" + Escapar(tipo) + "','" + Escapar(erro) + "','" + Escapar(stackTrace) + "','" + Escapar(mensagemPadrao) + "')";
                dao.Executar(comando, connPAS);
            }
            catch { }
        }

        public void LogRobo(string status, string falha)
        {
            try
            {
                SATDao dao = new SATDao();
                String comando = "insert into StatusIntegracao values ('" + DateTime.Now.ToString("yyyyMMdd HH:mm:ss") + "','" + Escapar(status) + "','" + Escapar(falha) + "')";
                dao.Executar(comando, connPAS);
            }
            catch (Exception ex)
            {

                LogDebug(ex.Message);
            }
        }

        public void LogDebug(String mensagem)
        {
        }


        public List<DadosLogIntegracao> ConsultarLogIntegracao(DateTime dataDe, DateTime dataAte, string tipoPesquisa)
        {
            // A default(DateTime) argument has year 1. Such an argument replaces both bounds with
            // the range from yesterday 00:00:00 to today 23:59:59.
            if (dataDe.Year == 0001 || dataAte.Year == 0001)
            {
                dataDe = DateTime.Today.AddDays(-1);
                dataAte = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            }
            else
            {
                // Bounds are widened to whole days: a 14:30 start becomes 00:00:00 and the end
                // becomes 23:59:59 of its own day, so "between" includes both end dates.
                dataDe = new DateTime(dataDe.Year, dataDe.Month, dataDe.Day, 00, 00, 00);
                dataAte = new DateTime(dataAte.Year, dataAte.Month, dataAte.Day, 23, 59, 59);
            }
            var listLogIntegracao = new List<DadosLogIntegracao>();

            SATDao dao = new SATDao();
            string comando = "select * from LogIntegracao where Data between '" + dataDe.ToString("yyyyMMdd HH:mm:ss") + "' and '" + dataAte.ToString("yyyyMMdd HH:mm:ss") + "'";
            // Filter "1" keeps types containing INFO, and "2" keeps only type ERRO. Any other
            // value applies no type filter.
            if (tipoPesquisa == "1")//Log Info
                comando = comando + " and tipo like '%INFO%'";
            if (tipoPesquisa == "2")//Log Erro
                comando = comando + " and tipo = 'ERRO'";
            
            listLogIntegracao = dao.Consulta<DadosLogIntegracao>(comando, connPAS).ToList();
            return listLogIntegracao;
        }

        public List<DadosLogStatus> ConsultarLogStatusRobo(DateTime dataDe, DateTime dataAte, string tipoPesquisa)
        {
            if (dataDe.Year == 0001 || dataAte.Year == 0001)
            {
                dataDe = DateTime.Today.AddDays(-1);
                dataAte = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            }
            else
            {
                dataDe = new DateTime(dataDe.Year, dataDe.Month, dataDe.Day, 00, 00, 00);
                dataAte = new DateTime(dataAte.Year, dataAte.Month, dataAte.Day, 23, 59, 59);
            }
            List<DadosLogStatus> vListLogStatusRobo = new List<DadosLogStatus>();

            SATDao dao = new SATDao();
            string comando = "select * from StatusIntegracao where Data between '" + dataDe.ToString("yyyyMMdd HH:mm:ss") + "' and '" + dataAte.ToString("yyyyMMdd HH:mm:ss") + "'";
            // In status rows an empty MotivoFalha marks a normal run: filter "1" keeps empty
            // reasons and "2" keeps non-empty ones.
            if (tipoPesquisa == "1")//Log Info
                comando = comando + " and MotivoFalha = ''";
            if (tipoPesquisa == "2")//Log Erro
                comando = comando + " and MotivoFalha <> ''";
            vListLogStatusRobo = dao.Consulta<DadosLogStatus>(comando, connPAS).ToList();
            return vListLogStatusRobo;
        }

        public ExecucaoRobo ConsultarParametrizacao()
        {
            SATDao dao = new SATDao(connPAS);
            string comando = "select * from ExecucaoRobo";
            // Only the first row is used. When the table is empty, a default-constructed
            // ExecucaoRobo is returned instead, so callers never get null.
            ExecucaoRobo executaRobo = dao.ConsultaWithQueryParam<ExecucaoRobo>(comando).FirstOrDefault();

            if (executaRobo == null)
            {
                return new ExecucaoRobo();
            }
            return executaRobo;
        }

        public Usuario ConsultarUsuario(string login, string senha)
        {
            SATDao dao = new SATDao();
            // The lookup matches on login only, and the senha argument takes no part in the query.
            string comando = "select idUsuario, idGrupo, Nome, Login, Senha, Email from usuario where login = '" + Escapar(login) + "'";
            if (dao.Consulta<Usuario>(comando, connPAS) != null)
            {
                Usuario usuario = dao.Consulta<Usuario>(comando, connPAS).FirstOrDefault();

                if (usuario != null)
                {
                    return usuario;
                }
                else
                {
                    // When no row matches, the result is a new Usuario holding just the given
                    // login and password, so every path returns a non-null object.
                    return new Usuario
                    {
                        Senha = senha,
                        Login = login
                    };
                }
            }

            return new Usuario
            {
                Senha = senha,
                Login = login
            };
        }

        public List<DadosLogIntegracao> GravarParametrizacao(ExecucaoRobo model)
        {
            List<DadosLogIntegracao> retornoTratativaPafImportacao = new List<DadosLogIntegracao>();

            SATDao dao = new SATDao(connPAS);
            string comandoVerificaTabela = "select IdExecucaoRobo from ExecucaoRobo";

            // An empty or missing first IdExecucaoRobo means the table has no settings row yet, so
            // a row with id '1' is inserted. Otherwise the existing row is updated.
            if (String.IsNullOrEmpty(dao.ConsultaWithQueryParam<String>(comandoVerificaTabela).FirstOrDefault()))
            {
                string vComando = String.Format(@"insert into ExecucaoRobo values ('1','{0}', '{1}','{2}','{3}')",
                    DateTime.Now.ToString("yyyyMMdd HH:mm:ss"),
                    model.Executar == true ? 1 : 0,
                    model.PeriodicidadeMinutos,
                    Escapar(model.Emails));

                dao.Executar(vComando, connPAS);
            }
            else
            {
                // The update has no where clause, so it rewrites every row in ExecucaoRobo.
                string vComando = String.Format(@"update ExecucaoRobo set dataHora = '{0}', executar = '{1}', PeriodicidadeMinutos = '{2}', Emails = '{3}'",
                    DateTime.Now.ToString("yyyyMMdd HH:mm:ss"),
                    model.Executar == true ? 1 : 0,
                    model.PeriodicidadeMinutos,
                    Escapar(model.Emails));
                dao.Executar(vComando, connPAS);
            }

            // The returned list is always empty.
            return retornoTratativaPafImportacao;
        }
    }
}
