/*
 * Holds the input for a CNAB generation request: rate, options, operation date, uploaded files and
 * a packed grid string of repurchase documents. MontarDocumentosRecompra unpacks that string into
 * DocumentosRecompra, so it has to run after DocumentosGrid is bound and before the list is read.
 * PosicaoAProcessarRecompra is a flat row of title, party and invoice data with nullable dates and
 * amounts and no behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALROREN.Model.ConversaoNf
{
    public class PosicaoAProcessarRecompra
    {
        public DateTime? DataEmissaoTitulo { get; set; }
        public string CpfCnpjOriginador { get; set; }
        public string NomeOriginador { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string NomeSacado { get; set; }
        public string CpfCnpjCedente { get; set; }
        public string NomeCedente { get; set; }
        public string SeuNumero { get; set; }
        public string NumeroDocumento { get; set; }
        public string Endereco { get; set; }
        public string CEP { get; set; }
        public decimal? ValorNominal { get; set; }
        public decimal? ValorAquisicao { get; set; }
        public decimal? ValorPresente { get; set; }
        public DateTime? DataAquisicaoTitulo { get; set; }
        public DateTime? DataVencimento { get; set; }
        public DateTime? DataPagamento { get; set; }
        public string NFE { get; set; }
        public string NumeroNotaFiscalDuplicata { get; set; }
        public string ChaveNota { get; set; }
        public string NumeroSerieNotaFiscalDuplicata { get; set; }
        public string EnderecoCompleto { get; set; }
        public string Coobrigacao { get; set; }
    }

    public class GeracaoCnabViewModel
    {
        public int Originador { get; set; }
        public int IdConta { get; set; }
        public string Modalidade { get; set; }
        public string EspecieTitulo { get; set; }
        public string Coobrigacao { get; set; }       
        public string TaxaCessaoValue { get; set; }
        /// <summary>
        /// Every period is swapped for a comma before double.Parse, which reads with the current
        /// culture: under a comma-decimal culture, "1.5" becomes "1,5" and gives 1.5. Null or empty
        /// text gives 0, and non-numeric text throws FormatException on each read.
        /// </summary>
        public Double TaxaCessao => string.IsNullOrEmpty(TaxaCessaoValue) ? 0 : double.Parse(TaxaCessaoValue.Replace(".", ","));
        public int Base { get; set; }
        public int TipoCorrecao { get; set; }
        public string NumeroTermoCessao { get; set; }
        public string TipoCnab { get; set; }
        public DateTime DataOperacao { get; set; }
        /// <summary>
        /// Six digits: day, month and two-digit year, with no separators.
        /// </summary>
        public string DataOperacaoFormatada => DataOperacao.ToString("ddMMyy");

        public System.Web.HttpPostedFileBase[] ArquivoList { get; set; }
        public string SeparadorParcela { get; set; }
        public int Vcto { get; set; }
        public string DocumentosGrid { get; set; }
        public List<GeracaoCnabRecompaViewModel> DocumentosRecompra { get; set; }
        public IEnumerable<byte[]> ArquivosImportar { get; set; }

        public void MontarDocumentosRecompra()
        {
            // The list is reset first, so repeated calls never append twice, and an empty grid
            // leaves an empty list rather than null.
            DocumentosRecompra = new List<GeracaoCnabRecompaViewModel>();

            if (string.IsNullOrEmpty(DocumentosGrid)) return;

            // Entries are split on '$' and empty pieces are dropped, so "12_A1_X9$7_B2_Y3$" gives
            // two entries, the first becoming IdCarteira 12, NumeroDocumento "A1" and SeuNumero
            // "X9".
            var docRecomp = DocumentosGrid.Split('$').Where(x => !string.IsNullOrEmpty(x));

            foreach (var recomp in docRecomp)
            {
                // Parts past the third are ignored; fewer than three throws
                // IndexOutOfRangeException, a non-integer first part throws FormatException, and a
                // '_' inside a value shifts the later fields.
                var rec = recomp.Split('_');
                DocumentosRecompra.Add(new GeracaoCnabRecompaViewModel()
                {
                    IdCarteira = int.Parse(rec[0]),
                    NumeroDocumento = rec[1],
                    SeuNumero = rec[2]
                });
            }
        }
    }

    public class GeracaoCnabRecompaViewModel
    {        
        public int IdCarteira { get; set; }
        public string NumeroDocumento { get; set; }
        public string SeuNumero { get; set; }
    }
}
