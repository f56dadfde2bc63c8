/*
 * Checks business-day arithmetic in DatasNegocio using a Friday, Saturday and Monday in a week
 * with no holiday.
 */
using System;
using EvraTix;
using Xunit;

namespace ALROREN.Tests.Negocio
{
    public class DatasNegocioTests
    {
        // 06/03/2026 é uma sexta-feira sem feriado; 09/03/2026 a segunda-feira seguinte.
        private static readonly DateTime Sexta = new DateTime(2026, 3, 6);
        private static readonly DateTime Sabado = new DateTime(2026, 3, 7);
        private static readonly DateTime Segunda = new DateTime(2026, 3, 9);

        [Fact]
        public void QuantidadeDiasUteis_NaoContaOFimDeSemanaNemODiaInicial()
        {
            // From Friday to Monday, the start day and the weekend are not counted, which leaves
            // only Monday: 1.
            Assert.Equal(1, new DatasNegocio().QuantidadeDiasUteis(Sexta, Segunda));
        }

        [Fact]
        public void RetornaProximoDiaUtil_DeUmSabadoEASegundaFeira()
        {
            // A Saturday moves forward past Sunday to Monday.
            Assert.Equal(Segunda, new DatasNegocio().RetornaProximoDiaUtil(Sabado));
        }
    }
}
