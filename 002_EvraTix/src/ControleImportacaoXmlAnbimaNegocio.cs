/*
 * Tracks import-control records. Criar inserts through the generic repository with a new Guid.
 * Atualizar and Excluir write through SATDao SQL, and the Consulta methods look records up by id,
 * Guid, user or date range. ChamarImportacaoBarramento sends an import request to the bus service
 * and writes the outcome back through Atualizar, so the record it gets should already have an Id,
 * as returned by Criar. The remaining methods fetch grouped portfolio assets from the bus or count
 * header rows for a CNPJ. Instances hold a repository and should be disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Net;
using Atlas.Rec.ExternalServices.PAS;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.ImportacaoXmlAnbima;
using ALROREN.Model.ViewModel;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using Newtonsoft.Json;

namespace EvraTix
{
    public class ControleImportacaoXmlAnbimaNegocio : IDisposable
    {
        /// <summary>
        /// Used by Criar, ConsultaPorId, ConsultaPorUsuario and ConsultaPorDatas, and released in
        /// Dispose. The other methods open their own SATDao on connStr for each call.
        /// </summary>
        private readonly Repositorio<ControleImportacaoXmlAnbima> _repositorio;
        private readonly string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();

        public ControleImportacaoXmlAnbimaNegocio()
        {
            _repositorio = new Repositorio<ControleImportacaoXmlAnbima>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public ControleImportacaoXmlAnbima Criar(ControleImportacaoXmlAnbima model)
        {
            try
            {
                // The Guid is set before insert so the record can later be found or removed by
                // Guid through ConsultaPorGuid and Excluir.
                model.Guid = Guid.NewGuid();
                _repositorio.Adicionar(model, true);
                _repositorio.Commit();
                return model;
            }
            catch (Exception ex)
            {
                // The rethrown exception carries only the original message text.
                throw new Exception($"Erro ao criar o Controle de Importação, erro: {ex.Message}");
            }
        }

        public ControleImportacaoXmlAnbima Atualizar(ControleImportacaoXmlAnbima model)
        {
            try
            {
                using (var dao = new SATDao(connStr))
                {
                    string query = SqlQuery.GetQuery("AtualizarConsultaControleImportacaoXmlAnbima");

                    // Only DataFinalizacao, Status and Observacao are written, matched by Id.
                    // DataFinalizacao must be set because .Value is read, and a null throws here
                    // and surfaces as the wrapped error.
                    dao.ExecutarQueryLong(query, new { 
                        DataFinalizacao = model.DataFinalizacao.Value.ConvertDateHourSQL(),
                        Status = model.Status,
                        Observacao = model.Observacao,
                        Id = model.Id
                    });
                }

                return model;
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao atualizar o Controle de Importação, erro: {ex.Message}");
            }
        }

        public void Excluir(string guid)
        {
            try
            {
                using (var dao = new SATDao(connStr))
                {
                    // Guid.Parse throws on a malformed string, and the catch below wraps that
                    // error.
                    string queryDelete = $@"delete from ControleImportacaoXmlAnbima where Guid = '{Guid.Parse(guid)}'";

                    dao.Executar(queryDelete, connStr);
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao excluir o Controle de Importação, erro: {ex.Message}");
            }
        }

        public ControleImportacaoXmlAnbima ConsultaPorId(int id)
        {
            return _repositorio.First(x => x.Id == id);
        }

        public ControleImportacaoXmlAnbima ConsultaPorGuid(string guid)
        {
            using (var dao = new SATDao(connStr))
            {
                // String.Format fills the stored query with the parsed Guid. A malformed string
                // throws here before any database call.
                string query = String.Format(SqlQuery.GetQuery("ConsultaControleImportacaoXmlAnbimaPorGuid"), Guid.Parse(guid));
                return dao.ConsultaFirstWithQueryParam<ControleImportacaoXmlAnbima>(query);
            }
        }

        public IEnumerable<ControleImportacaoXmlAnbima> ConsultaPorUsuario(string usuario)
        {
           // Orders results newest first by DataIniciado.
           return _repositorio.Get(x => x.Usuario == usuario).OrderByDescending(x => x.DataIniciado).ToList();
        }

        public IEnumerable<ControleImportacaoXmlAnbimaVM> ConsultaPorDatas(DateTime dataInicial, DateTime dataFinal)
        {
            // Moves the end bound to 23:59:59 of the same day so the whole last day counts. For
            // example, 10 Mar 00:00 becomes 10 Mar 23:59:59.
            dataFinal = new DateTime(dataFinal.Year, dataFinal.Month, dataFinal.Day, 23, 59, 59);
            // The upper bound is checked against DataFinalizacao, not DataIniciado.
            return _repositorio.Context.ControleImportacaoXmlAnbima.Where(x => x.DataIniciado >= dataInicial && x.DataFinalizacao <= dataFinal).OrderByDescending(x => x.DataIniciado).Select(
                                x => new ControleImportacaoXmlAnbimaVM()
                                {
                                    Id = x.Id,
                                    Guid = x.Guid,
                                    NomeArquivo = x.NomeArquivo,
                                    DataIniciado = x.DataIniciado,
                                    DataFinalizacao = x.DataFinalizacao,
                                    Usuario = x.Usuario,
                                    Status = x.Status,
                                    Observacao = x.Observacao

                                }).ToList();
        }

        public void ChamarImportacaoBarramento(ImportacaoAnbimaRequestDTO request, ControleImportacaoXmlAnbima controleImportacao)
        {
            try
            {
                // Every path sets DataFinalizacao to now before calling Atualizar, which needs it.
                // A non-OK status only sets Status to "Erro", while an exception also puts its
                // message into Observacao. If Atualizar itself throws inside the try, the catch
                // calls it again.
                var retornoBarramento = new BarramentoService().SendImportacaoXml(request);

                if (retornoBarramento.HttpStatusCode == HttpStatusCode.OK)
                {
                    controleImportacao.Status = "Finalizado";
                    controleImportacao.DataFinalizacao = DateTime.Now;

                    Atualizar(controleImportacao);
                }
                else
                {
                    controleImportacao.Status = "Erro";
                    controleImportacao.DataFinalizacao = DateTime.Now;

                    Atualizar(controleImportacao);
                }
            }
            catch(Exception ex)
            {
                controleImportacao.Status = "Erro";
                controleImportacao.Observacao = $"Exceção: {ex.Message}";
                controleImportacao.DataFinalizacao = DateTime.Now;

                Atualizar(controleImportacao);
            }
            
        }

        public List<AtivosCarteira> ObtemAtivosCarteiraAnbima(string descricaoCarteira, string cnpj, DateTime dataPosicao, string metodo = "Consolidado")
        {
            var filter = new FilterAnbimaRequestDTO()
            {
                Cnpj = cnpj,
                DataPosicao = dataPosicao
            };

            var ativosCarteira = new List<AtivosCarteira>();

            try
            {
                // metodo is passed through unchanged and defaults to "Consolidado".
                var retornoBarramento = new BarramentoService().SendConsultaConsolidadoAnbima(filter, metodo);

                if (retornoBarramento.HttpStatusCode != HttpStatusCode.OK)
                {
                    // A non-OK status and an exception both return an empty list, so callers
                    // cannot tell a failure apart from a portfolio with no assets.
                    return ativosCarteira;
                }

                var concentracaoAnbimaDto = JsonConvert.DeserializeObject<IEnumerable<ConcentracaoImportacaoAnbimaDTO>>(retornoBarramento.Content);

                // Rows are grouped by Descricao and their Valor summed, then formatted with "N2"
                // under the current culture. For example, 1000.5 and 200 give "1,200.50" in en-US.
                // Every item gets descricaoCarteira as its IdCarteira.
                return concentracaoAnbimaDto
                    .GroupBy(x => x.Descricao)
                    .Select(w => new AtivosCarteira
                    {
                        Descricao = w.Key,
                        IdCarteira = descricaoCarteira,
                        ValorAtual = w.Sum(x => x.Valor).ToString("N2")
                    })
                    .ToList();
            }
            catch (Exception)
            {
                return ativosCarteira;
            }
        }

        public bool ExisteDadosAnbima(string cnpj)
        {
            using (var dao = new SATDao(connStr))
            {
                // The CNPJ is passed through LimparCpfCnpj before being placed in both queries.
                string queryCarteira = $@"SELECT COUNT(Id) FROM HeaderCarteiraAnbima WHERE CnpjCpfTitular = {cnpj.LimparCpfCnpj()}";

                int resultCarteira = dao.ConsultaFirstWithQueryParam<int>(queryCarteira);

                string queryFundo = $@"SELECT COUNT(Id) FROM HeaderFundoAnbima WHERE CnpjFundo = {cnpj.LimparCpfCnpj()}";

                int resultFundo = dao.ConsultaFirstWithQueryParam<int>(queryFundo);

                // True if either header table has at least one matching row, so a CNPJ found only
                // as a fund still counts.
                return resultCarteira > 0 || resultFundo > 0;
            }
        }
    }
}
