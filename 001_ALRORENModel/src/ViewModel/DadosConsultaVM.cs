/*
 * Flattened query row for a recebível. Factory builds it from a DadosRecModel, copying fields one
 * to one and turning the two dates into short date strings.
 */
namespace ALROREN.Model.ViewModel
{
    public class DadosConsultaVM
    {
        public int Id { get; set; }

        public string Cnpj { get; set; }

        public string NomeCedente { get; set; }

        public string SeuNumero { get; set; }

        public string NumeroDocumento { get; set; }

        public string DataVencimento { get; set; }

        public decimal ValorNominal { get; set; }

        public string CpfCnpjSacado { get; set; }

        public string NomeSacado { get; set; }

        public decimal ValorPresente { get; set; }

        public string Endereco { get; set; }

        public string CEP { get; set; }

        public string TipoTitulo { get; set; }

        public string DataEmissaoTitulo { get; set; }

        public string Coobrigacao { get; set; }

        public string CpfCnpjCedente { get; set; }

        public string NFE { get; set; }

        /// <summary>
        /// Factory ignores the instance it is called on and returns a new object, so even a blank
        /// instance can serve as the converter. ToShortDateString follows the current culture's
        /// short date pattern, so the same date yields different text on servers with different
        /// cultures. Numeric and text fields are copied unchanged, nulls included.
        /// </summary>
        public DadosConsultaVM Factory(DadosRecModel item)
        {
            return new DadosConsultaVM
            {
                Id = item.Id,
                Cnpj = item.Cnpj,
                NomeCedente = item.NomeCedente,
                SeuNumero = item.SeuNumero,
                NumeroDocumento = item.NumeroDocumento,
                DataVencimento = item.DataVencimento.ToShortDateString(),
                ValorNominal = item.ValorNominal,
                CpfCnpjSacado = item.CpfCnpjSacado,
                NomeSacado = item.NomeSacado,
                ValorPresente = item.ValorPresente,
                Endereco = item.Endereco,
                CEP = item.CEP,
                TipoTitulo = item.TipoTitulo,
                DataEmissaoTitulo = item.DataEmissaoTitulo.ToShortDateString(),
                Coobrigacao = item.Coobrigacao,
                CpfCnpjCedente = item.CpfCnpjCedente,
                NFE = item.NFE
            };
        }
    }
}
