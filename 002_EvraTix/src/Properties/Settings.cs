using AtlasRec.Negocio.Helpers;

namespace EvraTix.Properties
{
    /// <summary>
    /// Configurações da biblioteca: a URL do serviço SOAP da AutBank (wsAuthBank), lida da appSetting
    /// de mesmo nome.
    /// </summary>
    public sealed class Settings
    {
        private static readonly Settings defaultInstance = new Settings();

        public static Settings Default => defaultInstance;

        public string CA_Negocio_wsAuthBank_IB_ServicesLTService => AppSettingsProvider.Get("CA_Negocio_wsAuthBank_IB_ServicesLTService");
    }
}
