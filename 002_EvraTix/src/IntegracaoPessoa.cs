/*
 * Synchronises client records fetched from a SOAP web service into the Pessoa tables reached
 * through cnPAS. New people get a person row plus addresses, email and phones, and existing people
 * are updated. AtualizarPessoaPAS drives each run: it checks the ExecucaoRobo switch, then fetches
 * either one client by document number or all clients changed in a time window. It drops
 * EX-CLIENTE entries and keeps only documents that also appear in three views read through
 * cnBsMapping, then inserts or updates each match. Both connection strings are decrypted in the
 * constructor and shared by every query. Most steps catch and log their own exceptions and return
 * a default, so one failing record does not stop the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using EvraTix.Dados;
using ALROREN.Model;
using EvraTix.wsAuthBank;

namespace EvraTix
{
    /// <summary>
    /// Holds two connection strings and an optional document number. A non-empty _cpfCNPJ switches
    /// AtualizarPessoaPAS from the time-window fetch to a single-document fetch, and the loop stops
    /// after that document.
    /// </summary>
    public class IntegracaoPessoa
    {
        /// <summary>
        /// Connection string for the database holding Pessoa, its child tables and ExecucaoRobo. It
        /// is passed to every write and to the existence, switch and periodicity queries.
        /// </summary>
        private string cnPAS;
        /// <summary>
        /// Connection string used only by BuscarDadosViewECD and by the IntegracaoECD query.
        /// </summary>
        private string cnBsMapping;

        /// <summary>
        /// Document number given to the second constructor. It stays null with the parameterless
        /// constructor, which selects the time-window mode in AtualizarPessoaPAS.
        /// </summary>
        string _cpfCNPJ;

        /// <summary>
        /// Both helpers are created once per instance and used by every method, so one instance
        /// logs a whole run through the same _log.
        /// </summary>
        SATDao _dao = new SATDao();
        Log _log = new Log();
        /// <summary>
        /// Last parameter string built by BuscarInfoWSAutbank. AtualizarPessoaPAS reads it only
        /// after that call, to compose its no-data message.
        /// </summary>
        string _parametro;

        public IntegracaoPessoa()
        {

            // The config value holds two encrypted parts separated by '|'; the first becomes cnPAS
            // and the second cnBsMapping. With fewer than two parts, indexing [1] throws
            // IndexOutOfRangeException out of the constructor.
            var cn = Criptografia.LerConfig();

            var cnPas = Criptografia.Decrypt(cn.Split('|')[0]);
            var cnBsMapping = Criptografia.Decrypt(cn.Split('|')[1]);

            this.cnPAS = cnPas;
            this.cnBsMapping = cnBsMapping;
        }

        public IntegracaoPessoa(string cpfCnpj)
        {

            // Reads the same two connection strings as the parameterless constructor; only storing
            // the document number differs.
            var cn = Criptografia.LerConfig();

            var cnPas = Criptografia.Decrypt(cn.Split('|')[0]);
            var cnBsMapping = Criptografia.Decrypt(cn.Split('|')[1]); ;

            this.cnPAS = cnPas;
            this.cnBsMapping = cnBsMapping;

            // A null or empty value here behaves like the parameterless constructor, because
            // AtualizarPessoaPAS tests it with string.IsNullOrEmpty.
            _cpfCNPJ = cpfCnpj;
        }

        /// <summary>
        /// Fetches clients changed in a time window. Both date arguments must be non-null because
        /// .Value is read directly; a null ends in the outer catch. A date whose Year is 1, such as
        /// default(DateTime), is replaced by a default window covering the last five minutes.
        /// </summary>
        private TOListaClienteIntegracaoFAT BuscarInfoWSAutbank(double periodicidade, DateTime? dataDe, DateTime? dataAte)
        {
            TOListaClienteIntegracaoFAT clientes = new TOListaClienteIntegracaoFAT();
            string parametro = string.Empty;
            try
            {
                var autBank = new IB_ServicesLTService();
                // The Timeout of a generated web-service proxy is measured in milliseconds, so
                // 3,000,000 lets the call run for up to 50 minutes.
                autBank.Timeout = 3000000;

                // This default window is used only for an end whose Year is 1. Example: called at
                // 14:05:30 with both dates defaulted, the start is 14:00:30 and the end is
                // 14:05:30 of the current day. Each is written as dd/MM/yyyy HH:mm:ss and the two
                // are joined by '|'.
                DateTime dataDeConsulta = DateTime.Now.AddMinutes(-5);
                DateTime dataAteConsulta = DateTime.Now;

                // Each end is chosen independently, so a caller may fix the start and leave only
                // the end defaulted to now.
                parametro =  (dataDe.Value.Year == 1 ? dataDeConsulta.ToString("dd/MM/yyyy HH:mm:ss") : dataDe.Value.ToString("dd/MM/yyyy HH:mm:ss")) + "|" +
                             (dataAte.Value.Year == 1 ? dataAteConsulta.ToString("dd/MM/yyyy HH:mm:ss") : dataAte.Value.ToString("dd/MM/yyyy HH:mm:ss"));

                // Stored before the call so the caller's no-data message shows the exact window
                // even when the service fails.
                _parametro = parametro;
                _log.LogIntegracao("Parametro: " + parametro, "", "Realizando consulta do WebService Autbank", "INFO");
 
                try
                {
                    // On a SoapException the variable keeps the empty TOListaClienteIntegracaoFAT
                    // created at the top, and that empty object is returned.
                    clientes = autBank.listarClientePessoa2("4", parametro); 
                }
                catch (System.Web.Services.Protocols.SoapException se)
                {
                    //Tratamento da excessao SoapException, retornar mensagem do parametro detail
                    string MensagemdoParametro = se.Detail.InnerText;
                    // A service-side fault is logged at INFO level together with the fault detail
                    // text. Execution then continues to the completion log below, so the caller
                    // receives the same empty object as for a run without data. If Detail is null,
                    // reading InnerText throws and the outer catch logs it as ERRO instead.
                    _log.LogIntegracao(se.Message + " | " + MensagemdoParametro, se.StackTrace, "[SoapException] Mensagem tratada retonarda do Serviço Autbank", "INFO Autbank");
                }

                _log.LogIntegracao("", "", "Consulta realizada do WebService Autbank", "INFO");

            }
            catch (Exception ex)
            {
                // Any other failure, including reading .Value from a null date, is logged as ERRO
                // and the empty object is returned.
                _log.LogIntegracao(ex.Message, ex.StackTrace, "Erro ao consutar WebService Autbank", "ERRO");
            }

            return clientes;
        }

        /// <summary>
        /// Fetches a single document number, sent unchanged as the second argument, with no time
        /// window. Failures are logged and the empty object is returned, as in BuscarInfoWSAutbank.
        /// </summary>
        private TOListaClienteIntegracaoFAT BuscarInfoWSAutbankPorCPF(string cpf)
        {
            TOListaClienteIntegracaoFAT clientes = new TOListaClienteIntegracaoFAT();
            try
            {
                var autBank = new IB_ServicesLTService();
                autBank.Timeout = 3000000;

                _log.LogIntegracao("", "", "Realizando consulta do WebService Autbank por CPF", "INFO");
                clientes = autBank.listarClientePessoa2("1", cpf);
                _log.LogIntegracao("", "", "Consulta realizada do WebService Autbank por CPF", "INFO");
            
            }
            catch (Exception ex)
            {
                _log.LogIntegracao(ex.Message, ex.StackTrace, "Erro ao consutar WebService Autbank por CPF", "ERRO");
            }

            return clientes;
        }

        /// <summary>
        /// Loads the set of document numbers known to three views through cnBsMapping. UNION
        /// already removes duplicates across the three sources and the outer DISTINCT keeps one row
        /// per value. As a result, the join in AtualizarPessoaPAS matches each service client at
        /// most once. On error an empty list is returned, so that join yields no people and nothing
        /// is written.
        /// </summary>
        private List<ECDClientModel> BuscarDadosViewECD()
        {
            List<ECDClientModel> clientes = new List<ECDClientModel>();
            try
            {
                StringBuilder query = new StringBuilder();

                // ECD_VW_CLIENT is not schema-qualified, so it resolves against the default
                // database and schema of the cnBsMapping connection, unlike the other two views.
                query.Append(@"select distinct CnpjCPF from
                        (

                        SELECT 
                              [CPF_CNPJ]CnpjCPF
                          FROM [BS_MAPPING].[dbo].[ECD_VW_DISTRIBUTOR]



                        union
                          select 
		                                                CPF_CNPJ CnpjCPF
                                                 from ECD_VW_CLIENT


                        union
                        SELECT [CGC_CPF] as CnpjCPF
                          FROM [BS_MAPPING].[dbo].[ECD_VW_MANAGER]
                          ) as Dados");

                _log.LogIntegracao("", "", "Realizando consulta da ViewECD", "INFO");
                clientes = _dao.Consulta<ECDClientModel>(query.ToString(), cnBsMapping).ToList();
                _log.LogIntegracao("", "", "Consulta realizada da ViewECD", "INFO");
            }
            catch (Exception ex)
            {
                _log.LogIntegracao(ex.Message, ex.StackTrace, "Erro ao consutar ViewECD", "ERRO");
            }

            return clientes;
        }

        /// <summary>
        /// Reads the run interval from ExecucaoRobo. A NULL column yields 5, no rows yields 0
        /// through FirstOrDefault, and a failed query is logged and also yields 0. With several
        /// rows, only the first one returned is used.
        /// </summary>
        public int Periodicidade()
        {
            int periodicidade = 0;

            try
            {
                string query = @"select isnull(periodicidadeMinutos,5) periodicidadeMinutos from ExecucaoRobo";

                periodicidade = _dao.Consulta<int>(query, cnPAS).FirstOrDefault();
            }
            catch (Exception ex)
            {
                _log.LogIntegracao(ex.Message, ex.StackTrace, "Erro ao consutar Periodicidade", "ERRO");
            }

            return periodicidade;
        }

        /// <summary>
        /// Entry point for one synchronisation run, and the order of its steps matters. The
        /// ExecucaoRobo switch is checked first, the fetch sets _parametro before the error text
        /// reads it, and child records are written only after CadastrarPessoa returns a non-zero
        /// id. dataDe and dataAte must be non-null even in single-document mode, because the
        /// integration window below reads .Value.
        /// </summary>
        public void AtualizarPessoaPAS(double periodicidade, DateTime? dataDe, DateTime? dataAte)
        {
            string _queryExe = @"select Executar from ExecucaoRobo";
            // No row, or a false value, ends the run before any service call. This query sits
            // outside any try block, so a database failure here propagates to the caller.
            var _executar = _dao.Consulta<Boolean>(_queryExe, cnPAS).FirstOrDefault();
            if (_executar == false)  {
                return;
            } 

            TOListaClienteIntegracaoFAT dadosInfoBank = new TOListaClienteIntegracaoFAT();

            string erro = "";

            // A stored document number takes priority over the date window; the dates are then
            // used only for the integration query below.
            if (!string.IsNullOrEmpty(_cpfCNPJ))
            {
                dadosInfoBank = BuscarInfoWSAutbankPorCPF(_cpfCNPJ);
                erro = "Serviço não retornou dados. CPF/CNPJ: " + _cpfCNPJ;
            }
            else
            {
                dadosInfoBank = BuscarInfoWSAutbank(periodicidade, dataDe, dataAte);
                // Reads _parametro after the fetch, so the message carries the window that was
                // actually sent.
                erro = "Serviço não retornou dados. Parâmetros utilizados: " + _parametro;
            }

            // Recomputes the five-minute default separately from BuscarInfoWSAutbank. With
            // defaulted dates, the two windows can therefore differ by the time the service call
            // took.
            DateTime dataDeConsulta = DateTime.Now.AddMinutes(-5);
            DateTime dataAteConsulta = DateTime.Now;

            // Applies the same Year-1 rule as the service parameter, but in yyyyMMdd HH:mm:ss
            // layout. Example: at 14:05:30 the defaulted start is 14:00:30 of the current day in
            // that layout.
            string deIntegracao = (dataDe.Value.Year == 1 ? dataDeConsulta.ToString("yyyyMMdd HH:mm:ss") : dataDe.Value.ToString("yyyyMMdd HH:mm:ss"));
            string ateIntegracao = (dataAte.Value.Year == 1 ? dataAteConsulta.ToString("yyyyMMdd HH:mm:ss") : dataAte.Value.ToString("yyyyMMdd HH:mm:ss"));


            // The template receives the start, the end and the quote-escaped document number as
            // {0}, {1} and {2}. In date-window mode the document is null, which string.Format
            // renders as an empty string.
            string _queryIntegracao = queries.IntegracaoECD;
            _queryIntegracao = string.Format(_queryIntegracao,deIntegracao,
                                                              ateIntegracao,
                                                              EscaparTexto(_cpfCNPJ));

            var integracoes = _dao.Consulta<String>(_queryIntegracao, cnBsMapping);

            // A failed or empty fetch also reaches this check, because both fetch helpers return
            // an object instead of throwing. When cliente is null, the prepared message is logged
            // and nothing is written.
            if (dadosInfoBank.cliente == null)
            {
                _log.LogIntegracao("", "", erro , "INFO");
                return;
            }

            // The views are read only after the service returned clients, so empty runs skip this
            // query.
            var dadosECD = BuscarDadosViewECD();

            // The status comparison is exact and case-sensitive, so any other status, including
            // null, passes through.
            var pessoasSemExCliente = from ws in dadosInfoBank.cliente
                           where ws.cliente.status != "EX-CLIENTE"
                           select ws;

            // An inner join on exact string equality of the document number, so the service and
            // the views must format it identically. Clients missing from the views are dropped
            // without a log entry. ToList materialises the join once before the loop.
            var pessoas = (from cl in pessoasSemExCliente
                          join vw in dadosECD
                          on cl.cliente.cnpjCpf equals vw.CnpjCPF
                          select new { ws = cl }).ToList();


            // In single-document mode, flag turns true when the current person's number equals
            // _cpfCNPJ. The break is tested at the start of the next iteration, so the matching
            // person is still processed before the loop stops. Example: with matches A, B, C and
            // _cpfCNPJ equal to B, A and B are written and C is skipped. In date-window mode flag
            // stays false and every match is processed.
            var flag = false;
            foreach (var pessoa in pessoas)
            {

                if (flag)
                {
                    break;
                }

                if (!string.IsNullOrEmpty(_cpfCNPJ))
                {
                    flag = pessoa.ws.cliente.cnpjCpf == _cpfCNPJ;
                }

                // Existence is checked by comparing codCliente against IdPessoa, the same value
                // PreencherPessoa converts into the new id.
                if (!PessoaExiste(pessoa.ws.cliente.codCliente))
                {
                    // A return of 0 means the person could not be built, so no child rows are
                    // attempted. An insert that failed inside CadastrarPessoa still returns the
                    // id, and the children are attempted anyway.
                    int idPessoa = CadastrarPessoa(pessoa.ws);
                    if (idPessoa != 0)
                    {
                        _log.LogIntegracao("", "", string.Format("Pessoa cadastrada. ID: {0}", idPessoa), "INFO");
                        CadastrarEndereco(pessoa.ws, idPessoa);
                        CadastrarEmail(pessoa.ws, idPessoa);
                        CadastrarTelefone(pessoa.ws, idPessoa);
                    }
                }
                else
                {
                    // Only the Pessoa row is updated here; addresses, email and phones are written
                    // only for newly created people. The log entry below is written even if the
                    // update logged its own error.
                    AtualizarPessoa(pessoa.ws);
                    _log.LogIntegracao("", "", "registro já existente no cadastro de Pessoa. Atualização realizada. ID: " + pessoa.ws.cliente.codCliente, "INFO");
                }
            }

            _log.LogIntegracao("", "", "Rotina de integração finalizada!", "INFO");
        }

        /// <summary>
        /// Returns false only when the query succeeds and finds no row. A query error is logged and
        /// the method returns true, which sends the caller to the update path. A null codCliente is
        /// searched as an empty string.
        /// </summary>
        public bool PessoaExiste(string codCliente)
        {
            PessoaModel pessoa = new PessoaModel();

            try
            {
                // Single quotes are doubled before the value is placed inside the quoted literal,
                // e.g. a'b becomes 'a''b'.
                string query = @"select IdPessoa from Pessoa where idPessoa = '" + (codCliente ?? "").Replace("'", "''") + "'";

                pessoa = _dao.Consulta<PessoaModel>(query, cnPAS).FirstOrDefault();

                if (pessoa == null)
                {
                    return false;
                }


            }
            catch (Exception ex )
            {
                _log.LogIntegracao(ex.Message, ex.StackTrace, "Erro ao verificar se Pessoa existe", "ERRO");
            }

            return true;

        }

        /// <summary>
        /// Maps one service record onto PessoaModel for both insert and update. It throws when
        /// tipoPessoa is neither F nor J. Reading nested text of a record whose pessoa or text
        /// fields are null also throws, and CadastrarPessoa and AtualizarPessoa catch and log
        /// these. The two date fields fall back to fixed dates instead of failing.
        /// </summary>
        private PessoaModel PreencherPessoa(TOClienteIntegracaoFAT dadosInfoBank)
        {
            PessoaModel pessoa = new PessoaModel();

            int valorDpBD = 105; // valor default BRASIL
            
            // A codPais that matches no case keeps the default passed in.
            valorDpBD = EquivalenciaPais(dadosInfoBank, valorDpBD);

            if (dadosInfoBank.cliente.tipoPessoa != "F" && dadosInfoBank.cliente.tipoPessoa != "J")
            {
                throw new Exception("TipoCotista não identificado no serviço do InfoBank");
            }

            // codCliente must be a numeric string within Int32 range. Otherwise Convert throws
            // FormatException or OverflowException, and the caller logs it and returns 0.
            pessoa.IdPessoa = Convert.ToInt32(dadosInfoBank.cliente.codCliente);
            pessoa.Nome = dadosInfoBank.cliente.nome;
            pessoa.Apelido = dadosInfoBank.pessoa.nomeFantasia;
            // F maps to 1 and J to 2; any other value was already rejected by the check above.
            pessoa.Tipo = dadosInfoBank.cliente.tipoPessoa == "F" ? 1 : (dadosInfoBank.cliente.tipoPessoa == "J" ? 2 : 3);
            pessoa.DataCadatro = DateTime.Now;
            pessoa.DataUltimaAlteracao = DateTime.Now;
            pessoa.Cpfcnpj = dadosInfoBank.cliente.cnpjCpf;
            pessoa.IdAgenteDistribuidor = 0;
            // The tests run top to bottom on the upper-cased text and the first stem found wins;
            // text containing none of the stems yields 5. Example: Casado(a) upper-cases to
            // CASADO(A), contains CASAD and yields 1. A null estCivil throws at the first ToUpper.
            pessoa.EstadoCivil = dadosInfoBank.pessoa.estCivil.ToUpper().Contains("VIUV") ? 3 :
                                dadosInfoBank.pessoa.estCivil.ToUpper().Contains("VIUV") ? 3 :
                                dadosInfoBank.pessoa.estCivil.ToUpper().Contains("CASAD") ? 1 :
                                dadosInfoBank.pessoa.estCivil.ToUpper().Contains("SOLTEIR") ? 2 :
                                dadosInfoBank.pessoa.estCivil.ToUpper().Contains("DIVORCIAD") ? 4 : 5;

            pessoa.Sexo = dadosInfoBank.pessoa.sexo;

            try
            {
                // Parsing uses the current thread culture, and any parse failure falls back to the
                // fixed date below.
                pessoa.DataNascimento = Convert.ToDateTime(dadosInfoBank.pessoa.dataNascimento);
            }
            catch (Exception)
            {
                pessoa.DataNascimento = new DateTime(1970, 1, 1);
            }

            // Values longer than 49 characters are cut to their first 48, while a 49-character
            // value is kept whole. Example: a 60-character profession is stored as its first 48
            // characters.
            pessoa.Profissao = (dadosInfoBank.pessoa.nomeProfissao.Length > 49) ? dadosInfoBank.pessoa.nomeProfissao.Substring(0, 48) : dadosInfoBank.pessoa.nomeProfissao;
            // These fields receive the four-letter text null, not a null reference. They are then
            // quote-escaped and formatted into the SQL like any other text.
            pessoa.CodigoInterface = "null";
            pessoa.FiliacaoNomePai = dadosInfoBank.pessoa.pai;
            pessoa.FiliacaoNomeMae = dadosInfoBank.pessoa.mae;
            pessoa.UFNaturalidade = "null";
            pessoa.PessoaPoliticamenteExposta = "null";
            pessoa.IdPerfilInvestidor = 0;
            pessoa.SituacaoLegal = 0;
            pessoa.PessoaVinculada = "null";
            pessoa.NaturezaJuridica = 0;
            pessoa.TipoRenda = "null";
            pessoa.IndicadorFatca = "null";
            pessoa.GiinTin = "null";
            pessoa.JustificativaGiin = "null";
            pessoa.CnaeDivisao = 0;
            pessoa.CnaeGrupo = 0;
            pessoa.CnaeClasse = 0;
            pessoa.CnaeSubClasse = 0;
            pessoa.Nacionalidade = valorDpBD;
            // Copied as-is from domiciliadoExterior and reused below as RegimeEspecialTributacao,
            // so both columns always carry the same value.
            pessoa.OffShore = dadosInfoBank.pessoa.domiciliadoExterior;

            try
            {
                // Uses the same culture-dependent parse as the birth date, with a distant fixed
                // fallback date when parsing fails.
                pessoa.DataVencimentoCadastro = Convert.ToDateTime(dadosInfoBank.cliente.dataVencimento);
            }
            catch (Exception)
            {
                pessoa.DataVencimentoCadastro = new DateTime(2070, 1, 1);
            }

            pessoa.AlertaCadastro = "N";
            pessoa.EmailAlerta = "";
            pessoa.IdGrupoEconomico = 0;
            pessoa.RegimeEspecialTributacao = pessoa.OffShore;

            pessoa.IdPessoaExterna = 0;
          
   

            return pessoa;
        }

        /// <summary>
        /// Translates the service's codPais text into the numeric nationality code stored in
        /// Pessoa. Matching is exact and case-sensitive. A code that matches no case, or a null
        /// code, returns valorDpBD unchanged; PreencherPessoa seeds that value with 105. Supporting
        /// another code means adding one case here.
        /// </summary>
        private static int EquivalenciaPais(TOClienteIntegracaoFAT dadosInfoBank, int valorDpBD)
        {
            switch (dadosInfoBank.pessoa.codPais)
            {
                case "AF":
                    valorDpBD = 13;
                    break;
                case "ZA":
                    valorDpBD = 756;
                    break;
                case "AL":
                    valorDpBD = 17;
                    break;
                case "DE":
                    valorDpBD = 23;
                    break;
                case "AD":
                    valorDpBD = 37;
                    break;
                case "AO":
                    valorDpBD = 40;
                    break;
                case "AI":
                    valorDpBD = 41;
                    break;
                case "AG":
                    valorDpBD = 43;
                    break;
                case "AN":
                    valorDpBD = 47;
                    break;
                case "SA":
                    valorDpBD = 53;
                    break;
                case "DZ":
                    valorDpBD = 59;
                    break;
                case "AR":
                    valorDpBD = 63;
                    break;
                case "AM":
                    valorDpBD = 64;
                    break;
                case "AW":
                    valorDpBD = 65;
                    break;
                case "AU":
                    valorDpBD = 69;
                    break;
                case "AT":
                    valorDpBD = 72;
                    break;
                case "AZ":
                    valorDpBD = 73;
                    break;
                case "BS":
                    valorDpBD = 77;
                    break;
                case "BD":
                    valorDpBD = 81;
                    break;
                case "BB":
                    valorDpBD = 83;
                    break;
                case "BH":
                    valorDpBD = 80;
                    break;
                case "BY":
                    valorDpBD = 85;
                    break;
                case "BE":
                    valorDpBD = 87;
                    break;
                case "BZ":
                    valorDpBD = 88;
                    break;
                case "BJ":
                    valorDpBD = 229;
                    break;
                case "BM":
                    valorDpBD = 90;
                    break;
                case "BO":
                    valorDpBD = 97;
                    break;
                case "BA":
                    valorDpBD = 98;
                    break;
                case "BW":
                    valorDpBD = 101;
                    break;
                case "BR":
                    valorDpBD = 105;
                    break;
                case "BN":
                    valorDpBD = 108;
                    break;
                case "BG":
                    valorDpBD = 111;
                    break;
                case "BF":
                    valorDpBD = 115;
                    break;
                case "BI":
                    valorDpBD = 31;
                    break;
                case "BT":
                    valorDpBD = 119;
                    break;
                case "CV":
                    valorDpBD = 127;
                    break;
                case "CM":
                    valorDpBD = 145;
                    break;
                case "KH":
                    valorDpBD = 141;
                    break;
                case "ALROREN":
                    valorDpBD = 149;
                    break;
                case "QA":
                    valorDpBD = 154;
                    break;
                case "KZ":
                    valorDpBD = 153;
                    break;
                case "TD":
                    valorDpBD = 788;
                    break;
                case "CL":
                    valorDpBD = 158;
                    break;
                case "CN":
                    valorDpBD = 160;
                    break;
                case "CY":
                    valorDpBD = 163;
                    break;
                case "CO":
                    valorDpBD = 169;
                    break;
                case "KM":
                    valorDpBD = 173;
                    break;
                case "CI":
                    valorDpBD = 193;
                    break;
                case "CR":
                    valorDpBD = 196;
                    break;
                case "HR":
                    valorDpBD = 195;
                    break;
                case "CU":
                    valorDpBD = 199;
                    break;
                case "DK":
                    valorDpBD = 232;
                    break;
                case "DJ":
                    valorDpBD = 783;
                    break;
                case "DM":
                    valorDpBD = 235;
                    break;
                case "EG":
                    valorDpBD = 240;
                    break;
                case "SV":
                    valorDpBD = 687;
                    break;
                case "AE":
                    valorDpBD = 244;
                    break;
                case "EC":
                    valorDpBD = 239;
                    break;
                case "SK":
                    valorDpBD = 247;
                    break;
                case "SI":
                    valorDpBD = 246;
                    break;
                case "ES":
                    valorDpBD = 245;
                    break;
                case "US":
                    valorDpBD = 249;
                    break;
                case "EE":
                    valorDpBD = 251;
                    break;
                case "ET":
                    valorDpBD = 253;
                    break;
                case "FJ":
                    valorDpBD = 870;
                    break;
                case "PH":
                    valorDpBD = 267;
                    break;
                case "FI":
                    valorDpBD = 271;
                    break;
                case "FR":
                    valorDpBD = 275;
                    break;
                case "GA":
                    valorDpBD = 281;
                    break;
                case "GM":
                    valorDpBD = 285;
                    break;
                case "GH":
                    valorDpBD = 289;
                    break;
                case "GE":
                    valorDpBD = 291;
                    break;
                case "GI":
                    valorDpBD = 293;
                    break;
                case "GD":
                    valorDpBD = 297;
                    break;
                case "GR":
                    valorDpBD = 301;
                    break;
                case "GL":
                    valorDpBD = 305;
                    break;
                case "GP":
                    valorDpBD = 309;
                    break;
                case "GU":
                    valorDpBD = 313;
                    break;
                case "GT":
                    valorDpBD = 317;
                    break;
                case "GY":
                    valorDpBD = 337;
                    break;
                case "GN":
                    valorDpBD = 329;
                    break;
                case "GW":
                    valorDpBD = 334;
                    break;
                case "GQ":
                    valorDpBD = 331;
                    break;
                case "HT":
                    valorDpBD = 341;
                    break;
                case "NL":
                    valorDpBD = 573;
                    break;
                case "HN":
                    valorDpBD = 345;
                    break;
                case "HK":
                    valorDpBD = 351;
                    break;
                case "HU":
                    valorDpBD = 355;
                    break;
                case "YE":
                    valorDpBD = 357;
                    break;
                case "IN":
                    valorDpBD = 361;
                    break;
                case "ID":
                    valorDpBD = 365;
                    break;
                case "IR":
                    valorDpBD = 372;
                    break;
                case "IQ":
                    valorDpBD = 369;
                    break;
                case "IE":
                    valorDpBD = 375;
                    break;
                case "IS":
                    valorDpBD = 379;
                    break;
                case "IL":
                    valorDpBD = 383;
                    break;
                case "IT":
                    valorDpBD = 386;
                    break;
                case "JM":
                    valorDpBD = 391;
                    break;
                case "JP":
                    valorDpBD = 399;
                    break;
                case "JO":
                    valorDpBD = 403;
                    break;
                case "KI":
                    valorDpBD = 411;
                    break;
                case "LA":
                    valorDpBD = 420;
                    break;
                case "LS":
                    valorDpBD = 426;
                    break;
                case "LV":
                    valorDpBD = 427;
                    break;
                case "LB":
                    valorDpBD = 431;
                    break;
                case "LR":
                    valorDpBD = 434;
                    break;
                case "LY":
                    valorDpBD = 438;
                    break;
                case "LI":
                    valorDpBD = 440;
                    break;
                case "LT":
                    valorDpBD = 442;
                    break;
                case "LU":
                    valorDpBD = 445;
                    break;
                case "MO":
                    valorDpBD = 447;
                    break;
                case "MG":
                    valorDpBD = 450;
                    break;
                case "MY":
                    valorDpBD = 455;
                    break;
                case "MW":
                    valorDpBD = 458;
                    break;
                case "MV":
                    valorDpBD = 461;
                    break;
                case "ML":
                    valorDpBD = 464;
                    break;
                case "MT":
                    valorDpBD = 467;
                    break;
                case "MA":
                    valorDpBD = 474;
                    break;
                case "MQ":
                    valorDpBD = 477;
                    break;
                case "MU":
                    valorDpBD = 485;
                    break;
                case "MR":
                    valorDpBD = 488;
                    break;
                case "MX":
                    valorDpBD = 493;
                    break;
                case "MM":
                    valorDpBD = 93;
                    break;
                case "FM":
                    valorDpBD = 499;
                    break;
                case "MZ":
                    valorDpBD = 505;
                    break;
                case "MC":
                    valorDpBD = 495;
                    break;
                case "MN":
                    valorDpBD = 497;
                    break;
                case "MS":
                    valorDpBD = 501;
                    break;
                case "NA":
                    valorDpBD = 507;
                    break;
                case "NR":
                    valorDpBD = 508;
                    break;
                case "NP":
                    valorDpBD = 517;
                    break;
                case "NI":
                    valorDpBD = 521;
                    break;
                case "NE":
                    valorDpBD = 525;
                    break;
                case "NG":
                    valorDpBD = 528;
                    break;
                case "NO":
                    valorDpBD = 538;
                    break;
                case "NC":
                    valorDpBD = 542;
                    break;
                case "NZ":
                    valorDpBD = 548;
                    break;
                case "OM":
                    valorDpBD = 556;
                    break;
                case "PW":
                    valorDpBD = 575;
                    break;
                case "PA":
                    valorDpBD = 580;
                    break;
                case "PG":
                    valorDpBD = 545;
                    break;
                case "PK":
                    valorDpBD = 576;
                    break;
                case "PY":
                    valorDpBD = 586;
                    break;
                case "PE":
                    valorDpBD = 589;
                    break;
                case "PN":
                    valorDpBD = 593;
                    break;
                case "PF":
                    valorDpBD = 599;
                    break;
                case "PL":
                    valorDpBD = 603;
                    break;
                case "PR":
                    valorDpBD = 611;
                    break;
                case "PT":
                    valorDpBD = 607;
                    break;
                case "KE":
                    valorDpBD = 623;
                    break;
                case "KG":
                    valorDpBD = 625;
                    break;
                case "GB":
                    valorDpBD = 628;
                    break;
                case "CF":
                    valorDpBD = 640;
                    break;
                case "CZ":
                    valorDpBD = 791;
                    break;
                case "EH":
                    valorDpBD = 685;
                    break;
                case "AS":
                    valorDpBD = 691;
                    break;
                case "WS":
                    valorDpBD = 690;
                    break;
                case "SH":
                    valorDpBD = 710;
                    break;
                case "LC":
                    valorDpBD = 715;
                    break;
                case "KN":
                    valorDpBD = 695;
                    break;
                case "ST":
                    valorDpBD = 720;
                    break;
                case "VC":
                    valorDpBD = 705;
                    break;
                case "SN":
                    valorDpBD = 728;
                    break;
                case "SL":
                    valorDpBD = 735;
                    break;
                case "SC":
                    valorDpBD = 731;
                    break;
                case "SY":
                    valorDpBD = 744;
                    break;
                case "SO":
                    valorDpBD = 748;
                    break;
                case "LK":
                    valorDpBD = 750;
                    break;
                case "SZ":
                    valorDpBD = 754;
                    break;
                case "SD":
                    valorDpBD = 759;
                    break;
                case "SE":
                    valorDpBD = 764;
                    break;
                case "CH":
                    valorDpBD = 767;
                    break;
                case "SR":
                    valorDpBD = 770;
                    break;
                case "TJ":
                    valorDpBD = 772;
                    break;
                case "TH":
                    valorDpBD = 776;
                    break;
                case "IO":
                    valorDpBD = 782;
                    break;
                case "TL":
                    valorDpBD = 795;
                    break;
                case "TG":
                    valorDpBD = 800;
                    break;
                case "TO":
                    valorDpBD = 810;
                    break;
                case "TT":
                    valorDpBD = 815;
                    break;
                case "TN":
                    valorDpBD = 820;
                    break;
                case "TM":
                    valorDpBD = 824;
                    break;
                case "TR":
                    valorDpBD = 827;
                    break;
                case "TV":
                    valorDpBD = 828;
                    break;
                case "UA":
                    valorDpBD = 831;
                    break;
                case "UG":
                    valorDpBD = 833;
                    break;
                case "UY":
                    valorDpBD = 845;
                    break;
                case "UZ":
                    valorDpBD = 847;
                    break;
                case "VU":
                    valorDpBD = 551;
                    break;
                case "VA":
                    valorDpBD = 848;
                    break;
                case "VE":
                    valorDpBD = 850;
                    break;
                case "VN":
                    valorDpBD = 858;
                    break;
                case "ZR":
                    valorDpBD = 888;
                    break;
                case "ZM":
                    valorDpBD = 890;
                    break;
                case "ZW":
                    valorDpBD = 665;
                    break;
                case "RU":
                    valorDpBD = 676;
                    break;
                case "NF":
                    valorDpBD = 535;
                    break;
                case "KY":
                    valorDpBD = 137;
                    break;
                case "CC":
                    valorDpBD = 165;
                    break;
                case "CK":
                    valorDpBD = 183;
                    break;
                case "FO":
                    valorDpBD = 259;
                    break;
                case "FK":
                    valorDpBD = 255;
                    break;
                case "MP":
                    valorDpBD = 472;
                    break;
                case "MH":
                    valorDpBD = 476;
                    break;
                case "SB":
                    valorDpBD = 677;
                    break;
                case "VG":
                    valorDpBD = 863;
                    break;
                case "VI":
                    valorDpBD = 866;
                    break;
                case "WF":
                    valorDpBD = 875;
                    break;
                case "KR":
                    valorDpBD = 190;
                    break;
                case "MK":
                    valorDpBD = 449;
                    break;
                case "MD":
                    valorDpBD = 494;
                    break;
                case "DO":
                    valorDpBD = 647;
                    break;
                case "TZ":
                    valorDpBD = 780;
                    break;
                case "RE":
                    valorDpBD = 660;
                    break;
                case "RO":
                    valorDpBD = 670;
                    break;
                case "RW":
                    valorDpBD = 675;
                    break;
                case "TW":
                    valorDpBD = 161;
                    break;
                case "YU":
                    valorDpBD = 388;
                    break;

                default:
                    break;
            }
            return valorDpBD;
        }

        /// <summary>
        /// Builds the person, inserts it and returns its id. It returns 0 only when PreencherPessoa
        /// throws. If the INSERT itself fails, the error is logged and the id is still returned.
        /// </summary>
        private int CadastrarPessoa(TOClienteIntegracaoFAT dadosInfoBank)
        {
            int idPessoa = 0;

            try
            {
                PessoaModel pessoa = PreencherPessoa(dadosInfoBank);
                idPessoa = pessoa.IdPessoa;

                // The 36 arguments fill positions {0} to {35} and must stay aligned with the
                // CadastrarPessoa template. Literal null text fills positions 7, 17, 20, 25 to 28
                // and 34. IdAgenteDistribuidor, IdPerfilInvestidor, NaturezaJuridica, the four
                // Cnae values, IdGrupoEconomico and IdPessoaExterna are never passed. Audit times
                // use yyyyMMdd HH:mm:ss, while birth and expiry dates use yyyyMMdd.
                string query = string.Format(queries.CadastrarPessoa, pessoa.IdPessoa.ToString(),
                                                                      EscaparTexto(pessoa.Nome),
                                                                      EscaparTexto(pessoa.Apelido),
                                                                      pessoa.Tipo.ToString(),
                                                                      pessoa.DataCadatro.ToString("yyyyMMdd HH:mm:ss"),
                                                                      pessoa.DataUltimaAlteracao.ToString("yyyyMMdd HH:mm:ss"),
                                                                      EscaparTexto(pessoa.Cpfcnpj),
                                                                      "null",
                                                                      pessoa.EstadoCivil.ToString(),
                                                                      EscaparTexto(pessoa.Sexo),
                                                                      pessoa.DataNascimento.ToString("yyyyMMdd"),
                                                                      EscaparTexto(pessoa.Profissao),
                                                                      EscaparTexto(pessoa.CodigoInterface),
                                                                      EscaparTexto(pessoa.FiliacaoNomePai),
                                                                      EscaparTexto(pessoa.FiliacaoNomeMae),
                                                                      EscaparTexto(pessoa.UFNaturalidade),
                                                                      EscaparTexto(pessoa.PessoaPoliticamenteExposta),
                                                                      "null",
                                                                      pessoa.SituacaoLegal.ToString(),
                                                                      EscaparTexto(pessoa.PessoaVinculada),
                                                                      "null",
                                                                      EscaparTexto(pessoa.TipoRenda) ,
                                                                      EscaparTexto(pessoa.IndicadorFatca) ,
                                                                      EscaparTexto(pessoa.GiinTin) ,
                                                                      EscaparTexto(pessoa.JustificativaGiin) ,
                                                                      "null",
                                                                      "null",
                                                                      "null",
                                                                      "null",
                                                                      pessoa.Nacionalidade.ToString(),
                                                                      EscaparTexto(pessoa.OffShore) ,
                                                                      pessoa.DataVencimentoCadastro.ToString("yyyyMMdd"),
                                                                      EscaparTexto(pessoa.AlertaCadastro) ,
                                                                      EscaparTexto(pessoa.EmailAlerta) ,
                                                                      "null",
                                                                      EscaparTexto(pessoa.RegimeEspecialTributacao));

                // Runs a single statement with no transaction around it, so the later address,
                // email and phone inserts are independent of it.
                _dao.Executar(query, cnPAS);

            }
            catch (Exception ex)
            {
                _log.LogIntegracao(ex.Message, ex.StackTrace, "Erro ao inserir Pessoa. ID: " + idPessoa, "ERRO");
            }

            return idPessoa;
        }

        /// <summary>
        /// Rebuilds the full PessoaModel from the service record and passes it to the
        /// AtualizarPessoa template. It uses the same 36 positional arguments as the insert, so
        /// both templates share one argument layout. The returned id is 0 only when PreencherPessoa
        /// throws.
        /// </summary>
        private int AtualizarPessoa(TOClienteIntegracaoFAT dadosInfoBank)
        {
            int idPessoa = 0;

            try
            {
                PessoaModel pessoa = PreencherPessoa(dadosInfoBank);
                idPessoa = pessoa.IdPessoa;

                string query = string.Format(queries.AtualizarPessoa, pessoa.IdPessoa.ToString(),
                                                                      EscaparTexto(pessoa.Nome),
                                                                      EscaparTexto(pessoa.Apelido),
                                                                      pessoa.Tipo.ToString(),
                                                                      pessoa.DataCadatro.ToString("yyyyMMdd HH:mm:ss"),
                                                                      pessoa.DataUltimaAlteracao.ToString("yyyyMMdd HH:mm:ss"),
                                                                      EscaparTexto(pessoa.Cpfcnpj),
                                                                      "null",
                                                                      pessoa.EstadoCivil.ToString(),
                                                                      EscaparTexto(pessoa.Sexo),
                                                                      pessoa.DataNascimento.ToString("yyyyMMdd"),
                                                                      EscaparTexto(pessoa.Profissao),
                                                                      EscaparTexto(pessoa.CodigoInterface),
                                                                      EscaparTexto(pessoa.FiliacaoNomePai),
                                                                      EscaparTexto(pessoa.FiliacaoNomeMae),
                                                                      EscaparTexto(pessoa.UFNaturalidade),
                                                                      EscaparTexto(pessoa.PessoaPoliticamenteExposta),
                                                                      "null",
                                                                      pessoa.SituacaoLegal.ToString(),
                                                                      EscaparTexto(pessoa.PessoaVinculada),
                                                                      "null",
                                                                      EscaparTexto(pessoa.TipoRenda),
                                                                      EscaparTexto(pessoa.IndicadorFatca),
                                                                      EscaparTexto(pessoa.GiinTin),
                                                                      EscaparTexto(pessoa.JustificativaGiin),
                                                                      "null",
                                                                      "null",
                                                                      "null",
                                                                      "null",
                                                                      pessoa.Nacionalidade.ToString(),
                                                                      EscaparTexto(pessoa.OffShore),
                                                                      pessoa.DataVencimentoCadastro.ToString("yyyyMMdd"),
                                                                      EscaparTexto(pessoa.AlertaCadastro),
                                                                      EscaparTexto(pessoa.EmailAlerta),
                                                                      "null",
                                                                      EscaparTexto(pessoa.RegimeEspecialTributacao));

                _dao.Executar(query, cnPAS);

            }
            catch (Exception ex)
            {
                _log.LogIntegracao(ex.Message, ex.StackTrace, "Erro ao inserir Pessoa. ID: " + idPessoa, "ERRO");
            }

            return idPessoa;
        }

        /// <summary>
        /// Copies at most the first two service addresses and ignores the rest.
        /// RecebeCorrespondencia becomes N when the upper-cased flag contains N anywhere, and S
        /// otherwise. TipoEndereco keeps only the first character, so an empty type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private List<EnderecoModel> PreencherEndereco(TOClienteIntegracaoFAT dadosInfoBank, int idPessoa)
        {
            List<EnderecoModel> enderecos = new List<EnderecoModel>();

            foreach (var endereco in dadosInfoBank.endereco.Take(2))
            {
                // IdEndereco is set to 0 here and is not among the values sent to the insert.
                EnderecoModel EnderecoLocal = new EnderecoModel()
                            {
                                IdEndereco = 0,
                                IdPessoa = idPessoa,
                                RecebeCorrespondencia = endereco.correspondencia.ToUpper().Contains("N") ? "N" : "S",
                                Endereco = endereco.endereco,
                                Numero = endereco.numero,
                                Complemento = endereco.complemento,
                                Bairro = endereco.bairro,
                                Cidade = endereco.cidade,
                                CEP = endereco.cep,
                                UF = endereco.uf,
                                Pais = endereco.codPais,
                                TipoEndereco = endereco.tipoEndereco.Substring(0, 1),
                                CodigoMunicipio = 0
                            };

                enderecos.Add(EnderecoLocal);
            }


            return enderecos;
        }

        /// <summary>
        /// Inserts the addresses one by one. The first failure is logged and the remaining
        /// addresses are skipped, while rows already inserted stay. The method returns true in
        /// every case.
        /// </summary>
        private bool CadastrarEndereco(TOClienteIntegracaoFAT dadosInfoBank, int idPessoa)
        {

            try
            {
                var endereco = PreencherEndereco(dadosInfoBank, idPessoa);

                // Descending order on the S/N flag puts S before N, so an address that receives
                // mail is inserted first.
                foreach (var end in endereco.OrderByDescending(x => x.RecebeCorrespondencia).AsEnumerable())
                {
                    // Positional arguments {0} to {11}: the person id and the municipality code
                    // are passed raw, and every text field goes through EscaparTexto.
                    string query = string.Format(queries.CadastrarEndereco, end.IdPessoa,
                                                                             EscaparTexto(end.RecebeCorrespondencia),
                                                                             EscaparTexto(end.Endereco),
                                                                             EscaparTexto(end.Numero),
                                                                             EscaparTexto(end.Complemento),
                                                                             EscaparTexto(end.Bairro),
                                                                             EscaparTexto(end.Cidade),
                                                                             EscaparTexto(end.CEP),
                                                                             EscaparTexto(end.UF),
                                                                             EscaparTexto(end.Pais),
                                                                             EscaparTexto(end.TipoEndereco),
                                                                             end.CodigoMunicipio);

                    _dao.Executar(query, cnPAS);
                }
            }
            catch (Exception ex)
            {
                _log.LogIntegracao(ex.Message, ex.StackTrace, "Erro ao inserir Endereço. ID: " + idPessoa, "ERRO");
            }
            return true;
        }

        /// <summary>
        /// Copies only pessoa.email. A null email passes through EscaparTexto as null and formats
        /// as an empty string.
        /// </summary>
        private EmailModel PreencherEmail(TOClienteIntegracaoFAT dadosInfoBank, int idPessoa)
        {
            return new EmailModel()
            {
                IdEmail = 0,
                IdPessoa = idPessoa,
                Email = dadosInfoBank.pessoa.email
            };
        }

        /// <summary>
        /// Writes exactly one email row per new person, even when the service sends an empty email.
        /// Failures are logged and true is returned regardless.
        /// </summary>
        private bool CadastrarEmail(TOClienteIntegracaoFAT dadosInfoBank, int idPessoa)
        {
            try
            {
                var email = PreencherEmail(dadosInfoBank, idPessoa);

                string query = string.Format(queries.CadastrarEmail, email.IdPessoa,
                                                                     EscaparTexto(email.Email));


                _dao.Executar(query, cnPAS);
            }
            catch (Exception ex)
            {
                _log.LogIntegracao(ex.Message, ex.StackTrace, "Erro ao inserir Email. ID: " + idPessoa, "ERRO");
            }
            return true;
        }

        /// <summary>
        /// Reads at most the first three addresses. Each one yields a landline row of type 1 and,
        /// when celular is not empty, a mobile row of type 2, for at most six rows. Example: three
        /// addresses that each carry a mobile give six phones. The third address is used here even
        /// though PreencherEndereco keeps only two.
        /// </summary>
        private List<TelefoneModel> PreencherTelefone(TOClienteIntegracaoFAT dadosInfoBank, int idPessoa)
        {
            List<TelefoneModel> telefones = new List<TelefoneModel>();

            foreach (var endereco in dadosInfoBank.endereco.Take(3))
            {
                var _telefone = endereco.telefone.Trim().Replace("(", "").
                                                         Replace(")", "").
                                                         Replace("-", "");

                // The landline row uses the pre-split DDI, DDD and telefoneSemDDD fields sent by
                // the service.
                TelefoneModel telefoneLocal = new TelefoneModel()
                {
                    IdTelefone = 0,
                    IdPessoa = idPessoa,
                    DDI = endereco.DDI,
                    DDD = endereco.DDD,
                    Numero = endereco.telefoneSemDDD,
                    Ramal = "",
                    TipoTelefone = 1
                };

                telefones.Add(telefoneLocal);

                if (endereco.celular !="") 
                {
                    // An empty mobile DDI or DDD falls back to the landline's. Mobile numbers
                    // longer than nine characters keep only the last nine, e.g. 11987654321
                    // becomes 987654321.
                    TelefoneModel celularLocal = new TelefoneModel()
                    {
                        IdTelefone = 0,
                        IdPessoa = idPessoa,
                        DDI = endereco.DDICelular == ""?endereco.DDI:endereco.DDICelular,
                        DDD = endereco.DDDCelular == "" ? endereco.DDD : endereco.DDDCelular,
                        Numero = endereco.celular.Length > 9 ? endereco.celular.Substring(endereco.celular.Length - 9, 9) : endereco.celular,
                        TipoTelefone = 2,
                        Ramal = ""
                    };

                    telefones.Add(celularLocal);
                }

            }

            return telefones;
        }

        /// <summary>
        /// Inserts every phone from PreencherTelefone in list order. The first failure is logged
        /// and the remaining phones are skipped. The method always returns true.
        /// </summary>
        private bool CadastrarTelefone(TOClienteIntegracaoFAT dadosInfoBank, int idPessoa)
        {

            try
            {
                var telefones = PreencherTelefone(dadosInfoBank, idPessoa);

                foreach (var telefone in telefones)
                {
                    // The person id and TipoTelefone are passed as raw numbers in positions {0}
                    // and {5}; the four text fields are escaped.
                    string query = string.Format(queries.CadastrarTelefone, idPessoa,
                                                                             EscaparTexto(telefone.DDI),
                                                                             EscaparTexto(telefone.DDD),
                                                                             EscaparTexto(telefone.Numero),
                                                                             EscaparTexto(telefone.Ramal),
                                                                             telefone.TipoTelefone);
                    _dao.Executar(query, cnPAS);
                }
            }
            catch (Exception ex)
            {
                _log.LogIntegracao(ex.Message, ex.StackTrace, "Erro ao inserir Telefone. ID: " + idPessoa, "ERRO");
            }
            return true;
        }

        /// <summary>
        /// Doubles single quotes in strings so they can sit inside quoted SQL literals, e.g. a'b
        /// becomes a''b. Non-string values and null are returned unchanged, and string.Format
        /// renders null as empty text. No surrounding quotes are added.
        /// </summary>
        private static object EscaparTexto(object valor)
        {
            var texto = valor as string;
            return texto == null ? valor : texto.Replace("'", "''");
        }

    }
}
