/*
 * Sends CNAB remittance payloads to the certifying services through IntegracaoCertificadoraService
 * and records each step in the integration log. Every send logs the outgoing payload first, with
 * remittance number -1, then posts it and interprets the response. EnviarIntegracao turns the
 * response into an empty string on success or a "Pendente | ..." text; the other two send methods
 * hand back the RetornoWS itself. The remittance number pulled from the response is stored in the
 * response log entry. AtualizarRetornoModeloRalrotro separately writes a signature return into the
 * database that a fund's token points to.
 */
using Atlas.Rec.ExternalServices.PelaInternet;
using ALROREN.Model;
using EvraTix.Dados;
using EvraTix.Helpers;
using Atlas.Rec.Utils.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using ALROREN.Model.Integracao;
using Atlas.Rec.Utils.Enums;

namespace EvraTix
{
    /// <summary>
    /// Classe para envio da Integraçao com as certificadoras
    /// </summary>
    public class IntegracaoNegocioCertificadora
    {
        private readonly string _connectionStringRec = ConnectionStringHelper.GetAtlasRecConnectionString();

        public IntegracaoNegocioCertificadora()
        {
        }

        /// <summary>
        /// Takes a caller-supplied connection string in place of the one read from
        /// ConnectionStringHelper.
        /// </summary>
        public IntegracaoNegocioCertificadora(string connString)
        {
            _connectionStringRec = connString;
        }

