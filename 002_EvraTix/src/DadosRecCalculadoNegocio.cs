/*
 * Reads DadosRecCalculado and position rows for one carteira. It uses either the generic
 * repository with LINQ filters, or named SQL templates from SqlQuery filled with string.Format and
 * run on a fresh SATDao per call. Dates enter the SQL as yyyyMMdd text, and string values have
 * single quotes doubled before insertion. PegarMaiorDataAnterior picks a reference date,
 * preferring the carteira's stored DataAnterior over a MAX query.
 * AtualizarStatusElegibilidadeCNAB900 runs an update template instead of a query.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTix.Dados;
using Model = ALROREN.Model;

namespace EvraTix
{
    public class DadosRecCalculadoNegocio : IDisposable
    {
        private readonly Repositorio<DadosRecCalculadoModel> _repositorio;
        private readonly Repositorio<PosicaoAProcessarModel> _repositorioPosicaoAProcessar;
        /// <summary>
        /// Read once per instance and passed to every SATDao opened here.
        /// </summary>
        private String connStr = ConnectionStringHelper.GetAtlasRecConnectionString();
        public DadosRecCalculadoNegocio()
        {
            _repositorio = new Repositorio<DadosRecCalculadoModel>();
            _repositorioPosicaoAProcessar = new Repositorio<PosicaoAProcessarModel>();
        }

        /// <summary>
        /// Disposes _repositorio only; _repositorioPosicaoAProcessar is not disposed here.
        /// </summary>
        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<DadosRecCalculadoModel> ListarPorCarteiraEData(int idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataPos >= dataInicio && x.DataPos <= dataFim).ToList();
        }

        public List<DadosRecCalculadoModel> ListarPorCarteiraNrDocSeuNrData(int idCarteira, string nrDoc, string SeuNr, DateTime dataPos)
        {
            // DataPos is matched on or after dataPos rather than equal to it, so later positions
            // of the same document and SeuNumero are returned too.
            return _repositorio.Get(x => x.IdCarteira == idCarteira
                                        && x.DataPos >= dataPos
                                        && x.NumeroDocumento == nrDoc
                                        && x.SeuNumero == SeuNr).ToList();
        }

        /// <summary>
        /// Returns the carteira's DataAnterior when it is set. Otherwise it returns the latest
        /// DataPos on or before dataBase, and when no such row exists, DateTime.Now. Errors are
        /// logged through LogInfoSAT and rethrown.
        /// </summary>
        public DateTime PegarMaiorDataAnterior(int idCarteira, DateTime dataBase)
        {
            DateTime dataRetorno = DateTime.Now;
            try
            {
              var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);
              if (carteira.DataAnterior == null)
              {
                using (SATDao dao = new SATDao(connStr))
                {
                
                  var lstPosEnc = dao.ConsultaWithQueryParam<DadosRecCalculadoModel>("Select Max(DataPos) as DataPos " +
                    "  from DadosRecCalculado " +
                    " Where IdCarteira = " + idCarteira.ToString() +
                    "   and DataPos <= '" + dataBase.ToString("yyyyMMdd") + "'").ToList();
                  // MAX over no rows still yields one row, whose null DataPos is left at
                  // DateTime.MinValue; that row counts as no result.
                  if (lstPosEnc.Count() > 0 && lstPosEnc.FirstOrDefault().DataPos != DateTime.MinValue)
                    dataRetorno = lstPosEnc.FirstOrDefault().DataPos;
                }
              }
              else
              {
                dataRetorno = carteira.DataAnterior.Value;
              }

            }
            catch (Exception ex)
            {
                LogInfoSAT.LogarInfoSAT("Erro", "Erro para pegar data anterior processamento", ex.Message, ex.StackTrace);
                throw ex;
            }
            return dataRetorno;
        }

        /// <summary>
        /// Each document is left-padded with zeros to 20 characters, quote-escaped and quoted, and
        /// the results are joined with commas as the third template argument. Example: '123'
        /// becomes '00000000000000000123'. An empty list fills that argument with an empty string.
        /// </summary>
        public List<PosicaoAProcessarModel> ListarPorCarteiraDataNrDocumento(int idCarteira, DateTime dataBase, List<string> lstDocumentos)
        {
            var documentosString = string.Empty;
            foreach (var item in lstDocumentos)
            {
                string docTmp = item.PadLeft(20, '0').Replace("'", "''");
                if (string.IsNullOrEmpty(documentosString))
                    documentosString = "'" + docTmp + "'";
                else
                    documentosString += ",'" + docTmp + "'";
            }

            string sql = string.Format(SqlQuery.GetQuery("ListarPorCarteiraDataNrDocumento"), idCarteira, dataBase.ToString("yyyyMMdd"), documentosString);

            using (SATDao dao = new SATDao(connStr))
            {
                return dao.ConsultaWithQueryParam<PosicaoAProcessarModel>(sql).ToList();
            }
        }

        /// <summary>
        /// Builds the document list exactly as ListarPorCarteiraDataNrDocumento does, but for the
        /// BuscarDocumentosEntradaCNAB900 template.
        /// </summary>
        public List<PosicaoAProcessarModel> BuscarDocumentosEntradaCNAB900(int idCarteira, DateTime dataBase, List<string> lstDocumentos)
        {
            var documentosString = string.Empty;
            foreach (var item in lstDocumentos)
            {
                string docTmp = item.PadLeft(20, '0').Replace("'", "''");
                if (string.IsNullOrEmpty(documentosString))
                    documentosString = "'" + docTmp + "'";
                else
                    documentosString += ",'" + docTmp + "'";
            }

            string sql = string.Format(SqlQuery.GetQuery("BuscarDocumentosEntradaCNAB900"), idCarteira, dataBase.ToString("yyyyMMdd"), documentosString);

            using (SATDao dao = new SATDao(connStr))
            {
                return dao.ConsultaWithQueryParam<PosicaoAProcessarModel>(sql).ToList();
            }
        }

        public List<Model.Importacao.ArquivoCnab900Remessa> BuscarEntradasSaidasSubstituicoesCNAB900(int idCarteira, DateTime dataBase, string status)
        {
            // A null status passes null to string.Format, which renders it as empty text.
            string sql = string.Format(SqlQuery.GetQuery("BuscarEntradaSaidaSubstituicaoPendente"), idCarteira, dataBase.ToString("yyyyMMdd"), status?.Replace("'", "''"));
            using (SATDao dao = new SATDao(connStr))
            {
                return dao.ConsultaWithQueryParam<Model.Importacao.ArquivoCnab900Remessa>(sql).ToList();
            }
        }

        public void AtualizarStatusElegibilidadeCNAB900(int id)
        {
            // The id is formatted into the template and run with Executar; nothing is returned.
            string sql = string.Format(SqlQuery.GetQuery("AtualizarStatusElegibilidade"), id);
            using (SATDao dao = new SATDao(connStr))
            {
                dao.Executar(sql, connStr);
            }
        }

        /// <summary>
        /// dataBase is not passed to the template; only idCarteira and the escaped nrDoc are
        /// formatted in.
        /// </summary>
        public List<PosicaoAProcessarModel> ListarUltimaPosicaoNrDocumento(int idCarteira, DateTime dataBase, string nrDoc)
        {
            string sql = string.Format(SqlQuery.GetQuery("ListarUltimaPosicaoMovimentacaoNrDoc"), idCarteira, nrDoc?.Replace("'", "''"));
            
            using (SATDao dao = new SATDao(connStr))
            {
                return dao.ConsultaWithQueryParam<PosicaoAProcessarModel>(sql).ToList();
            }
        }

    }
}
