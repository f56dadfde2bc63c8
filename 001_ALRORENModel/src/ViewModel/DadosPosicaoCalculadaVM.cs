/*
 * Turns a calculated receivable record into a display row: Factory copies each field, formats
 * dates as short strings and replaces missing numbers with zero. GetStatusRecebivel keeps any
 * stored status and otherwise works out "A vencer" or "Vencidos" from the wallet's rule. Receita
 * is computed on read and not stored.
 */
using ALROREN.Model;
using System;

namespace ALROREN.Model.ViewModel
{
    public class DadosPosicaoCalculadaVM
    {
        public int Id { get; set; }
        /// <summary>
        /// Filled with ToShortDateString, so the text follows the current culture's short date
        /// pattern. Like the other date strings, it is empty when the source date is null.
        /// </summary>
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
        /// <summary>
        /// Filled from the model's DescricaoRiscoPdd, not from a field of the same name.
        /// </summary>
        public string FaixaPDD { get; set; }
        public decimal ValorPDD { get; set; }
        public decimal PDD2682 { get; set; }
        public decimal PDD489 { get; set; }
        public string NumeroRemessa { get; set; }
        public int RecebivelImplantado { get; set; }
        public string Justificativa { get; set; }
        public string StatusRecebivel { get; set; }
        /// <summary>
        /// Example: an updated present value of 1050 and an acquisition value of 1000 give 50. A
        /// missing acquisition value is stored as 0, so Receita then equals the whole updated
        /// value.
        /// </summary>
        public decimal Receita => ValorPresenteAtualizado - ValorAquisicao;
        public string ModalidadeOperacao { get; set; }

        /// <summary>
        /// Reads nothing from this instance and returns a new object. Because nulls become 0 or "",
        /// the result cannot tell a missing value from a real zero. carteira is dereferenced only
        /// when the model has no stored status.
        /// </summary>
        public DadosPosicaoCalculadaVM Factory(DadosRecCalculadoModel model, CarteiraModel carteira) {
            return new DadosPosicaoCalculadaVM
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
                DataEmissaoTitulo = model.DataEmissaoTitulo.HasValue ? model.DataEmissaoTitulo.Value.ToShortDateString() : "",
                DataAquisicaoTitulo = model.DataAquisicaoTitulo.HasValue ? model.DataAquisicaoTitulo.Value.ToShortDateString() : "",
                DataVencimento = model.DataVencimento.HasValue ? model.DataVencimento.Value.ToShortDateString() : "",
                DataPagamento = model.DataPagamento.HasValue ? model.DataPagamento.Value.ToShortDateString() : "",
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
                PDD2682 = model.PDD2682 ?? 0,
                PDD489 = model.PDD489 ?? 0,
                NumeroRemessa = model.NumeroRemessa,
                RecebivelImplantado = model.RecebivelImplantado ?? 0,
                Justificativa = model.Justificativa,
                StatusRecebivel = GetStatusRecebivel(model.StatusRecebivel, carteira, model.DataVencimento ?? model.DataPos, model.DataPos),
                ModalidadeOperacao = model.ModalidadeOperacao
            };
        }

        /// <summary>
        /// dataVencimento is the due date, or DataPos when the due date is null. In that case the
        /// result is always "Vencidos", because the due date never exceeds the cutoff, which is
        /// DataPos or the day after.
        /// </summary>
        private static string GetStatusRecebivel(string statusRecebivel, CarteiraModel carteira, DateTime dataVencimento, DateTime dataPosicao)
        {
            // A stored status, even one outside the two computed labels, is returned unchanged.
            if (!string.IsNullOrEmpty(statusRecebivel))
                return statusRecebivel;

            // The cutoff is the position date when TipoTituloVencido is 1, otherwise the next day.
            // Example: position on the 10th and due on the 11th gives "A vencer" for type 1 but
            // "Vencidos" for other types, since the 11th is not later than the cutoff. A due date
            // on the 10th itself gives "Vencidos" under both rules.
            var diaPosVencido = carteira.TipoTituloVencido == 1 ? dataPosicao : dataPosicao.AddDays(1);
            // Full DateTime values are compared, so a time of day on either date can move a
            // receivable across the cutoff.
            return dataVencimento > diaPosVencido ? "A vencer" : "Vencidos";
        }
    }
}
