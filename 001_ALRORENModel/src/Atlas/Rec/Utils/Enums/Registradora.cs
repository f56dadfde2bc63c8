using System.ComponentModel.DataAnnotations;

namespace Atlas.Rec.Utils.Enums
{
    /// <summary>Registry of a portfolio (CarteiraModel.Registradora).</summary>
    public enum Registradora
    {
        Cerc = 1,
        Grafeno = 2
    }

    /// <summary>
    /// Result of sending a file to the registry. The text kept on the header is the [Display]
    /// name; the screens look for "Registrado".
    /// </summary>
    public enum StatusIntegracaoRegistradora
    {
        [Display(Name = "Pendente Registro")] Pendente = 0,
        [Display(Name = "Registrado")] Sucesso = 1,
        [Display(Name = "Registrado")] Concluido = Sucesso,
        [Display(Name = "Registrado")] Integrado = Sucesso,
        [Display(Name = "Registrado Parcialmente")] ParcialmenteConcluido = 2,
        [Display(Name = "Registrado Parcialmente")] ConcluidoParcialmente = ParcialmenteConcluido,
        [Display(Name = "Registrado Parcialmente")] IntegradoComFalha = ParcialmenteConcluido,
        [Display(Name = "Falha no Registro")] Falha = 3,
        [Display(Name = "Falha no Registro")] Erro = Falha,
        [Display(Name = "Falha no Registro")] NaoIntegrado = Falha
    }

    /// <summary>Result of sending a file to the administrator.</summary>
    public enum StatusIntegracaoAdministradora
    {
        [Display(Name = "Integrado")] Integrado = 1,
        [Display(Name = "Pendente Aprovação Cliente")] PendenteAprovacaoCliente = 2,
        [Display(Name = "Rejeitado Administradora")] RejeitadoAdm = 3,
        [Display(Name = "Erro")] Erro = 4
    }

    /// <summary>Signing status of a file sent to the signing provider.</summary>
    public enum StatusIntegracao
    {
        [Display(Name = "Enviado")] Enviado = 1,
        [Display(Name = "Integrado")] Integrado = 2,
        [Display(Name = "Assinado")] Assinado = 3,
        [Display(Name = "Transferido")] Transferido = 4
    }
}
