/*
 * Holds the header of a Ralrotro assignment file as a get/set property bag with no logic and no
 * detail shape beside it. It mixes Int32 ids with String file-layout slots, such as literals, bank
 * data and blanks, and with approval and integration tracking fields. Dates in every stage are
 * strings, so no format is checked here.
 */
namespace ALROREN.Model.ViewModel.API.Arquivos.Remessa.Ralrotro
{
    using System;
    using System.ComponentModel.DataAnnotations;


    /// <summary>
    /// Header of a Ralrotro assignment file; beyond the three approval stages it records an
    /// integration step with date, user and status.
    /// </summary>
    public class ArquivoHeaderRemessaRalrotroVM
    {
        public Guid Guid { get; set; }
        /// <summary>
        /// IdRegistro, IdCarteira and IdArquivoRemessa are Int32 and read 0 until set.
        /// </summary>
        public Int32 IdRegistro { get; set; }
        public Int32 IdCarteira { get; set; }
        public Int32 IdArquivoRemessa { get; set; }
        public String LiteralRemessa { get; set; }
        public String CodigoServico { get; set; }
        public String LiteralServico { get; set; }
        public String CodigoOriginador { get; set; }
        public String NomeOriginador { get; set; }
        public String NumeroBanco { get; set; }
        public String NomeBanco { get; set; }
        public String DataGravacaoArquivo { get; set; }
        public String Branco { get; set; }
        public String IdentificacaoSistema { get; set; }
        /// <summary>
        /// Sequence numbers are strings in this header, while the Selveren and Norrevia headers use
        /// integers for them.
        /// </summary>
        public String NumeroSequencialArquivo { get; set; }
        public String Branco2 { get; set; }
        public String NumeroSequencialRegistro { get; set; }
        public String StatusAprovacaoGestor { get; set; }
        public String UsuarioGestor { get; set; }
        public String DataGestor { get; set; }
        public String JustificativaGestor { get; set; }
        public String StatusAprovacaoAdministrador { get; set; }
        public String UsuarioAdministrador { get; set; }
        public String DataAdministrador { get; set; }
        public String JustificativaAdministrador { get; set; }
        public String StatusAprovacaoConsultor { get; set; }
        public String UsuarioConsultor { get; set; }
        public String DataConsultor { get; set; }
        public String JustificativaConsultor { get; set; }
        public String NomeArquivo { get; set; }
        public String DataLiquidacao { get; set; }
        /// <summary>
        /// The integration fields are independent strings. Nothing here requires the approval
        /// stages to be filled before DataIntegracao, UsuarioIntegracao or StatusIntegracao.
        /// </summary>
        public String DataIntegracao { get; set; }
        public String UsuarioIntegracao { get; set; }
        public String StatusIntegracao { get; set; }
    }
}
