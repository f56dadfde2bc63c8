/*
 * Holds the header of one imported 900-layout remittance file and the approval and integration
 * state recorded against it, on BaseModel. It declares the same properties, in the same order, as
 * ArquivoHeaderCnab500RemessaRalrotro, but as a separate type, so shared logic must be written for
 * both or go through mapping. Layout fields are strings apart from DataGravacaoArquivo. Approval
 * groups pair status, user, date and, except for Custodiante, a justification, and each
 * integration group adds a read-only formatted string for its nullable date. ArquivoCnab900Remessa
 * records carry an IdHeader int and IdCarteira; no navigation property links them here.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Importacao
{
    public class ArquivoHeaderCnab900Remessa : BaseModel
    {
        public System.Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        /// <summary>
        /// DataImportacao is a non-nullable DateTime, so an instance built without it reads
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime DataImportacao { get; set; }

        public string IdRegistro { get; set; }
        public string IdArquivoRemessa { get; set; }
        public string LiteralRemessa { get; set; }
        public string CodigoServico { get; set; }
        public string LiteralServico { get; set; }
        public string CodigoOriginador { get; set; }
        public string NomeOriginador { get; set; }
        public string NumeroBanco { get; set; }
        public string NomeBanco { get; set; }
        public System.DateTime DataGravacaoArquivo { get; set; }
        public string Branco { get; set; }
        public string IdSistema { get; set; }
        public string NumeroSequencialArquivo { get; set; }
        public string NumeroBancoCedente { get; set; }
        public string NumeroAgenciaBancoCedente { get; set; }
        public string DigitoVerificadorAgenciaCedente { get; set; }
        public string NumeroContaCorrente { get; set; }
        public string DigitoVerificadorContaCorrente { get; set; }
        public string Branco2 { get; set; }
        /// <summary>
        /// The lowercase r in NumeroSequencialregistro differs from NumeroSequencialRegistro on the
        /// detail records, which matters for any name-based mapping.
        /// </summary>
        public string NumeroSequencialregistro { get; set; }

        public string StatusAprovacaoGestor { get; set; }
        public string UsuarioGestor { get; set; }
        public DateTime? DataGestor { get; set; }
        public string JustificativaGestor { get; set; }

        public string StatusAprovacaoAdministrador { get; set; }
        public string UsuarioAdministrador { get; set; }
        public DateTime? DataAdministrador { get; set; }
        public string JustificativaAdministrador { get; set; }

        public string StatusAprovacaoConsultor { get; set; }
        public string UsuarioConsultor { get; set; }
        public DateTime? DataConsultor { get; set; }
        public string JustificativaConsultor { get; set; }

        public string StatusAprovacaoCustodiante { get; set; }
        public string UsuarioCustodiante { get; set; }
        /// <summary>
        /// DataCustodiante is nullable like the other approval dates, but this group has no
        /// Justificativa property.
        /// </summary>
        public DateTime? DataCustodiante { get; set; }
        

        public DateTime? DataLiquidacao { get; set; }
        public string NomeArquivo { get; set; }

        public DateTime? DataIntegracao { get; set; }
        /// <summary>
        /// Reads DataIntegracao and renders it as day/month/year with 24-hour time, taking the
        /// separators from the current culture; with no date it returns an empty string. Being
        /// get-only, it cannot be assigned, and each read formats again.
        /// </summary>
        public string DataIntegracaoString { get => DataIntegracao.HasValue ? DataIntegracao.Value.ToString("dd/MM/yyyy HH:mm:ss") : ""; }
        public string UsuarioIntegracao { get; set; }
        public string StatusIntegracao { get; set; }
        public int? ConsultorId { get; set; }

        public DateTime? DataIntegracaoRegistradora { get; set; }
        /// <summary>
        /// Same formatting rule as DataIntegracaoString, applied to DataIntegracaoRegistradora; the
        /// RecContraparte and Administradora strings below follow it too.
        /// </summary>
        public string DataIntegracaoRegistradoraString { get => DataIntegracaoRegistradora.HasValue ? DataIntegracaoRegistradora.Value.ToString("dd/MM/yyyy HH:mm:ss") : ""; }
        public string UsuarioIntegracaoRegistradora { get; set; }
        public string StatusIntegracaoRegistradora { get; set; }
        public string DescricaoIntegracaoRegistradora { get; set; }
        public int? ConsultorRegistradoraId { get; set; }

        public DateTime? DataIntegracaoRecContraparte { get; set; }
        public string DataIntegracaoRecContraparteString { get => DataIntegracaoRecContraparte.HasValue ? DataIntegracaoRecContraparte.Value.ToString("dd/MM/yyyy HH:mm:ss") : ""; }
        public string UsuarioIntegracaoRecContraparte { get; set; }
        public string StatusIntegracaoRecContraparte { get; set; }
        public string DescricaoIntegracaoRecContraparte { get; set; }
        
        /// <summary>
        /// IdIntegracaoAdministradora is a string id, not an int like ConsultorId and
        /// ConsultorRegistradoraId.
        /// </summary>
        public string IdIntegracaoAdministradora { get; set; }
        public DateTime? DataIntegracaoAdministradora { get; set; }
        public string DataIntegracaoAdministradoraString { get => DataIntegracaoAdministradora.HasValue ? DataIntegracaoAdministradora.Value.ToString("dd/MM/yyyy HH:mm:ss") : ""; }
        public string UsuarioIntegracaoAdministradora { get; set; }
        public string StatusIntegracaoAdministradora { get; set; }
        public string DescricaoIntegracaoAdministradora { get; set; }
        /// <summary>
        /// Liquidado is a plain bool defaulting to false, set separately from the nullable
        /// DataLiquidacao.
        /// </summary>
        public bool Liquidado { get; set; }

        public string LinhaArquivo { get; set; }
        /// <summary>
        /// Trailer is a single string stored next to LinhaArquivo; no separate trailer fields are
        /// parsed out here.
        /// </summary>
        public string Trailer { get; set; }

        public string DescricaoIntegracao { get; set; }
    }
}
