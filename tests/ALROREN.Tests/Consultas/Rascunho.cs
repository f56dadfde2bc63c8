using System;
using ALROREN.Model;
using EvraTix;
using Xunit;
namespace ALROREN.Tests.Consultas
{
    public class Rascunho
    {
        [Fact]
        public void Csv()
        {
            var c = new CarteiraConsultas(new DateTime(2026, 3, 16));
            int ultimo = 0;
            new PosicaoNegocio().ConsultarPosicaoCalculadaDiariaCsv(new FiltroDadosCalculadosModel { IdCarteira = c.Carteira.Id, Data = c.Data }, 1000000, "", ref ultimo);
        }
    }
}
