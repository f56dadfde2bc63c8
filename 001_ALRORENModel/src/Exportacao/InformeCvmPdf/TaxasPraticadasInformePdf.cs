namespace ALROREN.Model.Exportacao.InformeCvmPdf
{
    /// <summary>
    /// Flat holder of the practiced-rate table for the regulator report PDF: sections A to F, each
    /// with line 1 (acquisition rate) and line 2 (interest rate), each split into buy and sell,
    /// each with minimum, average and maximum. That gives 6 × 2 × 2 × 3 = 72 string properties,
    /// kept as strings so the PDF prints them exactly as received.
    /// </summary>
    public class TaxasPraticadasInformePdf
    {
        // Seção A

        // Seção A - Taxa de Aquisição (Compra) (Linha 1)

        public string TaxaA1CompraMinima { get; set; }
        /// <summary>
        /// Average for line 1 buy in section A. The Media/Minima/Maxima suffixes repeat the same
        /// pattern in every section below.
        /// </summary>
        public string TaxaA1CompraMedia { get; set; }
        /// <summary>
        /// Filled from the source's Maximo member, not Maxima, so a rename on either side has to
        /// keep this mapping in step.
        /// </summary>
        public string TaxaA1CompraMaxima { get; set; }

        // Seção A - Taxa de Aquisição (Venda) (Linha 1)
        public string TaxaA1VendaMinima { get; set; }
        /// <summary>
        /// Sell-side counterpart of the section A line 1 buy triple above.
        /// </summary>
        public string TaxaA1VendaMedia { get; set; }
        public string TaxaA1VendaMaxima { get; set; }

        // Seção A - Taxa de Aquisição (Compra) (Linha 2 - Taxa de Juros)
        public string TaxaA2CompraMinima { get; set; }
        /// <summary>
        /// Line 2 of each section carries interest-rate figures, filled from the TaxaJuros members
        /// of the source, even though its heading repeats the acquisition wording.
        /// </summary>
        public string TaxaA2CompraMedia { get; set; }
        public string TaxaA2CompraMaxima { get; set; }

        // Seção A - Taxa de Aquisição (Venda) (Linha 2 - Taxa de Juros)
        public string TaxaA2VendaMinima { get; set; }
        /// <summary>
        /// Sell average for section A line 2, filled from TaxaJurosVenda.
        /// </summary>
        public string TaxaA2VendaMedia { get; set; }
        public string TaxaA2VendaMaxima { get; set; }

        // Seção B

        // Seção B - Taxa de Aquisição (Compra) (Linha 1)
        public string TaxaB1CompraMinima { get; set; }
        /// <summary>
        /// Section B follows the same two-line, buy/sell, min/avg/max layout as section A.
        /// </summary>
        public string TaxaB1CompraMedia { get; set; }
        public string TaxaB1CompraMaxima { get; set; }

        // Seção B - Taxa de Aquisição (Venda) (Linha 1)
        public string TaxaB1VendaMinima { get; set; }
        /// <summary>
        /// Section B line 1 sell average.
        /// </summary>
        public string TaxaB1VendaMedia { get; set; }
        public string TaxaB1VendaMaxima { get; set; }

        // Seção B - Taxa de Aquisição (Compra) (Linha 2 - Taxa de Juros)
        public string TaxaB2CompraMinima { get; set; }
        /// <summary>
        /// Section B line 2 (interest) buy average.
        /// </summary>
        public string TaxaB2CompraMedia { get; set; }
        public string TaxaB2CompraMaxima { get; set; }

        // Seção B - Taxa de Aquisição (Venda) (Linha 2 - Taxa de Juros)
        public string TaxaB2VendaMinima { get; set; }
        /// <summary>
        /// Section B line 2 (interest) sell average.
        /// </summary>
        public string TaxaB2VendaMedia { get; set; }
        public string TaxaB2VendaMaxima { get; set; }

        // Seção C

        // Seção C - Taxa de Aquisição (Compra) (Linha 1)
        public string TaxaC1CompraMinima { get; set; }
        /// <summary>
        /// Section C keeps the same layout as the earlier sections.
        /// </summary>
        public string TaxaC1CompraMedia { get; set; }
        public string TaxaC1CompraMaxima { get; set; }

        // Seção C - Taxa de Aquisição (Venda) (Linha 1)
        public string TaxaC1VendaMinima { get; set; }
        /// <summary>
        /// Section C line 1 sell average.
        /// </summary>
        public string TaxaC1VendaMedia { get; set; }
        public string TaxaC1VendaMaxima { get; set; }

        // Seção C - Taxa de Aquisição (Compra) (Linha 2 - Taxa de Juros)
        public string TaxaC2CompraMinima { get; set; }
        /// <summary>
        /// Section C line 2 (interest) buy average.
        /// </summary>
        public string TaxaC2CompraMedia { get; set; }
        public string TaxaC2CompraMaxima { get; set; }

        // Seção C - Taxa de Aquisição (Venda) (Linha 2 - Taxa de Juros)
        public string TaxaC2VendaMinima { get; set; }
        /// <summary>
        /// Section C line 2 (interest) sell average.
        /// </summary>
        public string TaxaC2VendaMedia { get; set; }
        public string TaxaC2VendaMaxima { get; set; }

        // Seção D

        // Seção D - Taxa de Aquisição (Compra) (Linha 1)
        public string TaxaD1CompraMinima { get; set; }
        /// <summary>
        /// Section D keeps the same layout as the earlier sections.
        /// </summary>
        public string TaxaD1CompraMedia { get; set; }
        public string TaxaD1CompraMaxima { get; set; }

        // Seção D - Taxa de Aquisição (Venda) (Linha 1)
        public string TaxaD1VendaMinima { get; set; }
        /// <summary>
        /// Section D line 1 sell average.
        /// </summary>
        public string TaxaD1VendaMedia { get; set; }
        public string TaxaD1VendaMaxima { get; set; }

        // Seção D - Taxa de Aquisição (Compra) (Linha 2 - Taxa de Juros)
        public string TaxaD2CompraMinima { get; set; }
        /// <summary>
        /// Section D line 2 (interest) buy average.
        /// </summary>
        public string TaxaD2CompraMedia { get; set; }
        public string TaxaD2CompraMaxima { get; set; }

        // Seção D - Taxa de Aquisição (Venda) (Linha 2 - Taxa de Juros)
        public string TaxaD2VendaMinima { get; set; }
        /// <summary>
        /// Section D line 2 (interest) sell average.
        /// </summary>
        public string TaxaD2VendaMedia { get; set; }
        public string TaxaD2VendaMaxima { get; set; }

        // Seção E

        // Seção E - Taxa de Aquisição (Compra) (Linha 1)
        public string TaxaE1CompraMinima { get; set; }
        /// <summary>
        /// Section E keeps the same layout as the earlier sections.
        /// </summary>
        public string TaxaE1CompraMedia { get; set; }
        public string TaxaE1CompraMaxima { get; set; }

        // Seção E - Taxa de Aquisição (Venda) (Linha 1)
        public string TaxaE1VendaMinima { get; set; }
        /// <summary>
        /// Section E line 1 sell average.
        /// </summary>
        public string TaxaE1VendaMedia { get; set; }
        public string TaxaE1VendaMaxima { get; set; }

        // Seção E - Taxa de Aquisição (Compra) (Linha 2 - Taxa de Juros)
        public string TaxaE2CompraMinima { get; set; }
        /// <summary>
        /// Section E line 2 (interest) buy average.
        /// </summary>
        public string TaxaE2CompraMedia { get; set; }
        public string TaxaE2CompraMaxima { get; set; }

        // Seção E - Taxa de Aquisição (Venda) (Linha 2 - Taxa de Juros)
        public string TaxaE2VendaMinima { get; set; }
        /// <summary>
        /// Section E line 2 (interest) sell average.
        /// </summary>
        public string TaxaE2VendaMedia { get; set; }
        public string TaxaE2VendaMaxima { get; set; }

        // Seção F

        // Seção F - Taxa de Aquisição (Compra) (Linha 1)
        public string TaxaF1CompraMinima { get; set; }
        /// <summary>
        /// Section F is the last section; the table has no other sections.
        /// </summary>
        public string TaxaF1CompraMedia { get; set; }
        public string TaxaF1CompraMaxima { get; set; }

        // Seção F - Taxa de Aquisição (Venda) (Linha 1)
        public string TaxaF1VendaMinima { get; set; }
        /// <summary>
        /// Section F line 1 sell average.
        /// </summary>
        public string TaxaF1VendaMedia { get; set; }
        public string TaxaF1VendaMaxima { get; set; }

        // Seção F - Taxa de Aquisição (Compra) (Linha 2 - Taxa de Juros)
        public string TaxaF2CompraMinima { get; set; }
        /// <summary>
        /// Section F line 2 (interest) buy average.
        /// </summary>
        public string TaxaF2CompraMedia { get; set; }
        public string TaxaF2CompraMaxima { get; set; }

        // Seção F - Taxa de Aquisição (Venda) (Linha 2 - Taxa de Juros)
        public string TaxaF2VendaMinima { get; set; }
        /// <summary>
        /// Section F line 2 (interest) sell average.
        /// </summary>
        public string TaxaF2VendaMedia { get; set; }
        public string TaxaF2VendaMaxima { get; set; }

        /// <summary>
        /// Parameterless constructor leaves all 72 values null, for callers that fill the
        /// properties one by one.
        /// </summary>
        public TaxasPraticadasInformePdf() { }

        /// <summary>
        /// Copies every figure from the CVM 489 source. The argument, each of its six section
        /// objects and each of their four rate groups must be non-null, or a NullReferenceException
        /// is thrown partway through and the object stays partly filled.
        /// </summary>
        public TaxasPraticadasInformePdf(InformeCvm489.TaxasPraticadasNegociosDcInformeCvm489 taxas)
        {
            // Seção A

            // Seção A - Taxa de Aquisição (Compra) (Linha 1)
            TaxaA1CompraMinima = taxas.TaxasPraticadasNegociosDcSecaoA.TaxasPraticadasNegociosDcSecaoATaxaAquisicaoCompra.Minima;
            // Values are copied as they are, with no parsing or formatting, so the PDF shows
            // whatever text the source holds.
            TaxaA1CompraMedia = taxas.TaxasPraticadasNegociosDcSecaoA.TaxasPraticadasNegociosDcSecaoATaxaAquisicaoCompra.Media;
            // The source member is Maximo, while the target property is named Maxima.
            TaxaA1CompraMaxima = taxas.TaxasPraticadasNegociosDcSecaoA.TaxasPraticadasNegociosDcSecaoATaxaAquisicaoCompra.Maximo;

            // Seção A - Taxa de Aquisição (Venda) (Linha 1)
            TaxaA1VendaMinima = taxas.TaxasPraticadasNegociosDcSecaoA.TaxasPraticadasNegociosDcSecaoATaxaAquisicaoVenda.Minima;
            // Line 1 sell is read from TaxaAquisicaoVenda.
            TaxaA1VendaMedia = taxas.TaxasPraticadasNegociosDcSecaoA.TaxasPraticadasNegociosDcSecaoATaxaAquisicaoVenda.Media;
            TaxaA1VendaMaxima = taxas.TaxasPraticadasNegociosDcSecaoA.TaxasPraticadasNegociosDcSecaoATaxaAquisicaoVenda.Maximo;

            // Seção A - Taxa de Aquisição (Compra) (Linha 2 - Taxa de Juros)
            TaxaA2CompraMinima = taxas.TaxasPraticadasNegociosDcSecaoA.TaxasPraticadasNegociosDcSecaoATaxaJurosCompra.Minima;
            // Line 2 is read from the TaxaJuros groups, not the acquisition groups.
            TaxaA2CompraMedia = taxas.TaxasPraticadasNegociosDcSecaoA.TaxasPraticadasNegociosDcSecaoATaxaJurosCompra.Media;
            TaxaA2CompraMaxima = taxas.TaxasPraticadasNegociosDcSecaoA.TaxasPraticadasNegociosDcSecaoATaxaJurosCompra.Maximo;

            // Seção A - Taxa de Aquisição (Venda) (Linha 2 - Taxa de Juros)
            TaxaA2VendaMinima = taxas.TaxasPraticadasNegociosDcSecaoA.TaxasPraticadasNegociosDcSecaoATaxaJurosVenda.Minima;
            TaxaA2VendaMedia = taxas.TaxasPraticadasNegociosDcSecaoA.TaxasPraticadasNegociosDcSecaoATaxaJurosVenda.Media;
            TaxaA2VendaMaxima = taxas.TaxasPraticadasNegociosDcSecaoA.TaxasPraticadasNegociosDcSecaoATaxaJurosVenda.Maximo;

            // Seção B

            // Seção B - Taxa de Aquisição (Compra) (Linha 1)
            TaxaB1CompraMinima = taxas.TaxasPraticadasNegociosDcSecaoB.TaxasPraticadasNegociosDcSecaoBTaxaAquisicaoCompra.Minima;
            // Section B is read through the B-prefixed members of its own section object, and the
            // other sections follow the same rule with their own letter.
            TaxaB1CompraMedia = taxas.TaxasPraticadasNegociosDcSecaoB.TaxasPraticadasNegociosDcSecaoBTaxaAquisicaoCompra.Media;
            TaxaB1CompraMaxima = taxas.TaxasPraticadasNegociosDcSecaoB.TaxasPraticadasNegociosDcSecaoBTaxaAquisicaoCompra.Maximo;

            // Seção B - Taxa de Aquisição (Venda) (Linha 1)
            TaxaB1VendaMinima = taxas.TaxasPraticadasNegociosDcSecaoB.TaxasPraticadasNegociosDcSecaoBTaxaAquisicaoVenda.Minima;
            TaxaB1VendaMedia = taxas.TaxasPraticadasNegociosDcSecaoB.TaxasPraticadasNegociosDcSecaoBTaxaAquisicaoVenda.Media;
            TaxaB1VendaMaxima = taxas.TaxasPraticadasNegociosDcSecaoB.TaxasPraticadasNegociosDcSecaoBTaxaAquisicaoVenda.Maximo;

            // Seção B - Taxa de Aquisição (Compra) (Linha 2 - Taxa de Juros)
            TaxaB2CompraMinima = taxas.TaxasPraticadasNegociosDcSecaoB.TaxasPraticadasNegociosDcSecaoBTaxaJurosCompra.Minima;
            TaxaB2CompraMedia = taxas.TaxasPraticadasNegociosDcSecaoB.TaxasPraticadasNegociosDcSecaoBTaxaJurosCompra.Media;
            TaxaB2CompraMaxima = taxas.TaxasPraticadasNegociosDcSecaoB.TaxasPraticadasNegociosDcSecaoBTaxaJurosCompra.Maximo;

            // Seção B - Taxa de Aquisição (Venda) (Linha 2 - Taxa de Juros)
            TaxaB2VendaMinima = taxas.TaxasPraticadasNegociosDcSecaoB.TaxasPraticadasNegociosDcSecaoBTaxaJurosVenda.Minima;
            // A null Venda interest group in section B stops the copy here.
            TaxaB2VendaMedia = taxas.TaxasPraticadasNegociosDcSecaoB.TaxasPraticadasNegociosDcSecaoBTaxaJurosVenda.Media;
            TaxaB2VendaMaxima = taxas.TaxasPraticadasNegociosDcSecaoB.TaxasPraticadasNegociosDcSecaoBTaxaJurosVenda.Maximo;

            // Seção C

            // Seção C - Taxa de Aquisição (Compra) (Linha 1)
            TaxaC1CompraMinima = taxas.TaxasPraticadasNegociosDcSecaoC.TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoCompra.Minima;
            TaxaC1CompraMedia = taxas.TaxasPraticadasNegociosDcSecaoC.TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoCompra.Media;
            TaxaC1CompraMaxima = taxas.TaxasPraticadasNegociosDcSecaoC.TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoCompra.Maximo;

            // Seção C - Taxa de Aquisição (Venda) (Linha 1)
            TaxaC1VendaMinima = taxas.TaxasPraticadasNegociosDcSecaoC.TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoVenda.Minima;
            TaxaC1VendaMedia = taxas.TaxasPraticadasNegociosDcSecaoC.TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoVenda.Media;
            TaxaC1VendaMaxima = taxas.TaxasPraticadasNegociosDcSecaoC.TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoVenda.Maximo;

            // Seção C - Taxa de Aquisição (Compra) (Linha 2 - Taxa de Juros)
            TaxaC2CompraMinima = taxas.TaxasPraticadasNegociosDcSecaoC.TaxasPraticadasNegociosDcSecaoCTaxaJurosCompra.Minima;
            TaxaC2CompraMedia = taxas.TaxasPraticadasNegociosDcSecaoC.TaxasPraticadasNegociosDcSecaoCTaxaJurosCompra.Media;
            TaxaC2CompraMaxima = taxas.TaxasPraticadasNegociosDcSecaoC.TaxasPraticadasNegociosDcSecaoCTaxaJurosCompra.Maximo;

            // Seção C - Taxa de Aquisição (Venda) (Linha 2 - Taxa de Juros)
            TaxaC2VendaMinima = taxas.TaxasPraticadasNegociosDcSecaoC.TaxasPraticadasNegociosDcSecaoCTaxaJurosVenda.Minima;
            // Section C interest sell values.
            TaxaC2VendaMedia = taxas.TaxasPraticadasNegociosDcSecaoC.TaxasPraticadasNegociosDcSecaoCTaxaJurosVenda.Media;
            TaxaC2VendaMaxima = taxas.TaxasPraticadasNegociosDcSecaoC.TaxasPraticadasNegociosDcSecaoCTaxaJurosVenda.Maximo;

            // Seção D

            // Seção D - Taxa de Aquisição (Compra) (Linha 1)
            TaxaD1CompraMinima = taxas.TaxasPraticadasNegociosDcSecaoD.TaxasPraticadasNegociosDcSecaoDTaxaAquisicaoCompra.Minima;
            TaxaD1CompraMedia = taxas.TaxasPraticadasNegociosDcSecaoD.TaxasPraticadasNegociosDcSecaoDTaxaAquisicaoCompra.Media;
            TaxaD1CompraMaxima = taxas.TaxasPraticadasNegociosDcSecaoD.TaxasPraticadasNegociosDcSecaoDTaxaAquisicaoCompra.Maximo;

            // Seção D - Taxa de Aquisição (Venda) (Linha 1)
            TaxaD1VendaMinima = taxas.TaxasPraticadasNegociosDcSecaoD.TaxasPraticadasNegociosDcSecaoDTaxaAquisicaoVenda.Minima;
            TaxaD1VendaMedia = taxas.TaxasPraticadasNegociosDcSecaoD.TaxasPraticadasNegociosDcSecaoDTaxaAquisicaoVenda.Media;
            TaxaD1VendaMaxima = taxas.TaxasPraticadasNegociosDcSecaoD.TaxasPraticadasNegociosDcSecaoDTaxaAquisicaoVenda.Maximo;

            // Seção D - Taxa de Aquisição (Compra) (Linha 2 - Taxa de Juros)
            TaxaD2CompraMinima = taxas.TaxasPraticadasNegociosDcSecaoD.TaxasPraticadasNegociosDcSecaoDTaxaJurosCompra.Minima;
            TaxaD2CompraMedia = taxas.TaxasPraticadasNegociosDcSecaoD.TaxasPraticadasNegociosDcSecaoDTaxaJurosCompra.Media;
            TaxaD2CompraMaxima = taxas.TaxasPraticadasNegociosDcSecaoD.TaxasPraticadasNegociosDcSecaoDTaxaJurosCompra.Maximo;

            // Seção D - Taxa de Aquisição (Venda) (Linha 2 - Taxa de Juros)
            TaxaD2VendaMinima = taxas.TaxasPraticadasNegociosDcSecaoD.TaxasPraticadasNegociosDcSecaoDTaxaJurosVenda.Minima;
            // Section D interest sell values.
            TaxaD2VendaMedia = taxas.TaxasPraticadasNegociosDcSecaoD.TaxasPraticadasNegociosDcSecaoDTaxaJurosVenda.Media;
            TaxaD2VendaMaxima = taxas.TaxasPraticadasNegociosDcSecaoD.TaxasPraticadasNegociosDcSecaoDTaxaJurosVenda.Maximo;

            // Seção E

            // Seção E - Taxa de Aquisição (Compra) (Linha 1)
            TaxaE1CompraMinima = taxas.TaxasPraticadasNegociosDcSecaoE.TaxasPraticadasNegociosDcSecaoETaxaAquisicaoCompra.Minima;
            TaxaE1CompraMedia = taxas.TaxasPraticadasNegociosDcSecaoE.TaxasPraticadasNegociosDcSecaoETaxaAquisicaoCompra.Media;
            TaxaE1CompraMaxima = taxas.TaxasPraticadasNegociosDcSecaoE.TaxasPraticadasNegociosDcSecaoETaxaAquisicaoCompra.Maximo;

            // Seção E - Taxa de Aquisição (Venda) (Linha 1)
            TaxaE1VendaMinima = taxas.TaxasPraticadasNegociosDcSecaoE.TaxasPraticadasNegociosDcSecaoETaxaAquisicaoVenda.Minima;
            TaxaE1VendaMedia = taxas.TaxasPraticadasNegociosDcSecaoE.TaxasPraticadasNegociosDcSecaoETaxaAquisicaoVenda.Media;
            TaxaE1VendaMaxima = taxas.TaxasPraticadasNegociosDcSecaoE.TaxasPraticadasNegociosDcSecaoETaxaAquisicaoVenda.Maximo;

            // Seção E - Taxa de Aquisição (Compra) (Linha 2 - Taxa de Juros)
            TaxaE2CompraMinima = taxas.TaxasPraticadasNegociosDcSecaoE.TaxasPraticadasNegociosDcSecaoETaxaJurosCompra.Minima;
            TaxaE2CompraMedia = taxas.TaxasPraticadasNegociosDcSecaoE.TaxasPraticadasNegociosDcSecaoETaxaJurosCompra.Media;
            TaxaE2CompraMaxima = taxas.TaxasPraticadasNegociosDcSecaoE.TaxasPraticadasNegociosDcSecaoETaxaJurosCompra.Maximo;

            // Seção E - Taxa de Aquisição (Venda) (Linha 2 - Taxa de Juros)
            TaxaE2VendaMinima = taxas.TaxasPraticadasNegociosDcSecaoE.TaxasPraticadasNegociosDcSecaoETaxaJurosVenda.Minima;
            // Section E interest sell values.
            TaxaE2VendaMedia = taxas.TaxasPraticadasNegociosDcSecaoE.TaxasPraticadasNegociosDcSecaoETaxaJurosVenda.Media;
            TaxaE2VendaMaxima = taxas.TaxasPraticadasNegociosDcSecaoE.TaxasPraticadasNegociosDcSecaoETaxaJurosVenda.Maximo;

            // Seção F

            // Seção F - Taxa de Aquisição (Compra) (Linha 1)
            TaxaF1CompraMinima = taxas.TaxasPraticadasNegociosDcSecaoF.TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoCompra.Minima;
            TaxaF1CompraMedia = taxas.TaxasPraticadasNegociosDcSecaoF.TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoCompra.Media;
            TaxaF1CompraMaxima = taxas.TaxasPraticadasNegociosDcSecaoF.TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoCompra.Maximo;

            // Seção F - Taxa de Aquisição (Venda) (Linha 1)
            TaxaF1VendaMinima = taxas.TaxasPraticadasNegociosDcSecaoF.TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoVenda.Minima;
            TaxaF1VendaMedia = taxas.TaxasPraticadasNegociosDcSecaoF.TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoVenda.Media;
            TaxaF1VendaMaxima = taxas.TaxasPraticadasNegociosDcSecaoF.TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoVenda.Maximo;

            // Seção F - Taxa de Aquisição (Compra) (Linha 2 - Taxa de Juros)
            TaxaF2CompraMinima = taxas.TaxasPraticadasNegociosDcSecaoF.TaxasPraticadasNegociosDcSecaoFTaxaJurosCompra.Minima;
            TaxaF2CompraMedia = taxas.TaxasPraticadasNegociosDcSecaoF.TaxasPraticadasNegociosDcSecaoFTaxaJurosCompra.Media;
            TaxaF2CompraMaxima = taxas.TaxasPraticadasNegociosDcSecaoF.TaxasPraticadasNegociosDcSecaoFTaxaJurosCompra.Maximo;

            // Seção F - Taxa de Aquisição (Venda) (Linha 2 - Taxa de Juros)
            TaxaF2VendaMinima = taxas.TaxasPraticadasNegociosDcSecaoF.TaxasPraticadasNegociosDcSecaoFTaxaJurosVenda.Minima;
            // Section F is the last group copied; once it is done, every property has been
            // assigned.
            TaxaF2VendaMedia = taxas.TaxasPraticadasNegociosDcSecaoF.TaxasPraticadasNegociosDcSecaoFTaxaJurosVenda.Media;
            TaxaF2VendaMaxima = taxas.TaxasPraticadasNegociosDcSecaoF.TaxasPraticadasNegociosDcSecaoFTaxaJurosVenda.Maximo;
        }

    }
}
