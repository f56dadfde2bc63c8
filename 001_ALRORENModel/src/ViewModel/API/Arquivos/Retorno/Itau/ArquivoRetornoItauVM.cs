/*
 * Holds one Itau return detail record as settable properties without behavior. Guid and IdCarteira
 * are the only typed members, and every other value, including the amounts and DataVencimento, is
 * stored as a string. The class also carries four exclusion fields at the end next to the record's
 * own fields.
 */
using System;

namespace ALROREN.Model.ViewModel.API.Arquivos.Retorno.Itau
{
    public class ArquivoRetornoItauVM
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public string CodigoBanco { get; set; }
        public string CodigoLote { get; set; }
        public string TipoRegistro { get; set; }
        public string NumeroRegistro { get; set; }
        public string Segmento { get; set; }
        public string BoletoDDA { get; set; }
        public string CodigoOcorrencia { get; set; }
        public string Zeros { get; set; }
        public string Agencia { get; set; }
        public string Zeros2 { get; set; }
        public string Conta { get; set; }
        public string Zeros3 { get; set; }
        /// <summary>
        /// Dac, Dac2 and Dac3 are separate properties, each placed next to the value it
        /// accompanies: Conta, NossoNumero and AgenciaCobradora.
        /// </summary>
        public string Dac { get; set; }
        public string NumeroCarteira { get; set; }
        public string NossoNumero { get; set; }
        public string Dac2 { get; set; }
        public string Brancos { get; set; }
        public string Zeros4 { get; set; }
        public string SeuNumero { get; set; }
        public string Brancos2 { get; set; }
        public string DataVencimento { get; set; }
        public string ValorTitulo { get; set; }
        public string Zeros5 { get; set; }
        public string AgenciaCobradora { get; set; }
        public string Dac3 { get; set; }
        public string UsoEmpresa { get; set; }
        public string Zeros6 { get; set; }
        public string CodigoInscricao { get; set; }
        public string InscricaoNumero { get; set; }
        public string NomePagador { get; set; }
        public string Brancos3 { get; set; }
        public string Zeros7 { get; set; }
        public string TarifasCustas { get; set; }
        public string Erros { get; set; }
        public string CodigoLiquidacao { get; set; }
        public string Brancos4 { get; set; }
        /// <summary>
        /// DataExclusao, UsuarioExclusao, JustificativaExclusao and StatusExclusao are all plain
        /// strings, so no date type or status set is enforced here.
        /// </summary>
        public string DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
    }
}
