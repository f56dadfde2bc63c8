/*
 * Builds the request body for a batch update of records: a root holding a list of
 * AtualizacaoEmLoteConclusoesDeRegistro, each with a registro id, motivo, date text and a nested
 * payment. The payment nests DadosComplementares, which in turn nests the payer document and
 * payment location, all with snake_case JSON names set by Newtonsoft attributes.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ALROREN.Model.IntegracaoCerc.Duplicatas.AtualizacaoRegistro
{
    public class AtualizacaoEmLoteRequestCercDto
    {
        [JsonProperty("conclusoes_de_registro")]
        public List<AtualizacaoEmLoteConclusoesDeRegistro> ConclusoesDeRegistro { get; set; }
    }

    public class AtualizacaoEmLoteConclusoesDeRegistro
    {
        [JsonProperty("registro_id")]
        public string RegistroId { get; set; }
        [JsonProperty("motivo")]
        public string Motivo { get; set; }
        /// <summary>
        /// Data is a string, so the caller chooses and formats the exact date text the API
        /// receives.
        /// </summary>
        [JsonProperty("data")]
        public string Data { get; set; }
        /// <summary>
        /// When Pagamento is left null, Newtonsoft's default settings still write "pagamento": null
        /// rather than omitting the key; the same holds for every nested object below.
        /// </summary>
        [JsonProperty("pagamento")]
        public AtualizacaoEmLotePagamento Pagamento { get; set; }
    }

    public class AtualizacaoEmLotePagamento
    {
        [JsonProperty("tipo")]
        public string Tipo { get; set; }
        /// <summary>
        /// Valor is an int and is written as a JSON integer; a decimal amount must be converted
        /// before assignment, and any fraction is lost in that conversion.
        /// </summary>
        [JsonProperty("valor")]
        public int Valor { get; set; }
        [JsonProperty("dados_complementares")]
        public AtualizacaoEmLoteDadosComplementares DadosComplementares { get; set; }
    }
    
    public class AtualizacaoEmLoteDadosComplementares
    {
        [JsonProperty("pagador")]
        public AtualizacaoEmLotePagador Pagador { get; set; }
        [JsonProperty("boleto_numero")]
        public string BoletoNumero { get; set; }
        [JsonProperty("local_do_pagamento")]
        public AtualizacaoEmLoteLocalDoPagamento LocalDoPagamento { get; set; }
    }

    public class AtualizacaoEmLotePagador
    {
        [JsonProperty("documento")]
        public AtualizacaoEmLoteDocumento Documento { get; set; }

    }

    public class AtualizacaoEmLoteDocumento
    {
        [JsonProperty("tipo")]
        public string Tipo { get; set; }
        [JsonProperty("identificador")]
        public AtualizacaoEmLoteIdentificador Identificador { get; set; }
    }

    public class AtualizacaoEmLoteIdentificador
    {
        [JsonProperty("numero")]
        public string Numero { get; set; }
    }

    public class AtualizacaoEmLoteLocalDoPagamento
    {
        [JsonProperty("banco")]
        public string Banco { get; set; }
        [JsonProperty("agencia")]
        public string Agencia { get; set; }
    }

}
