using ALROREN.Model;
using ALROREN.Model.Integracao;
using Atlas.Rec.Utils.Enums;
using RestSharp;

namespace Atlas.Rec.ExternalServices.PelaInternet
{
    /// <summary>
    /// Cliente do envio de remessas às certificadoras (AssinePelaInternet, QCertifica,
    /// QCertificaId, CRDC, FinanBlue, Ralrotro …). URL base no appSetting "CertificadoraUrl";
    /// o recurso leva o código da certificadora (o enum tem nomes repetidos para o mesmo valor).
    /// </summary>
    public class IntegracaoCertificadoraService
    {
        private readonly string _url = ServicoHttp.UrlConfigurada("CertificadoraUrl");
        private readonly int _certificadora;

        public IntegracaoCertificadoraService(Certificadora certificadora)
        {
            _certificadora = (int)certificadora;
        }

        /// <summary>
        /// Envia os dados da remessa e, quando houver, os dados CRDC que a acompanham. O conteúdo
        /// devolvido segue o formato de cada certificadora.
        /// </summary>
        public RetornoWS SendDadosPost(object dados, CRDCModel dadosCRDC)
        {
            return ServicoHttp.Enviar(_url, Method.POST, $"certificadoras/{_certificadora}/remessas", new { remessa = dados, crdc = dadosCRDC });
        }
    }
}