        /// <summary>
        /// Metodo para efetuar a integracao cnab com a certificadora
        /// </summary>
        /// <param name="envioCnab">dados do envio</param>
        /// <param name="codigoRemessa">código da remessa</param>
        /// <returns>string vazia = sucesso, string contendo o erro, caso tenha ocorrido</returns>
        public string EnviarIntegracao(object envioCnab, 
                                       string codigoRemessa, 
                                       Certificadora certificadora, 
                                       string layout, 
                                       CRDCModel dadosCRDC = null)
        {
            // codigoRemessa must parse as an int; otherwise int.Parse throws before anything is
            // sent.
            GravarLogIntegracao(int.Parse(codigoRemessa), "EnviarCertificadora - Início envio", JsonConvert.SerializeObject(envioCnab, Formatting.Indented), "termo", layout, -1, certificadora);

            var respostaInttegracao = new IntegracaoCertificadoraService(certificadora).SendDadosPost(envioCnab, dadosCRDC);

            // A failed post returns at once with the raw body and writes no response log entry.
            if (!respostaInttegracao.IsSuccessCreated)
                return $"Pendente | {respostaInttegracao.Content}";

            // Null content becomes empty text so the Contains and Split checks below do not fail
            // on null.
            var contentStr = respostaInttegracao.Content ?? string.Empty;
            var numeroRemessa = 0;
            bool sucessoBool = false;

            // Ralrotro answers in JSON with "sucesso" and "mensagem" fields; a non-JSON body throws
            // out of this method.
            if (certificadora == Certificadora.Ralrotro)
            {
                if (!respostaInttegracao.IsSuccessCreated)
                    return $"Pendente | {respostaInttegracao.Content}";

                // A false sucesso returns the body as pending without logging the response.
                var resultado = JObject.Parse(respostaInttegracao.Content);
                var sucesso = (bool)resultado["sucesso"];
                var erros = (string)resultado["mensagem"];

                if (!sucesso)
                    return $"Pendente | {respostaInttegracao.Content}";

                // Takes the remittance number from the text before the first '|'; with no '|' it
                // is 0. A non-numeric prefix also gives 0.
                numeroRemessa = respostaInttegracao.Content.Split('|').Length > 1 && int.TryParse(respostaInttegracao.Content.Split('|')[0].Trim(), out int numRalrotro) ? numRalrotro : 0;

                // Only successful answers reach this log entry, which carries the remittance
                // number found above.
                GravarLogIntegracao(int.Parse(codigoRemessa), "EnviarCertificadora - Resposta", JsonConvert.SerializeObject((object)respostaInttegracao.Content, Formatting.Indented), "termo", layout, numeroRemessa, certificadora);

                return respostaInttegracao.IsSuccessCreated ? string.Empty : $"Pendente | {respostaInttegracao.Content}";
            }

            // Plain-text answers carrying this marker hold the remittance number in the second '|'
            // segment. For example, "QCertifica success | 4521 | Situação Remessa: Sucesso" gives
            // 4521 and counts as a success.
            if (contentStr.Contains("QCertifica success"))
            {
                try 
                {
                    var resultArray = contentStr.Split('|');
                    if (resultArray.Length > 1)
                    {
                        var numRemessaStr = resultArray[1].Trim();
                        if (int.TryParse(numRemessaStr, out int parsedRemessa))
                        {
                            numeroRemessa = parsedRemessa;
                        }
                    }

                    if (contentStr.Contains("Situação Remessa: Sucesso") || contentStr.Contains("Arquivo recebido com sucesso"))
                    {
                        sucessoBool = true;
                    }
                }
                catch (Exception ex)
                {
                    // A parse error here is logged, and the method carries on with whatever values
                    // were found so far.
                    GravarLogIntegracao(int.Parse(codigoRemessa), "EnviarCertificadora - Erro Parse Retorno", $"Erro: {ex.Message} | Conteúdo: {contentStr}", "termo", layout, -1, certificadora);
                }
            }
            else
            {
                try
                {
                    // Other answers are tried as JSON first, and a false sucesso returns the body
                    // as pending.
                    var resultado = JObject.Parse(contentStr);
                    var sucessoObj = (bool)resultado["sucesso"];
                    var erros = (string)resultado["mensagem"];

                    if (!sucessoObj)
                        return $"Pendente | {contentStr}";
                        
                    sucessoBool = sucessoObj;
                }
                catch
                {
                    // When the body is not JSON or has no boolean sucesso, the remittance number
                    // comes from the first '|' segment; for example, "987 | recebido" gives 987.
                    // sucessoBool stays false, but the method still continues to the log and
                    // return below.
                    if (contentStr.Split('|').Length > 1) 
                    {
                        var firstElement = contentStr.Split('|')[0].Trim();
                        if (int.TryParse(firstElement, out int parsed))
                        {
                            numeroRemessa = parsed;
                        }
                    }
                }
            }

            // A QCertifica text answer without a success situation marker is a failed remittance.
            if (!sucessoBool && contentStr.Contains("QCertifica success"))
            {
                return $"Pendente | {contentStr}";
            }

            // Reached for JSON successes and for bodies handled by the catch above; the
            // numeroRemessa found there, or 0, goes into the log.
            GravarLogIntegracao(int.Parse(codigoRemessa), "EnviarCertificadora - Resposta", 
                JsonConvert.SerializeObject((object)respostaInttegracao.Content, Formatting.Indented), 
                "termo", layout, numeroRemessa, certificadora);

            // IsSuccessCreated was already checked at the top, so reaching this line returns an
            // empty string.
            return respostaInttegracao.IsSuccessCreated ? string.Empty : $"Pendente | {respostaInttegracao.Content}";
        }

        public RetornoWS EnviarIntegracaoGrafeno(object envioCnab,
                                                string codigoRemessa,
                                                Certificadora certificadora,
                                                string layout)
        {
            GravarLogIntegracao(int.Parse(codigoRemessa), "EnviarCertificadora - Início envio", JsonConvert.SerializeObject(envioCnab, Formatting.Indented), "termo", layout, -1, certificadora);

            var respostaInttegracao = new IntegracaoCertificadoraService(certificadora).SendDadosPost(envioCnab, null);

            if (!respostaInttegracao.IsSuccessCreated)
                return respostaInttegracao;

            // The first '|' segment must be numeric here, because Convert.ToInt32 throws on
            // anything else; a body with no '|' gives 0.
            var numeroRemessa = respostaInttegracao.Content.Split('|').Length > 1 ? Convert.ToInt32(respostaInttegracao.Content.Split('|')[0]) : 0;

            GravarLogIntegracao(int.Parse(codigoRemessa), "EnviarCertificadora - Resposta", JsonConvert.SerializeObject((object)respostaInttegracao.Content, Formatting.Indented), "termo", layout, numeroRemessa, certificadora);

            return respostaInttegracao;
        }

