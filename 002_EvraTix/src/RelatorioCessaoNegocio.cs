/*
 * Builds the data for a credit-rights assignment report for one import header, one assignor name
 * and one portfolio, choosing its behaviour by a layout identifier string. MontarRelatorio drives
 * the whole flow. It loads the credit-right rows through a named query for the layout and splits
 * them by their TipoDireitos text into four listings. It then builds the single participants
 * record from the layout's import details and the portfolio, and derives the financial summary and
 * the assignor's bank data from those listings. Finally it fills placeholder tokens in the clause
 * text of the portfolio's assignment term, or of the default term. A layout with no branch yields
 * an empty participants record and no rows.
 */
using Atlas.Rec.Utils.Utils;
using EvraTix.Dados;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.RelatorioCessao;
using Dapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Configuration;
using Atlas.Rec.ExternalServices;
using ALROREN.Model.TermoCessao;

namespace EvraTix
{
    /// <summary>
    /// Holds no report state between calls. Apart from the collaborators created in the constructor
    /// and the connection string read when an instance is created, each MontarRelatorio call
    /// recomputes everything from storage.
    /// </summary>
    public class RelatorioCessaoNegocio
    {
        /// <summary>
        /// Supplies the per-layout import detail rows that BuscarDadosParticipantes searches for
        /// the requested assignor.
        /// </summary>
        private readonly ImportacaoNegocio _importacaoNegocio;
        /// <summary>
        /// Supplies portfolio lookups by id and the PAS portfolio, administrator and gestor lookups
        /// used when a portfolio has a positive PAS code.
        /// </summary>
        private readonly CarteiraNegocio _carteiraNegocio;
        /// <summary>
        /// Supplies the portfolio's principal current account, whose bank, agency and account end
        /// up in the participants record and so in the [BANCO], [AGENCIA] and [CONTA] tokens.
        /// </summary>
        private readonly ContaCorrenteNegocio _contaCorrenteNegocio;
        /// <summary>
        /// Used by MontaDadosFinanceiroContaBancaria to find the assignor by document and then the
        /// assignor's principal bank account.
        /// </summary>
        private readonly CedenteNegocio _cedenteNegocio;
        /// <summary>
        /// Connection string handed to every SATDao that ConsultaDadosDireitosCreditorios opens.
        /// </summary>
        private readonly string _connectionStringRec = Helpers.ConnectionStringHelper.GetAtlasRecConnectionString();

        /// <summary>
        /// Creates its own collaborators with their parameterless constructors, so nothing has to
        /// be passed in or prepared before calling MontarRelatorio.
        /// </summary>
        public RelatorioCessaoNegocio()
        {
            _importacaoNegocio = new ImportacaoNegocio();
            _carteiraNegocio = new CarteiraNegocio();
            _cedenteNegocio = new CedenteNegocio();
            _contaCorrenteNegocio = new ContaCorrenteNegocio();
        }

