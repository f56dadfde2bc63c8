/*
 * Mirrors the header record of an Itau settlement file. It pairs a Guid and the system portfolio
 * id with the layout fields as strings, plus NomeArquivo.
 */
using System;
using System.Data.SqlTypes;


namespace ALROREN.Model.ViewModel.API.Arquivos.Baixa.Itau
{
    public class ArquivoHeaderBaixaItauVM
    {
        //Informações extras
        public Guid Guid { get; set; }
        /// <summary>
        /// There is no approval block or DataImportacao here, unlike the standard and Selveren
        /// headers.
        /// </summary>
        public int IdCarteira { get; set; }
        /// <summary>
        /// As on the Itau detail row, IdRegistro is an int, so a value loses any leading zeros once
        /// stored. The other layout fields stay as text.
        /// </summary>
        public int IdRegistro { get; set; }
        //Informações arquivo
        public string IdArquivoRetorno { get; set; }
        public string IdTipoMovimentoExtenso { get; set; }
        public string IdTipoServico { get; set; }
        public string IdTipoServicoExtenso { get; set; }
        public string AgenciaConta { get; set; }
        public string ComplementoRegistro { get; set; }
        public string ContaCorrenteEmpresa { get; set; }
        public string DigitoContaCorrenteEmpresa { get; set; }
        public string ComplementoRegistro2 { get; set; }
        public string EmpresaMae { get; set; }
        public string NumeroBancoCamara { get; set; }
        public string NomeBancoCobrador { get; set; }
        public string DataGeracaoArquivo { get; set; }
        public string UnidadeDensidade { get; set; }
        public string DensidadeArquivo { get; set; }
        public string NumeroSequencialArquivoRetorno { get; set; }
        public string DataCreditoLancamento { get; set; }
        public string Complemento3 { get; set; }
        public string NumeroSequencial { get; set; }
        public string NomeArquivo { get; set; }
    }
}
