using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace ALROREN.Model
{
    /// <summary>FilaProcessamentoModel.Status.</summary>
    public enum EnumFilaProcessamento
    {
        INICIADO_AGENDADO = 1,
        FINALIZADO_SUCESSO = 2,
        FINALIZADO_ERRO = 3,
        INTERROMPIDO = 4,
        INTERROMPIDO_AGENDADO = 5
    }

    /// <summary>
    /// NovoPrecoModel.TipoAtualizacao: which values a reprice replaces (see
    /// PosicaoNegocio.AtualizarPosicaoNovosPrecos).
    /// </summary>
    public enum TipoAtualizacao
    {
        ApenasValorPresente = 1,
        VpPDD = 2,
        ApenasPDD = 3,
        VpValorFace = 4,
        Todos = 5
    }

    /// <summary>CarteiraModel.TipoCarteiraBc: Central Bank portfolio class C1 to C5.</summary>
    public enum CarteiraBC
    {
        SempreCalcular = 0,
        C1 = 1,
        C2 = 2,
        C3 = 3,
        C4 = 4,
        C5 = 5
    }

    /// <summary>MotivoPerdaBC: Central Bank loss reason (9 = none, see DeParaMotivoBC).</summary>
    public enum MotivoPerdaBancoCentral
    {
        A = 1,
        B = 2,
        C = 3,
        [Description("Sem Motivo")] SemMotivo = 9
    }

    public static class MotivoPerdaBancoCentralExtensions
    {
        /// <summary>The [Description] text of the reason, or its name when it has none.</summary>
        public static string ObterDescricaoResource(this MotivoPerdaBancoCentral motivo)
        {
            var campo = typeof(MotivoPerdaBancoCentral).GetField(motivo.ToString());
            return campo?.GetCustomAttributes<DescriptionAttribute>(false).FirstOrDefault()?.Description ?? motivo.ToString();
        }
    }

    /// <summary>DashBoardGraficoEvolucao.Tipo: which evolution chart a row belongs to.</summary>
    public enum TipoGraficoDashBoardEvolucaoEnum
    {
        Inadimplencia = 1,
        PDD = 2
    }

    /// <summary>
    /// Dashboard panels: the evolution charts (same values as TipoGraficoDashBoardEvolucaoEnum)
    /// and the average return over 12 months (1) or since the start (2).
    /// </summary>
    public enum PainelGraficosEnum
    {
        Inadimplemcia = TipoGraficoDashBoardEvolucaoEnum.Inadimplencia,
        PDD = TipoGraficoDashBoardEvolucaoEnum.PDD,
        MediaPrazo = 1,
        MediaFull = 2
    }

    /// <summary>Type of movement sent to PAS for receivables.</summary>
    public enum TipoMovimentoPAS
    {
        Aquisição = 1,
        Venda = 2,
        Liquidacao = 3,
        CorrecaoPosicao = 4
    }

    /// <summary>
    /// BasePeriodo of a portfolio (1 contract period, 2 yearly, 3 monthly): below Indefinido the
    /// flat rate is used.
    /// </summary>
    public enum EFatorDeCalculo
    {
        Indefinido = 2,
        Mensal = 3
    }

    /// <summary>StatusElegibilidade text of an imported title.</summary>
    public enum Elegibilidade
    {
        Aceito = 1,
        Rejeitado = 2
    }

    /// <summary>Kind of event of a title in the BC 3040 export (TipoBaixa text).</summary>
    public enum EventoEnum
    {
        Posicao = 1
    }

    /// <summary>Client type of the BC 3040 export (tipoCli).</summary>
    public enum TipoSacadoEnum
    {
        PessoaFisica = 1
    }
}
