using Xunit;

namespace ALROREN.Tests.Negocio
{
    public class UsuarioNegocioTests
    {
        // SHA-256 (hexadecimal minúsculo) de "admin.Senha123.b538d0ea": o formato das senhas gravadas na tabela Usuario.
        private const string HashEsperado = "f81646923bfc97da092c43fda01f7768a0c83e4ec7f419d1000c398cbcbc9e51";

        [Fact]
        public void GetPasswordHash_DoLoginEDoCadastroGeramOMesmoHashDeUsuarioSenhaESalt()
        {
            Assert.Equal(HashEsperado, EvraTix.Security.UsuarioNegocio.GetPasswordHash("admin", "Senha123", "b538d0ea"));
            Assert.Equal(HashEsperado, EvraTix.UsuarioNegocio.GetPasswordHash("admin", "Senha123", "b538d0ea"));
        }
    }
}
