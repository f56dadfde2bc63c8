using System;
using System.Linq;
using System.Xml.Linq;
using EvraTix;
using Xunit;

namespace ALROREN.Tests.Exportacoes
{
    public class InformeCvm489Tests
    {
        private static readonly DateTime DataBase = new DateTime(2026, 4, 30);

        [Fact]
        public void Informe_CVM_489_da_carteira_processada_e_um_XML_com_a_carteira_o_comportamento_e_o_patrimonio()
        {
            var carteira = DadosExportacao.NovaCarteira();
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), "Duplicata", 1000m, DataBase.AddDays(10), 20m);
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), "Duplicata", 2500m, DataBase.AddDays(200));
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), "Duplicata", 400m, DataBase.AddDays(-45), 100m);
            DadosExportacao.ExecutarPas("INSERT INTO PosicaoCarteira (IdCarteira, Data, Patrimonio, ValorCota, ValorCotaLiquida, QuantidadeCotas, SaldoCC, CPR12Meses, Captacao, Resgate, DespesasUlt30Dias, DespesasUlt12Meses, AtivosLiquidos) " +
                "VALUES (@c, @d, 4200, 1.5, 1.5, 2800, 300, 0, 0, 0, 0, 0, 300)", ("@c", carteira.CodigoPas), ("@d", DataBase));

            string mensagemErro;
            var bytes = new ProcessamentoCvmNegocio().Processamento(carteira.Id, DataBase, out mensagemErro);

            var xml = XDocument.Parse(System.Text.Encoding.UTF8.GetString(bytes));
            Assert.Equal("", mensagemErro);
            Assert.Equal("DOC_ARQ", xml.Root.Name.LocalName);
            Assert.Equal("04/2026", (string)xml.Root.Element("CAB_INFORM").Element("DT_COMPT"));
            var lista = xml.Root.Element("LISTA_INFORM");
            var ativo = lista.Element("APLIC_ATIVO");
            Assert.Equal("3900.00", (string)ativo.Element("VL_CARTEIRA"));
            Assert.Equal("300.00", (string)ativo.Element("VL_DISPONIB"));
            Assert.Equal("3500.00", (string)ativo.Element("CRED_EXISTE").Element("VL_CRED_EXISTE_VENC_ADIMPL"));
            Assert.Equal("400.00", (string)ativo.Element("CRED_EXISTE").Element("VL_CRED_EXISTE_VENC_INAD"));
            Assert.Equal("-120.00", (string)ativo.Element("CRED_EXISTE").Element("VL_PROVIS_REDUC_RECUP"));
            var comportamento = lista.Element("COMPMT_DICRED_AQUIS");
            Assert.Equal("1000.00", (string)comportamento.Element("VL_PRAZO_VENC_30"));
            Assert.Equal("2500.00", (string)comportamento.Element("VL_PRAZO_VENC_181_360"));
            Assert.Equal("400.00", (string)comportamento.Element("VL_INAD_VENC_31_60"));
            Assert.Equal("4200.00", (string)lista.Element("PATRLIQ").Element("VL_PATRIM_LIQ"));
        }

        [Fact]
        public void Reprocessar_a_data_base_substitui_as_linhas_gravadas_do_informe()
        {
            var carteira = DadosExportacao.NovaCarteira();
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), "Duplicata", 1000m, DataBase.AddDays(10));
            var negocio = new ProcessamentoCvmNegocio();
            negocio.ProcessamentoBases(carteira.Id, DataBase);
            DadosExportacao.NovaPosicao(carteira.Id, DataBase, DadosExportacao.NovoCnpj(), "Duplicata", 500m, DataBase.AddDays(10));

            negocio.ProcessamentoBases(carteira.Id, DataBase);

            var linhas = negocio.ConsultaDados(carteira.Id, DataBase);
            Assert.Equal(1500m, linhas.Single(x => x.TagXML == "VL_CARTEIRA").Valor);
            Assert.Equal(Enumerable.Range(1, linhas.Count), linhas.Select(x => x.Ordem).OrderBy(x => x));
        }
    }
}
