/*
 * Display row for a calculated position of a recebível that has been baixado. Factory flattens a
 * DadosRecCalculadoBaixados and a CarteiraModel into it, turning nullable dates into short date
 * strings or "" and nullable numbers into 0. Receita is derived on each read. LP_Operacao and
 * StatusRecebivel come from fallbacks in Factory, the status through GetStatusRecebivel.
 */
using System;

namespace ALROREN.Model.ViewModel
{
    public class DadosPosicaoCalculadaBaixadaVM
    {
        public int Id { get; set; }

        public string DataPos { get; set; }

        public int IdCarteira { get; set; }

        public string Cnpj { get; set; }

        public string CpfCnpjOriginador { get; set; }

        public string CNAE { get; set; }

        public string NomeOriginador { get; set; }

        public string CpfCnpjCedente { get; set; }

        public string NomeCedente { get; set; }

        public string CpfCnpjSacado { get; set; }

        public string NomeSacado { get; set; }

        public string SeuNumero { get; set; }

        public string NumeroDocumento { get; set; }

        public string TipoNF { get; set; }

        public string NFE { get; set; }

        public string NumeroBanco { get; set; }

        public string Endereco { get; set; }

        public string CEP { get; set; }

        public string TipoTitulo { get; set; }

        public string Coobrigacao { get; set; }

        public string DataEmissaoTitulo { get; set; }

        public string DataAquisicaoTitulo { get; set; }

        public string DataVencimento { get; set; }

        public string DataPagamento { get; set; }

        public decimal ValorNominal { get; set; }

        public decimal ValorAquisicao { get; set; }

        public decimal ValorPresente { get; set; }

        public int DiasUteis { get; set; }

        public int DiasCalculados { get; set; }

        public decimal ValorPresenteAtualizado { get; set; }

        public decimal TaxaAACessao { get; set; }

        public decimal TaxaAARecebivel { get; set; }

        public decimal TaxaPeriodo { get; set; }

        public decimal TaxaDia { get; set; }

        public decimal ValorDiaDcAtualizado { get; set; }

        public string FaixaPDD { get; set; }

        public decimal ValorPDD { get; set; }

        public string NumeroRemessa { get; set; }

        public int RecebivelImplantado { get; set; }

        public string Justificativa { get; set; }

        /// <summary>
        /// Computed on every read from the already converted fields. Because Factory maps nulls to
        /// 0, ValorPresenteAtualizado 1,050 and ValorAquisicao 1,000 give 50, and a row with both
        /// missing gives 0 instead of failing.
        /// </summary>
        public decimal Receita => this.ValorPresenteAtualizado - this.ValorAquisicao;

        public decimal ValorPago { get; set; }

        public decimal ValorMulta { get; set; }

        public decimal ValorJuros { get; set; }

        public string TipoBaixa { get; set; }

        public string InfoComplementar { get; set; }

        /// <summary>
        /// Factory keeps a non-empty stored status as it is. Only a null or empty one is replaced
        /// by "A vencer" or "Vencidos", computed from the dates.
        /// </summary>
        public string StatusRecebivel { get; set; }

        /// <summary>
        /// Factory uses the model's stored LP_Operacao when present. Otherwise the value is 0 when
        /// ValorPago is null or zero, and ValorPago minus ValorAquisicao when it is not. Example:
        /// ValorPago 980 and ValorAquisicao 950 give 30, but a null ValorPago gives 0 rather than
        /// -950.
        /// </summary>
        public decimal LP_Operacao { get; set; }
        
        public string MotivoPerdaBCFormatada { get; set; }

