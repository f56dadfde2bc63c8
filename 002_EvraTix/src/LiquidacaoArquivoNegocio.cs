/*
 * Manages the settlement dates of remittance files in two tables: the saved settlements and a
 * temporary copy the screen edits, marked by a hash stored in the Guid column. FazerTransposicao
 * copies saved rows into the hash area, and the Temp methods edit that area. FinalizarLiquidacao
 * then replaces each edited file's saved rows with its temporary rows and clears the hash. Totals,
 * assignor texts and bank data are read with raw SQL against the detail table that the layout key
 * selects in _layouts. The instance owns both repositories and releases them in Dispose.
 */
using ALROREN.Model;
using ALROREN.Model.Cedente;
using Dapper;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;

namespace EvraTix
{
    /// <summary>
    /// Datas de liquidação (pagamento ao cedente) dos arquivos de remessa. A tela edita uma cópia
    /// temporária (LiquidacaoArquivoTemp, marcada pelo hash da tela no Guid) que só substitui as
    /// liquidações do arquivo em FinalizarLiquidacao.
    /// </summary>
    public class LiquidacaoArquivoNegocio : IDisposable
    {
        private readonly Repositorio<LiquidacaoArquivo> _repositorio;
        private readonly Repositorio<LiquidacaoArquivoTemp> _repositorioTemp;
        /// <summary>
        /// The connection string is read once per instance, and each raw query opens its own
        /// connection with it.
        /// </summary>
        private readonly string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();

        /// <summary>
        /// Layout (Guid) → tabela de detalhe do arquivo, coluna do header, texto do cedente e valor
        /// pago na aquisição.
        /// </summary>
        private static readonly Dictionary<string, (string Tabela, string ColunaHeader, string Cedente, string Valor)> _layouts =
            new Dictionary<string, (string, string, string, string)>(StringComparer.OrdinalIgnoreCase)
            {
                { "71f94251-425f-4dce-b631-c695224001a4", ("ArquivoRemessaRalrotro", "IdHeaderRemessa", "Cedente", "ValorPresenteParcela") },
                { "2152abe2-11fe-4678-bf5f-dfac102f9a90", ("ArquivoCnab500RemessaRalrotro", "IdHeader", "Cedente", "ValorPresenteParcela") },
                { "0acc9999-bfa2-461c-9beb-9869a10bdb20", ("ArquivoCnab900Remessa", "IdHeader", "Cedente", "ValorPresenteParcela") },
                { "c1289278-8f7c-4b36-b16f-2f1db4e8bffc", ("ArquivoPadraoRecCessao", "IdHeader", "NomeCedente + ' ' + CpfCnpjCedente", "ValorAquisicao") },
                { "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1", ("ArquivoRemessaEvrilin", "IdHeader", "NomeCedente + ' ' + CpfCnpjCedente", "ValorAquisicao") },
                { "5f608b89-abb2-4b31-93ce-e860ad003e25", ("ArquivoRemessaSelveren", "IdHeaderRemessa", "NrInscCedente", "ValorPresenteParcela") },
                { "b9d0f69f-0dce-4189-97b2-e0832b8a9770", ("ArquivoRemessaGarretix", "IdHeader", "Cedente", "ValorEmprestimo") },
                { "f861f06f-82a9-416b-9757-50c4fea5d7b3", ("ArquivoRemessaNorrevia", "IdHeaderRemessa", "NomeCedente + ' ' + NumeroInscricaoCedente", "ValorPresenteTitulo") },
                { "a5b5bdb4-c614-443e-a736-3f483615e8a8", ("ArquivoRemessaNorrevia", "IdHeaderRemessa", "NomeCedente + ' ' + NumeroInscricaoCedente", "ValorPresenteTitulo") },
            };

        public LiquidacaoArquivoNegocio()
        {
            _repositorio = new Repositorio<LiquidacaoArquivo>();
            _repositorioTemp = new Repositorio<LiquidacaoArquivoTemp>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
            _repositorioTemp.Dispose();
        }

        public List<LiquidacaoArquivo> ListarPor(Expression<Func<LiquidacaoArquivo, bool>> predicate)
        {
            return _repositorio.Get(predicate).ToList();
        }

        /// <summary>
        /// Liquidações dos arquivos gravados na data, das duas carteiras informadas.
        /// </summary>
        public List<LiquidacaoArquivo> ListarPorIdCarteiraData(int idCarteira, DateTime data, int idCarteiraOrigem)
        {
            var inicio = data.Date;
            var fim = inicio.AddDays(1);
            // This filters on the recording date, not the settlement date, and accepts either
            // wallet. The day ends at the following midnight, which is excluded.
            return _repositorio.Get(x => (x.IdCarteira == idCarteira || x.IdCarteira == idCarteiraOrigem) && x.DataGravacao >= inicio && x.DataGravacao < fim)
                               .OrderBy(x => x.DataLiquidacao).ToList();
        }

