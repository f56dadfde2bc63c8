/*
 * Holds one reconciliation row for a receivable title as flat properties. GetModel turns the row
 * into a ConciliacaoModel tied to the portfolio id passed in.
 */
using System;

namespace ALROREN.Model.ViewModel
{
    public class ConciliacaoContraparteRecViewModel
    {
        public DateTime Data { get; set; }
        public string TipoTitulo { get; set; }
        public string CnpjCedente { get; set; }
        public string CnpjSacado { get; set; }
        public string NumeroDocumento { get; set; }
        public string SeuNumero { get; set; }
        public string NomeCedente { get; set; }
        public string NomeSacado { get; set; }
        public decimal ValorNominal { get; set; }
        public DateTime DataAquisicao { get; set; }
        public DateTime DataVencimento { get; set; }
        public decimal ValorPresente { get; set; }
        public decimal ValorPdd { get; set; }
        public decimal TaxaCessao { get; set; }

        /// <summary>
        /// Copies each property one-to-one into a new ConciliacaoModel. The caller's idCarteira is
        /// added, since this view model does not carry it. Differently cased targets such as
        /// CNPJCedente and ValorPDD receive the matching values.
        /// </summary>
        public ConciliacaoModel GetModel(int idCarteira)
        {
            // A new Guid is generated on every call, so mapping the same row twice yields two
            // models with different identities.
            return new ConciliacaoModel
            {
                Guid = Guid.NewGuid(),
                Data = Data,
                IdCarteira = idCarteira,
                TipoTitulo = TipoTitulo,
                NumeroDocumento = NumeroDocumento,
                SeuNumero = SeuNumero,
                CNPJCedente = CnpjCedente,
                CNPJSacado = CnpjSacado,
                NomeCedente = NomeCedente,
                NomeSacado = NomeSacado,
                ValorNominal = ValorNominal,
                DataAquisicao = DataAquisicao,
                DataVencimento = DataVencimento,
                ValorPresente = ValorPresente,
                ValorPDD = ValorPdd,
                TaxaCessao = TaxaCessao
            };
        }
    }
}
