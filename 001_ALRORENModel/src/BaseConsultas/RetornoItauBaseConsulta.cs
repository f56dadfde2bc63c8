/*
 * Bundles two ConsultaHeader values, typed to RetornoItauConsulta and RetornoItauTipoUConsulta,
 * without deriving from BaseConsulta.
 */
namespace ALROREN.Model.BaseConsultas
{
    public class RetornoItauBaseConsulta
    {
        public ConsultaHeader<RetornoItauConsulta> DadosDetalhes { get; set; }
        public ConsultaHeader<RetornoItauTipoUConsulta> DadosDetalhesTipoU { get; set; }
    }
}
