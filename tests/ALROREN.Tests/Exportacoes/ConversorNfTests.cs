/*
 * Converts a generated NF-e XML, posted as if from the upload form, into a CNAB remittance through
 * ConversorNfController. It then downloads the file by the guid in the JSON reply and checks fixed
 * text in its lines. The invoice carries two duplicates of 1500.00 each, so each layout is
 * expected to write one detail record per duplicate. Each detail is numbered from the invoice
 * number with the "-" separator and 001 or 002. A random five-digit invoice number keeps document
 * numbers and the assignment term different between runs.
 */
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
    /// <summary>
    /// Shares the "Exportacoes" xUnit collection with the other export tests, so they are not run
    /// in parallel with each other.
    /// </summary>
    [Collection("Exportacoes")]
    public class ConversorNfTests
    {
        /// <summary>
        /// Layout identifier handed to the upload as TipoCnab.
        /// </summary>
        private const string Cnab444 = "71f94251-425f-4dce-b631-c695224001a4";

        private static DadosExportacao.ArquivoEnviado NotaFiscal(string numero, string cnpjEmitente, string cnpjDestinatario, string bairro = "")
        {
            // bairro is inserted as raw XML inside enderDest between nro and xMun. The empty
            // default leaves that element out entirely.
            var xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><NFe><infNFe Id=\"NFe35260711222333000181550010000" + numero + "1000000010\" versao=\"4.00\">" +
                "<ide><natOp>VENDA</natOp><serie>1</serie><nNF>" + numero + "</nNF><dhEmi>2026-07-01T10:00:00-03:00</dhEmi><dhSaiEnt>2026-07-01T10:00:00-03:00</dhSaiEnt></ide>" +
                "<emit><CNPJ>" + cnpjEmitente + "</CNPJ><xNome>Cedente da nota</xNome></emit>" +
                "<dest><CNPJ>" + cnpjDestinatario + "</CNPJ><xNome>Sacado da nota</xNome><enderDest><xLgr>Rua A</xLgr><nro>10</nro>" + bairro + "<xMun>Sao Paulo</xMun><UF>SP</UF><CEP>01310100</CEP></enderDest></dest>" +
                "<cobr><dup><nDup>001</nDup><dVenc>2026-08-03</dVenc><vDup>1500.00</vDup></dup><dup><nDup>002</nDup><dVenc>2026-09-02</dVenc><vDup>1500.00</vDup></dup></cobr>" +
                "</infNFe></NFe></nfeProc>";
            return new DadosExportacao.ArquivoEnviado(Encoding.UTF8.GetBytes(xml), "nfe" + numero + ".xml", "text/xml");
        }

        [Fact]
        public void Converter_as_NF_e_baixa_a_remessa_CNAB_444_com_uma_linha_por_duplicata()
        {
            // Fixes the thread culture to pt-BR, so number and date handling during conversion
            // does not depend on the machine running the tests.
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
            // When the conversion fails, the reply's Error field becomes the assertion message.
            Assert.True((bool)DadosExportacao.Campo(resposta, "success"), (string)DadosExportacao.Campo(resposta, "Error"));
            var arquivo = Assert.IsType<FileContentResult>(tela.DownloadArquivo((string)DadosExportacao.Campo(resposta, "guid")));

            var linhas = Encoding.UTF8.GetString(arquivo.FileContents).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Four lines: one header, one detail per duplicate and one trailer.
            Assert.Equal(4, linhas.Length);
            Assert.StartsWith("01REMESSA01COBRANCA", linhas[0]);
            Assert.Contains(originador.Nome.PadRight(30).Substring(0, 30), linhas[0]);
            // The document number is left-aligned in 10 characters and followed directly by the
            // due date as ddMMyy.
            Assert.Contains((numero + "-001").PadRight(10) + "030826", linhas[1]);
            Assert.Contains((numero + "-002").PadRight(10) + "020926", linhas[2]);
            // The 1500.00 duplicate value appears as a zero-padded 13-digit amount in cents.
            Assert.Contains("0000000150000", linhas[1]);
            Assert.Contains(("T-" + numero).PadRight(19), linhas[1]);
            // The trailer starts with record type 9 and ends with 000004, matching the four lines.
            Assert.StartsWith("9", linhas[3]);
            Assert.EndsWith("000004", linhas[3]);
        }

        /// <summary>Converte uma NF-e de duas duplicatas no layout dado e devolve as linhas do arquivo.</summary>
        private static string[] Converter(string tipoCnab, string numero, string bairro = "")
        {
            // Same culture setting as the 444 test, repeated because each test may run on a
            // different thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            var tela = DadosExportacao.TelaComArquivos(new ConversorNfController(), "ConversorNf/Index",
                NotaFiscal(numero, DadosExportacao.NovoCnpj(), DadosExportacao.NovoCnpj(), bairro));
            var resposta = Assert.IsType<JsonResult>(tela.Upload(new GeracaoCnabViewModel
            {
                Originador = GeradorCnabTests.NovoOriginador().Id, TipoCnab = tipoCnab, Modalidade = "0301", EspecieTitulo = "01", Coobrigacao = "02", TaxaCessaoValue = "2.5",
                Base = 1, TipoCorrecao = 2, NumeroTermoCessao = "T-" + numero, DataOperacao = new DateTime(2026, 7, 1), SeparadorParcela = "-", Vcto = 0
            }));
            Assert.True((bool)DadosExportacao.Campo(resposta, "success"), (string)DadosExportacao.Campo(resposta, "Error"));
            var arquivo = Assert.IsType<FileContentResult>(tela.DownloadArquivo((string)DadosExportacao.Campo(resposta, "guid")));
            return Encoding.UTF8.GetString(arquivo.FileContents).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void Converter_em_CNAB_400_numera_cada_duplicata_e_grava_o_CEP_inteiro()
        {
            var numero = new Random().Next(10000, 99999).ToString();
            var linhas = Converter("BAEABB17-5BEE-40F7-82CC-6BC67613332F", numero);

            Assert.Equal(4, linhas.Length);
            // In this layout the document number is left-padded with zeros to 12 characters.
            Assert.Contains((numero + "-001").PadLeft(12, '0'), linhas[1]);
            Assert.Contains((numero + "-002").PadLeft(12, '0'), linhas[2]);
            // The destination CEP from the XML is written with all eight digits.
            Assert.Contains("01310100", linhas[1]);
        }

        [Fact]
        public void Converter_em_CNAB_240_numera_os_segmentos_Q_depois_dos_P()
        {
            // Passes a bairro element, so the address carries a neighbourhood.
            var linhas = Converter("522DDA44-3010-42F2-9BAE-DEAE3E43CD0A", new Random().Next(10000, 99999).ToString(), "<xBairro>Centro</xBairro>");

            // Eight lines: file header, lot header, two P segments, two Q segments, lot trailer
            // and file trailer.
            Assert.Equal(8, linhas.Length);
            // Substring(8, 6) holds the record sequence within the lot followed by the segment
            // letter. Both P records come before both Q records, numbered 2 to 5.
            Assert.Equal(new[] { "00002P", "00003P", "00004Q", "00005Q" }, linhas.Skip(2).Take(4).Select(x => x.Substring(8, 6)));
            // linhas[4] is the first Q segment, which holds the address CEP.
            Assert.Contains("01310100", linhas[4]);
        }
    }
}
