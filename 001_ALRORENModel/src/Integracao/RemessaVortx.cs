/*
 * Models a remessa XML document for XmlSerializer, rooted at <Remessa>. Data nests downward:
 * Instrucoes holds Aquisicoes, each Aquisicao holds a Cedente, and each Cedente holds its Titulos.
 * Each Titulo holds a Sacado with an address, plus DadosTitulos with custom fields and registrar
 * details. Pagamentos holds the PagamentoCessao transfers. Every leaf value is a string, so
 * numbers and dates are formatted by whoever fills the model, and null properties are left out of
 * the output.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace ALROREN.Model.Integracao
{
    /// <summary>
    /// Without this attribute, the root element would be named after the class, RemessaVortx.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("Remessa")]
    public class RemessaVortx
    {
        public string Identificacao { get; set; }
        public string TermoCustomizado { get; set; }
        public string DataGeracao { get; set; }
        public FundoVortx Fundo { get; set; }
        public string CNPJCustodiante { get; set; }
        public InstrucoesVortx Instrucoes { get; set; }
        public PagamentosVortx Pagamentos { get; set; }
    }

    public class FundoVortx
    {

        public string CNPJ { get; set; }
        public string Nome { get; set; }
    }

    public class InstrucoesVortx
    {
        public AquisicoesVortx Aquisicoes { get; set; }
    }

    public class AquisicoesVortx
    {

        /// <summary>
        /// XmlElement writes each list item directly as a repeated &lt;Aquisicao&gt; inside
        /// &lt;Aquisicoes&gt;. Without it, XmlSerializer would write an &lt;Aquisicao&gt; wrapper
        /// containing &lt;AquisicaoVortx&gt; items.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Aquisicao")]
        public List<AquisicaoVortx> Aquisicao { get; set; }
    }

    public class AquisicaoVortx
    {

        public CedenteVortx Cedente { get; set; }
    }

    public class CedenteVortx
    {

        public string TipoPessoaMF { get; set; }
        public string CPFCNPJ { get; set; }
        public string Nome { get; set; }
        public string Coobrigacao { get; set; }
        public TitulosVortx Titulos { get; set; }
    }

    public class TitulosVortx
    {
        /// <summary>
        /// The same flattening applies to titles: &lt;Titulos&gt; contains one &lt;Titulo&gt;
        /// element per item.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Titulo")]
        public List<TituloVortx> Titulo { get; set; }
    }

    public class TituloVortx
    {
        public SacadoVortx Sacado { get; set; }
        public DadosTitulosVortx DadosTitulos { get; set; }
        /// <summary>
        /// The serializer writes this string as element text exactly as given, escaping only XML
        /// special characters.
        /// </summary>
        public string ZipLastros { get; set; }
    }

    public class SacadoVortx
    {

        public string TipoPessoaMF { get; set; }

        public string CPFCNPJ { get; set; }

        public string Nome { get; set; }

        public EnderecoVortx Endereco { get; set; }
    }

    public class EnderecoVortx
    {
        public string CEP { get; set; }

        public string Logradouro { get; set; }

        public string Numero { get; set; }

        public string Complemento { get; set; }

        public string Bairro { get; set; }

        public string Municipio { get; set; }

        public string UF { get; set; }
    }

    public class DadosTitulosVortx
    {
        public string TipoAtivo { get; set; }
        public string ModalidadeOperacao { get; set; }
        public string NumeroControleParticipante { get; set; }
        public string NumeroDocumento { get; set; }
        public string DataEmissao { get; set; }
        public string DataAquisicao { get; set; }
        public string DataVencimento { get; set; }
        /// <summary>
        /// Money values are strings, so their separator and precision appear exactly as assigned;
        /// "1500.00" and "1500,00" produce different XML.
        /// </summary>
        public string ValorPresente { get; set; }
        public string ValorNominal { get; set; }
        public string ValorCusto { get; set; }
        public CamposCustomizadosVortx CamposCustomizados { get; set; }
        public CamposAdicionaisVortx CamposAdicionais { get; set; }
        public RegistradoraVortx Registradora { get; set; }
    }

    /// <summary>
    /// CamposCustomizados and CamposAdicionais each write a single &lt;Campo1&gt; child.
    /// </summary>
    public class CamposCustomizadosVortx
    {
        public string Campo1 { get; set; }
    }

    public class CamposAdicionaisVortx
    {
        public string Campo1 { get; set; }
    }

    public class RegistradoraVortx
    {

        public string NomeRegistradora { get; set; }

        public string CodigoSub { get; set; }

        public string QuantidadeParcelaContratada { get; set; }

        public string TaxaJurosOperacao { get; set; }

        public string ValorLiquidoCredito { get; set; }

        public string ValorTotalCredito { get; set; }

        public string NumeroParcela { get; set; }

        public string TipoPessoaEmissor { get; set; }
        public string DocumentoIdentificacaoEmissor { get; set; }

    }

    public class PagamentosVortx
    {
        /// <summary>
        /// Each transfer is written as a repeated &lt;PagamentoCessao&gt; element inside
        /// &lt;Pagamentos&gt;, and the lower-case dvAgencia and dvConta names keep that case in the
        /// XML.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PagamentoCessao")]
        public List<PagamentoCessaoVortx> PagamentoCessao { get; set; }
    }

    public class PagamentoCessaoVortx
    {

        public string CodigoBanco { get; set; }
        public string CodigoAgencia { get; set; }
        public string dvAgencia { get; set; }
        public string Conta { get; set; }
        public string dvConta { get; set; }
        public string CPFCNPJ { get; set; }
        public string ValorTransacao { get; set; }
        public string NomeTitular { get; set; }
    }
}
