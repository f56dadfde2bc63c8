using ALROREN.Model;
using ALROREN.Model.ImportacaoXmlAnbima;
using RestSharp;
using System.Collections.Generic;

namespace Atlas.Rec.ExternalServices.PAS
{
    /// <summary>
    /// Cliente do barramento do REC (sessão, layouts, domínios SAT, valores de configuração e
    /// importação de XML ANBIMA). URL base no appSetting "BarramentoUrl".
    /// </summary>
    public class BarramentoService
    {
        private readonly string _url = ServicoHttp.UrlConfigurada("BarramentoUrl");

        /// <summary>Conteúdo: {"token": "..."}.</summary>
        public RetornoWS CreateSession(string usuario, string senha)
        {
            return ServicoHttp.Enviar(_url, Method.POST, "sessao", new { usuario, senha });
        }

        /// <summary>Configurações de layout liberadas para o cliente (lista de RecConfigLayoutArquivo).</summary>
        public RetornoWS GetConfigLayouts(string guidCliente, string token)
        {
            return ServicoHttp.Enviar(_url, Method.GET, "configlayouts", null, token, new Dictionary<string, string> { { "guidCliente", guidCliente } });
        }

        /// <summary>Todas as configurações de layout cadastradas.</summary>
        public RetornoWS GetConfigLayoutsTodos(string guidCliente, string token)
        {
            return ServicoHttp.Enviar(_url, Method.GET, "configlayouts/todos", null, token, new Dictionary<string, string> { { "guidCliente", guidCliente } });
        }

        /// <summary>Um layout (LayoutRec): a configuração e os campos.</summary>
        public RetornoWS GetLayout(string guidCliente, string guidLayout, string token)
        {
            return ServicoHttp.Enviar(_url, Method.GET, "layouts/" + guidLayout, null, token, new Dictionary<string, string> { { "guidCliente", guidCliente } });
        }

        /// <summary>Domínios de modalidade de operação (lista de SATDominio).</summary>
        public RetornoWS GetModalidadeOperacao(string token)
        {
            return ServicoHttp.Enviar(_url, Method.GET, "satdominio/modalidadeoperacao", null, token);
        }

        /// <summary>Domínios genéricos, sem tipo de arquivo (lista de SATDominio).</summary>
        public RetornoWS GetSatDominio(string token)
        {
            return ServicoHttp.Enviar(_url, Method.GET, "satdominio/genericos", null, token);
        }

        /// <summary>
        /// Com nomeCampo e valorOrigem: a tradução (um SATDominio); sem eles: a tabela do tipo de
        /// arquivo (lista de SATDominio).
        /// </summary>
        public RetornoWS GetSatDominio(string tipoArquivo, string nomeCampo, string valorOrigem, string token)
        {
            return ServicoHttp.Enviar(_url, Method.GET, "satdominio", null, token, new Dictionary<string, string>
            {
                { "tipoArquivo", tipoArquivo }, { "nomeCampo", nomeCampo }, { "valorOrigem", valorOrigem }
            });
        }

        /// <summary>Valor de uma chave de configuração (texto JSON).</summary>
        public RetornoWS GetValor(string chave, string token)
        {
            return ServicoHttp.Enviar(_url, Method.GET, "valores/" + chave, null, token);
        }

        /// <summary>Ativos da posição ANBIMA importada do fundo na data, pelo método pedido.</summary>
        public RetornoWS SendConsultaConsolidadoAnbima(FilterAnbimaRequestDTO filtro, string metodo)
        {
            return ServicoHttp.Enviar(_url, Method.POST, "anbima/consulta/" + metodo, filtro);
        }

        public RetornoWS SendImportacaoXml(ImportacaoAnbimaRequestDTO request)
        {
            return ServicoHttp.Enviar(_url, Method.POST, "anbima/importacao", request);
        }
    }
}