        /// <summary>
        /// idHeader and cedente select the imported rows, layout picks the import format and query,
        /// idCarteira picks the portfolio whose term, accounts and participants appear, and
        /// dataOperacao is only shown as the operation date. Order matters. The financial summary
        /// reads the listings, the bank data reads the summary total, and the clause tokens read
        /// both the participants record and the summary, so each step has to run after the ones it
        /// reads.
        /// </summary>
        public RelatorioCessaoVM MontarRelatorio(int idHeader, string layout, string cedente, int idCarteira,DateTime dataOperacao)
        {
            // The empty list is replaced by the query result. For a layout with no query it stays
            // empty, so all four listings come out empty and every sum is zero.
            List<DadosDireitosCreditoriosRelatorioCessaoVM> listaDadosDireitosCreditorios = new List<DadosDireitosCreditoriosRelatorioCessaoVM>(); 
            listaDadosDireitosCreditorios = ConsultaDadosDireitosCreditorios(idHeader, layout, cedente);

            CarteiraNegocio _carteiraNegocio = new CarteiraNegocio();
            // Here the portfolio only decides which term is used. Participants and accounts are
            // fetched again inside BuscarDadosParticipantes.
            CarteiraModel carteira = _carteiraNegocio.ListarPor(a => a.Id.Equals(idCarteira)).FirstOrDefault();

            DadosTermoCessao termoCessao;
            // The term lookup object is disposed as soon as the term is read. The returned
            // DadosTermoCessao is used, and its Clausulas modified, afterwards.
            using (DadosTermoCessaoNegocio dadosTermoCessaoNegocio = new DadosTermoCessaoNegocio())
            {
                // A portfolio with its own term id gets that term. Any other portfolio gets the
                // default term.
                termoCessao = carteira.IdTermoCessao.HasValue ? 
                    dadosTermoCessaoNegocio.ListarPorId(carteira.IdTermoCessao.Value) : 
                    dadosTermoCessaoNegocio.ListarPadrao();
            }

            // Each listing filters the same row list by exact TipoDireitos text. A row with any
            // other value, or with different casing, appears in no listing and in no total.
            var retorno = new RelatorioCessaoVM
            {
                Participantes = BuscarDadosParticipantes(idHeader, layout, cedente, idCarteira),
                Cedidos = MontarDados(listaDadosDireitosCreditorios.Where(x => x.TipoDireitos == "Cedidos")),
                Recomprados = MontarDados(listaDadosDireitosCreditorios.Where(x => x.TipoDireitos == "Recomprados")),
                Substituidos = MontarDados(listaDadosDireitosCreditorios.Where(x => x.TipoDireitos == "Substituidos")),
                Baixados = MontarDados(listaDadosDireitosCreditorios.Where(x => x.TipoDireitos == "Baixados")),
                ConfigTermoCessao = termoCessao
            };
            // BuscarDadosParticipantes always returns a one-element list, so FirstOrDefault here
            // and below always reaches that same record.
            retorno.Participantes.FirstOrDefault().DataOperacao = DateTimeUtils.ConvertBrazilDate(dataOperacao);
            // Reads Cedidos and Recomprados, so it has to come after the object initializer above
            // has set them.
            retorno.Financeiro = MontaDadosFinanceiro(retorno);
            // The amount to pay is the sum of ValorPago over both summary rows, which is cedidos
            // paid minus recomprados paid. With 950 and 190 that is 760.
            retorno.FinanceiroDadosBancario = MontaDadosFinanceiroContaBancaria
                (
                    retorno.Participantes.FirstOrDefault().DocumentoCedente,
                    retorno.Financeiro.Sum(x=> x.ValorPago)
                );

            // Takes the term number from the first row in query order. It is null when there are
            // no rows, and then the [NUMEROTERMO] token is removed, because string.Replace with a
            // null new value deletes the match.
            string numeroTermo = listaDadosDireitosCreditorios.Select(x => x.NrTermo).FirstOrDefault();

            // A null or empty clause text skips all substitution, and the record then gets an
            // empty string further down.
            if (!string.IsNullOrEmpty(termoCessao.Clausulas))
            {
                #region MontarClausulas
                // Each step upper-cases the whole clause text before replacing, so tokens match in
                // any casing and the finished text is all upper case. That includes values
                // inserted by earlier steps; only the value inserted by the last step keeps its
                // own casing. Day and month are zero-padded to two digits, so a settlement date of
                // 5 March gives 05 and 03, while the year is written as is.
                termoCessao.Clausulas = termoCessao.Clausulas.ToUpper().Replace("[DIA]", retorno.Participantes.FirstOrDefault().DataLiquidacao.Day.ToString().PadLeft(2, '0'));
                termoCessao.Clausulas = termoCessao.Clausulas.ToUpper().Replace("[MES]", retorno.Participantes.FirstOrDefault().DataLiquidacao.Month.ToString().PadLeft(2, '0'));
                termoCessao.Clausulas = termoCessao.Clausulas.ToUpper().Replace("[ANO]", retorno.Participantes.FirstOrDefault().DataLiquidacao.Year.ToString());
                // [VALORTOTAL] sums ValorFace over both summary rows. With 1000 cedidos and 200
                // recomprados it prints 1200 in two-decimal currency format under the current
                // culture. [VALORPAGO] prints 760 for the paid sums 950 and -190.
                termoCessao.Clausulas = termoCessao.Clausulas.ToUpper().Replace("[VALORTOTAL]", retorno.Financeiro.Sum(x => x.ValorFace).ToString("C2"));
                termoCessao.Clausulas = termoCessao.Clausulas.ToUpper().Replace("[VALORPAGO]", retorno.Financeiro.Sum(x => x.ValorPago).ToString("C2"));
                termoCessao.Clausulas = termoCessao.Clausulas.ToUpper().Replace("[NUMEROTERMO]", numeroTermo);
                // Participant values can be null, for example when the portfolio has no principal
                // account or a participant is missing. Replace then removes the token instead of
                // filling it.
                termoCessao.Clausulas = termoCessao.Clausulas.ToUpper().Replace("[NOMECARTEIRA]", retorno.Participantes.FirstOrDefault().NomeAdquirente).ToString();
                termoCessao.Clausulas = termoCessao.Clausulas.ToUpper().Replace("[CNPJCARTEIRA]", retorno.Participantes.FirstOrDefault().DocumentoAdquirente).ToString();
                termoCessao.Clausulas = termoCessao.Clausulas.ToUpper().Replace("[BANCO]", retorno.Participantes.FirstOrDefault().Banco).ToString();
                termoCessao.Clausulas = termoCessao.Clausulas.ToUpper().Replace("[AGENCIA]", retorno.Participantes.FirstOrDefault().Agencia).ToString();
                termoCessao.Clausulas = termoCessao.Clausulas.ToUpper().Replace("[CONTA]", retorno.Participantes.FirstOrDefault().ContaCorrente).ToString();
                termoCessao.Clausulas = termoCessao.Clausulas.ToUpper().Replace("[ATIVIDADEPRINCIPALCEDENTE]", retorno.Participantes.FirstOrDefault().AtividadePrincipal).ToString();
                #endregion
            }
            // Clauses and term number are copied onto the participants record, which is where the
            // report reads them.
            retorno.Participantes.FirstOrDefault().Clausulas = termoCessao.Clausulas ?? string.Empty;
            retorno.Participantes.FirstOrDefault().NumeroTermo = numeroTermo;
            return retorno;
        }

        /// <summary>
        /// Builds one participants record for the layout. Each handled branch finds the import row
        /// for the assignor and derives the assignor's name and document. It then looks up the
        /// assignor's registered main activity, the portfolio, its principal current account and
        /// its consultor, gestor and administrador participants, and copies them into the record.
        /// The branches repeat the same portfolio steps and differ in how the assignor row is
        /// matched and its name and document are read. Any other layout leaves every field of the
        /// record unset.
        /// </summary>
        private List<ParticipantesRelatorioCessaoVM> BuscarDadosParticipantes(int idHeader, string layout, string cedente, int idCarteira)
        {
            ParticipantesRelatorioCessaoVM participantes = new ParticipantesRelatorioCessaoVM();

            switch (layout)
            {
                case "c1289278-8f7c-4b36-b16f-2f1db4e8bffc":
                    // This branch matches the assignor by exact NomeCedente equality, so a name
                    // differing in case or spacing finds no row. The stored CpfCnpjCedente is used
                    // as read, both for the registry lookup and in the record.
                    var listaRec = _importacaoNegocio.ListarDetalhesCessaoRecPadraoPorIdHeader(idHeader);
                    var clienteRec = listaRec.FirstOrDefault(x => x.NomeCedente == cedente);
                    var cnpjRec = clienteRec.CpfCnpjCedente;
                    var cedenteRec = new CedenteNegocio().ConsultaPorCpfCnpj(cnpjRec);
                    var sacadorRec = clienteRec.NomeSacado;
                    var cpfCnpjSacadorRec = clienteRec.CpfCnpjSacado;

                    // The portfolio and its principal account come from idCarteira rather than
                    // from the import rows. Every assignor in the same portfolio therefore shows
                    // the same acquirer, bank, agency and account.
                    CarteiraModel carteira = _carteiraNegocio.GetCarteiraById(idCarteira);

                    ContaCorrente contaCorr = _contaCorrenteNegocio.ListarPorIdCarteiraPrincipal(idCarteira);

                    // Each participant id on the portfolio is looked up on its own, and a missing
                    // participant leaves that name and document null through the ?. operators.
                    DemaisParticipantesModel consultor = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteira.IdConsultor);
                    string nomeConsultor = consultor?.Nome;
                    string cnpjConsultor = consultor?.CpfCnpj;
                    DemaisParticipantesModel gestor = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteira.IdGestor);
                    string nomeGestor = gestor?.Nome;
                    string cnpjGestor = gestor?.CpfCnpj;
                    DemaisParticipantesModel administrador = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteira.IdAdministrador);
                    string nomeAdministrador = administrador?.Nome;
                    string cnpjAdministrador = administrador?.CpfCnpj;
                    string nomeAdquirente = carteira.Nome;
                    string cnpjAdquirente = carteira.Cnpj;

