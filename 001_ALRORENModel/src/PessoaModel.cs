/*
 * Flat holder for one person record, with identity, family, fiscal, CNAE, registration and group
 * fields and no annotations or logic. The int and DateTime fields cannot be null, so a missing
 * value reads as 0 or DateTime.MinValue. Only the string fields can be null.
 */
using System;

namespace ALROREN.Model
{
    public class PessoaModel
    {
        public int IdPessoa { get; set; }
        public string Nome { get; set; }
        public string Apelido { get; set; }
        /// <summary>
        /// Tipo, EstadoCivil, SituacaoLegal, NaturezaJuridica and Nacionalidade are plain ints, and
        /// this class gives their values no names.
        /// </summary>
        public int Tipo { get; set; }
        public DateTime DataCadatro { get; set; }
        public DateTime DataUltimaAlteracao { get; set; }
        public string Cpfcnpj { get; set; }
        public int IdAgenteDistribuidor { get; set; }
        public int EstadoCivil { get; set; }
        public string Sexo { get; set; }
        public DateTime DataNascimento { get; set; }
        public string Profissao { get; set; }
        public string CodigoInterface { get; set; }
        public string FiliacaoNomePai { get; set; }
        public string FiliacaoNomeMae { get; set; }
        public string UFNaturalidade { get; set; }
        public string PessoaPoliticamenteExposta { get; set; }
        public int IdPerfilInvestidor { get; set; }
        public int SituacaoLegal { get; set; }
        public string PessoaVinculada { get; set; }
        public int NaturezaJuridica { get; set; }
        public string TipoRenda { get; set; }
        public string IndicadorFatca { get; set; }
        public string GiinTin { get; set; }
        public string JustificativaGiin { get; set; }
        /// <summary>
        /// The four CNAE levels are separate ints, so each level is set and compared on its own.
        /// </summary>
        public int CnaeDivisao { get; set; }
        public int CnaeGrupo { get; set; }
        public int CnaeClasse { get; set; }
        public int CnaeSubClasse { get; set; }
        public int Nacionalidade { get; set; }
        public string OffShore { get; set; }
        public DateTime DataVencimentoCadastro { get; set; }
        public string AlertaCadastro { get; set; }
        public string EmailAlerta { get; set; }
        public int IdGrupoEconomico { get; set; }
        public string RegimeEspecialTributacao { get; set; }
        public int IdPessoaExterna { get; set; }
        public int IdFormacaoAcademica { get; set; }
    }
}
