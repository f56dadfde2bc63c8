using System;
using System.Globalization;
using System.Net;
using System.Threading;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.IntegracaoCerc;
using Atlas.Rec.Utils;
using Xunit;

namespace ALROREN.Tests.Model
{
    public class ModelosTests
    {
        private static void ComCultura(string cultura, Action acao)
        {
            var anterior = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cultura);
            try { acao(); }
            finally { Thread.CurrentThread.CurrentCulture = anterior; }
        }

        [Fact]
        public void HeaderArquivo_ValorTotal_DescontaReembolsoERecomprasEmFormatoBrasileiro()
        {
            // The settlement grid shows the net paid value; the formatting must not follow the
            // server culture.
            ComCultura("en-US", () =>
            {
                var header = new HeaderArquivo
                {
                    ValorTotalPagoNumber = 12345.60m,
                    ValorReembolsoNumber = 200m,
                    ValorRecomprasNumber = 145.10m
                };

                Assert.Equal("12.000,50", header.ValorTotal);

                header.ValorRecomprasNumber = 12345.60m;
                Assert.Equal("-200,00", header.ValorTotal);
            });
        }

        [Fact]
        public void CedenteModel_DatasEmTextoSaoDiaMesAno_ESemAlteracaoFicaVazio()
        {
            ComCultura("en-US", () =>
            {
                var cedente = new CedenteModel { DataCadastro = new DateTime(2024, 3, 5, 14, 30, 0) };

                Assert.Equal("05/03/2024", cedente.DataCadastroString);
                Assert.Equal("", cedente.DataAlteracaoString);
            });
        }

        [Fact]
        public void Permissao_NomeAcesso_VemDoNivelEGrafiasDoMesmoNivelSaoIguais()
        {
            // The screens check Acesso == (int)permission with several spellings of one level.
            Assert.Equal("", new Permissao { Acesso = 0 }.NomeAcesso);
            Assert.Equal("Consulta", new Permissao { Acesso = (int)PermissionType.SoConsulta }.NomeAcesso);
            Assert.Equal("Exclusão", new Permissao { Acesso = (int)PermissionType.Excluir }.NomeAcesso);
            Assert.Equal((int)PermissionType.Insert, (int)PermissionType.Inclusao);
            Assert.Equal((int)PermissionType.Update, (int)PermissionType.Editar);
            Assert.NotEqual((int)PermissionType.Read, (int)PermissionType.Update);
        }

        [Fact]
        public void CarteiraModel_TipoPessoaSacado_AceitaSoOsCodigosGravados()
        {
            Assert.Equal(TipoPessoaSacadoEnum.AceitarSomenteFisica, new CarteiraModel { TipoPessoaSacado = 1 }.TipoPessoaSacadoEnum);
            Assert.Equal(TipoPessoaSacadoEnum.Ambos, new CarteiraModel { TipoPessoaSacado = 0 }.TipoPessoaSacadoEnum);
            Assert.Equal(TipoPessoaSacadoEnum.Juridica, new CarteiraModel { TipoPessoaSacado = 2 }.TipoPessoaSacadoEnum);
            Assert.Throws<NotImplementedException>(() => new CarteiraModel { TipoPessoaSacado = 3 }.TipoPessoaSacadoEnum);
        }

        [Fact]
        public void DocumentoCedente_PastaDestinoSegueOTipoDoDocumento()
        {
            Assert.Equal("001-Contrato Social", new DocumentoCedenteModel { Tipo = 1 }.TipoPastaDestino);
            Assert.Equal("009-Procurador", new DocumentoCedenteModel { Tipo = 9 }.TipoPastaDestino);
            Assert.Equal("012-Pendencias", new DocumentoCedenteModel { Tipo = 12 }.TipoPastaDestino);
            Assert.Equal("", new DocumentoCedenteModel { Tipo = 13 }.TipoPastaDestino);
        }

        [Fact]
        public void RetornoWS_LeOJsonDaRespostaESoOkECreatedSaoSucesso()
        {
            var retorno = new RetornoWS
            {
                HttpStatusCode = HttpStatusCode.Created,
                Content = "{\"access_token\":\"abc\",\"token_type\":\"Bearer\"}"
            };

            Assert.True(retorno.IsSuccessCreated);
            Assert.False(retorno.IsContentEmpty);
            Assert.Equal("abc", retorno.ToObject<TokenResponseDto>().AccessToken);

            retorno.HttpStatusCode = HttpStatusCode.Accepted;
            Assert.False(retorno.IsSuccessCreated);
        }
    }
}
