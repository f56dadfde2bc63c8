/*
 * Collects the data for the BC 3040 export and checks that generation can start.
 * ValidarConfiguracoesIniciais fills the shared PDD-range and configuration fields and verifies
 * that every title type in the position has a De Para mapping, throwing if not.
 * ConsultarDadosProcessamento runs four client queries for the portfolio, base date and originator
 * held in fields, and MontarListaClientes merges their results into _listaClientes and
 * _listaClientesUnica. The InfoBaseBC3040 helpers clear all rows for a portfolio and base date, or
 * insert one row per call.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using EvraTix.Dados;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace EvraTix
{
    public partial class ExportarBc3040Negocio : IDisposable
    {
        #region Funções Fase 0. Variáveis globais, conexão com banco, consulta de dados para o relatório

        #region Funções Fase 0.0 Estrutura do relatório em excel

        /// <summary>
        /// Each of the four result lists is reduced by ProcessarDados with a selector that picks
        /// the CPF/CNPJ field for that list, sacado or cedente; the method returns nothing and
        /// overwrites both client-list fields on every call.
        /// </summary>
        private void MontarListaClientes(DadosConsultados dadosConsultados)
        {
            // Usa LINQ para unir os resultados e remover duplicatas
            var cpfCnpjSacados = ProcessarDados(dadosConsultados.DadosSacados, item => item.CpfCnpjSacado);
            var cpfCnpjCedentes = ProcessarDados(dadosConsultados.DadosCedentes, item => item.CpfCnpjCedente);
            var cpfCnpjSacadosMov = ProcessarDados(dadosConsultados.DadosSacadosMov, item => item.CpfCnpjSacado);
            var cpfCnpjCedentesMov = ProcessarDados(dadosConsultados.DadosCedenteMov, item => item.CpfCnpjCedente);

            // Union keeps the first occurrence, so entries appear in the order sacados, cedentes,
            // sacados in movement, cedentes in movement.
            _listaClientes = cpfCnpjSacados.Union(cpfCnpjCedentes).ToList();
            _listaClientes = _listaClientes.Union(cpfCnpjSacadosMov).ToList();
            _listaClientes = _listaClientes.Union(cpfCnpjCedentesMov).ToList();
            // Only tronco and tipoCli are carried over, so Distinct removes entries that repeat
            // these two values as judged by ListaClienteUnica's equality.
            _listaClientesUnica = _listaClientes.Select(x => new ListaClienteUnica { tronco = x.tronco, tipoCli = x.tipoCli }).Distinct().ToList();
        }

        private DadosConsultados ConsultarDadosProcessamento()
        {
            // _carteira must already be loaded because its Originador is read here, and a null
            // Originador becomes 0 through GetValueOrDefault.
            var dadosSacados = ConsultaDadosCnpjSacados(_idCarteira, _dataBase, _carteira.Originador.GetValueOrDefault());
            var dadosCedentes = ConsultaDadosCnpjCedentes(_idCarteira, _dataBase, _carteira.Originador.GetValueOrDefault());
            var dadosSacadosMov = ConsultaDadosCnpjSacadosMov(_idCarteira, _dataBase, _carteira.Originador.GetValueOrDefault());
            var dadosCedentesMov = ConsultaDadosCnpjCedentesMov(_idCarteira, _dataBase, _carteira.Originador.GetValueOrDefault());
            return new DadosConsultados
            {
                DadosSacados = dadosSacados,
                DadosCedentes = dadosCedentes,
                DadosSacadosMov = dadosSacadosMov,
                DadosCedenteMov = dadosCedentesMov
            };
        }

        #endregion Funções Fase 0.0 Estrutura do relatório em excel

        #region Funções Fase 0.1 Validar se tem impedimentos para gerar o relatório a partir da carteira em questão/ Versao de layout antiga impede a geração

        private List<DeParaTipoTitulo> ValidarConfiguracoesIniciais()
        {
            // The PDD ranges are stored in a field as a side effect of validation, not returned.
            _faixaPDDModel = new FaixaPDDNegocio().ListarFaixasPorCarteira(_idCarteira);
            _dadosConfiguracoes = ConsultaConfiguracoes();
            if (_dadosConfiguracoes == null)
                throw new Exception($"Preencha os dados das configurações da geração do BC 3040.");
            // Extrair todos os tipos de títulos da lista de consulta

            var tiposTitulosNaBase = new PosicaoNegocio().ConsultarTiposTitulos(_idCarteira, _dataBase).Where(a => a.ModalidadeOperacao == null).Select(x => x.TipoTitulo).ToList();

            // Buscar o De-Para do tipo de título na lista de exceção
            
            var deParaTipoTitulos = ConsultadeParaTipoTitulos().ToList();

            //Validação dos de paras
            if (tiposTitulosNaBase.Any() && (!deParaTipoTitulos.Any() || !ValidarTitulosComDePara(tiposTitulosNaBase, deParaTipoTitulos)))
                throw new Exception("Títulos sem cadastro 'De Para 3040'.");

            return deParaTipoTitulos;

        }

        private bool ValidarTitulosComDePara(List<string> tiposTitulos, List<DeParaTipoTitulo> deParaTipoTitulos)
        {
            // De Para entries go through TrimCompleto and ToUpper, but position types only through
            // ToUpper, so "dup" in the position matches a mapping stored as "DUP ".
            var titulosDepara = deParaTipoTitulos.Select(x => x.TipoTitulo.TrimCompleto().ToUpper()).ToList();

            var titulosNaoEncontrados = tiposTitulos
                .Where(titulo => !titulosDepara.Contains(titulo.ToUpper())).ToList();

            if (titulosNaoEncontrados.Any())
            {
                // For example, missing types A and B give "Títulos sem cadastro 'De Para 3040': A;
                // B".
                var titulosConcatenados = string.Join("; ", titulosNaoEncontrados);
                throw new Exception("Títulos sem cadastro 'De Para 3040': " + titulosConcatenados);
            }

            return true; // Todos os títulos foram validados com sucesso
        }

        private CarteiraModel ObterCarteira(int idCarteira)
        {
            return new CarteiraNegocio().GetCarteiraById(idCarteira);
        }

        private void ProcessarTipoCli(IEnumerable<dynamic> itens, Func<string, bool> validarCpf)
        {
            foreach (var item in itens)
            {
                // The dynamic items are resolved at runtime, so each item needs writable TipoCli
                // and TroncoCNPJ members. A CPF gets 1 and keeps the whole document as its trunk.
                // Anything else gets 2 and keeps the first eight characters, so "12345678000190"
                // becomes "12345678", and Substring throws on a value shorter than eight.
                item.TipoCli = (validarCpf(item.CpfCnpj)) ? 1 : 2;
                item.TroncoCNPJ = (item.TipoCli == 2) ? item.CpfCnpj.Substring(0, 8) : item.CpfCnpj;
            }
        }

        #endregion Funções Fase 0.1 Validar se tem impedimentos para gerar o relatório a partir da carteira em questão/ Versao de layout antiga impede a geração

        #region Funções Fase 0.2 Limpa informações de NP for a do Base
        private void DeleteInfoBaseBC3040(int idCart, DateTime dtBase)
        {
            using (var dao = new SATDao(connStr))
            {
                // Removes every row for this portfolio and base date, with the date written as
                // yyyyMMdd to match what GravarInfoBaseBC3040 stores.
                string cmdText = $" Delete from InfoBaseBC3040 where IdCarteira = {idCart.ToString()} and DtBase = '{dtBase.ToString("yyyyMMdd")}'";
                dao.Executar(cmdText, connStr);
            }
        }
        private void GravarInfoBaseBC3040(int idCart, DateTime dtBase, string tag, string modal, string ipoc, string cli, decimal vn, decimal vp, decimal pdd, string infoComp)
        {
            string cmdText = " insert into InfoBaseBC3040 " +
                " (IdCarteira, DtBase, TipoInfo, Modalidade, Contrato, Cliente, ValorNominal, ValorPresente, Provisao, InfoComplementar) " +
                " Values (@IdCarteira, @DtBase, @TipoInfo, @Modalidade, @Contrato, @Cliente, @ValorNominal, @ValorPresente, @Provisao, @InfoComplementar)";
            using (var conexao = new SqlConnection(connStr))
            using (var comando = new SqlCommand(cmdText, conexao))
            {
                // Null string arguments are stored as empty strings. Decimals and the id go in as
                // given, and DtBase is sent as a yyyyMMdd string.
                comando.Parameters.AddWithValue("@IdCarteira", idCart);
                comando.Parameters.AddWithValue("@DtBase", dtBase.ToString("yyyyMMdd"));
                comando.Parameters.AddWithValue("@TipoInfo", tag ?? string.Empty);
                comando.Parameters.AddWithValue("@Modalidade", modal ?? string.Empty);
                comando.Parameters.AddWithValue("@Contrato", ipoc ?? string.Empty);
                comando.Parameters.AddWithValue("@Cliente", cli ?? string.Empty);
                comando.Parameters.AddWithValue("@ValorNominal", vn);
                comando.Parameters.AddWithValue("@ValorPresente", vp);
                comando.Parameters.AddWithValue("@Provisao", pdd);
                comando.Parameters.AddWithValue("@InfoComplementar", infoComp ?? string.Empty);
                // The connection is opened only just before the insert, and both using blocks
                // dispose the command and the connection even if the insert throws.
                conexao.Open();
                comando.ExecuteNonQuery();
            }
        }
        #endregion Funções Fase 0.2 Limpa informações de NP for a do Base

        #region Funções Fase 0.3 Método para consulta das configurações

        /// <summary>
        /// The returned configuration may be null, and ValidarConfiguracoesIniciais turns that into
        /// an exception.
        /// </summary>
        private ConfiguracaoInforme3040 ConsultaConfiguracoes()
        {
            var negocio = new ConfiguracaoInforme3040Negocio();
            return negocio.ListaConfiguracao();
        }

        #endregion Funções Fase 0.3 Método para consulta das configurações

        #region Funções Fase 0.4 Método para consulta dos dados vindo do bc

        private IEnumerable<DadosRecCalculadoModel> ConsultaDadosRecCalculado(int idCarteira, DateTime dataBase, int originador)
        {
            var posicaoNegocio = new PosicaoNegocio();
            var dataConsultar = new FiltroDadosCalculadosModel { IdCarteira = idCarteira, Data = dataBase, Originador = originador };
            // The filter combines portfolio, base date and originator, and the calculated position
            // is requested with 0 as the second argument.
            return posicaoNegocio.ConsultarPosicaoCalculada3040(dataConsultar, 0);
        }

        private IEnumerable<DadosRecCalculadoModel> ConsultaDadosRecCalculadoBaixados(int idCarteira, DateTime dataBase, int originador)
        {
            var posicaoNegocio = new PosicaoNegocio();
            var dataConsultar = new FiltroDadosCalculadosModel { IdCarteira = idCarteira, Data = dataBase, Originador = originador };
            // This uses the same filter as ConsultaDadosRecCalculado but queries the calculated
            // movement instead of the position.
            return posicaoNegocio.ConsultarMovimentoCalculada3040(dataConsultar, 0);
        }
        #endregion Funções Fase 0.4 Método para consulta dos dados vindo do bc
        #endregion Funções Fase 0. Variáveis globais, conexão com banco, consulta de dados para o relatório

    }
}
