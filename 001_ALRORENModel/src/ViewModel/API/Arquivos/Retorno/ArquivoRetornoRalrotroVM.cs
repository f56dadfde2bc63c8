/*
 * Holds one return-file detail record as a flat bag of settable properties with no behavior. Only
 * Guid, IdRegistro and IdCarteira are typed, and every other field is a string, including the
 * dates and monetary amounts. Any arithmetic or date comparison on those fields needs an explicit
 * conversion first.
 */
using System;

namespace ALROREN.Model.ViewModel.API.Arquivos.Retorno
{
    public class ArquivoRetornoRalrotroVM
    {
        public Guid Guid { get; set; }
        public int IdRegistro { get; set; }
        public int IdCarteira { get; set; }
        public string TipoInscricaoEmpresa { get; set; }
        public string NumeroInscricaoEmpresa { get; set; }
        /// <summary>
        /// Zero and Zero2, like Brancos and Brancos2 below, are separate properties, and the
        /// numeric suffix is the only thing that tells apart fields that share a base name.
        /// </summary>
        public string Zero { get; set; }
        public string IdentificacaoEmpresaCedenteBanco { get; set; }
        public string NumeroControleParticipante { get; set; }
        public string Zero2 { get; set; }
        public string IdentificacaoTituloBanco { get; set; }
        public string UsoBanco { get; set; }
        public string UsoBanco2 { get; set; }
        public string IndicadorRateio { get; set; }
        public string Carteira { get; set; }
        public string IdentificacaoOcorrencia { get; set; }
        public string DataOcorrencia { get; set; }
        public string NumeroDocumento { get; set; }
        public string IdentificacaoTitulo { get; set; }
        public string DataVencimento { get; set; }
        /// <summary>
        /// ValorTitulo and the other monetary fields down to OutrosCreditos are strings, so an
        /// empty or malformed value is accepted here without complaint.
        /// </summary>
        public string ValorTitulo { get; set; }
        public string BancoCobrador { get; set; }
        public string AgenciaCobradora { get; set; }
        public string EspecieTitulo { get; set; }
        public string DespesasCobranca { get; set; }
        public string OutrasDespesas { get; set; }
        public string JurosOperacaoAtraso { get; set; }
        public string ValorPresenteParcela { get; set; }
        public string AbatimentoConcedido { get; set; }
        public string DescontoConcedido { get; set; }
        public string ValorPago { get; set; }
        public string JurosMora { get; set; }
        public string OutrosCreditos { get; set; }
        public string Brancos { get; set; }
        public string ConfirmacaoProtesto { get; set; }
        public string DataCredito { get; set; }
        public string TipoInscricao { get; set; }
        public string NumeroInscricao { get; set; }
        public string Brancos2 { get; set; }
        public string MotivoRejeicao { get; set; }
        public string SequencialRenegociacao { get; set; }
        /// <summary>
        /// DescricaoOcorrencia is a separate free-text field next to the IdentificacaoOcorrencia
        /// code, and nothing here keeps the two consistent.
        /// </summary>
        public string DescricaoOcorrencia { get; set; }
        public string NumeroSequencial { get; set; }
    }
}
