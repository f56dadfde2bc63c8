/*
 * Reads and rewrites calculated receivable positions of a carteira. Several read methods first
 * load the carteira with its linked carteiras through CarteiraNegocio. A child carteira is then
 * queried by its own id. A parent is queried by its linked ids, either comma-joined into one call
 * or with one SATDao call per id and the results concatenated. A carteira that is neither gets an
 * empty list. Lookup lists come from named SATDao queries or from LINQ over the repository
 * contexts, folded into dictionaries. Writes use the repositories with an immediate Commit, or raw
 * SQL; bulk repricing loads a session temp table and runs four keyed UPDATE passes.
 */
using AutoMapper;
using ALROREN.Model;
using ClosedXML.Excel;
using Dapper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Atlas.Rec.Utils.Utils;
using Newtonsoft.Json.Linq;
using EvraTix.Repositorio;
using EvraTix.Helpers;
using EvraTix.Dados;
using System.Dynamic;
using System.Linq.Dynamic.Core;
using Model = ALROREN.Model;

namespace EvraTix
{
    /// <summary>
    /// Keeps no state between calls apart from the three repositories and the connection string set
    /// when it is built. Each SATDao-based method creates its own dao inside a using block and
    /// disposes it before returning.
    /// </summary>
    public class PosicaoNegocio
    {
        /// <summary>
        /// Repository over DadosRecCalculado. Its Context is queried directly by the LINQ lookups
        /// below, and its Adicionar and Atualizar calls are each followed by Commit.
        /// </summary>
        private readonly Repositorio.Repositorio<DadosRecCalculadoModel> _repositorio;
        /// <summary>
        /// Repository for PosicaoAProcessar rows, used for the existence count and the list insert.
        /// The repricing UPDATEs reach the same table through raw SQL instead.
        /// </summary>
        private readonly Repositorio.Repositorio<PosicaoAProcessarModel> _repositorioPosicaoProcessar;
        /// <summary>
        /// Read only by ConsultarHistoricoPddTitulosAlterados, through its
        /// Context.HistoricoPddTitulosAlterados set.
        /// </summary>
        private readonly Repositorio.Repositorio<HistoricoPddTitulosAlteradosModel> _repositorioHistoricoPdd;
        /// <summary>
        /// Resolved once per instance when the object is built. Every SATDao, every Executar call
        /// and the bulk SqlConnection reuse this same string.
        /// </summary>
        string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();
        
        /// <summary>
        /// Creates one repository per entity type. The CRUD methods below commit right after each
        /// add or update, so no change is left pending on this instance between calls.
        /// </summary>
        public PosicaoNegocio()
        {
            _repositorio = new Repositorio.Repositorio<DadosRecCalculadoModel>(); 
            _repositorioPosicaoProcessar = new Repositorio<PosicaoAProcessarModel>();
            _repositorioHistoricoPdd = new Repositorio<HistoricoPddTitulosAlteradosModel>();
        }

        /// <summary>
        /// Returns the totals rows for the position screen on filtro.Data. A child carteira is
        /// counted by its own id. A parent is counted in a single call with its linked ids
        /// comma-joined. A carteira that is neither yields an empty list rather than null.
        /// </summary>
        public List<TotaisPosicao> ConsultarPosicaoQtdTotal(FiltroDadosCalculadosModel filtro)
        {
            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(filtro.IdCarteira);
            // IsCarteiraFilha is tested first, so a child carteira takes the single-id query even
            // if CarteirasVinculadas also has entries.
            if (carteira.IsCarteiraFilha())
            {
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<TotaisPosicao>("PosicaoCalculadaContar",
                        filtro.IdCarteira.ToString(),
                        DateTimeUtils.ConvertDateSQL(filtro.Data),
                        filtro.Cedentes,
                        filtro.Sacados,
                        filtro.TipoTitulos,
                        filtro.NumeroTitulos,
                        filtro.SeuNumero)
                    .ToList();
                };
            }
            else if (carteira.CarteirasVinculadas.Any())
            {
                // Aggregate without a seed throws on an empty sequence, which the Any() guard
                // rules out. For linked ids 7, 9 and 12 it builds "7,9,12".
                var idCarteirasConcatenadas = carteira.CarteirasVinculadas.Select(x => x.Id.ToString()).Aggregate((i, j) => i + "," + j);
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<TotaisPosicao>("PosicaoCalculadaContarPorCarteiras",
                    idCarteirasConcatenadas,
                    DateTimeUtils.ConvertDateSQL(filtro.Data),
                    filtro.Cedentes,
                    filtro.Sacados,
                    filtro.TipoTitulos,
                    filtro.NumeroTitulos,
                    filtro.SeuNumero)
                    .ToList();
                };
            }