        public List<LiquidacaoArquivo> ListarPorIdHeader(int idHeader, string origem, int idCarteira)
        {
            return _repositorio.Get(x => x.IdHeader == idHeader && x.Origem == origem && x.IdCarteira == idCarteira).ToList();
        }

        public void ExcluirPorIdHeader(int idHeader, string origem, int idCarteira)
        {
            _repositorio.Deletar(x => x.IdHeader == idHeader && x.Origem == origem && x.IdCarteira == idCarteira);
            _repositorio.Commit();
        }

        #region Temporário

        public List<LiquidacaoArquivoTemp> ListarPorIdHeaderTemp(int idHeader, string origem, string hashTemporario, int idCarteira)
        {
            // Guid.Parse throws on a hash that is not a Guid, before any query runs.
            var hash = Guid.Parse(hashTemporario);
            return _repositorioTemp.Get(x => x.IdHeader == idHeader && x.Origem == origem && x.Guid == hash && x.IdCarteira == idCarteira)
                                   .OrderBy(x => x.DataLiquidacao).ToList();
        }

        public List<LiquidacaoArquivoTemp> ListarPorIdHeaderTempSemHash(int idHeader, string origem, int idCarteira)
        {
            return _repositorioTemp.Get(x => x.IdHeader == idHeader && x.Origem == origem && x.IdCarteira == idCarteira).ToList();
        }

        public LiquidacaoArquivoTemp ListarPorIdTemp(int id)
        {
            return _repositorioTemp.First(x => x.Id == id);
        }

        /// <summary>
        /// Copia as liquidações gravadas do arquivo para a área temporária do hash.
        /// </summary>
        public void FazerTransposicao(int idHeader, string origem, string hashTemporario, int idCarteira)
        {
            var hash = Guid.Parse(hashTemporario);
            // Every copied row gets the same hash as its Guid, which is how a screen's edits are
            // grouped in the temporary area. Id is not copied.
            var temporarios = ListarPorIdHeader(idHeader, origem, idCarteira).Select(x => new LiquidacaoArquivoTemp
            {
                Guid = hash,
                IdHeader = x.IdHeader,
                Origem = x.Origem,
                IdCarteira = x.IdCarteira,
                DataGravacao = x.DataGravacao,
                DataLiquidacao = x.DataLiquidacao,
                Cedente = x.Cedente,
                Valor = x.Valor
            }).ToList();

            // When there is nothing to copy, there is no insert and no commit.
            if (!temporarios.Any()) return;

            _repositorioTemp.AdicionarLista(temporarios, false);
            _repositorioTemp.Commit();
        }

        public string CriarTemp(LiquidacaoArquivoTemp model)
        {
            // Errors are returned as text prefixed with the operation instead of being thrown. An
            // empty string means success.
            try
            {
                _repositorioTemp.Adicionar(model, false);
                _repositorioTemp.Commit();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return "Erro ao incluir a liquidação: " + ex.Message;
            }
        }

        public string AtualizarTemp(LiquidacaoArquivoTemp model)
        {
            try
            {
                _repositorioTemp.Atualizar(model);
                _repositorioTemp.Commit();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return "Erro ao alterar a liquidação: " + ex.Message;
            }
        }

        public string ExcluirTemp(int id)
        {
            try
            {
                _repositorioTemp.Deletar(x => x.Id == id);
                _repositorioTemp.Commit();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return "Erro ao excluir a liquidação: " + ex.Message;
            }
        }

        /// <summary>
        /// Descarta as cópias temporárias (de qualquer hash) do arquivo.
        /// </summary>
        public void ExcluirTemp(int idHeader, string origem)
        {
            // This ignores the hash and the wallet and clears every temporary copy of the file.
            _repositorioTemp.Deletar(x => x.IdHeader == idHeader && x.Origem == origem);
            _repositorioTemp.Commit();
        }

        /// <summary>
        /// Exclui as liquidações temporárias selecionadas (lista de Ids).
        /// </summary>
        public string ExcluirListaHeaders(List<string> ids)
        {
            try
            {
                // Blank entries are skipped and the others trimmed. A non-numeric entry makes
                // int.Parse throw during ToList, so the error text is returned before anything is
                // deleted.
                var lista = ids.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => int.Parse(x.Trim())).ToList();
                _repositorioTemp.Deletar(x => lista.Contains(x.Id));
                _repositorioTemp.Commit();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return "Erro ao excluir as liquidações: " + ex.Message;
            }
        }

