/*
 * Holds the header of a Cnab500 Ralrotro remittance file in four groups: import bookkeeping, the
 * layout fields as strings, three approval tracks (Gestor, Administrador, Consultor) and an
 * integration block. Each track and the integration block keep their own status, user and date
 * strings, so each stage is recorded independently rather than in one state field.
 */
using System;
using System.Data.SqlTypes;


namespace ALROREN.Model.ViewModel.API.Arquivos.Remessa.Cnab500Ralrotro
{
    public class ArquivoHeaderCnab500RemessaRalrotroVM
    {
        //Informações extras
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public string DataImportacao { get; set; }
        
        //Informações arquivo
        public string IdRegistro { get; set; }
        public string IdArquivoRemessa { get; set; }
        public string LiteralRemessa { get; set; }
        public string CodigoServico { get; set; }
        public string LiteralServico { get; set; }
        public string CodigoOriginador { get; set; }
        public string NomeOriginador { get; set; }
        public string NumeroBanco { get; set; }
        public string NomeBanco { get; set; }
        public string DataGravacaoArquivo { get; set; }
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
        /// The name is spelled NumeroSequencialregistro here, while the Ralrotro settlement header
        /// uses NumeroSequencialRegistro. Case-sensitive mapping by name must use each spelling as
        /// it stands.
        /// </summary>
        public string NumeroSequencialregistro { get; set; }

        //Controle aprovações
        public string StatusAprovacaoGestor { get; set; }
        public string UsuarioGestor { get; set; }
        public string DataGestor { get; set; }
        public string JustificativaGestor { get; set; }
        public string StatusAprovacaoAdministrador { get; set; }
        public string UsuarioAdministrador { get; set; }
        public string DataAdministrador { get; set; }
        public string JustificativaAdministrador { get; set; }
        public string StatusAprovacaoConsultor { get; set; }
        public string UsuarioConsultor { get; set; }
        public string DataConsultor { get; set; }
        public string JustificativaConsultor { get; set; }

        public string NomeArquivo { get; set; }

        // Controle Integração
        public string DataIntegracao { get; set; }
        public string UsuarioIntegracao { get; set; }
        public string StatusIntegracao { get; set; }
    }
}
