/*
 * Holds the header record of a settlement file as plain properties. Everything is a string except
 * the Guid, two integer keys and two dates, and NomeArquivo keeps the source file name next to the
 * parsed fields.
 */
using System;

namespace ALROREN.Model.Importacao
{
    public class ArquivoHeaderBaixaItau : BaseModel
    {
        public Guid Guid { get; set; }
        /// <summary>
        /// IdCarteira and IdRegistro are plain integers with no navigation properties.
        /// </summary>
        public int IdCarteira { get; set; }
        public int IdRegistro { get; set; }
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
        /// <summary>
        /// Both header dates are non-nullable, so a header built without them reads
        /// DateTime.MinValue instead of null.
        /// </summary>
        public DateTime DataGeracaoArquivo { get; set; }
        public string UnidadeDensidade { get; set; }
        public string DensidadeArquivo { get; set; }
        public string NumeroSequencialArquivoRetorno { get; set; }
        public DateTime DataCreditoLancamento { get; set; }
        public string Complemento3 { get; set; }
        public string NumeroSequencial { get; set; }
        public string NomeArquivo { get; set; }
    }
}