        /// <summary>
        /// Substitui as liquidações gravadas de cada arquivo editado sob o hash pelas temporárias e
        /// limpa a área temporária do hash.
        /// </summary>
        public string FinalizarLiquidacao(string hashTemporario)
        {
            try
            {
                var hash = Guid.Parse(hashTemporario);
                // The rows of every file edited under this hash are loaded at once.
                var temporarios = _repositorioTemp.Get(x => x.Guid == hash).ToList();

                // Grouping by header, origin and wallet lets one call finish several files. Each
                // file's saved rows are deleted and then re-added from its temporary rows with new
                // Guids.
                foreach (var arquivo in temporarios.GroupBy(x => new { x.IdHeader, x.Origem, x.IdCarteira }))
                {
                    _repositorio.Deletar(x => x.IdHeader == arquivo.Key.IdHeader && x.Origem == arquivo.Key.Origem && x.IdCarteira == arquivo.Key.IdCarteira);
                    _repositorio.AdicionarLista(arquivo.Select(x => new LiquidacaoArquivo
                    {
                        Guid = Guid.NewGuid(),
                        IdHeader = x.IdHeader,
                        Origem = x.Origem,
                        IdCarteira = x.IdCarteira,
                        DataGravacao = x.DataGravacao,
                        DataLiquidacao = x.DataLiquidacao,
                        Cedente = x.Cedente,
                        Valor = x.Valor
                    }).ToList(), true);
                }
                // One commit covers all files. The temporary rows are deleted only after it, so a
                // failed commit returns the error and leaves the edits in place.
                _repositorio.Commit();

                _repositorioTemp.Deletar(x => x.Guid == hash);
                _repositorioTemp.Commit();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return "Erro ao salvar as liquidações: " + ex.Message;
            }
        }

        #endregion

        /// <summary>
        /// Valor pago na aquisição dos títulos do arquivo (0 para layout sem tabela conhecida).
        /// </summary>
        public decimal ConsultaTotal(int idHeader, string origem)
        {
            // A null or unknown origin returns 0 without querying.
            if (origem == null || !_layouts.TryGetValue(origem, out var layout)) return 0;

            using (var conn = new SqlConnection(connStr))
            {
                // For the layout whose table is ArquivoPadraoRecCessao, this yields "select
                // sum(ValorAquisicao) from ArquivoPadraoRecCessao where IdHeader = @idHeader".
                // idHeader is passed as a parameter.
                var query = $"select sum({layout.Valor}) from {layout.Tabela} where {layout.ColunaHeader} = @idHeader";
                // A sum over no rows is NULL; it is read as decimal? and becomes 0.
                return conn.ExecuteScalar<decimal?>(query, new { idHeader }) ?? 0;
            }
        }

        /// <summary>
        /// Os cedentes (texto do arquivo, com nome e CNPJ) dos títulos do arquivo.
        /// </summary>
        public List<string> ConsultaCedentes(int idHeader, string origem)
        {
            // A null or unknown origin gives an empty list without querying.
            if (origem == null || !_layouts.TryGetValue(origem, out var layout)) return new List<string>();

            using (var conn = new SqlConnection(connStr))
            {
                var query = $"select distinct {layout.Cedente} from {layout.Tabela} where {layout.ColunaHeader} = @idHeader and {layout.Cedente} is not null";
                // Trimming can make distinct SQL values equal, so Distinct runs again afterwards:
                // " ACME 123" and "ACME 123" collapse into one. Empty texts are dropped and the
                // list is sorted.
                return conn.Query<string>(query, new { idHeader }).Select(x => x.Trim()).Where(x => x != "").Distinct().OrderBy(x => x).ToList();
            }
        }

        /// <summary>
        /// Conta principal do cedente cujo CNPJ aparece no texto do cedente:
        /// "Banco: X Agência: Y Conta: Z" (vazio quando não há cadastro).
        /// </summary>
        public string ConsultaDadosBancariosCedente(int idHeader, string origem, string cedente)
        {
            // A blank assignor text returns empty without touching the database.
            if (string.IsNullOrWhiteSpace(cedente)) return string.Empty;

            using (var repCedente = new Repositorio<CedenteModel>())
            using (var repConta = new Repositorio<ContaBancariaCedenteModel>())
            {
                // All assignors are loaded and scanned in memory. The stored CpfCnpj, with dots,
                // slashes and hyphens removed, must appear inside the text, so
                // "12.345.678/0001-90" matches "ACME 12345678000190". The first match wins.
                var cadastro = repCedente.GetTodos().ToList()
                    .FirstOrDefault(x => !string.IsNullOrEmpty(x.CpfCnpj) && cedente.Contains(x.CpfCnpj.Replace(".", "").Replace("/", "").Replace("-", "")));
                if (cadastro == null) return string.Empty;

                var contas = repConta.Get(x => x.CedenteId == cadastro.Guid).ToList();
                // The main account is preferred; otherwise the first account returned is used.
                var conta = contas.FirstOrDefault(x => x.ContaPrincipal) ?? contas.FirstOrDefault();
                return conta == null ? string.Empty : $"Banco: {conta.Banco} Agência: {conta.Agencia} Conta: {conta.NumeroConta}";
            }
        }
    }
}
