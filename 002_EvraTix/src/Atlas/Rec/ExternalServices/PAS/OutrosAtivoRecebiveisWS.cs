using ALROREN.Model;
using ALROREN.Model.IntegracaoPAS;
using RestSharp;

namespace Atlas.Rec.ExternalServices.PAS
{
    /// <summary>
    /// Cliente do serviço de outros ativos (recebíveis) do PAS. URL base no appSetting "PASUrl";
    /// usuário e senha vão em autenticação básica. O conteúdo devolvido é um RetornoPASWS.
    /// </summary>
    public class OutrosAtivoRecebiveisWS
    {
        private readonly string _url = ServicoHttp.UrlConfigurada("PASUrl");
        private readonly string _usuario;
        private readonly string _senha;

        public OutrosAtivoRecebiveisWS(string usuario, string senha)
        {
            _usuario = usuario;
            _senha = senha;
        }

        public RetornoWS SendAPIImportaMovRecebiveis(MovimentoRecebiveisModel movimento)
        {
            return ServicoHttp.Enviar(_url, Method.POST, "outrosativos/movimentos", movimento, usuario: _usuario, senha: _senha);
        }

        public RetornoWS SendAPIInsereMTMManual(InsereMTMManualModel mtm)
        {
            return ServicoHttp.Enviar(_url, Method.POST, "outrosativos/mtm", mtm, usuario: _usuario, senha: _senha);
        }
    }
}