                    // Only a positive PAS code triggers the extra lookups: the PAS portfolio, then
                    // its administrator and gestor agents. Names default to empty strings, and a
                    // document goes through FormatCnpj only when it is non-empty.
                    if (carteira.CodigoPas > 0 )
                    {
                        var CarteiraPAS = _carteiraNegocio.ConsultaCarteiraPorIdPAS(carteira.CodigoPas);
                        if (CarteiraPAS != null)
                        {
                            var ConsultaAdministrador = _carteiraNegocio.ConsultaAdministradorCarteiraPAS(CarteiraPAS.IdAgenteAdministrador);
                            if (ConsultaAdministrador != null)
                            {
                                participantes.NomeAdministrador = ConsultaAdministrador.Nome ?? "";
                                participantes.DocumentoAdministrador = ConsultaAdministrador.Cnpj ?? "";
                                if (!string.IsNullOrEmpty(participantes.DocumentoAdministrador)) participantes.DocumentoAdministrador = participantes.DocumentoAdministrador.FormatCnpj();
                            }
                            var ConsultaGestora = _carteiraNegocio.ConsultaGestorCarteiraPAS(CarteiraPAS.IdAgenteGestor);
                            if (ConsultaGestora != null)
                            {
                                participantes.NomeGestora = ConsultaGestora.Nome ?? "";
                                participantes.DocumentoGestora = ConsultaGestora.Cnpj ?? "";
                                if (!string.IsNullOrEmpty(participantes.DocumentoGestora)) participantes.DocumentoGestora = participantes.DocumentoGestora.FormatCnpj();
                            }
                        }
                    }

                    // These assignments run after the PAS block, so the administrator name and
                    // document in the record come from the portfolio's own participant lookup.
                    // NomeGestora and DocumentoGestora are not reassigned, so they keep the PAS
                    // values when those were found.
                    participantes.Gestor = nomeGestor;
                    participantes.GestorCNPJ = cnpjGestor;
                    participantes.Consultor = nomeConsultor;
                    participantes.ConsultorCNPJ = cnpjConsultor;
                    participantes.NomeAdministrador = nomeAdministrador;
                    participantes.DocumentoAdministrador = cnpjAdministrador;
                    // The settlement date for this layout is the row's DataPagamento, which later
                    // fills the [DIA], [MES] and [ANO] tokens.
                    participantes.DataLiquidacao = clienteRec.DataPagamento;
                    participantes.NomeSacado = sacadorRec;
                    participantes.NomeCedente = cedente;
                    participantes.DocumentoCedente = cnpjRec;
                    participantes.AtividadePrincipal = cedenteRec?.AtividadePrincipal;
                    participantes.NomeAdquirente = nomeAdquirente;
                    participantes.DocumentoAdquirente = cnpjAdquirente;
                    participantes.Agencia = contaCorr?.CodigoAgencia;
                    participantes.ContaCorrente = contaCorr?.Conta;
                    participantes.Banco = contaCorr?.CodigoBanco;

                    break;
                case "0acc9999-bfa2-461c-9beb-9869a10bdb20":
                    var ListaCnab900 = _importacaoNegocio.ListarDetalhesRemessaCnab900PorHeader(idHeader);
                    // Prefers the row whose Cedente text is the requested name followed only by
                    // document digits, and otherwise takes the first row whose Cedente text
                    // contains the requested name.
                    var clienteCnab900 = ListaCnab900.FirstOrDefault(x => MesmoCedente(x.Cedente, cedente))
                        ?? ListaCnab900.FirstOrDefault(x => x.Cedente.Contains(cedente));
                    // Cedente holds the name followed by the document digits. Rows typed "PESSOA
                    // JURÍDICA" or "02" (compared after upper-casing) end in 14 digits, all others
                    // in 11. For example, "ABC COMERCIO" plus 14 digits is 26 characters, giving
                    // the name Substring(0, 12) and the last 14 characters as the document. A
                    // Cedente shorter than the suffix makes Substring throw.
                    var cnpjCnab900 = clienteCnab900.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || clienteCnab900.TipoPessoaCedente.ToUpper() == "02"
                        ? clienteCnab900.Cedente.Substring(0, clienteCnab900.Cedente.Length - 14)
                        : clienteCnab900.Cedente.Substring(0, clienteCnab900.Cedente.Length - 11);
                    // The bare digits go to the registry lookup. Formatting happens only when the
                    // document is stored in the record.
                    var clearCnpjCnab900 = clienteCnab900.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || clienteCnab900.TipoPessoaCedente.ToUpper() == "02"
                        ? clienteCnab900.Cedente.Substring(clienteCnab900.Cedente.Length - 14, 14)
                        : clienteCnab900.Cedente.Substring(clienteCnab900.Cedente.Length - 11, 11);
                    var cedenteq = new CedenteNegocio().ConsultaPorCpfCnpj(clearCnpjCnab900);
                    // The debtor name is cut by the length of its own trailing document digits.
                    var sacadorCnab900 = RemoverDocumentoSacado(clienteCnab900.NomeSacado);
                    var cnpjSacadorCnab900 = "";


