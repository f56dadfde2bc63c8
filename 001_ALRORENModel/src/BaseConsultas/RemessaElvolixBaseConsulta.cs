namespace ALROREN.Model.BaseConsultas
{
    /// <summary>
    /// Groups the query results for one Elvolix file by detail record kind. Each header wraps its
    /// own row type, and a property may be left null when that kind wasn't loaded.
    /// </summary>
    public class RemessaElvolixBaseConsulta
    {
        /// <summary>
        /// Plain detail rows; the Q, R and S kinds each have their own row model below.
        /// </summary>
        public ConsultaHeader<RemessaElvolixConsulta> DadosDetalhes { get; set; }

        public ConsultaHeader<RemessaElvolixTipoQConsulta> DadosDetalhesTipoQ { get; set; }

        public ConsultaHeader<RemessaElvolixTipoRConsulta> DadosDetalhesTipoR { get; set; }

        public ConsultaHeader<RemessaElvolixTipoSConsulta> DadosDetalhesTipoS { get; set; }
    }
}
