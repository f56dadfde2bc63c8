/*
 * Holds the participant data printed on a cession report: operation and settlement dates, names,
 * documents and addresses for each party, bank details, clauses and the term number. Every field
 * except DataLiquidacao is text.
 */
using System;

namespace ALROREN.Model.RelatorioCessao
{
    public class ParticipantesRelatorioCessaoVM
    {
        public DateTime DataLiquidacao { get; set; }
        /// <summary>
        /// DataLiquidacao is a DateTime, while DataOperacao is a string, so only the operation date
        /// arrives already formatted.
        /// </summary>
        public string DataOperacao { get; set; }
        public string NomeCedente { get; set; }
        public string DocumentoCedente { get; set; }
        public string AgenciaCedente { get; set; }
        public string ContaCedente { get; set; }
        public string NomeSacado { get; set; }
        public string DocumentoSacado { get; set; }
        public string EnderecoSacado { get; set; }
        public string EnderecoCedente { get; set; }
        public string NomeAdquirente { get; set; }
        public string DocumentoAdquirente { get; set; }
        public string NomeAdministrador { get; set; }
        public string DocumentoAdministrador { get; set; }
        public string NomeGestora { get; set; }
        public string DocumentoGestora { get; set; }
        public string Clausulas { get; set; }
        /// <summary>
        /// Gestor and GestorCNPJ are separate fields from NomeGestora and DocumentoGestora above,
        /// and each pair is set independently.
        /// </summary>
        public string Gestor { get; set; }
        public string GestorCNPJ { get; set; }
        public string Consultor { get; set; }
        public string ConsultorCNPJ { get; set; }
        public string NumeroTermo { get; set; }
        /// <summary>
        /// Banco, ContaCorrente and Agencia stand apart from AgenciaCedente and ContaCedente, so
        /// the two sets of bank fields can differ.
        /// </summary>
        public string Banco { get; set; }
        public string ContaCorrente { get; set; }
        public string Agencia { get; set; }
        public string AtividadePrincipal { get; set; }
    }
}