            return new List<TotaisPosicao>();
        }

        /// <summary>
        /// Loads position rows for filtro.Data and then narrows them in memory by the Vencidos, Pdd
        /// and Wo flags. For a parent carteira each linked carteira is queried and filtered on its
        /// own. The surviving rows are appended in CarteirasVinculadas order.
        /// </summary>
        public List<DadosRecCalculadoModel> ConsultarPosicaoCalculada(FiltroDadosCalculadosModel filtro, int totalReg)
        {
            var posicaoCalculadaModel = new List<DadosRecCalculadoModel>();
            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(filtro.IdCarteira);
            if (carteira.IsCarteiraFilha())
            {
                using (var dao = new SATDao(connStr))
                {
                    // Optional text filters left null are sent as "-1", and totalReg goes to the
                    // query as a string. The three flags are not sent at all, so they act only on
                    // the rows that come back.
                    posicaoCalculadaModel = dao.Consulta<DadosRecCalculadoModel>("PosicaoCalculada",
                        filtro.IdCarteira.ToString(),
                        DateTimeUtils.ConvertDateSQL(filtro.Data),
                        totalReg.ToString(),
                        filtro.Cedentes ?? "-1",
                        filtro.Sacados ?? "-1",
                        filtro.TipoTitulos ?? "-1",
                        filtro.NumeroTitulos ?? "-1",
                        filtro.CpfCnpjSacado ?? "-1",
                        filtro.SeuNumero ?? "-1")
                    .ToList();

                    if (filtro.Vencidos)
                    {
                        // Keeps rows whose DataVencimento is on or before DataPos. A null
                        // DataVencimento makes the lifted comparison false, so rows without a due
                        // date also stay.
                        posicaoCalculadaModel.RemoveAll(x => x.DataVencimento > x.DataPos);
                    }

                    if (filtro.Pdd)
                    {
                        // Drops only rows whose ValorPDD equals zero. Negative values stay, and a
                        // null ValorPDD compares false and stays too.
                        posicaoCalculadaModel.RemoveAll(x => x.ValorPDD == 0);
                    }

                    if (filtro.Wo)
                    {
                        // The comparison is exact and case-sensitive, so only a status of exactly
                        // "Write Off" survives. Rows with a null status are removed, since null
                        // differs from the literal.
                        posicaoCalculadaModel.RemoveAll(x => x.StatusRecebivel != "Write Off");
                    }

                    return posicaoCalculadaModel;
                };
            } else if (carteira.CarteirasVinculadas.Any())
            {
                // One SATDao per linked carteira. The query runs with item.Id in place of
                // filtro.IdCarteira, and every other argument, totalReg included, is repeated
                // unchanged for each id.
                foreach (var item in carteira.CarteirasVinculadas)
                {
                    using (var dao = new SATDao(connStr))
                    {
                        var posicaoTmp = dao.Consulta<DadosRecCalculadoModel>("PosicaoCalculada",
                        item.Id.ToString(),
                        DateTimeUtils.ConvertDateSQL(filtro.Data),
                        totalReg.ToString(),
                        filtro.Cedentes ?? "-1",
                        filtro.Sacados ?? "-1",
                        filtro.TipoTitulos ?? "-1",
                        filtro.NumeroTitulos ?? "-1",
                        filtro.CpfCnpjSacado ?? "-1",
                        filtro.SeuNumero ?? "-1")
                        .ToList();

                        if (filtro.Vencidos)
                        {
                            posicaoTmp.RemoveAll(x => x.DataVencimento > x.DataPos);
                        }

                        if (filtro.Pdd)
                        {
                            posicaoTmp.RemoveAll(x => x.ValorPDD == 0);
                        }

                        if (filtro.Wo)
                        {
                            posicaoTmp.RemoveAll(x => x.StatusRecebivel != "Write Off");
                        }

                        // The flags were already applied to posicaoTmp, so the merged list needs
                        // no second pass. Rows are not deduplicated across carteiras.
                        posicaoCalculadaModel.AddRange(posicaoTmp);
                    };
                }
            }
            

            return posicaoCalculadaModel;
        }

        /// <summary>
        /// Fetches the 3040 position rows in one call, passing the date first, then the carteira
        /// id, then the originador. No parent/child resolution is done here, so whatever id the
        /// filter holds is sent as is.
        /// </summary>
        public List<DadosRecCalculadoModel> ConsultarPosicaoCalculada3040(FiltroDadosCalculadosModel filtro, int totalReg)
        {
            var posicaoCalculadaModel = new List<DadosRecCalculadoModel>();
            using (var dao = new SATDao(connStr))
            {
                var posicaoTmp = dao.Consulta<DadosRecCalculadoModel>("PosicaoCalculada3040",
                    DateTimeUtils.ConvertDateSQL(filtro.Data),
                    filtro.IdCarteira.ToString(),
                    filtro.Originador.ToString())
                    .ToList();
                posicaoCalculadaModel.AddRange(posicaoTmp);
            }
            return posicaoCalculadaModel;
        }

        /// <summary>
        /// Returns the title-type rows for one carteira and date. dataPos goes through
        /// ConvertDateSQL, like the date arguments of the other queries.
        /// </summary>
        public List<DadosRecCalculadoModel> ConsultarTiposTitulos(int IdCarteira, DateTime dataPos)
        {
            var posicaoCalculadaModel = new List<DadosRecCalculadoModel>();
            using (var dao = new SATDao(connStr))
            {
                var posicaoTmp = dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosTipoTitulosPorIdCarteiraData",
                    IdCarteira.ToString(),DateTimeUtils.ConvertDateSQL(dataPos))
                    .ToList();
                posicaoCalculadaModel.AddRange(posicaoTmp);
            }
            return posicaoCalculadaModel;
        }

        /// <summary>
        /// Same call shape as ConsultarPosicaoCalculada3040 (date, carteira id, originador), but
        /// against the Movimentos3040 query.
        /// </summary>
        public List<DadosRecCalculadoModel> ConsultarMovimentoCalculada3040(FiltroDadosCalculadosModel filtro, int totalReg)
        {
            var posicaoCalculadaModel = new List<DadosRecCalculadoModel>();
            using (var dao = new SATDao(connStr))
            {
                var posicaoTmp = dao.Consulta<DadosRecCalculadoModel>("Movimentos3040",
                    DateTimeUtils.ConvertDateSQL(filtro.Data),
                    filtro.IdCarteira.ToString(),
                    filtro.Originador.ToString())
                    .ToList();
                posicaoCalculadaModel.AddRange(posicaoTmp);
            }
            return posicaoCalculadaModel;
        }


        /// <summary>
        /// Lists sacado CPF/CNPJ rows for filtro.Data. A child carteira sends the date, its id and
        /// the originador. For a parent, each linked carteira is queried with the date and its own
        /// id, and the lists are concatenated, so one sacado can appear once per carteira.
        /// </summary>
        public List<BuscaSacadosCedentesModel> ConsultarCnpjSacadoPosicaoCalculada(FiltroDadosCalculadosModel filtro)
        {
            var posicaoCalculadaModel = new List<BuscaSacadosCedentesModel>();
            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(filtro.IdCarteira);
            if (carteira.IsCarteiraFilha())
            {
                using (var dao = new SATDao(connStr))
                {
                    posicaoCalculadaModel = dao.Consulta<BuscaSacadosCedentesModel>("ConsultaCpfCnpjSacadosPorDataCarteira",
                        DateTimeUtils.ConvertDateSQL(filtro.Data),
                        filtro.IdCarteira.ToString(),
                        filtro.Originador.ToString())
                    .ToList();

                    return posicaoCalculadaModel;
                };
            } else if (carteira.CarteirasVinculadas.Any())
            {
                foreach (var item in carteira.CarteirasVinculadas)
                {
                    using (var dao = new SATDao(connStr))
                    {
                        var posicaoTmp = dao.Consulta<BuscaSacadosCedentesModel>("ConsultaCpfCnpjSacadosPorDataCarteira",
                        DateTimeUtils.ConvertDateSQL(filtro.Data),
                        item.Id.ToString())
                        .ToList();

                        posicaoCalculadaModel.AddRange(posicaoTmp);
                    };
                }
            }

            return posicaoCalculadaModel;
        }

        /// <summary>
        /// Movement counterpart of ConsultarCnpjSacadoPosicaoCalculada. It has the same
        /// child/parent branching and argument shapes, run against
        /// ConsultaCpfCnpjSacadosMovPorDataCarteira.
        /// </summary>
        public List<BuscaSacadosCedentesModel> ConsultarCnpjSacadoMovimento(FiltroDadosCalculadosModel filtro)
        {
            var posicaoCalculadaModel = new List<BuscaSacadosCedentesModel>();
            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(filtro.IdCarteira);
            if (carteira.IsCarteiraFilha())
            {
                using (var dao = new SATDao(connStr))
                {
                    posicaoCalculadaModel = dao.Consulta<BuscaSacadosCedentesModel>("ConsultaCpfCnpjSacadosMovPorDataCarteira",
                        DateTimeUtils.ConvertDateSQL(filtro.Data),
                        filtro.IdCarteira.ToString(),
                        filtro.Originador.ToString())
                    .ToList();

                    return posicaoCalculadaModel;
                };
            }
            else if (carteira.CarteirasVinculadas.Any())
            {
                foreach (var item in carteira.CarteirasVinculadas)
                {
                    using (var dao = new SATDao(connStr))
                    {
                        var posicaoTmp = dao.Consulta<BuscaSacadosCedentesModel>("ConsultaCpfCnpjSacadosMovPorDataCarteira",
                        DateTimeUtils.ConvertDateSQL(filtro.Data),
                        item.Id.ToString())
                        .ToList();

                        posicaoCalculadaModel.AddRange(posicaoTmp);
                    };
                }
            }

            return posicaoCalculadaModel;
        }

        /// <summary>
        /// Cedente counterpart of the sacado position lookup. A child sends three arguments. A
        /// parent sends the date and each linked id, and the per-carteira results are concatenated
        /// without deduplication.
        /// </summary>
        public List<BuscaSacadosCedentesModel> ConsultarCnpjCedentesPosicaoCalculada(FiltroDadosCalculadosModel filtro)
        {
            var posicaoCalculadaModel = new List<BuscaSacadosCedentesModel>();
            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(filtro.IdCarteira);
            if (carteira.IsCarteiraFilha())
            {
                using (var dao = new SATDao(connStr))
                {
                    posicaoCalculadaModel = dao.Consulta<BuscaSacadosCedentesModel>("ConsultaCpfCnpjCedentesPorDataCarteira",
                        DateTimeUtils.ConvertDateSQL(filtro.Data),
                        filtro.IdCarteira.ToString(),
                        filtro.Originador.ToString())
                    .ToList();

                    return posicaoCalculadaModel;
                };
            }
            else if (carteira.CarteirasVinculadas.Any())
            {
                foreach (var item in carteira.CarteirasVinculadas)
                {
                    using (var dao = new SATDao(connStr))
                    {
                        var posicaoTmp = dao.Consulta<BuscaSacadosCedentesModel>("ConsultaCpfCnpjCedentesPorDataCarteira",
                        DateTimeUtils.ConvertDateSQL(filtro.Data),
                        item.Id.ToString())
                        .ToList();

                        posicaoCalculadaModel.AddRange(posicaoTmp);
                    };
                }
            }

            return posicaoCalculadaModel;
        }

        /// <summary>
        /// Cedente movement lookup, following the same branching as the three lookups above,
        /// against ConsultaCpfCnpjCedentesMovPorDataCarteira.
        /// </summary>
        public List<BuscaSacadosCedentesModel> ConsultarCnpjCedentesMovimento(FiltroDadosCalculadosModel filtro)
        {
            var posicaoCalculadaModel = new List<BuscaSacadosCedentesModel>();
            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(filtro.IdCarteira);
            if (carteira.IsCarteiraFilha())
            {
                using (var dao = new SATDao(connStr))
                {
                    posicaoCalculadaModel = dao.Consulta<BuscaSacadosCedentesModel>("ConsultaCpfCnpjCedentesMovPorDataCarteira",
                        DateTimeUtils.ConvertDateSQL(filtro.Data),
                        filtro.IdCarteira.ToString(),
                        filtro.Originador.ToString())
                    .ToList();

                    return posicaoCalculadaModel;
                };
            }
            else if (carteira.CarteirasVinculadas.Any())
            {
                foreach (var item in carteira.CarteirasVinculadas)
                {
                    using (var dao = new SATDao(connStr))
                    {
                        var posicaoTmp = dao.Consulta<BuscaSacadosCedentesModel>("ConsultaCpfCnpjCedentesMovPorDataCarteira",
                        DateTimeUtils.ConvertDateSQL(filtro.Data),
                        item.Id.ToString())
                        .ToList();

                        posicaoCalculadaModel.AddRange(posicaoTmp);
                    };
                }
            }

            return posicaoCalculadaModel;
        }

        /// <summary>
        /// Derives a display status for a row that has none. A status already filled in by the
        /// query is returned unchanged, so only empty or null statuses are computed here.
        /// </summary>
        string GetStatusRecebivel(string statusRecebivel, CarteiraModel carteira, DateTime dataVencimento, DateTime dataPosicao)
        {
            if (!string.IsNullOrEmpty(statusRecebivel)) return statusRecebivel;

            var diasTipoVencido = carteira.TipoTituloVencido;

            // With TipoTituloVencido equal to 1 the cut-off is the position date itself; any other
            // value moves it one day later. Example with position 10/03 and due date 11/03: with
            // 1, 11/03 > 10/03 gives "A vencer". Otherwise the cut-off is 11/03, the comparison is
            // false, and the result is "Vencidos".
            var data = diasTipoVencido == 1 ? dataPosicao : dataPosicao.AddDays(1);

            return dataVencimento > data ? "A vencer" : "Vencidos";
        }

        /// <summary>
        /// Builds the full export rows for one carteira. It runs the same PosicaoCalculada query as
        /// the screen, applies the in-memory flag filters, derives StatusRecebivel for rows lacking
        /// one, and then emits one string array per row. No parent/child resolution happens, so
        /// filtro.IdCarteira goes to the query unchanged.
        /// </summary>
        public List<object> ConsultarPosicaoCalculadaCsv(FiltroDadosCalculadosModel filtro, int totalReg)
        {
            using (var dao = new SATDao(connStr))
            {
                var posicaoTmp = dao.Consulta<DadosRecCalculadoModel>("PosicaoCalculada",
                    filtro.IdCarteira.ToString(),
                    DateTimeUtils.ConvertDateSQL(filtro.Data),
                    totalReg.ToString(),
                    filtro.Cedentes ?? "-1",
                    filtro.Sacados ?? "-1",
                    filtro.TipoTitulos ?? "-1",
                    filtro.NumeroTitulos ?? "-1",
                    filtro.CpfCnpjSacado ?? "-1",
                    filtro.SeuNumero ?? "-1")
                .ToList();

                // In this export the Vencidos flag keeps only titles already due, as the screen
                // query above does; the Pdd flag keeps only positive ValorPDD, which differs from it.
                if (filtro.Vencidos)
                {
                    posicaoTmp.RemoveAll(x => x.DataVencimento > x.DataPos);
                }

                if (filtro.Pdd)
                {
                    posicaoTmp.RemoveAll(x => x.ValorPDD <= 0);
                }

                if (filtro.Wo)
                {
                    posicaoTmp.RemoveAll(x => x.StatusRecebivel != "Write Off");
                }

                // The carteira is read once, and its TipoTituloVencido drives every status derived
                // in the loop below.
                var carteiraModel = new CarteiraNegocio().GetCarteiraById(filtro.IdCarteira);

                foreach (var item in posicaoTmp)
                {
                    // A null DataVencimento is replaced by DataPos, which never exceeds the
                    // cut-off, so such rows become "Vencidos" whenever they arrive without a
                    // status. The status is overwritten on the loaded objects before they are
                    // formatted.
                    item.StatusRecebivel = GetStatusRecebivel(item.StatusRecebivel, carteiraModel, item.DataVencimento.GetValueOrDefault(item.DataPos), item.DataPos);
                }

                // Columns are positional string entries. Nullable dates become "" or dd/MM/yyyy,
                // and nullable numbers become "" or N2, whose separators follow the current
                // culture (1234.5 gives "1,234.50" under en-US and "1.234,50" under pt-BR).
                // DescricaoRiscoPdd is emitted both after StatusRecebivel and as the last column.
                // Each array is boxed as one object.
                return posicaoTmp.Select(x => new string[] {
                            x.Id.ToString(),
                            x.DataPos.ToString("dd/MM/yyyy"),
                            x.IdCarteira.ToString(),
                            x.Cnpj,
                            x.CpfCnpjOriginador,
                            x.NomeOriginador,
                            x.CNAE,
                            x.CpfCnpjCedente,
                            x.NomeCedente,
                            x.CpfCnpjSacado,
                            x.NomeSacado,
                            x.SeuNumero,
                            x.NumeroDocumento,
                            x.TipoNF,
                            x.NFE,
                            x.NumeroBanco,
                            x.Endereco,
                            x.CEP,
                            x.TipoTitulo,
                            x.Coobrigacao,
                            !x.DataEmissaoTitulo.HasValue ? "" : x.DataEmissaoTitulo.Value.ToString("dd/MM/yyyy"),
                            !x.DataAquisicaoTitulo.HasValue ? "" : x.DataAquisicaoTitulo.Value.ToString("dd/MM/yyyy"),
                            !x.DataVencimento.HasValue ? "" : x.DataVencimento.Value.ToString("dd/MM/yyyy"),
                            !x.ValorNominal.HasValue ? "" : x.ValorNominal.Value.ToString("N2"),
                            !x.ValorAquisicao.HasValue ? "" : x.ValorAquisicao.Value.ToString("N2"),
                            !x.ValorPresente.HasValue ? "" : x.ValorPresente.Value.ToString("N2"),
                            !x.DiasUteis.HasValue ? "" : x.DiasUteis.Value.ToString("N2"),
                            !x.DiasCalculados.HasValue ? "" : x.DiasCalculados.Value.ToString("N2"),
                            !x.ValorPresenteAtualizado.HasValue ? "" : x.ValorPresenteAtualizado.Value.ToString("N2"),
                            !x.TaxaAACessao.HasValue ? "" : x.TaxaAACessao.Value.ToString("N2"),
                            !x.TaxaAARecebivel.HasValue ? "" : x.TaxaAARecebivel.Value.ToString("N2"),
                            !x.TaxaPeriodo.HasValue ? "" : x.TaxaPeriodo.Value.ToString("N2"),
                            !x.TaxaDia.HasValue ? "" : x.TaxaDia.Value.ToString("N2"),
                            !x.ValorDiaDcAtualizado.HasValue ? "" : x.ValorDiaDcAtualizado.Value.ToString("N2"),
                            x.StatusRecebivel,
                            x.DescricaoRiscoPdd,
                            !x.ValorPDD.HasValue ? "" : x.ValorPDD.Value.ToString("N2"),
                            x.NumeroRemessa,
                            x.Justificativa,
                            x.DescricaoRiscoPdd
                        }).ToList<object>();
            };
        }

        /// <summary>
        /// Daily export read in pages. ultimoId is sent to PosicaoCalculadaDiaria and written back
        /// through ref after filtering, so the caller can pass it into the next call. In the
        /// argument list, ultimoId takes the last position where the other queries send SeuNumero.
        /// </summary>
        public List<object> ConsultarPosicaoCalculadaDiariaCsv(FiltroDadosCalculadosModel filtro, int totalReg, string selecionados, ref int ultimoId)
        {
            using (var dao = new SATDao(connStr))
            {
                var posicaoTmp = dao.Consulta<DadosRecCalculadoModel>("PosicaoCalculadaDiaria",
                    filtro.IdCarteira.ToString(),
                    DateTimeUtils.ConvertDateSQL(filtro.Data),
                    totalReg.ToString(),
                    filtro.Cedentes ?? "-1",
                    filtro.Sacados ?? "-1",
                    filtro.TipoTitulos ?? "-1",
                    filtro.NumeroTitulos ?? "-1",
                    filtro.CpfCnpjSacado ?? "-1",
                    ultimoId.ToString()) //Parametro ultimoID, que recupera o ultimo ID de posicao.
                .ToList();

                if (filtro.Vencidos)
                {
                    posicaoTmp.RemoveAll(x => x.DataVencimento > x.DataPos);
                }

                if (filtro.Pdd)
                {
                    posicaoTmp.RemoveAll(x => x.ValorPDD <= 0);
                }

                if (filtro.Wo)
                {
                    posicaoTmp.RemoveAll(x => x.StatusRecebivel != "Write Off");
                }

                // As in the full export, statuses are filled per row from one carteira lookup, and
                // rows already carrying a status keep it.
                var carteiraModel = new CarteiraNegocio().GetCarteiraById(filtro.IdCarteira);

                foreach (var item in posicaoTmp)
                {
                    item.StatusRecebivel = GetStatusRecebivel(item.StatusRecebivel, carteiraModel, item.DataVencimento.GetValueOrDefault(item.DataPos), item.DataPos);
                }

                // ultimoId becomes the Id of the last row left after the flag filters, in the
                // order the query returned the rows, or 0 when none remain. Example: a page ending
                // with Ids 748, 749 and 750, where the Wo filter removed 750, reports 749.
                ultimoId = (posicaoTmp.Any() ? posicaoTmp.LastOrDefault().Id : 0);

                selecionados = string.Empty;

                if (!string.IsNullOrEmpty(selecionados))
                {
                    var selecionarColunas = selecionados;

                    var novoSelect = $"new({string.Join(",", selecionarColunas)})";

                    var col = posicaoTmp.AsQueryable().Select(novoSelect);

                    var lista = col.ToDynamicList();

                    return lista.ToList();
                } 
                else
                {
                    // Same layout as the full export up to Justificativa, followed by IPOC and
                    // ModalidadeOperacao instead of a repeated DescricaoRiscoPdd. Semicolons in
                    // NomeCedente, NomeSacado and Endereco become commas, and double quotes are
                    // stripped from NomeSacado, so those free-text values never carry a semicolon.
                    // The ?. operator leaves null names and addresses as null entries.
                    return posicaoTmp.Select(x => new string[] {
                            x.Id.ToString(),
                            x.DataPos.ToString("dd/MM/yyyy"),
                            x.IdCarteira.ToString(),
                            x.Cnpj,
                            x.CpfCnpjOriginador,
                            x.NomeOriginador,
                            x.CNAE,
                            x.CpfCnpjCedente,
                            x.NomeCedente?.Replace(";", ","),
                            x.CpfCnpjSacado,
                            x.NomeSacado?.Replace(";", ",").Replace("\"", ""),
                            x.SeuNumero,
                            x.NumeroDocumento,
                            x.TipoNF,
                            x.NFE,
                            x.NumeroBanco,
                            x.Endereco?.Replace(";", ","),
                            x.CEP,
                            x.TipoTitulo,
                            x.Coobrigacao,
                            !x.DataEmissaoTitulo.HasValue ? "" : x.DataEmissaoTitulo.Value.ToString("dd/MM/yyyy"),
                            !x.DataAquisicaoTitulo.HasValue ? "" : x.DataAquisicaoTitulo.Value.ToString("dd/MM/yyyy"),
                            !x.DataVencimento.HasValue ? "" : x.DataVencimento.Value.ToString("dd/MM/yyyy"),
                            !x.ValorNominal.HasValue ? "" : x.ValorNominal.Value.ToString("N2"),
                            !x.ValorAquisicao.HasValue ? "" : x.ValorAquisicao.Value.ToString("N2"),
                            !x.ValorPresente.HasValue ? "" : x.ValorPresente.Value.ToString("N2"),
                            !x.DiasUteis.HasValue ? "" : x.DiasUteis.Value.ToString("N2"),
                            !x.DiasCalculados.HasValue ? "" : x.DiasCalculados.Value.ToString("N2"),
                            !x.ValorPresenteAtualizado.HasValue ? "" : x.ValorPresenteAtualizado.Value.ToString("N2"),
                            !x.TaxaAACessao.HasValue ? "" : x.TaxaAACessao.Value.ToString("N2"),
                            !x.TaxaAARecebivel.HasValue ? "" : x.TaxaAARecebivel.Value.ToString("N2"),
                            !x.TaxaPeriodo.HasValue ? "" : x.TaxaPeriodo.Value.ToString("N2"),
                            !x.TaxaDia.HasValue ? "" : x.TaxaDia.Value.ToString("N2"),
                            !x.ValorDiaDcAtualizado.HasValue ? "" : x.ValorDiaDcAtualizado.Value.ToString("N2"),
                            x.StatusRecebivel,
                            x.DescricaoRiscoPdd,
                            !x.ValorPDD.HasValue ? "" : x.ValorPDD.Value.ToString("N2"),
                            x.NumeroRemessa,
                            x.Justificativa,
                            x.IPOC,
                            x.ModalidadeOperacao
                        }).ToList<object>();
                }
            };
        }

        /// <summary>
        /// Paid-off titles between DataInicio and DataFim, limited by quantidade (0: no limit, as
        /// the callers pass it); parents are queried across their linked ids in one call.
        /// </summary>
        public List<DadosRecCalculadoBaixados> ConsultarPosicaoCalculadaBaixados(FiltroDadosCalculadosModel filtro, int quantidade)
        {
            // Negative counts are widened as well: both -5 and 0 become int.MaxValue, which is
            // sent as "2147483647".
            if (quantidade <= 0)
                quantidade = int.MaxValue;
            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(filtro.IdCarteira);
            // A child uses the single-id PosicaoCalculadaBaixados query with DataInicio and
            // DataFim. Both branches send the filters, TipoBaixas and the count in the same order.
            if (carteira.IsCarteiraFilha())
            {
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<DadosRecCalculadoBaixados>("PosicaoCalculadaBaixados",
                        filtro.IdCarteira.ToString(),
                        DateTimeUtils.ConvertDateSQL(filtro.DataInicio),
                        DateTimeUtils.ConvertDateSQL(filtro.DataFim),
                        filtro.Cedentes ?? "-1",
                        filtro.Sacados ?? "-1",
                        filtro.TipoTitulos ?? "-1",
                        filtro.NumeroTitulos ?? "-1",
                        filtro.TipoBaixas ?? "-1",
                        quantidade.ToString())
                    .ToList();
                };
            }
            else if (carteira.CarteirasVinculadas.Any())
            {
                // Linked ids are comma-joined as in ConsultarPosicaoQtdTotal, so the parent branch
                // costs one query however many linked carteiras it has.
                var idCarteirasConcatenadas = carteira.CarteirasVinculadas.Select(x => x.Id.ToString()).Aggregate((i, j) => i + "," + j);
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<DadosRecCalculadoBaixados>("PosicaoCalculadaBaixadosPorCarteiras",
                   idCarteirasConcatenadas,
                    DateTimeUtils.ConvertDateSQL(filtro.DataInicio),
                    DateTimeUtils.ConvertDateSQL(filtro.DataFim),
                    filtro.Cedentes ?? "-1",
                    filtro.Sacados ?? "-1",
                    filtro.TipoTitulos ?? "-1",
                    filtro.NumeroTitulos ?? "-1",
                    filtro.TipoBaixas ?? "-1",
                    quantidade.ToString())
                    .ToList();
                };
            }

            // A carteira that is neither a child nor a parent with links gets an empty list, never
            // null.
            return new List<DadosRecCalculadoBaixados>();
        }

        /// <summary>
        /// Totals for the paid-off listing. It uses the same branching, date range and "-1" filter
        /// defaults as ConsultarPosicaoCalculadaBaixados, without the quantity argument.
        /// </summary>
        public List<TotaisPosicao> ConsultarPosicaoCalculadaBaixadosQtdTotal(FiltroDadosCalculadosModel filtro)
        {
            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(filtro.IdCarteira);
            if (carteira.IsCarteiraFilha())
            {
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<TotaisPosicao>("PosicaoCalculadaContarBaixadas",
                        filtro.IdCarteira.ToString(),
                        DateTimeUtils.ConvertDateSQL(filtro.DataInicio),
                        DateTimeUtils.ConvertDateSQL(filtro.DataFim),
                        filtro.Cedentes ?? "-1",
                        filtro.Sacados ?? "-1",
                        filtro.TipoTitulos ?? "-1",
                        filtro.NumeroTitulos ?? "-1",
                        filtro.TipoBaixas ?? "-1")
                        .ToList();
                };
            }
            else if (carteira.CarteirasVinculadas.Any())
            {
                var idCarteirasConcatenadas = carteira.CarteirasVinculadas.Select(x => x.Id.ToString()).Aggregate((i, j) => i + "," + j);
                using (var dao = new SATDao(connStr))
                {
                    return dao.Consulta<TotaisPosicao>("PosicaoCalculadaContarBaixadasPorCarteiras",
                        idCarteirasConcatenadas,
                        DateTimeUtils.ConvertDateSQL(filtro.DataInicio),
                        DateTimeUtils.ConvertDateSQL(filtro.DataFim),
                        filtro.Cedentes ?? "-1",
                        filtro.Sacados ?? "-1",
                        filtro.TipoTitulos ?? "-1",
                        filtro.NumeroTitulos ?? "-1",
                        filtro.TipoBaixas ?? "-1")
                        .ToList();
                };
            }

            return new List<TotaisPosicao>();
        }

        /// <summary>
        /// Counts PosicaoAProcessar rows for the carteira and date. DataPos is compared for
        /// equality, so a dataPos carrying a time of day matches only rows stored with that same
        /// time.
        /// </summary>
        public int VerificaExistenciaPosicaoAProcessar(int idCarteira, DateTime dataPos)
        {
            return _repositorioPosicaoProcessar.Context.PosicaoAProcessar.Where(x => x.IdCarteira == idCarteira && x.DataPos == dataPos).Count();
        }

        /// <summary>
        /// cnpjSacados.Contains becomes a set-membership test in the translated query, so values
        /// must equal CpfCnpjSacado exactly, punctuation included. The result is materialized
        /// before returning.
        /// </summary>
        public IEnumerable<DadosRecCalculadoModel> ConsultarPosicoesCnpjSacado(int idCarteira, DateTime data, List<string> cnpjSacados)
        {
            return _repositorio.Context.DadosRecCalculado.Where(x => cnpjSacados.Contains(x.CpfCnpjSacado) && x.IdCarteira == idCarteira && x.DataPos == data).OrderBy(x => x.DataPos).ToList();
        }

        public DateTime ConsultarPrimeiraDataSacado(string sacado)
        {
            // Dots, slashes and dashes are stripped from the stored value before a substring
            // match, so sacado should be digits only. For example, "12.345.678/0001-90" is
            // compared as "12345678000190" and is found by "12345678" as well as by the full
            // number. The earliest DataPos among the matches is returned.
            return _repositorio.Context.DadosRecCalculado.Where(x => x.CpfCnpjSacado.Replace(".", "").Replace("/", "").Replace("-", "").Contains(sacado)).OrderBy(x => x.DataPos).FirstOrDefault().DataPos;
        }

        public IEnumerable<DadosRecCalculadoModel> ConsultarPosicaoSemTipoSacado(int idCarteira, DateTime dataPos)
        {
            // Returns the query unexecuted. Nothing reaches the database until the caller
            // enumerates it, and that enumeration runs through this instance's repository context.
            return _repositorio.Context.DadosRecCalculado.Where(x => x.IdCarteira == idCarteira && x.DataPos == dataPos && x.TipoSacado == null);
        }

        /// <summary>
        /// IdCarteira is always applied. TipoTitulo, NumeroDocumento and SeuNumero narrow the query
        /// only when non-empty, each as an exact match.
        /// </summary>
        public List<HistoricoPddTitulosAlteradosModel> ConsultarHistoricoPddTitulosAlterados(FiltroHistoricoPddTitulosAlteradosModel filtro)
        {
            var resultado = _repositorioHistoricoPdd.Context.HistoricoPddTitulosAlterados.AsQueryable();

            resultado = resultado.Where(x => x.IdCarteira == filtro.IdCarteira);

            if (!string.IsNullOrEmpty(filtro.TipoTitulo)) resultado = resultado.Where(x => x.TipoTitulo == filtro.TipoTitulo);
            if (!string.IsNullOrEmpty(filtro.NumeroDocumento)) resultado = resultado.Where(x => x.NumeroDocumento == filtro.NumeroDocumento);
            if (!string.IsNullOrEmpty(filtro.SeuNumero)) resultado = resultado.Where(x => x.SeuNumero == filtro.SeuNumero);

            // Newest change first, with ties on DataAlteracao ordered by NumeroDocumento and then
            // SeuNumero.
            return resultado.OrderByDescending(x => x.DataAlteracao)
                .ThenBy(x => x.NumeroDocumento)
                .ThenBy(x => x.SeuNumero)
                .ToList();
        }

        public DadosRecCalculadoModel ConsultarPosicaoCalculadaPorid(int id)
        {
            using (var dao = new SATDao(connStr))
            {
                // The id is an int formatted into the PosicaoCalculadaPorId template, so only its
                // digits and sign enter the SQL text.
                var query = string.Format(SqlQuery.GetQuery("PosicaoCalculadaPorId"), id);

                return dao.ConsultaFirstWithQueryParam<DadosRecCalculadoModel>(query);
            }
        }

        /// <summary>
        /// Looks up ConsultaUltimoDiaProcessamentoMes for the month and year of data. idCarteira
        /// defaults to "0", the same value used when the text cannot be parsed.
        /// </summary>
        public DateTime? ConnsultaUltimoDiaProcessamentoMes(DateTime data,  string idCarteira = "0")
        {
            using (var dao = new SATDao(connStr))
            {
                int idCarteiraNumero;
                // Anything not parseable as an int collapses to "0": "15" stays "15", and "abc" or
                // "" becomes "0". " 15 " also parses, because int.TryParse allows surrounding
                // whitespace, and is reformatted as "15".
                var idCarteiraFiltro = int.TryParse(idCarteira, out idCarteiraNumero) ? idCarteiraNumero.ToString() : "0";

                // Month and year are formatted without padding, so March is substituted as 3, not
                // 03.
                var query = string.Format(SqlQuery.GetQuery("ConsultaUltimoDiaProcessamentoMes"), data.Month, data.Year, idCarteiraFiltro );

                return dao.ConsultaFirstWithQueryParam<DateTime?>(query);
            }
        }

        /// <summary>
        /// Lists the carteira processing rows from PosicaoCarteiraProcessamento. The initial empty
        /// list is replaced by the query result.
        /// </summary>
        public List<Model.ViewModel.ProcessamentoCarteiraVM> ConsultaCarteiraPosicao()
        {
            var resultado = new List<Model.ViewModel.ProcessamentoCarteiraVM>();

            using (var dao = new SATDao(connStr))
            {
                resultado = dao.Consulta<Model.ViewModel.ProcessamentoCarteiraVM>("PosicaoCarteiraProcessamento").ToList();

            }

            return resultado;
        }

        public List<ConsultaPosicoesIntegracaoDTO> ConsultaOperacoesIntegracao(int idCarteira, DateTime data)
        {
            var resultado = new List<ConsultaPosicoesIntegracaoDTO>();

            using (var dao = new SATDao(connStr))
            {
                // The date is formatted as yyyy-MM-dd before being substituted into the template.
                // Since idCarteira is an int, neither value carries separators that depend on
                // culture.
                var query = string.Format(SqlQuery.GetQuery("ConsultaOperacoesIntegracao"), idCarteira, data.ToString("yyyy-MM-dd"));
                resultado = dao.ConsultaWithQueryParam<ConsultaPosicoesIntegracaoDTO>(query).ToList();

            }

            return resultado;
        }

        #region CRUD

        /// <summary>
        /// Adds one row with the repository's second argument set to true and commits at once. Any
        /// exception is rethrown to the caller unchanged.
        /// </summary>
        public void CriarPosicaoCalculada(DadosRecCalculadoModel model)
        {
            try
            {
                _repositorio.Adicionar(model, true);
                _repositorio.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts a batch of PosicaoAProcessar rows with a single Commit after all of them are
        /// added.
        /// </summary>
        public void CriarPosicaoCalculadaLista(IEnumerable<PosicaoAProcessarModel> model)
        {
            try
            {
                _repositorioPosicaoProcessar.AdicionarLista(model, true);
                _repositorioPosicaoProcessar.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Single-row update, committed immediately.
        /// </summary>
        public void AtualizarPosicaoCalculada(DadosRecCalculadoModel model)
        {
            try
            {
                _repositorio.Atualizar(model);
                _repositorio.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Multi-row overload. All rows are passed to AtualizarLista and committed with one Commit
        /// call.
        /// </summary>
        public void AtualizarPosicaoCalculada(IEnumerable<DadosRecCalculadoModel> model)
        {
            try
            {
                _repositorio.AtualizarLista(model);
                _repositorio.Commit();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes through the ExcluirImportacaoEstoque template for one date and carteira. The
        /// date goes through ConvertDateSQL before being formatted into the template.
        /// </summary>
        public void ExcluirPosicaoPorDataIdCarteira(DateTime data, int idCarteira)
        {
            try
            {
                using (var dao = new SATDao(connStr))
                {
                    var query = string.Format(SqlQuery.GetQuery("ExcluirImportacaoEstoque"), DateTimeUtils.ConvertDateSQL(data), idCarteira);
                    dao.Executar(query, connStr);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the carteira's stored DataPosicao when it is set. Otherwise it uses the latest
        /// DataPos in DadosRecCalculado for that carteira, and today's date when neither gives a
        /// value.
        /// </summary>
        public DateTime ConsultaUltimoDiaPosicao(int idCarteira)
        {
            var data = new DateTime();
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);
            if (carteira.DataPosicao.HasValue) data = carteira.DataPosicao.Value;
            else
            {
                try
                {
                    // Max over a carteira with no rows throws. The empty catch leaves data at
                    // default(DateTime), which the fallback below turns into today.
                    data = _repositorio.Context.DadosRecCalculado.Where(a => a.IdCarteira == idCarteira).Max(x => x.DataPos);
                }
                catch { }
            }
            
            var ultimaPosicao =  data == new DateTime() ? DateTime.Today : data;

            return ultimaPosicao;
        }

        public DateTime ConsultaUltimoDiaPosicaoTodasCarteiras()
        {
            // FirstOrDefault on DateTime yields DateTime.MinValue for an empty table, which is
            // mapped to today just as in ConsultaUltimoDiaPosicao.
            var ultimaPosicao = _repositorio.Context.DadosRecCalculado.OrderByDescending(d => d.DataPos).Select(d => d.DataPos).FirstOrDefault();

            return ultimaPosicao == new DateTime() ? DateTime.Today : ultimaPosicao;
        }

        /// <summary>
        /// idCarteira -1 checks every carteira for the date. A carteira whose TipoCarteira is 2 is
        /// reported as having a position without querying its rows.
        /// </summary>
        public bool ConsultaExistePosicao(int idCarteira, DateTime data)
        {
            if (idCarteira == -1)
            {
                return _repositorio.Get(x => x.DataPos == data).OrderByDescending(x => x.DataPos).Any();
            } else
            {
                var carteira = new EvraTix.Repositorio.Repositorio<CarteiraModel>().First(x => x.Id == idCarteira);
                if (carteira.TipoCarteira == 2) return true;
                return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataPos == data).OrderByDescending(x => x.DataPos).Any();
            }
        }

        public IEnumerable<string> ConsultaTodosTipoTitulos()
        {
            // Deferred query of the distinct non-empty TipoTitulo values, evaluated when the
            // caller enumerates it.
            return _repositorio.Context.DadosRecCalculado.Where(x => !string.IsNullOrEmpty(x.TipoTitulo)).Select(w => w.TipoTitulo).Distinct();
        }

        /// <summary>
        /// Key and value are both the NumeroDocumento. Distinct runs in the database on the pair,
        /// and the loop then skips null keys and any repeats.
        /// </summary>
        public Dictionary<string,string> ConsultaTitulosPorCarteira(int idCarteira)
        {
            var lista = _repositorio.Context.DadosRecCalculado.Where(x => !string.IsNullOrEmpty(x.NumeroDocumento) && x.IdCarteira == idCarteira).Select(x => new { Key = x.NumeroDocumento, Value = x.NumeroDocumento }).Distinct();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (var item in lista)
            {
                if (item.Key == null) continue;
                if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
            }

            return dictionary;
        }

        /// <summary>
        /// Builds a dictionary whose key and value are the same TipoTitulo. Null types are filtered
        /// out, and the first occurrence of each type wins.
        /// </summary>
        public Dictionary<string,string> ConsultaTodosNomeTipoTitulos()
        {
            using (var dao = new SATDao(connStr))
            {
                var lista = dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosTipoTitulos").AsEnumerable().Select(x => new { Key = x.TipoTitulo, Value = x.TipoTitulo });
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (var item in lista.Where(x=> x.Key != null))
                {
                    if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Same folding as ConsultaTodosNomeTipoTitulos, over the rows the named query returns for
        /// nome.
        /// </summary>
        public Dictionary<string, string> ConsultaTodosNomeTipoTitulosPorNome(string nome)
        {
            using (var dao = new SATDao(connStr))
            {
                var lista = dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosTipoTitulosPorNome", nome).AsEnumerable().Select(x => new { Key = x.TipoTitulo, Value = x.TipoTitulo });
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (var item in lista.Where(x => x.Key != null))
                {
                    if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Per-carteira variant. The query result is materialized with ToList, null types are
        /// skipped, and the first occurrence of each type is kept.
        /// </summary>
        public Dictionary<string, string> ConsultaTodosNomeTipoTitulosPorIdCarteira(int idCarteira)
        {
            using (var dao = new SATDao(connStr))
            {
                var lista = dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosTipoTitulosPorIdCarteira", idCarteira.ToString()).ToList().Select(x => new { Key = x.TipoTitulo, Value = x.TipoTitulo });
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (var item in lista)
                {
                    if (item.Key == null) continue;
                    if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key.ToString(), item.Value.ToString());
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Applies repricing to PosicaoAProcessar in bulk. Prices are copied into a session temp
        /// table, indexed, and joined by four UPDATE passes chosen by which identifiers each price
        /// row carries. Every step shares one open connection, because a #table is visible only to
        /// the session that created it. When progresso is given it receives a stage label and log
        /// lines; the work is the same without it.
        /// </summary>
        public void AtualizarPosicaoNovosPrecos(IEnumerable<NovoPrecoModel> lista, ProgressoImportacao progresso = null)
        {
            var novosPrecoRemarcacao = lista.ToList();

            // An empty list returns before any connection is opened, so no temp table is created
            // and no log entry is written.
            if (!novosPrecoRemarcacao.Any()) return;

            if (progresso != null)
            {
                progresso.EtapaAtual = "Atualizando posições...";
                progresso.AdicionarLog("Iniciando atualização da tabela PosicaoAProcessar...");
            }

            using (var connection = new SqlConnection(connStr))
            {
                connection.Open();

                // Tabela temporária
                var createTempTable = new SqlCommand(@"
                    CREATE TABLE #NovosPrecos (
                        SeuNumero VARCHAR(100),
                        NumeroDocumento VARCHAR(100),
                        IdCarteira INT,
                        DataPos VARCHAR(8),
                        NovoValorPresente DECIMAL(28,9),
                        NovoValorPDD DECIMAL(28,9),
                        NovoValorNominal DECIMAL(28,9),
                        TipoAtualizacao INT
                    )", connection);
                // The temp table's columns must stay in the same order as the DataTable below,
                // because SqlBulkCopy without column mappings matches columns by position.
                createTempTable.ExecuteNonQuery();

                // Bulk insert na tabela temporária
                if (progresso != null)
                    progresso.AdicionarLog($"...Inserindo dados via BulkCopy...");

                using (var dt = new DataTable())
                {
                    dt.Columns.Add("SeuNumero", typeof(string));
                    dt.Columns.Add("NumeroDocumento", typeof(string));
                    dt.Columns.Add("IdCarteira", typeof(int));
                    dt.Columns.Add("DataPos", typeof(string));
                    dt.Columns.Add("NovoValorPresente", typeof(decimal));
                    dt.Columns.Add("NovoValorPDD", typeof(decimal));
                    dt.Columns.Add("NovoValorNominal", typeof(decimal));
                    dt.Columns.Add("TipoAtualizacao", typeof(int));

                    foreach (var np in novosPrecoRemarcacao)
                    {
                        // Null identifiers are stored as "" so the passes can tell them apart with
                        // = '' and <> ''; a null would fail both tests and no pass would apply
                        // that price. DataPos is the ConvertDateSQL string and must fit the
                        // VARCHAR(8) column, or WriteToServer fails.
                        dt.Rows.Add(
                            np.SeuNumero ?? "",
                            np.NumeroDocumento ?? "",
                            np.IdCarteira,
                            DateTimeUtils.ConvertDateSQL(np.DataReprecificacao),
                            np.NovoValorPresente,
                            np.NovoValorPDD,
                            np.NovoValorNominal,
                            np.TipoAtualizacao
                        );
                    }

                    using (var bulk = new SqlBulkCopy(connection))
                    {
                        bulk.DestinationTableName = "#NovosPrecos";
                        // The timeout is in seconds, so 600 is ten minutes. Rows are sent in
                        // batches of 5000, so 12,000 prices go as 5000, 5000 and 2000.
                        bulk.BulkCopyTimeout = 600;
                        bulk.BatchSize = 5000;
                        bulk.WriteToServer(dt);
                    }
                }

                if (progresso != null)
                    progresso.AdicionarLog($"Todos os {novosPrecoRemarcacao.Count} registros inseridos via BulkCopy.");

                // Criar índices na tabela temporária
                var createTempIndex = new SqlCommand(@"
                    CREATE NONCLUSTERED INDEX IX_NovosPrecos_Full
                    ON #NovosPrecos (IdCarteira, DataPos, SeuNumero, NumeroDocumento)
                    INCLUDE (TipoAtualizacao, NovoValorPresente, NovoValorPDD, NovoValorNominal)", connection);
                // The index is built after the load. It is keyed on the join columns and includes
                // the new values, so the joins below can read everything they need from it.
                createTempIndex.CommandTimeout = 120;
                createTempIndex.ExecuteNonQuery();

                if (progresso != null)
                    progresso.AdicionarLog("Índice criado. Executando UPDATE em massa...");

                // UPDATE via JOIN na tabela temporária
                // Passo A: Com SeuNumero + NumeroDocumento
                var updatePassoA = new SqlCommand(@"
                    UPDATE p SET
                        p.ValorPresenteAtualizado = CASE WHEN t.TipoAtualizacao IN (1,2,5) THEN t.NovoValorPresente ELSE p.ValorPresenteAtualizado END,
                        p.ValorPDD                = CASE WHEN t.TipoAtualizacao IN (2,3,5) THEN t.NovoValorPDD       ELSE p.ValorPDD END,
                        p.ValorNominal            = CASE WHEN t.TipoAtualizacao IN (4,5)   THEN t.NovoValorNominal   ELSE p.ValorNominal END,
                        p.TaxaPeriodo             = CASE WHEN t.TipoAtualizacao IN (4,5) And p.ValorAquisicao <> 0  THEN  ((t.NovoValorNominal / p.ValorAquisicao)-1)*100 ELSE p.TaxaPeriodo END,
                        p.TaxaDia                 = CASE WHEN t.TipoAtualizacao IN (4,5) And p.ValorAquisicao <> 0  THEN  POWER((t.NovoValorNominal / p.ValorAquisicao), 1.0000000000/DiasUteis)-1 ELSE p.TaxaDia END,
                        p.infoComplementar        = CASE t.TipoAtualizacao
                                                        WHEN 1 THEN 'Valor Presente Remarcado'
                                                        WHEN 2 THEN 'Valor Presente e PDD Remarcados'
                                                        WHEN 3 THEN 'Valor PDD Remarcado'
                                                        WHEN 4 THEN 'Valor Nominal Remarcado'
                                                        WHEN 5 THEN 'Valor Presente e PDD Remarcados'
                                                    END
                    FROM PosicaoAProcessar p
                    INNER JOIN #NovosPrecos t
                        ON p.IdCarteira = t.IdCarteira
                        AND p.DataPos = t.DataPos
                        AND p.SeuNumero = t.SeuNumero
                        AND p.NumeroDocumento = t.NumeroDocumento
                    WHERE t.SeuNumero <> '' AND t.NumeroDocumento <> ''", connection);
                // Each pass changes only the fields its TipoAtualizacao selects: 1, 2 and 5 set
                // ValorPresenteAtualizado; 2, 3 and 5 set ValorPDD; 4 and 5 set ValorNominal and
                // recompute the rates when ValorAquisicao is non-zero, dividing by the row's
                // DiasUteis. Example: NovoValorNominal 1100, ValorAquisicao 1000 and DiasUteis 21
                // give TaxaPeriodo 10 and TaxaDia ≈ 0.00455. Types outside 1 to 5 set
                // infoComplementar to NULL.
                updatePassoA.CommandTimeout = 1200;
                // Pass A joins on all four keys, so it touches only rows whose SeuNumero and
                // NumeroDocumento both equal those of the price row.
                updatePassoA.ExecuteNonQuery();

                if (progresso != null)
                    progresso.AdicionarLog("UPDATE Passo A (com SeuNumero+NumDoc) concluído.");

                // Passo B: Com SeuNumero, sem NumeroDocumento
                var updatePassoB = new SqlCommand(@"
                    UPDATE p SET
                        p.ValorPresenteAtualizado = CASE WHEN t.TipoAtualizacao IN (1,2,5) THEN t.NovoValorPresente ELSE p.ValorPresenteAtualizado END,
                        p.ValorPDD               = CASE WHEN t.TipoAtualizacao IN (2,3,5) THEN t.NovoValorPDD       ELSE p.ValorPDD END,
                        p.ValorNominal            = CASE WHEN t.TipoAtualizacao IN (4,5)   THEN t.NovoValorNominal   ELSE p.ValorNominal END,
                        p.TaxaPeriodo             = CASE WHEN t.TipoAtualizacao IN (4,5) And p.ValorAquisicao <> 0  THEN  ((t.NovoValorNominal / p.ValorAquisicao)-1)*100 ELSE p.TaxaPeriodo END,
                        p.TaxaDia                 = CASE WHEN t.TipoAtualizacao IN (4,5) And p.ValorAquisicao <> 0  THEN  POWER((t.NovoValorNominal / p.ValorAquisicao), 1.0000000000/DiasUteis)-1 ELSE p.TaxaDia END,
                        p.infoComplementar        = CASE t.TipoAtualizacao
                                                        WHEN 1 THEN 'Valor Presente Remarcado'
                                                        WHEN 2 THEN 'Valor Presente e PDD Remarcados'
                                                        WHEN 3 THEN 'Valor PDD Remarcado'
                                                        WHEN 4 THEN 'Valor Nominal Remarcado'
                                                        WHEN 5 THEN 'Valor Presente e PDD Remarcados'
                                                    END
                    FROM PosicaoAProcessar p
                    INNER JOIN #NovosPrecos t
                        ON p.IdCarteira = t.IdCarteira
                        AND p.DataPos = t.DataPos
                        AND p.SeuNumero = t.SeuNumero
                    WHERE t.SeuNumero <> '' AND t.NumeroDocumento = ''", connection);
                updatePassoB.CommandTimeout = 1200;
                // Pass B handles price rows that carry only SeuNumero. Every row of that carteira
                // and date with that SeuNumero is updated, whatever its NumeroDocumento.
                updatePassoB.ExecuteNonQuery();

                if (progresso != null)
                    progresso.AdicionarLog("UPDATE Passo B (com SeuNumero, sem NumDoc) concluído.");

                // Passo C: Sem SeuNumero, com NumeroDocumento
                var updatePassoC = new SqlCommand(@"
                    UPDATE p SET
                        p.ValorPresenteAtualizado = CASE WHEN t.TipoAtualizacao IN (1,2,5) THEN t.NovoValorPresente ELSE p.ValorPresenteAtualizado END,
                        p.ValorPDD               = CASE WHEN t.TipoAtualizacao IN (2,3,5) THEN t.NovoValorPDD       ELSE p.ValorPDD END,
                        p.ValorNominal            = CASE WHEN t.TipoAtualizacao IN (4,5)   THEN t.NovoValorNominal   ELSE p.ValorNominal END,
                        p.TaxaPeriodo             = CASE WHEN t.TipoAtualizacao IN (4,5) And p.ValorAquisicao <> 0  THEN  ((t.NovoValorNominal / p.ValorAquisicao)-1)*100 ELSE p.TaxaPeriodo END,
                        p.TaxaDia                 = CASE WHEN t.TipoAtualizacao IN (4,5) And p.ValorAquisicao <> 0  THEN  POWER((t.NovoValorNominal / p.ValorAquisicao), 1.0000000000/DiasUteis)-1 ELSE p.TaxaDia END,
                        p.infoComplementar        = CASE t.TipoAtualizacao
                                                        WHEN 1 THEN 'Valor Presente Remarcado'
                                                        WHEN 2 THEN 'Valor Presente e PDD Remarcados'
                                                        WHEN 3 THEN 'Valor PDD Remarcado'
                                                        WHEN 4 THEN 'Valor Nominal Remarcado'
                                                        WHEN 5 THEN 'Valor Presente e PDD Remarcados'
                                                    END
                    FROM PosicaoAProcessar p
                    INNER JOIN #NovosPrecos t
                        ON p.IdCarteira = t.IdCarteira
                        AND p.DataPos = t.DataPos
                        AND p.NumeroDocumento = t.NumeroDocumento
                    WHERE t.SeuNumero = '' AND t.NumeroDocumento <> ''", connection);
                updatePassoC.CommandTimeout = 1200;
                // Pass C handles price rows that carry only NumeroDocumento. Every row of that
                // carteira and date with that document is updated, whatever its SeuNumero.
                updatePassoC.ExecuteNonQuery();

                if (progresso != null)
                    progresso.AdicionarLog("UPDATE Passo C (sem SeuNumero, com NumDoc) concluído.");

                // Passo D: Sem SeuNumero e sem NumeroDocumento (só IdCarteira + DataPos)
                var updatePassoD = new SqlCommand(@"
                    UPDATE p SET
                        p.ValorPresenteAtualizado = CASE WHEN t.TipoAtualizacao IN (1,2,5) THEN t.NovoValorPresente ELSE p.ValorPresenteAtualizado END,
                        p.ValorPDD               = CASE WHEN t.TipoAtualizacao IN (2,3,5) THEN t.NovoValorPDD       ELSE p.ValorPDD END,
                        p.ValorNominal            = CASE WHEN t.TipoAtualizacao IN (4,5)   THEN t.NovoValorNominal   ELSE p.ValorNominal END,
                        p.TaxaPeriodo             = CASE WHEN t.TipoAtualizacao IN (4,5) And p.ValorAquisicao <> 0  THEN  ((t.NovoValorNominal / p.ValorAquisicao)-1)*100 ELSE p.TaxaPeriodo END,
                        p.TaxaDia                 = CASE WHEN t.TipoAtualizacao IN (4,5) And p.ValorAquisicao <> 0  THEN  POWER((t.NovoValorNominal / p.ValorAquisicao), 1.0000000000/DiasUteis)-1 ELSE p.TaxaDia END,
                        p.infoComplementar        = CASE t.TipoAtualizacao
                                                        WHEN 1 THEN 'Valor Presente Remarcado'
                                                        WHEN 2 THEN 'Valor Presente e PDD Remarcados'
                                                        WHEN 3 THEN 'Valor PDD Remarcado'
                                                        WHEN 4 THEN 'Valor Nominal Remarcado'
                                                        WHEN 5 THEN 'Valor Presente e PDD Remarcados'
                                                    END
                    FROM PosicaoAProcessar p
                    INNER JOIN #NovosPrecos t
                        ON p.IdCarteira = t.IdCarteira
                        AND p.DataPos = t.DataPos
                    WHERE t.SeuNumero = '' AND t.NumeroDocumento = ''", connection);
                updatePassoD.CommandTimeout = 1200;
                // Pass D runs last and updates every row of the carteira and date, so its values
                // overwrite those set by passes A to C for that date. The four WHERE clauses are
                // disjoint and, with nulls stored as "", cover each price row once. When several
                // price rows join one position row in a pass, UPDATE ... FROM does not define
                // which one is applied.
                updatePassoD.ExecuteNonQuery();

                if (progresso != null)
                {
                    progresso.AdicionarLog("UPDATE Passo D (sem filtros) concluído.");
                    // Progress is marked complete by copying TotalRegistros rather than counting
                    // affected rows. The final log reports how many price rows were sent, not how
                    // many position rows changed.
                    progresso.RegistrosProcessados = progresso.TotalRegistros;
                    progresso.AdicionarLog($"Tabela PosicaoAProcessar concluída. {novosPrecoRemarcacao.Count} registros atualizados.");
                }

                // Temporary table is dropped when connection closes (#prefix)
            }
        }

        /// <summary>
        /// Reprices one entry through a single UPDATE built as text. Each SET part either assigns
        /// the new value or assigns the column to itself, so the clause always lists
        /// ValorPresenteAtualizado, ValorPDD, ValorNominal and then infoComplementar, with the
        /// commas in place.
        /// </summary>
        public void AtualizarPosicaoNovosPrecos(NovoPrecoModel novoPreco)
        {
            string valorPDD = " ValorPDD = ValorPDD, ";
            if (novoPreco.TipoAtualizacao == (int)TipoAtualizacao.VpPDD || novoPreco.TipoAtualizacao == (int)TipoAtualizacao.ApenasPDD || novoPreco.TipoAtualizacao == (int)TipoAtualizacao.Todos)
            {
                // Decimal ToString uses the current culture, and replacing ',' with '.' turns
                // 1234,56 into 1234.56 for the SQL literal. The default format has no group
                // separator, so no other comma appears.
                valorPDD = "    ValorPDD = " + novoPreco.NovoValorPDD.ToString().Replace(',', '.') + ", ";
            }

            string valorPresente = " ValorPresenteAtualizado = ValorPresenteAtualizado, ";
            if (novoPreco.TipoAtualizacao == (int)TipoAtualizacao.ApenasValorPresente || novoPreco.TipoAtualizacao == (int)TipoAtualizacao.VpPDD || novoPreco.TipoAtualizacao == (int)TipoAtualizacao.Todos)
            {
                valorPresente = "    ValorPresenteAtualizado = " + novoPreco.NovoValorPresente.ToString().Replace(',', '.') + ", ";
            }

            string valorNominal = " ValorNominal = ValorNominal, ";
            if (novoPreco.TipoAtualizacao == (int)TipoAtualizacao.Todos || novoPreco.TipoAtualizacao == (int)TipoAtualizacao.VpValorFace)
            {
                valorNominal = "    ValorNominal = " + novoPreco.NovoValorNominal.ToString().Replace(',', '.') + ", ";
            }

            string infoComplementar = "";
            // Only ApenasValorPresente and VpPDD get their own text. Every other type writes the
            // "Valor PDD Remarcado" text.
            if (novoPreco.TipoAtualizacao == (int)TipoAtualizacao.ApenasValorPresente)
            {
                infoComplementar = "infoComplementar = 'Valor Presente Remarcado'";
            }
            else if (novoPreco.TipoAtualizacao == (int)TipoAtualizacao.VpPDD)
            {
                infoComplementar = "infoComplementar = 'Valor Presente e PDD Remarcados'";
            }
            else
            {
                infoComplementar = "infoComplementar = 'Valor PDD Remarcado'";
            }

            // Single quotes are doubled, so a value like AB'1 becomes AB''1 and stays one SQL
            // string literal. A null stays null and is concatenated as an empty string.
            var numeroDocumento = novoPreco.NumeroDocumento?.Replace("'", "''");
            var seuNumero = novoPreco.SeuNumero?.Replace("'", "''");

            var comando = string.Empty;
            // Picks the identifiers to match on. With only NumeroDocumento set, the update matches
            // on the document; with only SeuNumero set, it matches on that number. Otherwise both
            // are required, and when both are empty the WHERE compares both columns with ''.
            if(!string.IsNullOrEmpty(novoPreco.NumeroDocumento) && string.IsNullOrEmpty(novoPreco.SeuNumero))
            {
                comando = "UPDATE PosicaoAProcessar " +
                    " SET " + valorPresente + valorPDD + valorNominal + infoComplementar +
                    " WHERE NumeroDocumento = '" + numeroDocumento + "' " +
                    " AND DataPos = '" + DateTimeUtils.ConvertDateSQL(novoPreco.DataReprecificacao) + "'" + 
                      $" AND IdCarteira = {novoPreco.IdCarteira}";
            } else if (string.IsNullOrEmpty(novoPreco.NumeroDocumento) && !string.IsNullOrEmpty(novoPreco.SeuNumero))
            {
                comando = "UPDATE PosicaoAProcessar " +
                   " SET " + valorPresente + valorPDD + valorNominal + infoComplementar +
                   " WHERE SeuNumero = '" + seuNumero + "' " +
                   " AND DataPos = '" + DateTimeUtils.ConvertDateSQL(novoPreco.DataReprecificacao) + "'" + 
                     $" AND IdCarteira = {novoPreco.IdCarteira}";
            }
            else
            {
                comando = "UPDATE PosicaoAProcessar " +
                   " SET " + valorPresente + valorPDD + valorNominal + infoComplementar +
                   " WHERE SeuNumero = '" + seuNumero + "' AND NumeroDocumento = '" + numeroDocumento + "' " +
                   " AND DataPos = '" + DateTimeUtils.ConvertDateSQL(novoPreco.DataReprecificacao) + "'" + 
                     $" AND IdCarteira = {novoPreco.IdCarteira}";
            }

            // The command runs through SATDao.Executar with the same connection string. The method
            // does not report how many rows matched.
            using (var dao = new SATDao(connStr))
            {
                dao.Executar(comando, connStr);
            }
        }

        /// <summary>
        /// True when ConsultaExisteDocumento returns any row for the carteira, document and date.
        /// dataBaixa is formatted with the pattern written here rather than through ConvertDateSQL.
        /// </summary>
        public bool ExisteDocumentoDadosCalculado(string documento, int idCarteira, DateTime dataBaixa)
        {
            using (var dao = new SATDao(connStr))
            {

                return dao.Consulta<DadosRecCalculadoModel>("ConsultaExisteDocumento", 
                    idCarteira.ToString(), 
                    documento, 
                    dataBaixa.ToString("yyyyMMdd    ")).Any();
            }
        }

        /// <summary>
        /// Returns position rows with DataPos between dataIni and dataFim, both ends inclusive. A
        /// value of "-1" in any filter means that filter is not applied.
        /// </summary>
        public List<DadosRecCalculadoModel> ConsultaPosicaoPorFiltros(string organizador, string cedente, string sacado, string titulo, string fundo, DateTime dataIni, DateTime dataFim)
        {
            string organizadorFiltrar = organizador == "-1" ? "" : organizador;
            string cedenteFiltrar = cedente == "-1" ? "" : cedente;
            string sacadoFiltrar = sacado == "-1" ? "" : sacado;
            string tituloFiltrar = titulo == "-1" ? "" : titulo;
            string fundoFiltrar = fundo == "-1" ? "" : fundo;

            // An empty filter turns its test into column == column, so only the supplied filters
            // narrow the result. fundo is compared with IdCarteira as text, so "12" matches
            // carteira 12. Rows are read without tracking.
            var resultado = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(d => d.DataPos >= dataIni && 
                                                                                       d.DataPos <= dataFim &&
                                                                                       d.CpfCnpjOriginador == (organizadorFiltrar == ""? d.CpfCnpjOriginador : organizadorFiltrar) &&
                                                                                       d.CpfCnpjCedente == (cedenteFiltrar == ""? d.CpfCnpjCedente : cedenteFiltrar) &&
                                                                                       d.CpfCnpjSacado == (sacadoFiltrar == ""? d.CpfCnpjSacado : sacadoFiltrar) &&
                                                                                       d.NumeroDocumento == (tituloFiltrar == "" ? d.NumeroDocumento : tituloFiltrar) &&
                                                                                       d.IdCarteira.ToString() == (fundoFiltrar == "" ? d.IdCarteira.ToString() : fundoFiltrar)).ToList();
            return resultado;
        }

        /// <summary>
        /// Collects distinct (CPF/CNPJ, name) pairs of originadores, ordered by name. When one
        /// CPF/CNPJ has several names, the first in name order is kept, for example "Alfa" over
        /// "Beta".
        /// </summary>
        public Dictionary<string, string> ConsultaTodosOriginadores()
        {
            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(a => a.CpfCnpjOriginador != null && a.NomeOriginador != null).Select(x => new { Key = x.CpfCnpjOriginador, Value = x.NomeOriginador }).Distinct().OrderBy(x => x.Value).ToList();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (var item in lista)
            {
                if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
            }
            return dictionary;
        }

        /// <summary>
        /// Same pair folding as ConsultaTodosOriginadores, limited to rows of one cedente CPF/CNPJ.
        /// </summary>
        public Dictionary<string, string> ConsultaOriginadoresPorCedente(string cedente)
        {
            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(x => x.CpfCnpjCedente == cedente && x.CpfCnpjOriginador != null && x.NomeOriginador != null).Select(x => new { Key = x.CpfCnpjOriginador, Value = x.NomeOriginador }).Distinct().OrderBy(x => x.Value).ToList();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (var item in lista)
            {
                if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
            }
            return dictionary;
        }

        /// <summary>
        /// Same pair folding, limited to rows of one sacado CPF/CNPJ.
        /// </summary>
        public Dictionary<string, string> ConsultaOriginadoresPorSacado(string sacado)
        {
            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(x => x.CpfCnpjSacado == sacado && x.CpfCnpjOriginador != null && x.NomeOriginador != null).Select(x => new { Key = x.CpfCnpjOriginador, Value = x.NomeOriginador }).Distinct().OrderBy(x => x.Value).ToList();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (var item in lista)
            {
                if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
            }
            return dictionary;
        }

        /// <summary>
        /// Cedentes from ConsultaTodosCedentes, keyed by CPF/CNPJ. Null keys are skipped, and the
        /// first name seen for a key is kept, in the order the query returns them.
        /// </summary>
        public Dictionary<string, string> ConsultaTodosNomeCedente()
        {
            using (var dao = new SATDao(connStr))
            {
                var lista = dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosCedentes").ToList().Select(x => new { Key = x.CpfCnpjCedente, Value = x.NomeCedente });
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (var item in lista)
                {
                    if (item.Key == null) continue;
                    if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
                }
                return dictionary;
            }
        }

        public Dictionary<string, string> ConsultaTodosNomeCedentePorNome(string nome, string data)
        {
            using (var dao = new SATDao(connStr))
            {
                // Rows with an empty CPF/CNPJ or name are dropped before folding, so later
                // duplicates are decided only among fully filled rows.
                var lista = dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosCedentesPorNome", nome, data).AsEnumerable().Where(x => !string.IsNullOrEmpty(x.CpfCnpjCedente) && !string.IsNullOrEmpty(x.NomeCedente))
                    .Select(x => new { Key = x.CpfCnpjCedente, Value = x.NomeCedente });

                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (var item in lista.Where(x => x.Key != null))
                {
                    if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Per-carteira cedente list, with the same null skipping and first-name-wins rule as
        /// ConsultaTodosNomeCedente.
        /// </summary>
        public Dictionary<string, string> ConsultaTodosNomeCedentePorIdCarteira(int idCarteira)
        {
            using (var dao = new SATDao(connStr))
            {
                var lista = dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosCedentesPorIdCarteira", idCarteira.ToString()).ToList().Select(x => new { Key = x.CpfCnpjCedente, Value = x.NomeCedente });
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (var item in lista)
                {
                    if (item.Key == null) continue;
                    if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
                }
                return dictionary;
            }

        }

        /// <summary>
        /// Cedentes of one originador, as distinct (CPF/CNPJ, name) pairs ordered by name, keeping
        /// the first name per CPF/CNPJ.
        /// </summary>
        public Dictionary<string, string> ConsultaNomeCedentePorOriginador(string originador)
        {

            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(x => x.CpfCnpjOriginador == originador && x.CpfCnpjCedente != null && x.NomeCedente != null).Select(x => new { Key = x.CpfCnpjCedente, Value = x.NomeCedente }).Distinct().OrderBy(x => x.Value).ToList();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (var item in lista)
            {
                if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
            }
            return dictionary;
        }

        /// <summary>
        /// Cedentes of one sacado, folded the same way as ConsultaNomeCedentePorOriginador.
        /// </summary>
        public Dictionary<string, string> ConsultaNomeCedentePorSacado(string sacado)
        {
            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(x => x.CpfCnpjSacado == sacado && x.CpfCnpjCedente != null && x.NomeCedente != null).Select(x => new { Key = x.CpfCnpjCedente, Value = x.NomeCedente }).Distinct().OrderBy(x => x.Value).ToList();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (var item in lista)
            {
                if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
            }
            return dictionary;
        }

        public Dictionary<string, string> ConsultaTodosNomeSacado()
        {
            using (var dao = new SATDao(connStr))
            {
                var lista = dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosSacados").ToList().Select(x => new { Key = x.CpfCnpjSacado, Value = x.NomeSacado });
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (var item in lista)
                {
                    if (item.Key == null) continue;
                    // Scanning the dictionary for the key has the same effect as ContainsKey, so
                    // the first name per sacado wins.
                    if (dictionary.Where(x => x.Key == item.Key).Count() == 0) dictionary.Add(item.Key, item.Value);
                }

                return dictionary;
            }

        }

        /// <summary>
        /// Rows with an empty CPF/CNPJ or name are dropped first. After that, each sacado keeps the
        /// first name the query returned.
        /// </summary>
        public Dictionary<string, string> ConsultaTodosNomeSacadoPorNome(string nome, string data)
        {
            using (var dao = new SATDao(connStr))
            {
                var lista = dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosSacadosPorNome", nome, data).AsEnumerable().Where(x => !string.IsNullOrEmpty(x.CpfCnpjSacado) && !string.IsNullOrEmpty(x.NomeSacado)).Select(x => new { Key = x.CpfCnpjSacado, Value = x.NomeSacado });

                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (var item in lista.Where(x => x.Key != null))
                {
                    if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Per-carteira sacado list. Null keys are skipped, and the first name per CPF/CNPJ is
        /// kept, in query order.
        /// </summary>
        public Dictionary<string, string> ConsultaTodosNomeSacadoPorIdCarteira(int idCarteira)
        {
            using (var dao = new SATDao(connStr))
            {
                var lista = dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosSacadosPorIdCarteira", idCarteira.ToString()).ToList().Select(x => new { Key = x.CpfCnpjSacado, Value = x.NomeSacado });
                Dictionary<string, string> dictionary = new Dictionary<string, string>();

                foreach (var item in lista)
                {
                    if (item.Key == null) continue;
                    if (dictionary.Where(x => x.Key == item.Key).Count() == 0) dictionary.Add(item.Key, item.Value);
                }

                return dictionary;
            }

        }

        /// <summary>
        /// Sacados of one originador, as distinct (CPF/CNPJ, name) pairs ordered by name, keeping
        /// the first name per CPF/CNPJ.
        /// </summary>
        public Dictionary<string, string> ConsultaNomeSacadoPorOriginador(string originador)
        {
            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(x => x.CpfCnpjOriginador == originador && x.CpfCnpjSacado != null && x.NomeSacado != null).Select(x => new { Key = x.CpfCnpjSacado, Value = x.NomeSacado }).Distinct().OrderBy(x => x.Value).ToList();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (var item in lista)
            {
                if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
            }
            return dictionary;
        }

        /// <summary>
        /// Sacados of one cedente, folded the same way as ConsultaNomeSacadoPorOriginador.
        /// </summary>
        public Dictionary<string, string> ConsultaNomeSacadoPorCedente(string cedente)
        {
            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(x => x.CpfCnpjCedente == cedente && x.CpfCnpjSacado != null && x.NomeSacado != null).Select(x => new { Key = x.CpfCnpjSacado, Value = x.NomeSacado }).Distinct().OrderBy(x => x.Value).ToList();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (var item in lista)
            {
                if (!dictionary.ContainsKey(item.Key)) dictionary.Add(item.Key, item.Value);
            }
            return dictionary;
        }

        public Dictionary<string, string> ConsultaCarteirasPorOriginador(string originador)
        {
            // Carteira ids are converted to text before Distinct and ordering, so they sort as
            // strings and "10" comes before "9". Distinct leaves each key once for ToDictionary.
            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(x => x.CpfCnpjOriginador == originador).Select(x => x.IdCarteira.ToString()).Distinct().Select(x => x.ToString()).OrderBy(x => x.ToString()).ToList();
            return lista.ToDictionary(x => x.ToString(), w => w.ToString());
        }

        public Dictionary<string, string> ConsultaCarteirasPorSacado(string sacado)
        {
            // Same id-as-text listing as ConsultaCarteirasPorOriginador, filtered by sacado.
            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(x => x.CpfCnpjSacado == sacado).Select(x => x.IdCarteira.ToString()).Distinct().Select(x => x.ToString()).OrderBy(x => x.ToString()).ToList();
            return lista.ToDictionary(x => x.ToString(), w => w.ToString());
        }

        public Dictionary<string, string> ConsultaCarteirasPorCedente(string cedente)
        {
            // Same id-as-text listing, filtered by cedente.
            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(x => x.CpfCnpjCedente == cedente).Select(x => x.IdCarteira.ToString()).Distinct().Select(x => x.ToString()).OrderBy(x => x.ToString()).ToList();
            return lista.ToDictionary(x => x.ToString(), w => w.ToString());
        }

        public Dictionary<string, string> ConsultaTodosTitulos()
        {
            using (var dao = new SATDao(connStr))
            {
                var lista = dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosNumeroDocumentos").ToList().Where(x => !string.IsNullOrEmpty(x.NumeroDocumento)).Select(x => new { Key = x.NumeroDocumento, Value = x.NumeroDocumento });
                // ToDictionary needs each non-empty NumeroDocumento to appear once in the query
                // result; a repeat raises ArgumentException.
                return lista.ToDictionary(x => x.Key.ToString(), w => w.Value.ToString());
            }

        }

        public Dictionary<string, string> ConsultaTodosTitulosPorIdCarteira(int idCarteira)
        {
            using (var dao = new SATDao(connStr))
            {
                // Per-carteira variant. It drops empty documents and has the same one-occurrence
                // requirement for ToDictionary.
                var lista = dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosNumeroDocumentosIdCarteira", idCarteira.ToString()).ToList().Where(x => !string.IsNullOrEmpty(x.NumeroDocumento)).Select(x => new { Key = x.NumeroDocumento, Value = x.NumeroDocumento });
                return lista.ToDictionary(x => x.Key.ToString(), w => w.Value.ToString());
            }

        }

        public IEnumerable<string> ConsultaTodosTitulosPorNomeData(string nome, string data)
        {
            using (var dao = new SATDao(connStr))
            {
                // ToList runs the query while the dao is still open. The Where and Select then
                // work over the in-memory list, so the returned sequence can be enumerated after
                // the dao is disposed.
                return dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosNumeroDocumentosPorNomeData", nome, data).ToList().Where(x => !String.IsNullOrEmpty(x.NumeroDocumento)).Select(x => x.NumeroDocumento);
            }

        }

        public IEnumerable<string> ConsultaSeuNumeroPorNomeData(string nome, string data)
        {
            using (var dao = new SATDao(connStr))
            {
                // Same shape as ConsultaTodosTitulosPorNomeData, returning the non-empty SeuNumero
                // values.
                return dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosSeuNumero", nome, data).ToList().Where(x => !String.IsNullOrEmpty(x.SeuNumero)).Select(x => x.SeuNumero);
            }
        }

        public IEnumerable<string> ConsultaTodosTitulosPorNome(string nome)
        {
            using (var dao = new SATDao(connStr))
            {
                // Name-only variant. The rows are materialized inside the using block and empty
                // documents are dropped.
                return dao.Consulta<DadosRecCalculadoModel>("ConsultaTodosNumeroDocumentosPorNome", nome).ToList().Where(x => !String.IsNullOrEmpty(x.NumeroDocumento)).Select(x => x.NumeroDocumento);
            }

        }

        public Dictionary<string, string> ConsultaTodosTipoBaixa()
        {
            using (var dao = new SATDao(connStr))
            {
                var lista = dao.Consulta<DadosRecCalculadoBaixados>("ConsultaTodosTipoBaixa").ToList().Where(x => !string.IsNullOrEmpty(x.TipoBaixa)).Select(x => new { Key = x.TipoBaixa, Value = x.TipoBaixa });
                // Key and value are the same TipoBaixa, so Distinct over the pairs leaves each key
                // once and ToDictionary finds no duplicate.
                return lista.Distinct().ToDictionary(x => x.Key.ToString(), w => w.Value.ToString());
            }

        }

       
        public Dictionary<string, string> ConsultaTitulosPorOriginador(string originador)
        {
            // Distinct non-empty documents of one originador. They are trimmed, ordered as
            // strings, and each is used as both key and value.
            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(x => !string.IsNullOrEmpty(x.NumeroDocumento) && x.CpfCnpjOriginador == originador).Select(x => x.NumeroDocumento).Distinct().Select(x => x.Trim()).OrderBy(x => x.ToString()).ToList();
            return lista.ToDictionary(x => x.ToString(), w => w.ToString());
        }

        public Dictionary<string, string> ConsultaTitulosPorCedente(string cedente)
        {
            // Same document listing, filtered by cedente CPF/CNPJ.
            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(x => !string.IsNullOrEmpty(x.NumeroDocumento) && x.CpfCnpjCedente == cedente).Select(x => x.NumeroDocumento).Distinct().Select(x => x.Trim()).OrderBy(x => x.ToString()).ToList();
            return lista.ToDictionary(x => x.ToString(), w => w.ToString());
        }

        public Dictionary<string, string> ConsultaTitulosPorSacado(string sacado)
        {
            // Same document listing, filtered by sacado CPF/CNPJ.
            var lista = _repositorio.Context.DadosRecCalculado.AsNoTracking().Where(x => !string.IsNullOrEmpty(x.NumeroDocumento) && x.CpfCnpjSacado == sacado).Select(x => x.NumeroDocumento).Distinct().Select(x => x.Trim()).OrderBy(x => x.ToString()).ToList();
            return lista.ToDictionary(x => x.ToString(), w => w.ToString());
        }

        /// <summary>
        /// Numbers the items from 1 in enumeration order: ["a", "b"] becomes {1: "a", 2: "b"}, and
        /// an empty input gives an empty dictionary.
        /// </summary>
        private Dictionary<int, string> RetornaLista(IEnumerable<string> dados)
        {
            var list = new Dictionary<int, string>();

            int i = 1;
            foreach (var item in dados)
            {
                list.Add(i, item);
                i++;
            }

            return list;
        }

        #endregion
    }
}
