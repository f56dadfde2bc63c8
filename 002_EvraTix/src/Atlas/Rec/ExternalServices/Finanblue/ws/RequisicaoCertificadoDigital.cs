using System;

namespace Atlas.Rec.ExternalServices.Finanblue.ws
{
    // Tipos do pedido de certificação digital da FinanBlue (os nomes seguem o serviço). O pedido
    // vai em JSON pelo IntegracaoCertificadoraService.

    public class requisicaoCertificadoDigital
    {
        public int id { get; set; }
        public object prorrogacaoVencimento { get; set; }
        public operacao operacao { get; set; }
        public custodiante custodiante { get; set; }
        public fundo fundo { get; set; }
        public consultoria consultoria { get; set; }
        public cedenteRequisicao cedente { get; set; }
    }

    public class operacao
    {
        public decimal valorLiquido { get; set; }
        public decimal valorBruto { get; set; }
        public bool comAdiantamento { get; set; }
        public string termoCessao { get; set; }
        public decimal valorRecompra { get; set; }
    }

    public class custodiante
    {
        public string nomeCustodiante { get; set; }
        public string cnpjCustodiante { get; set; }
    }

    public class fundo
    {
        public string cnpjFundo { get; set; }
        public string nomeFundo { get; set; }
    }

    public class consultoria
    {
        public string nomeConsultoria { get; set; }
        public string cnpjConsultoria { get; set; }
    }

    public class cedenteRequisicao
    {
        public string nome { get; set; }
        public string cnpj { get; set; }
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
        public parteRepresentante[] partes { get; set; }
        public object avalistas { get; set; }
        public tituloRequisicao[] titulos { get; set; }
        public object titulosRecompra { get; set; }
    }

    public class parteRepresentante
    {
        public string nome { get; set; }
        public string cpf { get; set; }
        public string email { get; set; }
        public string papel { get; set; }
        public bool assinaIsoladamente { get; set; }
        public bool assinaPorEndosso { get; set; }
        public bool assinaTermoCessao { get; set; }
        public bool emiteDuplicata { get; set; }
    }

    public class tituloRequisicao
    {
        public string numero { get; set; }
        public string numeroControleParticipante { get; set; }
        public DateTime dataDeEmissaoDuplicata { get; set; }
        public DateTime dataDeVencimentoDuplicata { get; set; }
        public decimal valorBruto { get; set; }
        public decimal valorLiquido { get; set; }
        public string numeroDaNotaFiscal { get; set; }
        public string serieDaNotaFiscal { get; set; }
        public string nomePkcs7 { get; set; }
        public string chaveNfe { get; set; }
        public bool comCoobrigacao { get; set; }
        public DateTime? dataVencimentoOriginal { get; set; }
        public string tipo { get; set; }
        public sacado sacado { get; set; }
    }

    public class sacado
    {
        public string nome { get; set; }
        public string cpf { get; set; }
        public string tipo { get; set; }
        public string endereco { get; set; }
        public string numero { get; set; }
        public string email { get; set; }
        public string complemento { get; set; }
        public parteRepresentante[] partes { get; set; }
    }
}
