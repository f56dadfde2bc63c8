using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web.Mvc;
using ALROREN.Model.ConversaoNf;
using ALROREN.Portal.Controllers;
using Xunit;

namespace ALROREN.Tests.Exportacoes
{
    [Collection("Exportacoes")]
    public class ConversorNfTests
    {
        private const string Cnab444 = "71f94251-425f-4dce-b631-c695224001a4";

        private static DadosExportacao.ArquivoEnviado NotaFiscal(string numero, string cnpjEmitente, string cnpjDestinatario)
        {
            var xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><NFe><infNFe Id=\"NFe35260711222333000181550010000" + numero + "1000000010\" versao=\"4.00\">" +
                "<ide><natOp>VENDA</natOp><serie>1</serie><nNF>" + numero + "</nNF><dhEmi>2026-07-01T10:00:00-03:00</dhEmi><dhSaiEnt>2026-07-01T10:00:00-03:00</dhSaiEnt></ide>" +
                "<emit><CNPJ>" + cnpjEmitente + "</CNPJ><xNome>Cedente da nota</xNome></emit>" +
                "<dest><CNPJ>" + cnpjDestinatario + "</CNPJ><xNome>Sacado da nota</xNome><enderDest><xLgr>Rua A</xLgr><nro>10</nro><xMun>Sao Paulo</xMun><UF>SP</UF><CEP>01310100</CEP></enderDest></dest>" +
                "<cobr><dup><nDup>001</nDup><dVenc>2026-08-03</dVenc><vDup>1500.00</vDup></dup><dup><nDup>002</nDup><dVenc>2026-09-02</dVenc><vDup>1500.00</vDup></dup></cobr>" +
                "</infNFe></NFe></nfeProc>";
            return new DadosExportacao.ArquivoEnviado(Encoding.UTF8.GetBytes(xml), "nfe" + numero + ".xml", "text/xml");
        }

        [Fact]
        public void Converter_as_NF_e_baixa_a_remessa_CNAB_444_com_uma_linha_por_duplicata()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            var originador = GeradorCnabTests.NovoOriginador();
            var numero = new Random().Next(10000, 99999).ToString();
            var tela = DadosExportacao.TelaComArquivos(new ConversorNfController(), "ConversorNf/Index",
                NotaFiscal(numero, DadosExportacao.NovoCnpj(), DadosExportacao.NovoCnpj()));

            var resposta = Assert.IsType<JsonResult>(tela.Upload(new GeracaoCnabViewModel
            {
                Originador = originador.Id, TipoCnab = Cnab444, Modalidade = "0301", EspecieTitulo = "01", Coobrigacao = "02", TaxaCessaoValue = "2.5",
                Base = 1, TipoCorrecao = 2, NumeroTermoCessao = "T-" + numero, DataOperacao = new DateTime(2026, 7, 1), SeparadorParcela = "-", Vcto = 0
            }));
            Assert.True((bool)DadosExportacao.Campo(resposta, "success"), (string)DadosExportacao.Campo(resposta, "Error"));
            var arquivo = Assert.IsType<FileContentResult>(tela.DownloadArquivo((string)DadosExportacao.Campo(resposta, "guid")));

            var linhas = Encoding.UTF8.GetString(arquivo.FileContents).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(4, linhas.Length);
            Assert.StartsWith("01REMESSA01COBRANCA", linhas[0]);
            Assert.Contains(originador.Nome.PadRight(30).Substring(0, 30), linhas[0]);
            Assert.Contains((numero + "-001").PadRight(10) + "030826", linhas[1]);
            Assert.Contains((numero + "-002").PadRight(10) + "020926", linhas[2]);
            Assert.Contains("0000000150000", linhas[1]);
            Assert.Contains(("T-" + numero).PadRight(19), linhas[1]);
            Assert.StartsWith("9", linhas[3]);
            Assert.EndsWith("000004", linhas[3]);
        }
    }
}
