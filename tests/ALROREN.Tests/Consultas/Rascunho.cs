using System;
using Xunit;
namespace ALROREN.Tests.Consultas
{
    public class RascunhoA { [Fact] public void A() { CarteiraConsultas.NovaCarteira("A" + Guid.NewGuid(), DateTime.Today); } }
    public class RascunhoB { [Fact] public void B() { CarteiraConsultas.NovaCarteira("B" + Guid.NewGuid(), DateTime.Today); } }
}
