/*
 * Defines the JSON shape of a certificate request: a RequisicaoCertificado holding the operation
 * totals, custodian, fund, consultancy and cedente. The cedente holds its signing parties,
 * guarantors, titles and repurchase titles, and each title holds its sacado. Nested classes are
 * referenced as CRDCModel.X, and Newtonsoft.Json writes their lower-case property names unchanged
 * as JSON keys, except where JsonProperty renames one. CRDCModel and Root expose the same single
 * requisicaoCertificado property, so either can serve as the top-level object.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ALROREN.Model.Integracao
{
    public class CRDCModel
    {
        public RequisicaoCertificado requisicaoCertificado { get; set; }

        public class Avalista
        {
            public string nome { get; set; }
            public string cpf { get; set; }
            public string email { get; set; }
            public string papel { get; set; }
        }

        /// <summary>
        /// Wrapper classes such as Avalistas, Partes and Testemunhas nest each list one level down,
        /// giving JSON like "avalistas": { "avalista": [ ... ] }.
        /// </summary>
        public class Avalistas
        {
            public List<Avalista> avalista { get; set; }
        }

        public class Cedente
        {
            public string cnpj { get; set; }
            public string nome { get; set; }
            public string endereco { get; set; }
            public string numero { get; set; }
            public string complemento { get; set; }
            public string bairro { get; set; }
            public string cidade { get; set; }
            public string uf { get; set; }
            public string cep { get; set; }
            public string telefone { get; set; }
            public string inscricaoEstadual { get; set; }
            public string inscricaoMunicipal { get; set; }
            public PartesCedentes partes { get; set; }
            public Avalistas avalistas { get; set; }
            public Titulos titulos { get; set; }
            public TitulosRecompra titulosRecompra { get; set; }
            /// <summary>
            /// These fields are typed as object, so they serialize whatever value is assigned.
            /// After deserialization they hold plain values or JToken instances, depending on the
            /// incoming JSON.
            /// </summary>
            public object banco { get; set; }
            public object nomeBanco { get; set; }
            public object agencia { get; set; }
            public object conta { get; set; }
            public object cnpjContaCorrente { get; set; }
            public object ramoAtividade { get; set; }
        }

        public class Consultoria
        {
            public string nomeConsultoria { get; set; }
            public string cnpjConsultoria { get; set; }
            public Partes partes { get; set; }
        }

        public class Custodiante
        {
            public string nomeCustodiante { get; set; }
            public string cnpjCustodiante { get; set; }
        }

        public class Fundo
        {
            public string cnpjFundo { get; set; }
            public string nomeFundo { get; set; }
            public Partes partes { get; set; }
            public Testemunhas testemunhas { get; set; }
        }

        public class Operacao
        {
            public decimal valorLiquido { get; set; }
            public decimal valorBruto { get; set; }
            public bool comAdiantamento { get; set; }
            public string termoCessao { get; set; }
            public decimal valorRecompra { get; set; }
            public object taxaCessao { get; set; }
            public int valorReembolso { get; set; }
            public object taxaCessaoAoMes { get; set; }
        }

        /// <summary>
        /// Parte is used for fund and consultancy parties and carries tipo. ParteCedente, used for
        /// the cedente's parties, has no tipo field and declares the same flags in a different
        /// order.
        /// </summary>
        public class Parte
        {
            public string nome { get; set; }
            public string cpf { get; set; }
            public string email { get; set; }
            public string papel { get; set; }
            public string tipo { get; set; }
            public bool assinaIsoladamente { get; set; }
            public bool assinaPorEndosso { get; set; }
            public bool assinaTermoCessao { get; set; }
            public bool emiteDuplicata { get; set; }
        }

        public class ParteCedente
        {
            public string nome { get; set; }
            public string cpf { get; set; }
            public string email { get; set; }
            public string papel { get; set; }
            public bool assinaIsoladamente { get; set; }
            public bool emiteDuplicata { get; set; }
            public bool assinaPorEndosso { get; set; }
            public bool assinaTermoCessao { get; set; }
        }

        public class Partes
        {
            public List<Parte> parte { get; set; }
        }

        public class PartesCedentes
        {
            /// <summary>
            /// JsonProperty renames the list to "partes", so a cedente serializes as "partes": {
            /// "partes": [ ... ] } rather than using the "parte" key that Partes uses.
            /// </summary>
            [JsonProperty("partes")]
            public List<ParteCedente> parte { get; set; }
        }

        public class RequisicaoCertificado
        {
            public Operacao operacao { get; set; }
            public Custodiante custodiante { get; set; }
            public Fundo fundo { get; set; }
            public Consultoria consultoria { get; set; }
            public Cedente cedente { get; set; }
            public int id { get; set; }
            public object prorrogacaoVencimento { get; set; }
        }

        public class Root
        {
            public RequisicaoCertificado requisicaoCertificado { get; set; }
        }

        /// <summary>
        /// Every string starts as "", so an unset field is written as an empty string instead of
        /// null. UF/uf and CEP/cep are separate properties, and each is written as its own key.
        /// </summary>
        public class Sacado
        {
            public string nome { get; set; } = "";
            public string cpf { get; set; } = "";
            public string endereco { get; set; } = "";
            public string numero { get; set; } = "";
            public string complemento { get; set; } = "";
            public string bairro { get; set; } = "";
            public string cidade { get; set; } = "";
            public string UF { get; set; } = "";
            public string CEP { get; set; } = "";
            public string pais { get; set; } = "";
            public string email { get; set; } = "";
            public string tipo { get; set; } = "";
            public string uf { get; set; } = "";
            public string cep { get; set; } = "";
            public Partes partes { get; set; }
        }

        public class Testemunha
        {
            public string nome { get; set; }
            public string cpf { get; set; }
            public string email { get; set; }
            public string tipo { get; set; }
        }

        public class Testemunhas
        {
            public List<Testemunha> testemunha { get; set; }
        }

        public class Titulo
        {
            public string numero { get; set; }
            public string numeroControleParticipante { get; set; }
            public DateTime dataDeEmissaoDuplicata { get; set; }
            public DateTime dataDeVencimentoDuplicata { get; set; }
            public decimal valorBruto { get; set; }
            public decimal valorLiquido { get; set; }
            public string numeroDaNotaFiscal { get; set; }
            public string serieDaNotaFiscal { get; set; } = "";
            public Sacado sacado { get; set; }
            public bool comCoobrigacao { get; set; }
            public string tipo { get; set; }
            public object teveAlteracao { get; set; }
            public object valorBrutoBase { get; set; }
            public object situacaoChave { get; set; }
            public bool consultaPreviaEfetuada { get; set; }
            public string nomePkcs7 { get; set; } = "";
            public string chaveNfe { get; set; } = "";
            /// <summary>
            /// These two are object-typed but default to "", so they serialize as empty strings
            /// until given another value. The DateTime fields above have no default and serialize
            /// as DateTime.MinValue when unset.
            /// </summary>
            public object dataVencimentoOriginal { get; set; } = "";
            public object idDuplicata { get; set; } = "";
        }

        public class Titulos
        {
            public List<Titulo> titulo { get; set; }
        }

        /// <summary>
        /// Uses the same Titulo item type as Titulos, carried as a second list under the
        /// titulosRecompra key on Cedente.
        /// </summary>
        public class TitulosRecompra
        {
            public List<Titulo> titulo { get; set; }
        }

    }
}
