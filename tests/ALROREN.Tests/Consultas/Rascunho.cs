using System;
using System.Linq;
using ALROREN.Model;
using ALROREN.Portal.Controllers;
using EvraTix;
using Xunit;
using Xunit.Abstractions;
namespace ALROREN.Tests.Consultas
{
    public class Rascunho
    {
        private readonly ITestOutputHelper saida;
        public Rascunho(ITestOutputHelper saida) { this.saida = saida; }
        [Fact]
        public void Csv()
        {
            var c = new CarteiraConsultas(new DateTime(2026, 3, 16));
            var filtro = new FiltroDadosCalculadosModel { IdCarteira = c.Carteira.Id, Data = c.Data };
            var ctrl = CarteiraConsultas.Controller(new ConsultaController(), "x");
            var guid = CarteiraConsultas.Json(ctrl.ChamarExportacaoCalculada(filtro))["Model"].ToString();
            try { var pdf = (System.Web.Mvc.FileStreamResult)CarteiraConsultas.Controller(new ConsultaController(), "x").ExportarRelatorioPosicaoCalculada(guid); saida.WriteLine("pdf ok"); } catch (Exception e) { saida.WriteLine(e.ToString()); }
            guid = CarteiraConsultas.Json(ctrl.ChamarExportacaoCalculada(filtro))["Model"].ToString();
            ctrl.ExportPosicaoCalculadaCsv(guid, "NumeroDocumento,ValorNominal");
            System.Threading.Thread.Sleep(5000);
            foreach (var e in new ControleExportacaoPosicaoNegocio().ConsultaTodos())
                saida.WriteLine($"{e.IdCarteira} {e.Status} {e.Observacao} {e.Usuario}");
            saida.WriteLine("carteira " + c.Carteira.Id); Assert.True(false);
        }
    }
}
