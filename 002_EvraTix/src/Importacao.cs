/*
 * Creates investors from a semicolon-separated file in which each line pairs a source investor
 * code with a new one. ImportarCotista reads the file line by line and calls CriarCotista for each
 * pair. CriarCotista runs two named database queries, one for the investor and one for its current
 * account, and folds their outcome into a message. Only the first connection string from the
 * configuration is decrypted and used.
 */
using ALROREN.Model;
using EvraTix.Dados;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace EvraTix
{
    public class Importacao
    {
        #region Globais

        private string cnPAS;

        private SATDao _dao = new SATDao();
        private Log _log = new Log();
        #endregion

        #region Construtor

        /// <summary>
        /// Only the first '|' segment of the configuration is needed here.
        /// </summary>
        public Importacao()
        {
            var criptografia = Criptografia.LerConfig();
            var cripCotistaPAS = criptografia.Split('|');

            var _cnPAS = Criptografia.Decrypt(cripCotistaPAS[0]);

            this.cnPAS = _cnPAS;
        }

        #endregion

        #region Importacao
        
        /// <summary>
        /// Returns one result for each non-empty line that has at least two fields. Blank lines are
        /// skipped silently, and lines without ';' are logged and skipped. A null reader yields an
        /// empty list. An exception stops the reading and is logged with the current line number,
        /// and the results gathered so far are still returned.
        /// </summary>
        public List<ImportacaoCotista> ImportarCotista(StreamReader sr)
        {
            var retorno = new List<ImportacaoCotista>();
            var numLog = 0;
            try
            {
                if (sr != null)
                {
                    while (sr.EndOfStream == false)
                    {
                        var cotista = new ImportacaoCotista();

                        numLog++;//para subir insert de log quando der erro, com o indice da linha do arquivo
                        var linha = sr.ReadLine();

                        if (!string.IsNullOrEmpty(linha))
                        {
                            var split = linha.Split(';');
                            if (split.Length < 2)
                            {
                                _log.LogIntegracao("Linha sem separador ';'", string.Empty, "Erro ao criar Cotista [ImportarCotista]. Linha do arquivo: " + numLog.ToString(), "ERRO");
                                continue;
                            }
                            // Only the first two fields are used; further fields on the line are
                            // ignored.
                            var cotPAI = split[0];//1
                            var cotFilho = split[1];//2

                            cotista.Mensagem = CriarCotista(cotPAI, cotFilho);
                            cotista.DataHora = DateTime.Now;
                            // Success is judged from the text: the status says created only when
                            // the message contains CRIADO, in any letter case.
                            cotista.Status = cotista.Mensagem.ToUpper().Contains("CRIADO") ? "Cotista " + cotFilho +" criado com sucesso" : "Cotista não criado";

                            retorno.Add(cotista);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogIntegracao(ex.Message, ex.StackTrace, "Erro ao criar Cotista [ImportarCotista]. Linha do arquivo: " + numLog.ToString(), "ERRO");
            }
            return retorno;
        }

        /// <summary>
        /// Each step has its own try, so the current-account query still runs when the investor
        /// step fails. Every failure is added to erro, which switches the return value to the
        /// 'Erro:' form.
        /// </summary>
        private string CriarCotista(string cotPai, string cotFilho)
        {
            var erro = string.Empty;

            try
            {
                //queries nomeadas: os códigos do arquivo vão como parâmetros
                var query = "ImportarCotista";

                var queryCC = "ImportarCotistaCC";

                //cria o cotista
                var retCotista = new ImportacaoCotista();
                try
                {
                    retCotista = new SATDao(cnPAS).Consulta<ImportacaoCotista>(query, cotPai, cotFilho).FirstOrDefault();
                    // If the query returns no row, reading Status throws, and the catch below
                    // records it as an investor creation error.
                    if (retCotista.Status != "OK") erro += " Cotista de origem " + cotPai + " não encontrado.";
                }
                catch (Exception ex)
                {
                     erro += " Erro ao criar Cotista." + ex.Message;
                }


                //cria o conta corrente
                var retCC = new ImportacaoCotista();
                try
                {
                    retCC = new SATDao(cnPAS).Consulta<ImportacaoCotista>(queryCC, cotPai, cotFilho).FirstOrDefault();
                }   
                catch (Exception ex)
                {
                     erro += " Erro ao criar ContaCorrente." + ex.Message;
                }

                //retorna o mensagem
                if (string.IsNullOrEmpty(erro))
                {
                    return "Cotista: " + retCotista.Mensagem + "ContaCorrente: " + retCC.Mensagem;
                }
                else
                {
                    return "Erro: " + erro;
                }
                
            }
            catch (Exception ex)
            {
                _log.LogIntegracao(ex.Message, ex.StackTrace, "Erro ao criar Cotista [CriarCotista]", "ERRO");
                return erro + "  -  " + ex.Message;
            }
        }

        #endregion
    }
}
