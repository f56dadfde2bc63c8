namespace ALROREN.Model.TermoCessao
{
    /// <summary>
    /// Layout of an assignment term: the logo, the clauses and which signatories and fields the
    /// generated term shows. Padrao marks the term used when a portfolio names none.
    /// </summary>
    public class DadosTermoCessao : BaseModel
    {
        public string Nome { get; set; }
        public string Clausulas { get; set; }
        public byte[] Logo { get; set; }
        public bool Padrao { get; set; }
        public bool HabilitarDevedor { get; set; }
        public bool HabilitarIntervinienteAnuente { get; set; }
        public bool HabilitarClausulas { get; set; }
        public bool Signatario { get; set; }
        public bool SignatarioCedente { get; set; }
        public bool SignatarioCessionario { get; set; }
        public bool SignatarioDevedorSolitario { get; set; }
        public bool SignatarioGestor { get; set; }
        public bool SignatarioConsultor { get; set; }
        public bool SignatarioTestemunha { get; set; }
        public bool Dia { get; set; }
        public bool Mes { get; set; }
        public bool Ano { get; set; }
        public bool ValorTotal { get; set; }
        public bool ValorPago { get; set; }
        public bool NumeroTermo { get; set; }
    }
}