        public RetornoWS EnviarIntegracaoId(object envioCnab,
                                                string layout)
        {
            // Always targets Certificadora.QCertificaId and logs with header 0 and remittance 0,
            // since this send has no remittance code.
            var certificadora = Certificadora.QCertificaId;
            GravarLogIntegracao(0, "EnviarCertificadora - Início envio", JsonConvert.SerializeObject(envioCnab, Formatting.Indented), "termo", layout, -1, certificadora);

            var respostaInttegracao = new IntegracaoCertificadoraService(certificadora).SendDadosPost(envioCnab, null);

            if (!respostaInttegracao.IsSuccessCreated)
                return respostaInttegracao;

            GravarLogIntegracao(0, "EnviarCertificadora - Resposta", JsonConvert.SerializeObject((object)respostaInttegracao.Content, Formatting.Indented), "termo", layout, 0, certificadora);

            return respostaInttegracao;
        }

        /// <summary>
        /// Metodo para gravar Log de integracao
        /// </summary>
        /// <param name="idHeader">Id do header do CNAB</param>
        /// <param name="metodo">Metodo executado</param>
        /// <param name="dados">dados jSON de request/response</param>
        public void GravarLogIntegracao(int idHeader,
                                        string metodo,
                                        string dados,
                                        string termoCessao,
                                        string layout,
                                        int nrRemessa = 0,
                                        Certificadora certificadora = Certificadora.Ralrotro)
        {
            var log = new LogIntegracaoCertificadora();
            log.Guid = Guid.NewGuid();
            log.IdHeader = idHeader;
            log.Metodo = metodo;
            // Stored as the enum member's name, not its numeric value.
            log.Certificadora = Enum.GetName(typeof(Certificadora), certificadora);
            log.Layout = layout;
            // Uses the server's local time.
            log.Data = DateTime.Now;
            log.Dados = dados;
            log.TermoCessao = termoCessao;
            log.NrRemessa = nrRemessa;

            // Each call saves its own log row immediately through
            // LogIntegracaoCertificadoraNegocio.
            new LogIntegracaoCertificadoraNegocio().Criar(log);
        }

        /// <summary>
        /// Metodo para a atualizaçao do retorno Cnab 
        /// </summary>
        /// <param name="idHeader">id Header</param>
        /// <param name="dataAssinatura">data de assinatura</param>
        /// <returns></returns>
        public string AtualizarRetornoModeloRalrotro(int idHeader, string dataAssinatura, string cnpjFundo)
        {
            try
            {
                if (string.IsNullOrEmpty(cnpjFundo))
                {
                    return "CNPJ do fundo não informado";
                }

                var carteiraNegocio = new CarteiraNegocio();
                var carteira = carteiraNegocio.GetCarteiraByCnpj(cnpjFundo);

                if (carteira == null)
                {
                    return "Carteira não encontrada para o CNPJ: " + cnpjFundo;
                }

                // The wallet's TokenqCertifica is used when present, otherwise the CNPJ after
                // LimparCnpj. That token is then looked up through ArquivoRecNegocio.GetValor to
                // get the connection string of the database to update.
                var tokenQcertifica = carteira.TokenqCertifica ?? cnpjFundo.LimparCnpj();

                var arqNeg = new ArquivoRecNegocio();
                var connectionString = arqNeg.GetValor(tokenQcertifica);

                if (string.IsNullOrEmpty(connectionString))
                {
                    return "Token config vazio e/ou inválido | Token requisiçao " + carteira.TokenqCertifica;
                }

                var dao = new SATDao(connectionString);
                // The AtualizarStatusIntegracao template takes idHeader, the signature date and
                // the CNPJ by position. Single quotes in the two text values are doubled before
                // they are placed in the SQL, and a null dataAssinatura renders as empty text in
                // string.Format.
                var query = string.Format(SqlQuery.GetQuery("AtualizarStatusIntegracao"), idHeader, dataAssinatura?.Replace("'", "''"), cnpjFundo.Replace("'", "''"));
                dao.Executar(query, connectionString);
            }
            catch (Exception ex)
            {
                // Any failure, including a query error, is returned as its message instead of
                // being thrown, matching the empty-string-on-success contract.
                return ex.Message;
            }

            return string.Empty;
        }

    }
}
