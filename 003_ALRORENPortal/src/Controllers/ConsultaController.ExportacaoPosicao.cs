/*
 * Turns one portfolio's imported file records for a given date into a downloadable Excel workbook,
 * with the query and sheet layout chosen by a layout id carried in the request. ExportPosicao
 * first checks that the caller may see the portfolio, then takes the layout id from tipo and
 * switches on it. Every branch follows the same path: an ImportacaoNegocio query by portfolio and
 * date, an AutoMapper conversion into a Consulta view type wrapped in ConsultaHeader, column keys
 * and titles read from that header, and an Excel export. Single-sheet branches return the bytes
 * through File, while the multi-sheet branches build one ExportacaoMultiplasDTO per record type
 * and hand them to a dedicated helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.BaseConsultas;
using ALROREN.Model.Exportacao;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Itau;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Importacao.Garretix;
using ALROREN.Model.Importacao.Elvolix;
using ALROREN.Model.Importacao.Santander;
using ALROREN.Model.Importacao.Evrilin;
using EvraTix;
using Atlas.Rec.Utils;
using AutoMapper;
using ALROREN.Model.BaseConsultas.RetornoSantander;

namespace ALROREN.Portal.Controllers
{
    public partial class ConsultaController : BaseController
    {
        #region Consultas

        /// <summary>
        /// Exports the imported records of one portfolio on one date as an Excel workbook. The
        /// layout identifier is read from the part of tipo before the first '|'. Most layouts give
        /// a single-sheet workbook. The Itaú and Santander return layouts give two sheets, and the
        /// Elvolix remittance layout gives four.
        /// </summary>
        public FileResult ExportPosicao(int idCarteira, DateTime data, string tipo)
        {
            // Authorisation runs before any query, so no records are read for a portfolio the
            // caller cannot see. A user for whom UsuarioSat() is true skips the lookup. Anyone
            // else must have idCarteira in the list that ConsultaCarteirasUsuario returns for
            // GetUsuario().Id. The HttpException carries status 403, so the response can state the
            // reason rather than showing a bare server error.
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(idCarteira))
                throw new HttpException(403, "Carteira não autorizada.");

            // idLayout starts empty, so a tipo that is null, empty or has no '|' falls through to
            // the default branch and throws.
            var idLayout = string.Empty;
            // The null-or-empty test has to come first, because calling Contains on a null string
            // throws a NullReferenceException before the '|' check could run.
            if (!string.IsNullOrEmpty(tipo) && tipo.Contains("|"))
            {
                // Only the text before the first '|' is kept, and anything after it is ignored by
                // this method. Example: "x|y|z" gives "x". "|y" gives an empty string, which
                // matches no case and ends in the default branch.
                idLayout = tipo.Split('|')[0];
            }

            // This is the MIME type of an .xlsx workbook, shared by every single-sheet branch
            // below. File is called without a download name, so the content type is the only
            // description sent with the bytes.
            var excelContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            // One mapper serves whichever branch runs. Each branch maps the list returned by
            // ImportacaoNegocio into a new List of its Consulta type, so the configuration behind
            // MapperConfig must cover every source and destination pair used below. Otherwise
            // AutoMapper throws at run time, when that branch is reached.
            var mapper = MapperConfig.CreateMapper();
            // A C# switch on a string compares exactly and case-sensitively, so idLayout must
            // equal a case literal character for character. The same GUID in upper case, or with
            // braces or surrounding spaces, reaches default and throws.
            switch (idLayout)
            {
                case "5e869a89-f161-4281-a161-36e485c70002":
                    // Records are filtered by the portfolio that was authorised above and by the
                    // date passed in. As in every branch, a new ImportacaoNegocio is created for
                    // each query.
                    var listaDetBaixaBancoBrasil = new ImportacaoNegocio().ListarDetalhesBaixaBancoBrasilFiltro(idCarteira, data);
                    // ConsultaHeader only wraps the mapped list here. Its Operacoes list then
                    // serves both as the row source for the sheet and as the input from which the
                    // column keys and titles are read.
                    ConsultaHeader<BaixaBancoBrasilConsulta> consultaHeaderBaixaBB = new ConsultaHeader<BaixaBancoBrasilConsulta>
                    {
                        Operacoes = mapper.Map<List<BaixaBancoBrasilConsulta>>(listaDetBaixaBancoBrasil)
                    };
                    // fields and headers are both read from the same Operacoes list and passed to
                    // Export together, as its field and header arguments. Changing the Consulta
                    // type therefore changes the columns of the sheet.
                    var fieldsBaixaBB = consultaHeaderBaixaBB.ObterNomesPropriedades(consultaHeaderBaixaBB.Operacoes).ToArray();
                    var headersBaixaBB = consultaHeaderBaixaBB.ObterNomesColunas(consultaHeaderBaixaBB.Operacoes).ToArray();
                    // The second argument is the sheet name. ToArray turns the Export result into
                    // the byte array that File needs.
                    var dataBaixaBB = Atlas.Rec.Utils.Utils.Excel<BaixaBancoBrasilConsulta>.Export(consultaHeaderBaixaBB.Operacoes, "Baixa Banco do Brasil", fieldsBaixaBB, headersBaixaBB).ToArray();
                    // Every single-sheet branch returns at once, so no case falls through into the
                    // next one.
                    return File(dataBaixaBB, excelContentType);
                case "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6":
                    // Same single-sheet pattern for Itaú settlement records. Only the query, the
                    // Consulta type and the sheet name differ from the branch above.
                    var listaDetBaixaItau = new ImportacaoNegocio().ListarDetalhesBaixaItauFiltro(idCarteira, data);
                    ConsultaHeader<BaixaItauConsulta> consultaHeaderBaixaItau = new ConsultaHeader<BaixaItauConsulta>
                    {
                        Operacoes = mapper.Map<List<BaixaItauConsulta>>(listaDetBaixaItau)
                    };
                    var fieldsBaixaItau = consultaHeaderBaixaItau.ObterNomesPropriedades(consultaHeaderBaixaItau.Operacoes).ToArray();
                    var headersBaixaItau = consultaHeaderBaixaItau.ObterNomesColunas(consultaHeaderBaixaItau.Operacoes).ToArray();
                    var dataBaixaItau = Atlas.Rec.Utils.Utils.Excel<BaixaItauConsulta>.Export(consultaHeaderBaixaItau.Operacoes, "Baixa Itaú", fieldsBaixaItau, headersBaixaItau).ToArray();
                    return File(dataBaixaItau, excelContentType);

                case "a5b5bdb4-c614-443e-a736-3f483615e8a8":
                    // Same single-sheet pattern for Norrevia remittance records, mapped to
                    // RemessaNorreviaConsulta.
                    var listaDetRemessaNorrevia = new ImportacaoNegocio().ListarDetalhesRemessaNorreviaFiltro(idCarteira, data);
                    ConsultaHeader<RemessaNorreviaConsulta> consultaHeaderRemessaNorrevia = new ConsultaHeader<RemessaNorreviaConsulta>
                    {
                        Operacoes = mapper.Map<List<RemessaNorreviaConsulta>>(listaDetRemessaNorrevia)
                    };
                    var fieldsRemessaNorrevia = consultaHeaderRemessaNorrevia.ObterNomesPropriedades(consultaHeaderRemessaNorrevia.Operacoes).ToArray();
                    var headersRemessaNorrevia = consultaHeaderRemessaNorrevia.ObterNomesColunas(consultaHeaderRemessaNorrevia.Operacoes).ToArray();
                    var dataRemessaNorrevia = Atlas.Rec.Utils.Utils.Excel<RemessaNorreviaConsulta>.Export(consultaHeaderRemessaNorrevia.Operacoes, "Remessa Elnodor", fieldsRemessaNorrevia, headersRemessaNorrevia).ToArray();
                    return File(dataRemessaNorrevia, excelContentType);

                case "0acc9999-bfa2-461c-9beb-9869a10bdb20":
                    // Same single-sheet pattern for the Remessa900 query, mapped to
                    // RemessaCnab900Consulta.
                    var listaDetRemessa900 = new ImportacaoNegocio().ListarDetalhesRemessa900Filtro(idCarteira, data);
                    ConsultaHeader<RemessaCnab900Consulta> consultaHeaderRemessa900 = new ConsultaHeader<RemessaCnab900Consulta>
                    {
                        Operacoes = mapper.Map<List<RemessaCnab900Consulta>>(listaDetRemessa900)
                    };
                    var fieldsRemessa900 = consultaHeaderRemessa900.ObterNomesPropriedades(consultaHeaderRemessa900.Operacoes).ToArray();
                    var headersRemessa900 = consultaHeaderRemessa900.ObterNomesColunas(consultaHeaderRemessa900.Operacoes).ToArray();
                    var dataRemessa900 = Atlas.Rec.Utils.Utils.Excel<RemessaCnab900Consulta>.Export(consultaHeaderRemessa900.Operacoes, "Remessa CNAB 2000", fieldsRemessa900, headersRemessa900).ToArray();
                    return File(dataRemessa900, excelContentType);

                case "f861f06f-82a9-416b-9757-50c4fea5d7b3":
                    // Same single-sheet pattern for the RemessaNorreviaL query. It has its own
                    // layout id, query and Consulta type, separate from the Norrevia remittance
                    // branch above.
                    var listaDetRemessaL = new ImportacaoNegocio().ListarDetalhesRemessaNorreviaLFiltro(idCarteira, data);
                    ConsultaHeader<RemessaNorreviaLConsulta> consultaHeaderRemessaL = new ConsultaHeader<RemessaNorreviaLConsulta>
                    {
                        Operacoes = mapper.Map<List<RemessaNorreviaLConsulta>>(listaDetRemessaL)
                    };
                    var fieldsRemessaL = consultaHeaderRemessaL.ObterNomesPropriedades(consultaHeaderRemessaL.Operacoes).ToArray();
                    var headersRemessaL = consultaHeaderRemessaL.ObterNomesColunas(consultaHeaderRemessaL.Operacoes).ToArray();
                    var dataRemessaL = Atlas.Rec.Utils.Utils.Excel<RemessaNorreviaLConsulta>.Export(consultaHeaderRemessaL.Operacoes, "Remessa Elnodor", fieldsRemessaL, headersRemessaL).ToArray();
                    return File(dataRemessaL, excelContentType);

                case "7838602b-ca50-413e-ad37-5b5016f00b9e":
                    // Same single-sheet pattern for Norrevia return records, mapped to
                    // RetornoNorreviaConsulta.
                    var listaDetRetornoNorrevia = new ImportacaoNegocio().ListarDetalhesRetornoNorreviaFiltro(idCarteira, data);
                    ConsultaHeader<RetornoNorreviaConsulta> consultaHeaderRetornoNorrevia = new ConsultaHeader<RetornoNorreviaConsulta>
                    {
                        Operacoes = mapper.Map<List<RetornoNorreviaConsulta>>(listaDetRetornoNorrevia)
                    };
                    var fieldsRetornoNorrevia = consultaHeaderRetornoNorrevia.ObterNomesPropriedades(consultaHeaderRetornoNorrevia.Operacoes).ToArray();
                    var headersRetornoNorrevia = consultaHeaderRetornoNorrevia.ObterNomesColunas(consultaHeaderRetornoNorrevia.Operacoes).ToArray();
                    var dataRetornoNorrevia = Atlas.Rec.Utils.Utils.Excel<RetornoNorreviaConsulta>.Export(consultaHeaderRetornoNorrevia.Operacoes, "Retorno Elnodor", fieldsRetornoNorrevia, headersRetornoNorrevia).ToArray();
                    return File(dataRetornoNorrevia, excelContentType);

                case "3a82211f-31a3-4856-a714-8b1bd6963625":
                    // Same single-sheet pattern for Ralrotro settlement records.
                    var listaBaixaRalrotro = new ImportacaoNegocio().ListarBaixaRalrotroFiltro(idCarteira, data);
                    ConsultaHeader<BaixaRalrotroConsulta> consultaHeaderBaixaRalrotro = new ConsultaHeader<BaixaRalrotroConsulta>
                    {
                        Operacoes = mapper.Map<List<BaixaRalrotroConsulta>>(listaBaixaRalrotro)
                    };
                    var fieldsBaixaRalrotro = consultaHeaderBaixaRalrotro.ObterNomesPropriedades(consultaHeaderBaixaRalrotro.Operacoes).ToArray();
                    var headersBaixaRalrotro = consultaHeaderBaixaRalrotro.ObterNomesColunas(consultaHeaderBaixaRalrotro.Operacoes).ToArray();
                    var dataBaixaRalrotro = Atlas.Rec.Utils.Utils.Excel<BaixaRalrotroConsulta>.Export(consultaHeaderBaixaRalrotro.Operacoes, "Baixa Ralrotro", fieldsBaixaRalrotro, headersBaixaRalrotro).ToArray();
                    return File(dataBaixaRalrotro, excelContentType);

                case "01692a43-b65e-417b-be75-ee1fa2a9a3b3":
                    // Same single-sheet pattern for Ralrotro return records.
                    var listRetornoRalrotro = new ImportacaoNegocio().ListarDetalhesRetornoRalrotroFiltro(idCarteira, data);
                    ConsultaHeader<RetornoRalrotroConsulta> consultaHeaderRetornoRalrotro = new ConsultaHeader<RetornoRalrotroConsulta>
                    {
                        Operacoes = mapper.Map<List<RetornoRalrotroConsulta>>(listRetornoRalrotro)
                    };
                    var fieldsRetornoRalrotro = consultaHeaderRetornoRalrotro.ObterNomesPropriedades(consultaHeaderRetornoRalrotro.Operacoes).ToArray();
                    var headersRetornoRalrotro = consultaHeaderRetornoRalrotro.ObterNomesColunas(consultaHeaderRetornoRalrotro.Operacoes).ToArray();
                    var dataRetornoRalrotro = Atlas.Rec.Utils.Utils.Excel<RetornoRalrotroConsulta>.Export(consultaHeaderRetornoRalrotro.Operacoes, "Retorno Ralrotro", fieldsRetornoRalrotro, headersRetornoRalrotro).ToArray();
                    return File(dataRetornoRalrotro, excelContentType);

                case "71f94251-425f-4dce-b631-c695224001a4":
                    // Same single-sheet pattern for Ralrotro remittance records.
                    var listaRemessaRalrotro = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroFiltro(idCarteira, data);
                    ConsultaHeader<RemessaRalrotroConsulta> consultaHeaderRemessaRalrotro = new ConsultaHeader<RemessaRalrotroConsulta>
                    {
                        Operacoes = mapper.Map<List<RemessaRalrotroConsulta>>(listaRemessaRalrotro)
                    };
                    var fieldsRemessaRalrotro = consultaHeaderRemessaRalrotro.ObterNomesPropriedades(consultaHeaderRemessaRalrotro.Operacoes).ToArray();
                    var headersRemessaRalrotro = consultaHeaderRemessaRalrotro.ObterNomesColunas(consultaHeaderRemessaRalrotro.Operacoes).ToArray();
                    var dataRemessaRalrotro = Atlas.Rec.Utils.Utils.Excel<RemessaRalrotroConsulta>.Export(consultaHeaderRemessaRalrotro.Operacoes, "Remessa Ralrotro", fieldsRemessaRalrotro, headersRemessaRalrotro).ToArray();
                    return File(dataRemessaRalrotro, excelContentType);

                case "655d87ac-a9dc-48a3-b836-1ef526666d8b":
                    // Same single-sheet pattern for Norrevia settlement records. The local
                    // variables here are named FinXis, but the data comes from
                    // ListarDetalhesBaixaNorreviaFiltro and is mapped to BaixaNorreviaConsulta.
                    var listaBaixaFinXis = new ImportacaoNegocio().ListarDetalhesBaixaNorreviaFiltro(idCarteira, data);
                    ConsultaHeader<BaixaNorreviaConsulta> consultaHeaderBaixaNorrevia = new ConsultaHeader<BaixaNorreviaConsulta>
                    {
                        Operacoes = mapper.Map<List<BaixaNorreviaConsulta>>(listaBaixaFinXis)
                    };
                    var fieldsBaixaFinXis = consultaHeaderBaixaNorrevia.ObterNomesPropriedades(consultaHeaderBaixaNorrevia.Operacoes).ToArray();
                    var headersBaixaFinXis = consultaHeaderBaixaNorrevia.ObterNomesColunas(consultaHeaderBaixaNorrevia.Operacoes).ToArray();
                    var dataBaixaFinXis = Atlas.Rec.Utils.Utils.Excel<BaixaNorreviaConsulta>.Export(consultaHeaderBaixaNorrevia.Operacoes, "Baixa Elnodor", fieldsBaixaFinXis, headersBaixaFinXis).ToArray();
                    return File(dataBaixaFinXis, excelContentType);

                case "0e74c489-f194-4197-833e-d258cdf057de":
                    // Same single-sheet pattern for Garretix settlement records.
                    var listaDetBaixaGarretix = new ImportacaoNegocio().ListarDetalhesBaixaGarretixFiltro(idCarteira, data);
                    ConsultaHeader<BaixaGarretixConsulta> consultaHeaderBaixaGarretix = new ConsultaHeader<BaixaGarretixConsulta>
                    {
                        Operacoes = mapper.Map<List<BaixaGarretixConsulta>>(listaDetBaixaGarretix)
                    };
                    var fieldsBaixaGarretix = consultaHeaderBaixaGarretix.ObterNomesPropriedades(consultaHeaderBaixaGarretix.Operacoes).ToArray();
                    var headersBaixaGarretix = consultaHeaderBaixaGarretix.ObterNomesColunas(consultaHeaderBaixaGarretix.Operacoes).ToArray();
                    var dataBaixaGarretix = Atlas.Rec.Utils.Utils.Excel<BaixaGarretixConsulta>.Export(consultaHeaderBaixaGarretix.Operacoes, "Baixa Garretix", fieldsBaixaGarretix, headersBaixaGarretix).ToArray();
                    return File(dataBaixaGarretix, excelContentType);

                case "b9d0f69f-0dce-4189-97b2-e0832b8a9770":
                    // Same single-sheet pattern for Garretix remittance records.
                    var listaDetRemessaGarretix = new ImportacaoNegocio().ListarDetalhesRemessaGarretixFiltro(idCarteira, data);
                    ConsultaHeader<RemessaGarretixConsulta> consultaHeaderRemessaGarretix = new ConsultaHeader<RemessaGarretixConsulta>
                    {
                        Operacoes = mapper.Map<List<RemessaGarretixConsulta>>(listaDetRemessaGarretix)
                    };
                    var fieldsRemessaGarretix = consultaHeaderRemessaGarretix.ObterNomesPropriedades(consultaHeaderRemessaGarretix.Operacoes).ToArray();
                    var headersRemessaGarretix = consultaHeaderRemessaGarretix.ObterNomesColunas(consultaHeaderRemessaGarretix.Operacoes).ToArray();
                    var dataRemessaGarretix = Atlas.Rec.Utils.Utils.Excel<RemessaGarretixConsulta>.Export(consultaHeaderRemessaGarretix.Operacoes, "Remessa Garretix", fieldsRemessaGarretix, headersRemessaGarretix).ToArray();
                    return File(dataRemessaGarretix, excelContentType);

                case "773bc88c-8c84-48d9-8da5-575281fb186c":
                    // Same single-sheet pattern for REC Padrão settlement records, mapped to
                    // BaixaRecPadraoConsulta.
                    var listaDetBaixaRecPadrao = new ImportacaoNegocio().ListarDetalhesBaixaRecPadraoFiltro(idCarteira, data);
                    ConsultaHeader<BaixaRecPadraoConsulta> consultaHeaderBaixaRecPadrao = new ConsultaHeader<BaixaRecPadraoConsulta>
                    {
                        Operacoes = mapper.Map<List<BaixaRecPadraoConsulta>>(listaDetBaixaRecPadrao)
                    };
                    var fieldsBaixaRecPadrao = consultaHeaderBaixaRecPadrao.ObterNomesPropriedades(consultaHeaderBaixaRecPadrao.Operacoes).ToArray();
                    var headersBaixaRecPadrao = consultaHeaderBaixaRecPadrao.ObterNomesColunas(consultaHeaderBaixaRecPadrao.Operacoes).ToArray();
                    var dataBaixaRecPadrao = Atlas.Rec.Utils.Utils.Excel<BaixaRecPadraoConsulta>.Export(consultaHeaderBaixaRecPadrao.Operacoes, "Baixa REC Padrão", fieldsBaixaRecPadrao, headersBaixaRecPadrao).ToArray();
                    return File(dataBaixaRecPadrao, excelContentType);

                case "c1289278-8f7c-4b36-b16f-2f1db4e8bffc":
                    // Same single-sheet pattern for the Cessao REC Padrão query, mapped to
                    // CessaoRecPadraoConsulta.
                    var listaDetCessaoRecPadrao = new ImportacaoNegocio().ListarDetalhesCessaoRecPadraoFiltro(idCarteira, data);
                    ConsultaHeader<CessaoRecPadraoConsulta> consultaHeaderCessaoRecPadrao = new ConsultaHeader<CessaoRecPadraoConsulta>
                    {
                        Operacoes = mapper.Map<List<CessaoRecPadraoConsulta>>(listaDetCessaoRecPadrao)
                    };
                    var fieldsCessaoRecPadrao = consultaHeaderCessaoRecPadrao.ObterNomesPropriedades(consultaHeaderCessaoRecPadrao.Operacoes).ToArray();
                    var headersCessaoRecPadrao = consultaHeaderCessaoRecPadrao.ObterNomesColunas(consultaHeaderCessaoRecPadrao.Operacoes).ToArray();
                    var dataCessaoRecPadrao = Atlas.Rec.Utils.Utils.Excel<CessaoRecPadraoConsulta>.Export(consultaHeaderCessaoRecPadrao.Operacoes, "Cessão REC Padrão", fieldsCessaoRecPadrao, headersCessaoRecPadrao).ToArray();
                    return File(dataCessaoRecPadrao, excelContentType);

                case "2152abe2-11fe-4678-bf5f-dfac102f9a90":
                    // Same single-sheet pattern for the Ralrotro CNAB 500 remittance layout.
                    var listaDetRemessaRalrotroCnab500 = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroCnab500Filtro(idCarteira, data);
                    ConsultaHeader<RemessaRalrotroCnab500Consulta> consultaHeaderRemessaRalrotroCnab500 = new ConsultaHeader<RemessaRalrotroCnab500Consulta>
                    {
                        Operacoes = mapper.Map<List<RemessaRalrotroCnab500Consulta>>(listaDetRemessaRalrotroCnab500)
                    };
                    var fieldsRemessaRalrotroCnab500 = consultaHeaderRemessaRalrotroCnab500.ObterNomesPropriedades(consultaHeaderRemessaRalrotroCnab500.Operacoes).ToArray();
                    var headersRemessaRalrotroCnab500 = consultaHeaderRemessaRalrotroCnab500.ObterNomesColunas(consultaHeaderRemessaRalrotroCnab500.Operacoes).ToArray();
                    var dataRemessaRalrotroCnab500 = Atlas.Rec.Utils.Utils.Excel<RemessaRalrotroCnab500Consulta>.Export(consultaHeaderRemessaRalrotroCnab500.Operacoes, "CNAB 500 - Remessa Ralrotro", fieldsRemessaRalrotroCnab500, headersRemessaRalrotroCnab500).ToArray();
                    return File(dataRemessaRalrotroCnab500, excelContentType);

                case "db4ac65d-7dd8-442e-9eae-eb3b439571b0":
                    // Two queries feed this branch, both with the same portfolio and date. The
                    // base RetornoItau list becomes sheet "Tipo T" and the TipoU list becomes
                    // sheet "Tipo U". Each list gets its own ConsultaHeader, so each sheet's
                    // columns come from its own type.
                    var listaRetornoItau = new ImportacaoNegocio().ListarDetalhesRetornoItauFiltro(idCarteira, data);
                    ConsultaHeader<RetornoItauConsulta> consultaHeaderItauT = new ConsultaHeader<RetornoItauConsulta>
                    {
                        Operacoes = mapper.Map<List<RetornoItauConsulta>>(listaRetornoItau)
                    };
                    var fieldsItauT = consultaHeaderItauT.ObterNomesPropriedades(consultaHeaderItauT.Operacoes).ToArray();
                    var headersItauT = consultaHeaderItauT.ObterNomesColunas(consultaHeaderItauT.Operacoes).ToArray();

                    // The second query runs only after the first has been mapped. If either query
                    // or mapping throws, no file is returned at all.
                    var listaRetornoItauTipoU = new ImportacaoNegocio().ListarDetalhesRetornoItauTipoUFiltro(idCarteira, data);
                    ConsultaHeader<RetornoItauTipoUConsulta> consultaHeaderItauU = new ConsultaHeader<RetornoItauTipoUConsulta>
                    {
                        Operacoes = mapper.Map<List<RetornoItauTipoUConsulta>>(listaRetornoItauTipoU)
                    };
                    // The U field and header arrays are built separately from the T ones, so the
                    // two sheets may have different column sets and counts.
                    var fieldsItauU = consultaHeaderItauU.ObterNomesPropriedades(consultaHeaderItauU.Operacoes).ToArray();
                    var headersItauU = consultaHeaderItauU.ObterNomesColunas(consultaHeaderItauU.Operacoes).ToArray();

                    // An ExportacaoMultiplasDTO bundles the rows, column keys, column titles and
                    // sheet name for one sheet. It takes the place of the separate arguments that
                    // the single-sheet Export call receives.
                    var exportItauT = new ExportacaoMultiplasDTO<RetornoItauConsulta>()
                    {
                        Data = consultaHeaderItauT.Operacoes,
                        Columns = fieldsItauT,
                        Headers = headersItauT,
                        SheetName = "Tipo T"
                    };

                    var exportItauU = new ExportacaoMultiplasDTO<RetornoItauTipoUConsulta>()
                    {
                        Data = consultaHeaderItauU.Operacoes,
                        Columns = fieldsItauU,
                        Headers = headersItauU,
                        SheetName = "Tipo U"
                    };

                    // Unlike the single-sheet branches, the workbook is produced and wrapped by
                    // ExportarMultiplos, which receives the T description first and the U
                    // description second.
                    return ExportarMultiplos(exportItauT, exportItauU);
                case "522dda44-3010-42f2-9bae-deae3e43cd0a":
                    // Mirrors the Itaú return branch, using the Santander return query and
                    // Consulta types, and again builds sheets "Tipo T" and "Tipo U" from two
                    // queries.
                    var listaRetornoSantander = new ImportacaoNegocio().ListarDetalhesRetornoSantanderFiltro(idCarteira, data);
                    ConsultaHeader<RetornoSantanderConsulta> consultaHeaderSantanderT = new ConsultaHeader<RetornoSantanderConsulta>
                    {
                        Operacoes = mapper.Map<List<RetornoSantanderConsulta>>(listaRetornoSantander)
                    };
                    var fieldsSantanderT = consultaHeaderSantanderT.ObterNomesPropriedades(consultaHeaderSantanderT.Operacoes).ToArray();
                    var headersSantanderT = consultaHeaderSantanderT.ObterNomesColunas(consultaHeaderSantanderT.Operacoes).ToArray();

                    // The TipoU query is independent of the first. An empty result from one query
                    // does not stop the other sheet from being built.
                    var listaRetornoSantanderTipoU = new ImportacaoNegocio().ListarDetalhesRetornoSantanderTipoUFiltro(idCarteira, data);
                    ConsultaHeader<RetornoSantanderTipoUConsulta> consultaHeaderSantanderU = new ConsultaHeader<RetornoSantanderTipoUConsulta>
                    {
                        Operacoes = mapper.Map<List<RetornoSantanderTipoUConsulta>>(listaRetornoSantanderTipoU)
                    };
                    var fieldsSantanderU = consultaHeaderSantanderU.ObterNomesPropriedades(consultaHeaderSantanderU.Operacoes).ToArray();
                    var headersSantanderU = consultaHeaderSantanderU.ObterNomesColunas(consultaHeaderSantanderU.Operacoes).ToArray();

                    // The SheetName values are fixed literals, so the sheet labels stay the same
                    // whatever data is returned.
                    var exportSantanderT = new ExportacaoMultiplasDTO<RetornoSantanderConsulta>()
                    {
                        Data = consultaHeaderSantanderT.Operacoes,
                        Columns = fieldsSantanderT,
                        Headers = headersSantanderT,
                        SheetName = "Tipo T"
                    };

                    var exportSantanderU = new ExportacaoMultiplasDTO<RetornoSantanderTipoUConsulta>()
                    {
                        Data = consultaHeaderSantanderU.Operacoes,
                        Columns = fieldsSantanderU,
                        Headers = headersSantanderU,
                        SheetName = "Tipo U"
                    };

                    // Santander goes through its own helper, ExportarMultiplosSantander, rather
                    // than ExportarMultiplos, and passes the descriptions in T, U order.
                    return ExportarMultiplosSantander(exportSantanderT, exportSantanderU);
                case "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1":
                    // Same single-sheet pattern for Evrilin remittance records.
                    var listaDetRemessaEvrilin = new ImportacaoNegocio().ListarDetalhesRemessaEvrilinFiltro(idCarteira, data);
                    ConsultaHeader<RemessaEvrilinConsulta> consultaHeaderEvrilin = new ConsultaHeader<RemessaEvrilinConsulta>
                    {
                        Operacoes = mapper.Map<List<RemessaEvrilinConsulta>>(listaDetRemessaEvrilin)
                    };

                    var fieldsRemessaEvrilin = consultaHeaderEvrilin.ObterNomesPropriedades(consultaHeaderEvrilin.Operacoes).ToArray();
                    var headersRemessaEvrilin = consultaHeaderEvrilin.ObterNomesColunas(consultaHeaderEvrilin.Operacoes).ToArray();
                    var dataRemessaEvrilin = Atlas.Rec.Utils.Utils.Excel<RemessaEvrilinConsulta>.Export(consultaHeaderEvrilin.Operacoes, "Remessa Evrilin", fieldsRemessaEvrilin, headersRemessaEvrilin).ToArray();
                    return File(dataRemessaEvrilin, excelContentType);

                case "d5654c15-0b5d-4402-a44b-e30b0d9776ba":
                    // Same single-sheet pattern for Evrilin settlement records.
                    var listaDetBaixaEvrilin = new ImportacaoNegocio().ListarDetalhesBaixaEvrilinFiltro(idCarteira, data);
                    ConsultaHeader<BaixaEvrilinConsulta> consultaHeaderBaixaEvrilin = new ConsultaHeader<BaixaEvrilinConsulta>
                    {
                        Operacoes = mapper.Map<List<BaixaEvrilinConsulta>>(listaDetBaixaEvrilin)
                    };

                    var fieldsBaixaEvrilin = consultaHeaderBaixaEvrilin.ObterNomesPropriedades(consultaHeaderBaixaEvrilin.Operacoes).ToArray();
                    var headersBaixaEvrilin = consultaHeaderBaixaEvrilin.ObterNomesColunas(consultaHeaderBaixaEvrilin.Operacoes).ToArray();
                    var dataBaixaEvrilin = Atlas.Rec.Utils.Utils.Excel<BaixaEvrilinConsulta>.Export(consultaHeaderBaixaEvrilin.Operacoes, "Baixa Evrilin", fieldsBaixaEvrilin, headersBaixaEvrilin).ToArray();
                    return File(dataBaixaEvrilin, excelContentType);

                case "266ec09f-bf92-4155-89a0-676ad8c2e674":
                    // The Elvolix remittance is read as four record types. The base record list is
                    // labelled as sheet "Tipo P", and Q, R and S each come from their own query
                    // with the same portfolio and date.
                    var listaDetRemessaElvolix = new ImportacaoNegocio().ListarDetalhesRemessaElvolixFiltro(idCarteira, data);
                    // The base remittance list is mapped first. The Q, R and S lists below follow
                    // the same query, wrap and read steps, one after another.
                    ConsultaHeader<RemessaElvolixConsulta> consultaHeaderElvolix = new ConsultaHeader<RemessaElvolixConsulta>
                    {
                        Operacoes = mapper.Map<List<RemessaElvolixConsulta>>(listaDetRemessaElvolix)
                    };

                    var fieldsRemessaElvolix = consultaHeaderElvolix.ObterNomesPropriedades(consultaHeaderElvolix.Operacoes).ToArray();
                    var headersRemessaElvolix = consultaHeaderElvolix.ObterNomesColunas(consultaHeaderElvolix.Operacoes).ToArray();

                    // Each record-type query gets its own ConsultaHeader, so the four sheets can
                    // differ in their columns.
                    var listaDetRemessaElvolixQ = new ImportacaoNegocio().ListarDetalhesRemessaElvolixTipoQFiltro(idCarteira, data);
                    ConsultaHeader<RemessaElvolixTipoQConsulta> consultaHeaderElvolixQ = new ConsultaHeader<RemessaElvolixTipoQConsulta>
                    {
                        Operacoes = mapper.Map<List<RemessaElvolixTipoQConsulta>>(listaDetRemessaElvolixQ)
                    };

                    var fieldsRemessaElvolixQ = consultaHeaderElvolixQ.ObterNomesPropriedades(consultaHeaderElvolixQ.Operacoes).ToArray();
                    var headersRemessaElvolixQ = consultaHeaderElvolixQ.ObterNomesColunas(consultaHeaderElvolixQ.Operacoes).ToArray();

                    var listaDetRemessaElvolixR = new ImportacaoNegocio().ListarDetalhesRemessaElvolixTipoRFiltro(idCarteira, data);
                    ConsultaHeader<RemessaElvolixTipoRConsulta> consultaHeaderElvolixR = new ConsultaHeader<RemessaElvolixTipoRConsulta>
                    {
                        Operacoes = mapper.Map<List<RemessaElvolixTipoRConsulta>>(listaDetRemessaElvolixR)
                    };

                    var fieldsRemessaElvolixR = consultaHeaderElvolixR.ObterNomesPropriedades(consultaHeaderElvolixR.Operacoes).ToArray();
                    var headersRemessaElvolixR = consultaHeaderElvolixR.ObterNomesColunas(consultaHeaderElvolixR.Operacoes).ToArray();

                    var listaDetRemessaElvolixS = new ImportacaoNegocio().ListarDetalhesRemessaElvolixTipoSFiltro(idCarteira, data);
                    ConsultaHeader<RemessaElvolixTipoSConsulta> consultaHeaderElvolixS = new ConsultaHeader<RemessaElvolixTipoSConsulta>
                    {
                        Operacoes = mapper.Map<List<RemessaElvolixTipoSConsulta>>(listaDetRemessaElvolixS)
                    };

                    var fieldsRemessaElvolixS = consultaHeaderElvolixS.ObterNomesPropriedades(consultaHeaderElvolixS.Operacoes).ToArray();
                    var headersRemessaElvolixS = consultaHeaderElvolixS.ObterNomesColunas(consultaHeaderElvolixS.Operacoes).ToArray();

                    // The base RemessaElvolixConsulta list goes on the sheet named "Tipo P".
                    var exportDataElvolix = new ExportacaoMultiplasDTO<RemessaElvolixConsulta>()
                    {
                        Data = consultaHeaderElvolix.Operacoes,
                        Columns = fieldsRemessaElvolix,
                        Headers = headersRemessaElvolix,
                        SheetName = "Tipo P"
                    };

                    // The Q, R and S descriptions have the same shape as P. Only the row type, the
                    // arrays and the sheet label change.
                    var exportDataElvolixQ = new ExportacaoMultiplasDTO<RemessaElvolixTipoQConsulta>()
                    {
                        Data = consultaHeaderElvolixQ.Operacoes,
                        Columns = fieldsRemessaElvolixQ,
                        Headers = headersRemessaElvolixQ,
                        SheetName = "Tipo Q"
                    };

                    var exportDataElvolixR = new ExportacaoMultiplasDTO<RemessaElvolixTipoRConsulta>()
                    {
                        Data = consultaHeaderElvolixR.Operacoes,
                        Columns = fieldsRemessaElvolixR,
                        Headers = headersRemessaElvolixR,
                        SheetName = "Tipo R"
                    };

                    var exportDataElvolixS = new ExportacaoMultiplasDTO<RemessaElvolixTipoSConsulta>()
                    {
                        Data = consultaHeaderElvolixS.Operacoes,
                        Columns = fieldsRemessaElvolixS,
                        Headers = headersRemessaElvolixS,
                        SheetName = "Tipo S"
                    };

                    // The arguments are passed in P, Q, R, S order. ExportarMultiplosElvolix
                    // receives exactly these four typed descriptions and returns the FileResult.
                    return ExportarMultiplosElvolix(exportDataElvolix, exportDataElvolixQ, exportDataElvolixR, exportDataElvolixS);

                default:
                    // Reached for an empty idLayout or for any id without a case above. This is a
                    // plain Exception rather than an HttpException, so, unlike the 403 above, it
                    // carries no status code of its own. A new layout needs its own case here,
                    // with its query, Consulta type and a mapping known to MapperConfig.
                    throw new Exception("Não foi encontrado o modelo para ser exportado!");

            }

        }

        #endregion Consultas
    }
}
