/*
 * Carries one position line from an integration query: a type code, a description, the quantity,
 * unit price and value, and an optional scheduled settlement date.
 */
using System;

namespace ALROREN.Model
{
    public class ConsultaPosicoesIntegracaoDTO
    {
        public int Tipo { get; set; }
        public string Ds { get; set; }
        public decimal QTD { get; set; }
        public decimal PU { get; set; }
        public decimal Valor { get; set; }
        public DateTime? DataLiqAgendada { get; set; }
        public string TipoMovimento { get; set; }
    }
}
