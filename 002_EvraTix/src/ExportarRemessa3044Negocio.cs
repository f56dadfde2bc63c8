/*
 * Builds the 3044 submission object for a portfolio on a base date. It loads the portfolio, the
 * 3040 report settings and the title-type mapping, then reads the calculated position and turns
 * each row into an operation before totalling them. Missing settings stop the build before the
 * position is read. Any row without a usable modality throws, so no partial submission is
 * returned. The two classes at the end hold the header and the operations as plain properties.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Remessa 3044 (JSON): as operações em aberto da carteira na data base, com os mesmos cadastros
    /// (configuração do informe 3040 e De Para 3040) que a geração do BC 3040.
    /// </summary>
    public class ExportarRemessa3044Negocio : IDisposable
    {
        /// <summary>
        /// Monta a remessa da carteira na data base; tpEnvio é o tipo de envio informado na tela (1 = inclusão).
        /// </summary>
        public Remessa3044 GerarRemessa3044(int idCarteira, DateTime dataBase, int tpEnvio)
        {
            // The portfolio supplies the originator for the position filter and the CNPJ whose
            // root goes in the header.
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);
            var configuracao = new ConfiguracaoInforme3040Negocio().ListaConfiguracao();
            // A missing configuration, or one whose Nome is empty, stops the build before the
            // position query runs.
            if (configuracao == null || string.IsNullOrEmpty(configuracao.Nome))
                throw new Exception("Preencha os dados das configurações da geração do BC 3040.");

            // Loaded once and searched in memory for every operation.
            var deParaTipoTitulos = new DeParaTipoTituloNegocio().ListarTodos().ToList();
            // A null Originador becomes the integer default in the filter.
            var filtro = new FiltroDadosCalculadosModel { IdCarteira = idCarteira, Data = dataBase, Originador = carteira.Originador.GetValueOrDefault() };
            var posicao = new PosicaoNegocio().ConsultarPosicaoCalculada3040(filtro, 0);

            // The header keeps the first eight characters of the cleaned CNPJ and only the year
            // and month of the base date (yyyy-MM). A phone written with brackets, spaces and a
            // hyphen keeps only its digits, and a null phone becomes an empty string.
            var remessa = new Remessa3044
            {
                Cnpj = carteira.Cnpj.LimparCnpj().Substring(0, 8),
                DataBase = dataBase.ToString("yyyy-MM"),
                TipoEnvio = tpEnvio,
                NomeResponsavel = configuracao.Nome,
                EmailResponsavel = configuracao.Email,
                TelefoneResponsavel = new string((configuracao.Telefone ?? string.Empty).Where(char.IsDigit).ToArray())
            };

            // Example: an operation modality of " 0203 " trims to four characters and is used,
            // while a blank or three-character value falls back to the mapping for the title type.
            foreach (var op in posicao)
            {
                // Modalidade da operação, ou a do De Para 3040 pelo tipo de título, como no 3040.
                var modalidade = !string.IsNullOrEmpty(op.ModalidadeOperacao) && op.ModalidadeOperacao.Trim().Length == 4 ? op.ModalidadeOperacao.Trim()
                    : deParaTipoTitulos.FirstOrDefault(x => x.TipoTitulo == op.TipoTitulo)?.Codigo;
                // A title type with no mapping gives null, and "0000" is rejected as well; both
                // throw with the document numbers of that title.
                if (string.IsNullOrEmpty(modalidade) || modalidade == "0000")
                    throw new Exception($"Título [Nr Doc:{op.NumeroDocumento}, Seu Nr: {op.SeuNumero}] sem cadastro 'De Para 3040'");

                // A null payer document becomes empty before cleaning; TipoCliente below is 1 when
                // the cleaned value passes the CPF check and 2 otherwise.
                var documento = (op.CpfCnpjSacado ?? string.Empty).LimparCpfCnpj();
                // Days late are counted only when the due date is strictly before the base date.
                // Due ten days earlier gives 10, and a due date on or after the base date, or a
                // missing one, gives 0. TimeSpan.Days keeps whole days only.
                var diasAtraso = op.DataVencimento.HasValue && op.DataVencimento.Value < dataBase ? (dataBase - op.DataVencimento.Value).Days : 0;

                // Null amounts count as zero, and absent dates stay null. Math.Round with no mode
                // rounds halves to even, so 10.125 becomes 10.12 and 10.135 becomes 10.14.
                remessa.Operacoes.Add(new Remessa3044Operacao
                {
                    Cliente = documento,
                    TipoCliente = ValidadorCPF.ValidarCPF(documento) ? 1 : 2,
                    Contrato = op.SeuNumero.TrimCompleto(),
                    NumeroDocumento = op.NumeroDocumento,
                    Modalidade = modalidade,
                    Cedente = (op.CpfCnpjCedente ?? string.Empty).LimparCpfCnpj(),
                    DataContratacao = op.DataAquisicaoTitulo?.ToString("yyyy-MM-dd"),
                    DataVencimento = op.DataVencimento?.ToString("yyyy-MM-dd"),
                    ValorContratado = Math.Round(op.ValorNominal ?? 0, 2),
                    SaldoDevedor = Math.Round(op.ValorPresenteAtualizado ?? 0, 2),
                    Provisao = Math.Round(op.ValorPDD ?? 0, 2),
                    DiasAtraso = diasAtraso
                });
            }

            // Count and total are taken after the loop from the already rounded operations, so
            // SaldoTotal always equals the sum of the listed SaldoDevedor values.
            remessa.QuantidadeOperacoes = remessa.Operacoes.Count;
            remessa.SaldoTotal = remessa.Operacoes.Sum(x => x.SaldoDevedor);
            return remessa;
        }

        public void Dispose()
        {
            // The class holds no resources; disposing only suppresses finalization.
            GC.SuppressFinalize(this);
        }
    }

    #region Classes

    /// <summary>
    /// Cabeçalho da remessa 3044 e as operações da carteira.
    /// </summary>
    public class Remessa3044
    {
        public string Cnpj { get; set; }
        public string DataBase { get; set; }
        public int TipoEnvio { get; set; }
        public string NomeResponsavel { get; set; }
        public string EmailResponsavel { get; set; }
        public string TelefoneResponsavel { get; set; }
        public int QuantidadeOperacoes { get; set; }
        public decimal SaldoTotal { get; set; }
        /// <summary>
        /// Initialized so the builder can Add operations without creating the list first.
        /// </summary>
        public List<Remessa3044Operacao> Operacoes { get; set; } = new List<Remessa3044Operacao>();
    }

    /// <summary>
    /// One operation per position row. Amounts are already rounded to two decimals, and the dates
    /// are strings in yyyy-MM-dd or null.
    /// </summary>
    public class Remessa3044Operacao
    {
        public string Cliente { get; set; }
        /// <summary>
        /// 1 when the client document passes the CPF check, 2 otherwise.
        /// </summary>
        public int TipoCliente { get; set; }
        public string Contrato { get; set; }
        public string NumeroDocumento { get; set; }
        public string Modalidade { get; set; }
        public string Cedente { get; set; }
        public string DataContratacao { get; set; }
        public string DataVencimento { get; set; }
        public decimal ValorContratado { get; set; }
        public decimal SaldoDevedor { get; set; }
        public decimal Provisao { get; set; }
        /// <summary>
        /// Zero when the operation is not overdue on the base date or has no due date.
        /// </summary>
        public int DiasAtraso { get; set; }
    }

    #endregion
}
