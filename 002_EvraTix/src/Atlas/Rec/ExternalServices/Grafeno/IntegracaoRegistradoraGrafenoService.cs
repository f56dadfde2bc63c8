using ALROREN.Model;
using ALROREN.Model.API.Integracao.Grafeno.Requests.Conciliacao;
using ALROREN.Model.API.Integracao.Grafeno.Requests.Duplicatas;
using ALROREN.Model.API.Integracao.Grafeno.Responses.Duplicatas;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Atlas.Rec.ExternalServices.Grafeno
{
    /// <summary>
    /// Cliente da registradora Grafeno (duplicatas e conciliação). URL base no appSetting
    /// "GrafenoUrl". As respostas voltam em RetornoWS para o chamador ler.
    /// </summary>
    public class IntegracaoRegistradoraGrafenoService
    {
        private readonly string _url = ServicoHttp.UrlConfigurada("GrafenoUrl");

        /// <summary>Registra um lote de duplicatas; o conteúdo traz data.attributes.batch_id.</summary>
        public RetornoWS EnviarDuplicata(DuplicataTradeBillRequestGrafeno duplicatas)
        {
            return ServicoHttp.Enviar(_url, Method.POST, "trade_bills/batches", duplicatas);
        }

        /// <summary>Itens de um lote enviado (resources.data).</summary>
        public RetornoWS BuscarDetalhesRemessa(string idLote)
        {
            return ServicoHttp.Enviar(_url, Method.GET, $"trade_bills/batches/{idLote}/resources");
        }

        /// <summary>Uma duplicata registrada, pelo id do ativo.</summary>
        public RetornoWS BuscarDetalhesDuplicata(string assetId)
        {
            return ServicoHttp.Enviar(_url, Method.GET, $"trade_bills/{assetId}");
        }

        /// <summary>Atualiza saldo devedor ou finaliza duplicatas em lote.</summary>
        public RetornoWS AtualizarDuplicata(DuplicataUpdateBatchRequestGrafeno atualizacao)
        {
            return ServicoHttp.Enviar(_url, Method.POST, "trade_bills/updates", atualizacao);
        }

        /// <summary>Conciliações da data, a mais recente primeiro.</summary>
        public RetornoWS BuscarConciliacao(DateTime data)
        {
            return ServicoHttp.Enviar(_url, Method.GET, "conciliations", null, null, new Dictionary<string, string> { { "date", data.ToString("yyyy-MM-dd") } });
        }

        /// <summary>Duplicatas de uma conciliação.</summary>
        public RetornoWS BuscarConciliacaoDetalhes(string idConciliacao)
        {
            return ServicoHttp.Enviar(_url, Method.GET, $"conciliations/{idConciliacao}/resources");
        }

        public RetornoWS FinalizarConciliacao(FinalizacaoConciliacaoRequestGrafeno finalizacao, string idConciliacao)
        {
            return ServicoHttp.Enviar(_url, Method.POST, $"conciliations/{idConciliacao}/finalize", finalizacao);
        }
    }
}