        /// <summary>
        /// Ignores the instance and builds a new one. Missing dates become "" and missing numbers
        /// 0, so the result cannot tell a null from a real zero. A null DataVencimento makes the
        /// status check use DataPos as the due date. carteira is read only when the stored status
        /// is empty, so a null carteira throws a NullReferenceException only for such rows.
        /// </summary>
        public DadosPosicaoCalculadaBaixadaVM Factory(DadosRecCalculadoBaixados model, CarteiraModel carteira)
        {
            return new DadosPosicaoCalculadaBaixadaVM
            {
                Id = model.Id,
                DataPos = model.DataPos.ToShortDateString(),
                IdCarteira = model.IdCarteira,
                Cnpj = model.Cnpj,
                CpfCnpjOriginador = model.CpfCnpjOriginador,
                CNAE = model.CNAE,
                NomeOriginador = model.NomeOriginador,
                CpfCnpjCedente = model.CpfCnpjCedente,
                NomeCedente = model.NomeCedente,
                CpfCnpjSacado = model.CpfCnpjSacado,
                NomeSacado = model.NomeSacado,
                SeuNumero = model.SeuNumero,
                NumeroDocumento = model.NumeroDocumento,
                TipoNF = model.TipoNF,
                NFE = model.NFE,
                NumeroBanco = model.NumeroBanco,
                Endereco = model.Endereco,
                CEP = model.CEP,
                TipoTitulo = model.TipoTitulo,
                Coobrigacao = model.Coobrigacao,
                DataEmissaoTitulo = model.DataEmissaoTitulo != null ? model.DataEmissaoTitulo.Value.ToShortDateString() : "",
                DataAquisicaoTitulo = model.DataAquisicaoTitulo != null ? model.DataAquisicaoTitulo.Value.ToShortDateString() : "",
                DataVencimento = model.DataVencimento != null ? model.DataVencimento.Value.ToShortDateString() : "",
                DataPagamento = model.DataPagamento != null ? model.DataPagamento.Value.ToShortDateString() : "",
                ValorNominal = model.ValorNominal ?? 0,
                ValorAquisicao = model.ValorAquisicao ?? 0,
                ValorPresente = model.ValorPresente ?? 0,
                DiasUteis = model.DiasUteis ?? 0,
                DiasCalculados = model.DiasCalculados ?? 0,
                ValorPresenteAtualizado = model.ValorPresenteAtualizado ?? 0,
                TaxaAACessao = model.TaxaAACessao ?? 0,
                TaxaAARecebivel = model.TaxaAARecebivel ?? 0,
                TaxaPeriodo = model.TaxaPeriodo ?? 0,
                TaxaDia = model.TaxaDia ?? 0,
                ValorDiaDcAtualizado = model.ValorDiaDcAtualizado ?? 0,
                FaixaPDD = model.DescricaoRiscoPdd,
                ValorPDD = model.ValorPDD ?? 0,
                NumeroRemessa = model.NumeroRemessa,
                RecebivelImplantado = model.RecebivelImplantado ?? 0,
                Justificativa = model.Justificativa,
                ValorPago = model.ValorPago  ?? 0,
                ValorMulta = model.ValorMulta ?? 0,
                ValorJuros = model.ValorJuros ?? 0,
                TipoBaixa = model.TipoBaixa,
                InfoComplementar = model.InfoComplementar,
                StatusRecebivel = GetStatusRecebivel(model.StatusRecebivel, carteira, model.DataVencimento ?? model.DataPos, model.DataPos),
                LP_Operacao = model.LP_Operacao ?? ((model.ValorPago ?? 0) == 0 ? 0 : ((model.ValorPago ?? 0) - (model.ValorAquisicao ?? 0))),
                MotivoPerdaBCFormatada = model.MotivoPerdaBCFormatada
            };
        }

        /// <summary>
        /// Returns the stored status when it is non-empty; otherwise it decides overdue by
        /// comparing the due date with a cutoff built from the position date.
        /// </summary>
        private static string GetStatusRecebivel(string statusRecebivel, CarteiraModel carteira, DateTime dataVencimento, DateTime dataPosicao)
        {
            if (!string.IsNullOrEmpty(statusRecebivel))
                return statusRecebivel;
            
            // With TipoTituloVencido 1 the cutoff is the position date itself. Any other value
            // moves the cutoff one day later, so a title due the day after the position still
            // counts as overdue.
            var diaPosVencido = carteira.TipoTituloVencido == 1 ? dataPosicao : dataPosicao.AddDays(1);
            // Only a due date strictly after the cutoff gives "A vencer". Example: position on day
            // 10, due on day 11. With TipoTituloVencido 1 the cutoff is day 10, so the result is
            // "A vencer". Otherwise the cutoff is day 11, 11 > 11 fails, and the result is
            // "Vencidos". A null due date, replaced by DataPos, always yields "Vencidos".
            return dataVencimento > diaPosVencido ? "A vencer" : "Vencidos";
        }
    }
}
