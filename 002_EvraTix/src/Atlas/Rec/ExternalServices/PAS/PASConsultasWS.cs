using ALROREN.Model.IntegracaoPAS;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Atlas.Rec.ExternalServices.PAS
{
    /// <summary>
    /// Cliente das consultas do PAS. URL base no appSetting "PASUrl"; usuário e senha em
    /// autenticação básica.
    /// </summary>
    public class PASConsultasWS
    {
        private readonly string _url = ServicoHttp.UrlConfigurada("PASUrl");
        private readonly string _usuario;
        private readonly string _senha;

        public PASConsultasWS(string usuario, string senha)
        {
            _usuario = usuario;
            _senha = senha;
        }

        /// <summary>
        /// Rentabilidade nominal do fundo e do índice na data base. Uma resposta de erro lança
        /// exceção com o conteúdo recebido.
        /// </summary>
        public IEnumerable<DadosResultadoNominalRealIndiceDTO> SendAPIBuscaListaResultadoNominalRealIndice(DateTime dataBase, int idCarteira, string idIndice)
        {
            var retorno = ServicoHttp.Enviar(_url, Method.GET, "consultas/resultadonominalrealindice", null, null, new Dictionary<string, string>
            {
                { "dataBase", dataBase.ToString("yyyy-MM-dd") }, { "idCarteira", idCarteira.ToString() }, { "idIndice", idIndice }
            }, _usuario, _senha);

            if (!retorno.IsSuccessCreated)
                throw new Exception("Erro na consulta de rentabilidade do PAS: " + retorno.Content);

            return JsonConvert.DeserializeObject<List<DadosResultadoNominalRealIndiceDTO>>(retorno.Content);
        }
    }
}