                    // From here on the portfolio, account, participant and PAS steps are the same
                    // as in the first branch, keyed by idCarteira.
                    var carteiraCnab900 = _carteiraNegocio.GetCarteiraById(idCarteira);
                    var  contaCorrCnab900 = _contaCorrenteNegocio.ListarPorIdCarteiraPrincipal(idCarteira);
                    var consultorCnab900 = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteiraCnab900.IdConsultor);
                    string nomeConsultorCnab900 = consultorCnab900?.Nome;
                    string cnpjConsultorCnab900 = consultorCnab900?.CpfCnpj;
                    var gestorCnab900 = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteiraCnab900.IdGestor);
                    string nomeGestorCnab900 = gestorCnab900?.Nome;
                    string cnpjGestorCnab900 = gestorCnab900?.CpfCnpj;
                    var administradorCnab900 = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteiraCnab900.IdAdministrador);
                    string nomeAdministradorCnab900 = administradorCnab900?.Nome;
                    string cnpjAdministradorCnab900 = administradorCnab900?.CpfCnpj;
                    var nomeAdquirenteCnab900 = carteiraCnab900.Nome;
                    var cnpjAdquirenteCnab900 = carteiraCnab900.Cnpj;

                    if (carteiraCnab900.CodigoPas > 0)
                    {
                        var CarteiraPAS = _carteiraNegocio.ConsultaCarteiraPorIdPAS(carteiraCnab900.CodigoPas);
                        if (CarteiraPAS != null)
                        {
                            var ConsultaAdministrador = _carteiraNegocio.ConsultaAdministradorCarteiraPAS(CarteiraPAS.IdAgenteAdministrador);
                            if (ConsultaAdministrador != null)
                            {
                                participantes.NomeAdministrador = ConsultaAdministrador.Nome ?? "";
                                participantes.DocumentoAdministrador = ConsultaAdministrador.Cnpj ?? "";
                                if (!string.IsNullOrEmpty(participantes.DocumentoAdministrador)) participantes.DocumentoAdministrador = participantes.DocumentoAdministrador.FormatCnpj();
                            }
                            var ConsultaGestora = _carteiraNegocio.ConsultaGestorCarteiraPAS(CarteiraPAS.IdAgenteGestor);
                            if (ConsultaGestora != null)
                            {
                                participantes.NomeGestora = ConsultaGestora.Nome ?? "";
                                participantes.DocumentoGestora = ConsultaGestora.Cnpj ?? "";
                                if (!string.IsNullOrEmpty(participantes.DocumentoGestora)) participantes.DocumentoGestora = participantes.DocumentoGestora.FormatCnpj();
                            }
                        }
                    }

                    participantes.Gestor = nomeGestorCnab900;
                    participantes.GestorCNPJ = cnpjGestorCnab900;
                    participantes.Consultor = nomeConsultorCnab900;
                    participantes.ConsultorCNPJ = cnpjConsultorCnab900;
                    // The settlement date for this layout is the row's DataLiquidacao.
                    participantes.DataLiquidacao = clienteCnab900.DataLiquidacao;
                    participantes.NomeSacado = sacadorCnab900;
                    participantes.NomeCedente = cnpjCnab900;
                    // Fewer than 14 digits is treated as a CPF, anything else as a CNPJ.
                    participantes.DocumentoCedente = clearCnpjCnab900.Length < 14 ? clearCnpjCnab900.FormatCpf() : clearCnpjCnab900.FormatCnpj();
                    participantes.AtividadePrincipal = cedenteq?.AtividadePrincipal;
                    participantes.NomeAdquirente = nomeAdquirenteCnab900;
                    // The portfolio's Cnpj is trimmed and cleaned, then formatted as a CPF or a
                    // CNPJ according to the assignor's document length, not its own. A CPF
                    // assignor therefore gets the portfolio document in CPF format.
                    participantes.DocumentoAdquirente = clearCnpjCnab900.Length < 14 ? cnpjAdquirenteCnab900.TrimCompleto().LimparCnpj().FormatCpf() : cnpjAdquirenteCnab900.TrimCompleto().LimparCnpj().FormatCnpj();
                    participantes.NomeAdministrador = nomeAdministradorCnab900;
                    participantes.DocumentoAdministrador = cnpjAdministradorCnab900;
                    participantes.Agencia = contaCorrCnab900?.CodigoAgencia;
                    participantes.ContaCorrente = contaCorrCnab900?.Conta;
                    participantes.Banco = contaCorrCnab900?.CodigoBanco;

                    break;
                case "2152abe2-11fe-4678-bf5f-dfac102f9a90":
                    var ListaRalrotroCnab500 = _importacaoNegocio.ListarDetalhesRemessaRalrotroCnab500PorHeader(idHeader);
                    // Same name-plus-document layout as the CNAB 900 branch, with the same
                    // match and suffix lengths.
                    var clienteRalrotroCnab500 = ListaRalrotroCnab500.FirstOrDefault(x => MesmoCedente(x.Cedente, cedente))
                        ?? ListaRalrotroCnab500.FirstOrDefault(x => x.Cedente.Contains(cedente));
                    // Same 14-or-11-digit split as the CNAB 900 branch. "PESSOA JURÍDICA" or "02"
                    // selects 14, anything else 11.
                    var cnpjRalrotrocnab500 = clienteRalrotroCnab500.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || clienteRalrotroCnab500.TipoPessoaCedente.ToUpper() == "02"
                    ? clienteRalrotroCnab500.Cedente.Substring(0, clienteRalrotroCnab500.Cedente.Length - 14)
                    : clienteRalrotroCnab500.Cedente.Substring(0, clienteRalrotroCnab500.Cedente.Length - 11);
                    var clearCnpjnabRalrotroCnab500 = clienteRalrotroCnab500.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || clienteRalrotroCnab500.TipoPessoaCedente.ToUpper() == "02"
                        ? clienteRalrotroCnab500.Cedente.Substring(clienteRalrotroCnab500.Cedente.Length - 14, 14)
                        : clienteRalrotroCnab500.Cedente.Substring(clienteRalrotroCnab500.Cedente.Length - 11, 11);
                    // The registry lookup receives the unformatted digit suffix.
                    var cedenteqRalrotrocnab500 = new CedenteNegocio().ConsultaPorCpfCnpj(clearCnpjnabRalrotroCnab500);
                    var sacadorRalrotrocnab500 = RemoverDocumentoSacado(clienteRalrotroCnab500.NomeSacado);
                    var cnpjSacadorRalrotroCnab500 = "";


                    var carteiraRalrotrocnab500 = _carteiraNegocio.GetCarteiraById(idCarteira);
                    var contaCorrRalrotrocnab500 = _contaCorrenteNegocio.ListarPorIdCarteiraPrincipal(idCarteira);
                    var consultorRalrotrocnab500 = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteiraRalrotrocnab500.IdConsultor);
                    string nomeConsultorRalrotrocnab500 = consultorRalrotrocnab500?.Nome;
                    string cnpjConsultorRalrotrocnab500 = consultorRalrotrocnab500?.CpfCnpj;
                    var gestorRalrotrocnab500 = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteiraRalrotrocnab500.IdGestor);
                    string nomeGestorRalrotrocnab500 = gestorRalrotrocnab500?.Nome;
                    string cnpjGestorRalrotrocnab500 = gestorRalrotrocnab500?.CpfCnpj;
                    var administradorRalrotrocnab500 = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteiraRalrotrocnab500.IdAdministrador);
                    string nomeAdministradorRalrotrocnab500 = administradorRalrotrocnab500?.Nome;
                    string cnpjAdministradorRalrotrocnab500 = administradorRalrotrocnab500?.CpfCnpj;
                    var nomeAdquirenteRalrotrocnab500 = carteiraRalrotrocnab500.Nome;
                    var cnpjAdquirenteRalrotrocnab500 = carteiraRalrotrocnab500.Cnpj;

                    if (carteiraRalrotrocnab500.CodigoPas > 0)
                    {
                        var CarteiraPAS = _carteiraNegocio.ConsultaCarteiraPorIdPAS(carteiraRalrotrocnab500.CodigoPas);
                        if (CarteiraPAS != null)
                        {
                            var ConsultaAdministrador = _carteiraNegocio.ConsultaAdministradorCarteiraPAS(CarteiraPAS.IdAgenteAdministrador);
                            if (ConsultaAdministrador != null)
                            {
                                participantes.NomeAdministrador = ConsultaAdministrador.Nome ?? "";
                                participantes.DocumentoAdministrador = ConsultaAdministrador.Cnpj ?? "";
                                if (!string.IsNullOrEmpty(participantes.DocumentoAdministrador)) participantes.DocumentoAdministrador = participantes.DocumentoAdministrador.FormatCnpj();
                            }
                            var ConsultaGestora = _carteiraNegocio.ConsultaGestorCarteiraPAS(CarteiraPAS.IdAgenteGestor);
                            if (ConsultaGestora != null)
                            {
                                participantes.NomeGestora = ConsultaGestora.Nome ?? "";
                                participantes.DocumentoGestora = ConsultaGestora.Cnpj ?? "";
                                if (!string.IsNullOrEmpty(participantes.DocumentoGestora)) participantes.DocumentoGestora = participantes.DocumentoGestora.FormatCnpj();
                            }
                        }
                    }

                    participantes.Gestor = nomeGestorRalrotrocnab500;
                    participantes.GestorCNPJ = cnpjGestorRalrotrocnab500;
                    participantes.Consultor = nomeConsultorRalrotrocnab500;
                    participantes.ConsultorCNPJ = cnpjConsultorRalrotrocnab500;
                    participantes.DataLiquidacao = clienteRalrotroCnab500.DataLiquidacao;
                    participantes.NomeSacado = sacadorRalrotrocnab500;
                    participantes.NomeCedente = cnpjRalrotrocnab500;
                    // Fewer than 14 digits is formatted as a CPF, otherwise as a CNPJ. The same
                    // length also chooses the format of the portfolio document below.
                    participantes.DocumentoCedente = clearCnpjnabRalrotroCnab500.Length < 14 ? clearCnpjnabRalrotroCnab500.FormatCpf() : clearCnpjnabRalrotroCnab500.FormatCnpj();
                    participantes.AtividadePrincipal = cedenteqRalrotrocnab500?.AtividadePrincipal;
                    participantes.NomeAdquirente = nomeAdquirenteRalrotrocnab500;
                    participantes.DocumentoAdquirente = clearCnpjnabRalrotroCnab500.Length < 14 ? cnpjAdquirenteRalrotrocnab500.TrimCompleto().LimparCnpj().FormatCpf() : cnpjAdquirenteRalrotrocnab500.TrimCompleto().LimparCnpj().FormatCnpj();
                    participantes.NomeAdministrador = nomeAdministradorRalrotrocnab500;
                    participantes.DocumentoAdministrador = cnpjAdministradorRalrotrocnab500;
                    participantes.Agencia = contaCorrRalrotrocnab500?.CodigoAgencia;
                    participantes.ContaCorrente = contaCorrRalrotrocnab500?.Conta;
                    participantes.Banco = contaCorrRalrotrocnab500?.CodigoBanco;

                    break;
                case "a5b5bdb4-c614-443e-a736-3f483615e8a8":
                    // This layout matches the assignor by exact NomeCedente and reads the document
                    // from NumeroInscricaoCedente. After TrimCompleto, 11 or fewer characters are
                    // formatted as a CPF and longer values as a CNPJ.
                    var listaElnodor = _importacaoNegocio.ListarDetalhesRemessaNorreviaPorHeader(idHeader);
                    var clienteElnodor = listaElnodor.FirstOrDefault(x => x.NomeCedente == cedente);
                    var cnpjElnodor = clienteElnodor.NumeroInscricaoCedente.TrimCompleto().Length <= 11 ?
                            clienteElnodor.NumeroInscricaoCedente.TrimCompleto().FormatCpf() : clienteElnodor.NumeroInscricaoCedente.TrimCompleto().FormatCnpj();
                    // Unlike the name-plus-digits branches, the registry lookup here receives the
                    // formatted document.
                    var cedenteElnodor = new CedenteNegocio().ConsultaPorCpfCnpj(cnpjElnodor);
                    var sacadorElnodor = clienteElnodor.NomeSacado;
                    var cnpjSacadorElnodor = "";


                    var carteiraElnodor = _carteiraNegocio.GetCarteiraById(idCarteira);
                    var contaCorrElnodor = _contaCorrenteNegocio.ListarPorIdCarteiraPrincipal(idCarteira);
                    var consultorElnodor = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteiraElnodor.IdConsultor);
                    string nomeConsultorElnodor = consultorElnodor?.Nome;
                    string cnpjConsultorElnodor = consultorElnodor?.CpfCnpj;
                    var gestorElnodor = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteiraElnodor.IdGestor);
                    string nomeGestorElnodor = gestorElnodor?.Nome;
                    string cnpjGestorElnodor = gestorElnodor?.CpfCnpj;
                    var administradorElnodor = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteiraElnodor.IdAdministrador);
                    string nomeAdministradorElnodor = administradorElnodor?.Nome;
                    string cnpjAdministradorElnodor = administradorElnodor?.CpfCnpj;
                    var nomeAdquirenteElnodor = carteiraElnodor.Nome;
                    var cnpjAdquirenteElnodor = carteiraElnodor.Cnpj;

                    if (carteiraElnodor.CodigoPas > 0)
                    {
                        var CarteiraPAS = _carteiraNegocio.ConsultaCarteiraPorIdPAS(carteiraElnodor.CodigoPas);
                        if (CarteiraPAS != null)
                        {
                            var ConsultaAdministrador = _carteiraNegocio.ConsultaAdministradorCarteiraPAS(CarteiraPAS.IdAgenteAdministrador);
                            if (ConsultaAdministrador != null)
                            {
                                participantes.NomeAdministrador = ConsultaAdministrador.Nome ?? "";
                                participantes.DocumentoAdministrador = ConsultaAdministrador.Cnpj ?? "";
                                if (!string.IsNullOrEmpty(participantes.DocumentoAdministrador)) participantes.DocumentoAdministrador = participantes.DocumentoAdministrador.FormatCnpj();
                            }
                            var ConsultaGestora = _carteiraNegocio.ConsultaGestorCarteiraPAS(CarteiraPAS.IdAgenteGestor);
                            if (ConsultaGestora != null)
                            {
                                participantes.NomeGestora = ConsultaGestora.Nome ?? "";
                                participantes.DocumentoGestora = ConsultaGestora.Cnpj ?? "";
                                if (!string.IsNullOrEmpty(participantes.DocumentoGestora)) participantes.DocumentoGestora = participantes.DocumentoGestora.FormatCnpj();
                            }
                        }
                    }

                    participantes.Gestor = nomeGestorElnodor;
                    participantes.GestorCNPJ = cnpjGestorElnodor;
                    participantes.Consultor = nomeConsultorElnodor;
                    participantes.ConsultorCNPJ = cnpjConsultorElnodor;
                    // The settlement date for this layout is the row's DataVencimento, not a
                    // liquidation date.
                    participantes.DataLiquidacao = clienteElnodor.DataVencimento;
                    participantes.NomeSacado = sacadorElnodor;
                    participantes.NomeCedente = cedente;
                    participantes.DocumentoCedente = cnpjElnodor;
                    participantes.AtividadePrincipal = cedenteElnodor?.AtividadePrincipal;
                    participantes.NomeAdquirente = nomeAdquirenteElnodor;
                    // The portfolio Cnpj is stored as read, with no cleaning or formatting, unlike
                    // the name-plus-digits branches.
                    participantes.DocumentoAdquirente = cnpjAdquirenteElnodor;
                    participantes.NomeAdministrador = nomeAdministradorElnodor;
                    participantes.DocumentoAdministrador = cnpjAdministradorElnodor;
                    participantes.Agencia = contaCorrElnodor?.CodigoAgencia;
                    participantes.ContaCorrente = contaCorrElnodor?.Conta;
                    participantes.Banco = contaCorrElnodor?.CodigoBanco;

                    break;
                case "71f94251-425f-4dce-b631-c695224001a4":
                    var ListaRalrotro = _importacaoNegocio.ListarDetalhesRemessaRalrotroPorHeader(idHeader);
                    // Same name-plus-document split and match as the CNAB branches.
                    var clienteRalrotro = ListaRalrotro.FirstOrDefault(x => MesmoCedente(x.Cedente, cedente))
                        ?? ListaRalrotro.FirstOrDefault(x => x.Cedente.Contains(cedente));
                    // Same name-plus-digits split as the CNAB branches. 14 digits for "PESSOA
                    // JURÍDICA" or "02", otherwise 11.
                    var cnpjRalrotro = clienteRalrotro.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || clienteRalrotro.TipoPessoaCedente.ToUpper() == "02"
                    ? clienteRalrotro.Cedente.Substring(0, clienteRalrotro.Cedente.Length - 14)
                    : clienteRalrotro.Cedente.Substring(0, clienteRalrotro.Cedente.Length - 11);
                    var clearCnpjnab = clienteRalrotro.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || clienteRalrotro.TipoPessoaCedente.ToUpper() == "02"
                        ? clienteRalrotro.Cedente.Substring(clienteRalrotro.Cedente.Length - 14, 14)
                        : clienteRalrotro.Cedente.Substring(clienteRalrotro.Cedente.Length - 11, 11);
                    var cedenteqRalrotro = new CedenteNegocio().ConsultaPorCpfCnpj(clearCnpjnab);
                    var sacadorRalrotro = RemoverDocumentoSacado(clienteRalrotro.NomeSacado);
                    var cnpjSacadorRalrotro = "";
                    // The trim runs after the registry lookup above, so the lookup sees the raw
                    // suffix while the formatted documents below use the trimmed value. Trimming
                    // can also bring the length under 14 and switch both documents to CPF
                    // formatting.
                    clearCnpjnab = clearCnpjnab.TrimCompleto();

                    var carteiraRalrotro = _carteiraNegocio.GetCarteiraById(idCarteira);
                    var contaCorrRalrotro = _contaCorrenteNegocio.ListarPorIdCarteiraPrincipal(idCarteira);
                    var consultorRalrotro = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteiraRalrotro.IdConsultor);
                    string nomeConsultorRalrotro = consultorRalrotro?.Nome;
                    string cnpjConsultorRalrotro= consultorRalrotro?.CpfCnpj;
                    var gestorRalrotro = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteiraRalrotro.IdGestor);
                    string nomeGestorRalrotro = gestorRalrotro?.Nome;
                    string cnpjGestorRalrotro = gestorRalrotro?.CpfCnpj;
                    var administradorRalrotro = new DemaisParticipantesNegocio().ConsultaDemaisParticipantesPorId(carteiraRalrotro.IdAdministrador);
                    string nomeAdministradorRalrotro = administradorRalrotro?.Nome;
                    string cnpjAdministradorRalrotro = administradorRalrotro?.CpfCnpj;
                    var nomeAdquirenteRalrotro = carteiraRalrotro.Nome;
                    var cnpjAdquirenteRalrotro = carteiraRalrotro.Cnpj;

                    if (carteiraRalrotro.CodigoPas > 0)
                    {
                        var CarteiraPAS = _carteiraNegocio.ConsultaCarteiraPorIdPAS(carteiraRalrotro.CodigoPas);
                        if(CarteiraPAS != null)
                        {
                            var ConsultaAdministrador = _carteiraNegocio.ConsultaAdministradorCarteiraPAS(CarteiraPAS.IdAgenteAdministrador);
                            if(ConsultaAdministrador != null)
                            {
                                participantes.NomeAdministrador = ConsultaAdministrador.Nome ?? "";
                                participantes.DocumentoAdministrador = ConsultaAdministrador.Cnpj ?? "";
                                if (!string.IsNullOrEmpty(participantes.DocumentoAdministrador)) participantes.DocumentoAdministrador = participantes.DocumentoAdministrador.FormatCnpj();
                            }
                            var ConsultaGestora = _carteiraNegocio.ConsultaGestorCarteiraPAS(CarteiraPAS.IdAgenteGestor);
                            if(ConsultaGestora != null)
                            {
                                participantes.NomeGestora = ConsultaGestora.Nome ?? "";
                                participantes.DocumentoGestora = ConsultaGestora.Cnpj ?? "";
                                if (!string.IsNullOrEmpty(participantes.DocumentoGestora)) participantes.DocumentoGestora = participantes.DocumentoGestora.FormatCnpj();
                            }
                        }
                    }

                    participantes.Gestor = nomeGestorRalrotro;
                    participantes.GestorCNPJ = cnpjGestorRalrotro;
                    participantes.Consultor = nomeConsultorRalrotro;
                    participantes.ConsultorCNPJ = cnpjConsultorRalrotro;
                    // The settlement date for this layout is the row's DataLiquidacao.
                    participantes.DataLiquidacao = clienteRalrotro.DataLiquidacao;
                    participantes.NomeSacado = sacadorRalrotro;
                    participantes.NomeCedente = cnpjRalrotro;
                    participantes.DocumentoCedente = clearCnpjnab.Length < 14 ? clearCnpjnab.FormatCpf() : clearCnpjnab.FormatCnpj();
                    participantes.AtividadePrincipal = cedenteqRalrotro?.AtividadePrincipal;
                    participantes.NomeAdquirente = nomeAdquirenteRalrotro;
                    participantes.DocumentoAdquirente = clearCnpjnab.Length < 14 ? cnpjAdquirenteRalrotro.TrimCompleto().LimparCnpj().FormatCpf() : cnpjAdquirenteRalrotro.TrimCompleto().LimparCnpj().FormatCnpj();
                    participantes.NomeAdministrador = nomeAdministradorRalrotro;
                    participantes.DocumentoAdministrador = cnpjAdministradorRalrotro;
                    participantes.Agencia = contaCorrRalrotro?.CodigoAgencia;
                    participantes.ContaCorrente = contaCorrRalrotro?.Conta;
                    participantes.Banco = contaCorrRalrotro?.CodigoBanco;

                    break;
                // These two recognised layouts, like the default, add nothing, so the returned
                // record has every field unset.
                case "b9d0f69f-0dce-4189-97b2-e0832b8a9770":
                    break;
                case "5f608b89-abb2-4b31-93ce-e860ad003e25":
                    break;
                default:
                    break;
            }
            // The list always holds exactly one record, and MontarRelatorio relies on that when it
            // calls FirstOrDefault.
            return new List<ParticipantesRelatorioCessaoVM> { participantes };
        }

        /// <summary>
        /// Runs the named query for the layout with two string arguments, the header id as text and
        /// the assignor name, and maps the rows onto DadosDireitosCreditoriosRelatorioCessaoVM. The
        /// layouts without a query and any unknown layout return an empty list, never null.
        /// </summary>
        private List<DadosDireitosCreditoriosRelatorioCessaoVM> ConsultaDadosDireitosCreditorios(int idHeader, string layout, string cedente)
        {
            List<DadosDireitosCreditoriosRelatorioCessaoVM> lista = new List<DadosDireitosCreditoriosRelatorioCessaoVM>(); ;
            switch (layout)
            {
                #region SAT Returns

                // Each branch opens and disposes its own SATDao. Only the query name differs
                // between branches; the argument order is the same in all of them.
                case "c1289278-8f7c-4b36-b16f-2f1db4e8bffc":
                    using (SATDao sat = new SATDao(_connectionStringRec))
                    {
                        lista = sat.Consulta<DadosDireitosCreditoriosRelatorioCessaoVM>(
                            "ConsultaInformacoesPadraoRec"
                            , new string[] { idHeader.ToString(), cedente }).ToList();
                    }
                    break;
                case "2152abe2-11fe-4678-bf5f-dfac102f9a90":
                    using (SATDao sat = new SATDao(_connectionStringRec))
                    {
                        lista = sat.Consulta<DadosDireitosCreditoriosRelatorioCessaoVM>(
                            "ConsultaInformacoesCnab500"
                            , new string[] { idHeader.ToString(), cedente }).ToList();
                    }
                    break;
                case "0acc9999-bfa2-461c-9beb-9869a10bdb20":
                    using (SATDao sat = new SATDao(_connectionStringRec))
                    {
                        lista = sat.Consulta<DadosDireitosCreditoriosRelatorioCessaoVM>(
                            "ConsultaInformacoesCnab900"
                            , new string[] { idHeader.ToString(), cedente }).ToList();
                    }
                    break;
                case "a5b5bdb4-c614-443e-a736-3f483615e8a8":
                    using (SATDao sat = new SATDao(_connectionStringRec))
                    {
                        lista = sat.Consulta<DadosDireitosCreditoriosRelatorioCessaoVM>(
                            "ConsultaInformacoesElnodor"
                            , new string[] { idHeader.ToString(), cedente }).ToList();
                    }
                    break;
                case "71f94251-425f-4dce-b631-c695224001a4":
                    using (SATDao sat = new SATDao(_connectionStringRec))
                    {
                        lista = sat.Consulta<DadosDireitosCreditoriosRelatorioCessaoVM>(
                            "ConsultaInformacoesRalrotro"
                            , new string[] { idHeader.ToString(), cedente }).ToList();
                    }
                    break;
                #endregion
                #region Outros layouts
                // No query exists for these layouts, so the empty list is returned.
                case "b9d0f69f-0dce-4189-97b2-e0832b8a9770":
                    break;
                case "5f608b89-abb2-4b31-93ce-e860ad003e25":
                    break;
                #endregion
                default:
                    break;
            }
            return lista;
        }

        /// <summary>
        /// Turns each row into a listing line. The source is evaluated once by ToList, so the
        /// deferred Where filter built in MontarRelatorio actually runs here. Every text field goes
        /// through TrimCompleto before use.
        /// </summary>
        private List<InformacaoDireitoCreditorioRelatorioCessaoVM> MontarDados(IEnumerable<DadosDireitosCreditoriosRelatorioCessaoVM> dados)
        {
            List<InformacaoDireitoCreditorioRelatorioCessaoVM> lista = new List<InformacaoDireitoCreditorioRelatorioCessaoVM>();
            try
            {
                // The debtor column is the cleaned document, then " - ", then the trimmed debtor
                // name.
                lista = (from d in dados
                         let infoDevedor = d.CpfSacado.TrimCompleto().LimparCpfCnpjFormat()
                         let identificacao = d.Tipo.TrimCompleto() + "/" + d.NumeroDocumento.TrimCompleto() + "/" + d.SeuNumero.TrimCompleto() + "/" + d.NotaFiscal.TrimCompleto()
                         select new InformacaoDireitoCreditorioRelatorioCessaoVM
                         {
                             // The four identifiers are joined with '/' only so that
                             // MontarIdentificacao can drop the empty ones. A '/' inside a field
                             // splits that field as well.
                             Identificacao = MontarIdentificacao(identificacao),
                             Emissao = d.DataEmissaoFormatada,
                             Vencimento = d.DataVencimentoFormatada,
                             ValorAquisicao = d.ValorAquisicao,
                             ValorFace = d.ValorFace,
                             InformacaoDevedor = infoDevedor + " - " + d.NomeSacado.TrimCompleto()
                         }).ToList();
            }
            catch (Exception e)
            {
                throw e;
            }
            return lista;
        }

        /// <summary>
        /// Splits on '/', drops the empty pieces and rejoins the rest with " / ", so "NF/123//"
        /// becomes "NF / 123". When every piece is empty, Aggregate on the empty list throws
        /// InvalidOperationException, which MontarDados rethrows. Whitespace-only pieces are not
        /// removed.
        /// </summary>
        private string MontarIdentificacao(string value)
        {
            var arrays = value.Split('/').ToList();
            arrays.RemoveAll(x => string.IsNullOrEmpty(x));
            return arrays.Aggregate((i, j) => i + " / " + j);
        }

        /// <summary>
        /// Always returns a one-element list with ValorPagar set. The bank and account texts are
        /// filled only when both the assignor and its principal account are found; otherwise they
        /// are left unset.
        /// </summary>
        private List<FinanceiroDadosBancariosRelatorioCessaoVM> MontaDadosFinanceiroContaBancaria(string cpfcnpjCedente, decimal valorPagar)
        {
            var financeiro = new FinanceiroDadosBancariosRelatorioCessaoVM
            {
                ValorPagar = valorPagar
            };
            // Loads every registered assignor and compares cleaned documents on both sides, so a
            // formatted document on the record still matches an unformatted one in the registry.
            var cedente = _cedenteNegocio.ConsultaTodos().FirstOrDefault(x => x.CpfCnpj.LimparCnpj() == cpfcnpjCedente.LimparCnpj());
            if (cedente == null) return new List<FinanceiroDadosBancariosRelatorioCessaoVM> { financeiro };

            // The principal account is looked up by the assignor's Guid passed as a string.
            var contaPrincipal = _cedenteNegocio.ConsultaContasPorIdCedentePrincipal(cedente.Guid.ToString());
            if (contaPrincipal == null) return new List<FinanceiroDadosBancariosRelatorioCessaoVM> { financeiro };

            // Produces texts such as "Banco: 001" and "Ag: 1234 | Conta: 5678" from the account's
            // fields, with nothing added when a field is empty.
            financeiro.DadosLiquidacaoBanco = "Banco: " + contaPrincipal.Banco;
            financeiro.DadosLiquidacaoConta = "Ag: " + contaPrincipal.Agencia + " | " + "Conta: " + contaPrincipal.NumeroConta;
            return new List<FinanceiroDadosBancariosRelatorioCessaoVM> { financeiro };
        }

        /// <summary>
        /// Builds the two summary rows in fixed order. Cedidos with face 1000 and acquisition 950
        /// give Desconto 50 and ValorPago 950. Recomprados with face 200 and acquisition 190 give
        /// Desconto 10 and ValorPago -190, so summing ValorPago nets repurchases against the
        /// assignment. Substituidos and Baixados appear only as listings and add nothing to these
        /// totals.
        /// </summary>
        private List<FinanceiroRelatorioCessaoVM> MontaDadosFinanceiro(RelatorioCessaoVM dados)
        {
            return new List<FinanceiroRelatorioCessaoVM>()
            {
                new FinanceiroRelatorioCessaoVM
                {
                    Ordem = 1,
                    Descricao = "Direitos Creditórios Cedidos",
                    ValorFace = dados.Cedidos.Sum(x=> x.ValorFace),
                    Desconto = dados.Cedidos.Sum(x=> x.ValorFace) - dados.Cedidos.Sum(x=> x.ValorAquisicao),
                    ValorPago = dados.Cedidos.Sum(x=> x.ValorAquisicao),
                },
                new FinanceiroRelatorioCessaoVM
                {
                    Ordem = 2,
                    Descricao = "Direitos Creditórios Recomprados",
                    ValorFace = dados.Recomprados.Sum(x=> x.ValorFace),
                    Desconto = dados.Recomprados.Sum(x=> x.ValorFace) - dados.Recomprados.Sum(x=> x.ValorAquisicao),
                    ValorPago = dados.Recomprados.Sum(x=> x.ValorAquisicao) * -1,
                }
            };
        }

        /// <summary>
        /// Ordinal, case-sensitive prefix test; the rest of the text, trimmed at its ends, must be
        /// all digits. "ABC COMERCIO" matches "ABC COMERCIO 12345678000199" and also an exact "ABC
        /// COMERCIO", since All is true on an empty remainder. "ABC" does not match "ABC
        /// COMERCIO123" because "COMERCIO123" has letters, which is why the callers try this before
        /// a plain Contains.
        /// </summary>
        private static bool MesmoCedente(string campo, string cedente)
        {
            return campo.StartsWith(cedente, StringComparison.Ordinal) && campo.Substring(cedente.Length).Trim().All(char.IsDigit);
        }

        /// <summary>
        /// Strips the trailing digit run's document part. The run is cut by 14 when it has 14 or
        /// more digits, by 11 when it has 11 to 13, and otherwise removed whole. "CLIENTE
        /// A12345678901" loses 11 digits and becomes "CLIENTE A". A 12-digit run leaves one digit
        /// behind, and a name with no trailing digits is returned unchanged.
        /// </summary>
        private static string RemoverDocumentoSacado(string valor)
        {
            var semDigitos = valor.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            var digitos = valor.Length - semDigitos.Length;
            var tamanho = digitos >= 14 ? 14 : digitos >= 11 ? 11 : digitos;
            return valor.Substring(0, valor.Length - tamanho);
        }
    }
}
