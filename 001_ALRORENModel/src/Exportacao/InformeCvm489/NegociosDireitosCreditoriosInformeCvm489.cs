/*
 * Holds a fixed grid of string values for five groups, declared in the order E, D, C, B, A. Each
 * group repeats the same eleven slots: a quantity and a value for each of Aquisicao, Cedente,
 * Prestadores, Terceiros and Total, plus a single ValorContabil. Every slot is text, so counts and
 * amounts arrive already formatted and no arithmetic happens here. There are no serialization
 * attributes, so the property names are the only link to any output layout.
 */
namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// Five groups of eleven make fifty-five properties. The Total pair is stored, not summed from
    /// the other four pairs, so a group with Aquisicao 2 and Cedente 3 still shows whatever its
    /// QtdTotal was set to.
    /// </summary>
    public class NegociosDireitosCreditoriosInformeCvm489
    {
        public string NegocioEQtdAquisicao { get; set; }
        public string NegocioEValorAquisicao { get; set; }
        public string NegocioEQtdCedente { get; set; }
        public string NegocioEValorCedente { get; set; }
        public string NegocioEQtdPrestadores { get; set; }
        public string NegocioEValorPrestadores { get; set; }
        public string NegocioEQtdTerceiros { get; set; }
        public string NegocioEValorTerceiros { get; set; }
        public string NegocioEQtdTotal { get; set; }
        public string NegocioEValorTotal { get; set; }
        /// <summary>
        /// ValorContabil closes each group and has no Qtd counterpart, which makes it the only slot
        /// outside the quantity and value pairing.
        /// </summary>
        public string NegocioEValorContabil { get; set; }

        public string NegocioDQtdAquisicao { get; set; }
        public string NegocioDValorAquisicao { get; set; }
        public string NegocioDQtdCedente { get; set; }
        public string NegocioDValorCedente { get; set; }
        public string NegocioDQtdPrestadores { get; set; }
        public string NegocioDValorPrestadores { get; set; }
        public string NegocioDQtdTerceiros { get; set; }
        public string NegocioDValorTerceiros { get; set; }
        public string NegocioDQtdTotal { get; set; }
        public string NegocioDValorTotal { get; set; }
        public string NegocioDValorContabil { get; set; }

        public string NegocioCQtdAquisicao { get; set; }
        public string NegocioCValorAquisicao { get; set; }
        public string NegocioCQtdCedente { get; set; }
        public string NegocioCValorCedente { get; set; }
        public string NegocioCQtdPrestadores { get; set; }
        public string NegocioCValorPrestadores { get; set; }
        public string NegocioCQtdTerceiros { get; set; }
        public string NegocioCValorTerceiros { get; set; }
        public string NegocioCQtdTotal { get; set; }
        public string NegocioCValorTotal { get; set; }
        public string NegocioCValorContabil { get; set; }

        public string NegocioBQtdAquisicao { get; set; }
        public string NegocioBValorAquisicao { get; set; }
        public string NegocioBQtdCedente { get; set; }
        public string NegocioBValorCedente { get; set; }
        public string NegocioBQtdPrestadores { get; set; }
        public string NegocioBValorPrestadores { get; set; }
        public string NegocioBQtdTerceiros { get; set; }
        public string NegocioBValorTerceiros { get; set; }
        public string NegocioBQtdTotal { get; set; }
        public string NegocioBValorTotal { get; set; }
        public string NegocioBValorContabil { get; set; }

        public string NegocioAQtdAquisicao { get; set; }
        public string NegocioAValorAquisicao { get; set; }
        public string NegocioAQtdCedente { get; set; }
        public string NegocioAValorCedente { get; set; }
        public string NegocioAQtdPrestadores { get; set; }
        public string NegocioAValorPrestadores { get; set; }
        public string NegocioAQtdTerceiros { get; set; }
        public string NegocioAValorTerceiros { get; set; }
        public string NegocioAQtdTotal { get; set; }
        public string NegocioAValorTotal { get; set; }
        public string NegocioAValorContabil { get; set; }
    }
}
