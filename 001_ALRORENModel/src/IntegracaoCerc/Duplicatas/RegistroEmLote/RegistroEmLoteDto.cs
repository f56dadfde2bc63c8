/*
 * Defines a batch registration request and the error body read back for it. The request nests a
 * vehicle id, two flags and a list of registros. Each registro carries a receivable with its
 * fiscal document and parties, a use operation with its own cedente, complementary text, an
 * external reference and a publicity flag. Small wrapper types make the JSON nest one object per
 * level, for example recebivel.partes.pagador.documento.identificador.numero.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc.Duplicatas.RegistroEmLote
{
    public class ErroResponseCercDto
    {
        [JsonProperty("errors")]
        public List<ErroResponseCercErroDto> Erros { get; set; }
    }

    public class ErroResponseCercErroDto
    {
        /// <summary>
        /// Parsed into a DateTime by Newtonsoft, so a timestamp string it cannot read makes the
        /// whole error body fail to deserialize.
        /// </summary>
        [JsonProperty("timestamp")]
        public System.DateTime Timestamp { get; set; }

        [JsonProperty("detalhe")]
        public string Detalhe { get; set; }
    }

    public class RegistroEmLoteRequestCercDto
    {
        [JsonProperty("veiculo")]
        public RegistroEmLoteVeiculo Veiculo { get; set; }

        /// <summary>
        /// Both flags are plain bools that are always written, as false when not set.
        /// </summary>
        [JsonProperty("aguardar_documentos")]
        public bool AguardarDocumentos { get; set; }

        [JsonProperty("buscar_documentos")]
        public bool BuscarDocumentos { get; set; }

        /// <summary>
        /// Each element becomes one object in the registros array, in list order.
        /// </summary>
        [JsonProperty("registros")]
        public List<RegistroEmLoteRegistro> Registros { get; set; }
    }

    public class RegistroEmLoteVeiculo
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }

    public class RegistroEmLoteCedente
    {
        [JsonProperty("documento")]
        public RegistroEmLoteDocumento Documento { get; set; }
    }

    /// <summary>
    /// RegistroEmLoteDocumento and RegistroEmLoteDocumentoFiscal have the same shape; both put the
    /// number one level deeper, under identificador.
    /// </summary>
    public class RegistroEmLoteDocumento
    {
        [JsonProperty("identificador")]
        public RegistroEmLoteIdentificador Identificador { get; set; }

        [JsonProperty("tipo")]
        public string Tipo { get; set; }
    }

    public class RegistroEmLoteDocumentoFiscal
    {
        [JsonProperty("identificador")]
        public RegistroEmLoteIdentificador Identificador { get; set; }

        [JsonProperty("tipo")]
        public string Tipo { get; set; }
    }

    public class RegistroEmLoteEnvolvidos
    {
        [JsonProperty("cedente")]
        public RegistroEmLoteCedente Cedente { get; set; }
    }

    /// <summary>
    /// Used by the receivable, the party documents and the fiscal document, so changing it changes
    /// all three JSON shapes.
    /// </summary>
    public class RegistroEmLoteIdentificador
    {
        [JsonProperty("numero")]
        public string Numero { get; set; }
    }

    public class RegistroEmLoteInformacoesComplementares
    {
        [JsonProperty("descricao")]
        public string Descricao { get; set; }
    }

    /// <summary>
    /// Use operation tied to the receivable; money, the rate and total debt are decimal.
    /// </summary>
    public class RegistroEmLoteOperacaoDeUso
    {
        [JsonProperty("codigo")]
        public string Codigo { get; set; }
        [JsonProperty("data")]
        public string Data { get; set; }
        /// <summary>
        /// Tipo is an int here while every other tipo in this file is a string, so this one is
        /// written as a JSON number.
        /// </summary>
        [JsonProperty("tipo")]
        public int Tipo { get; set; }
        [JsonProperty("valor")]
        public decimal Valor { get; set; }
        [JsonProperty("vencimento")]
        public string Vencimento { get; set; }
        /// <summary>
        /// A decimal, so a fractional rate such as 1.5 is kept.
        /// </summary>
        [JsonProperty("taxa_de_juros")]
        public decimal TaxaDeJuros { get; set; }
        [JsonProperty("estado")]
        public string Estado { get; set; }
        [JsonProperty("cidade")]
        public string Cidade { get; set; }
        [JsonProperty("correcao_monetaria")]
        public string CorrecaoMonetaria { get; set; }
        [JsonProperty("clausula_penal")]
        public string ClausulaPenal { get; set; }
        /// <summary>
        /// A decimal like Valor, so cents are kept in this field.
        /// </summary>
        [JsonProperty("divida_total")]
        public decimal DividaTotal { get; set; }
        [JsonProperty("demais_encargos")]
        public string DemaisEncargos { get; set; }
        [JsonProperty("informacao_adicional")]
        public string InformacaoAdicional { get; set; }
        /// <summary>
        /// Its Envolvidos carries only a cedente, separate from the originador and pagador under
        /// the receivable's Partes.
        /// </summary>
        [JsonProperty("envolvidos")]
        public RegistroEmLoteEnvolvidos Envolvidos { get; set; }
        [JsonProperty("modalidade")]
        public string Modalidade { get; set; }
    }

    public class RegistroEmLoteOriginador
    {
        [JsonProperty("documento")]
        public RegistroEmLoteDocumento Documento { get; set; }
    }

    public class RegistroEmLotePagador
    {
        [JsonProperty("documento")]
        public RegistroEmLoteDocumento Documento { get; set; }
    }

    public class RegistroEmLotePartes
    {
        [JsonProperty("originador")]
        public RegistroEmLoteOriginador Originador { get; set; }

        [JsonProperty("pagador")]
        public RegistroEmLotePagador Pagador { get; set; }
    }

    public class RegistroEmLoteRecebivel
    {
        [JsonProperty("tipo")]
        public string Tipo { get; set; }

        [JsonProperty("identificador")]
        public RegistroEmLoteIdentificador Identificador { get; set; }
        /// <summary>
        /// Vencimento is a string that is passed through as given, like the operation's dates.
        /// </summary>
        [JsonProperty("vencimento")]
        public string Vencimento { get; set; }
        [JsonProperty("valor")]
        public decimal Valor { get; set; }
        [JsonProperty("documento_fiscal")]
        public RegistroEmLoteDocumentoFiscal DocumentoFiscal { get; set; }
        [JsonProperty("partes")]
        public RegistroEmLotePartes Partes { get; set; }
    }

    public class RegistroEmLoteRegistro
    {
        [JsonProperty("recebivel")]
        public RegistroEmLoteRecebivel Recebivel { get; set; }

        /// <summary>
        /// If left null, it is written as JSON null rather than omitted under default serializer
        /// settings.
        /// </summary>
        [JsonProperty("operacao_de_uso")]
        public RegistroEmLoteOperacaoDeUso OperacaoDeUso { get; set; }

        [JsonProperty("informacoes_complementares")]
        public RegistroEmLoteInformacoesComplementares InformacoesComplementares { get; set; }

        [JsonProperty("referencia_externa")]
        public string ReferenciaExterna { get; set; }

        /// <summary>
        /// Not nullable, so every registro sends a publicidade value, false by default.
        /// </summary>
        [JsonProperty("publicidade")]
        public bool Publicidade { get; set; }
    }
}
