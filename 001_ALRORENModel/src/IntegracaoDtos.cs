namespace ALROREN.Model
{
    /// <summary>Participant kinds, the same codes as DemaisParticipantesModel.TipoParticipante.</summary>
    public class DemaisParticipantesDto
    {
        public enum DemaisParticipantes
        {
            Consultor = 2,
            Administrador = 3,
            Custodiante = 5
        }
    }

    /// <summary>Representative kinds, the same codes as Representante*Model.Tipo.</summary>
    public class RepresentantesTipoDto
    {
        public enum RepresentantesTipo
        {
            Socio = 1,
            Representante = 2,
            Avalista = 3
        }
    }

    /// <summary>A line of an ANBIMA portfolio consolidation answered by the bus service.</summary>
    public class ConcentracaoImportacaoAnbimaDTO
    {
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
    }

    /// <summary>User of PAS (named query ConsultaUsuarioPAS); StatusAtivo is "S" when active.</summary>
    public class UsuarioPAS
    {
        public string Login { get; set; }
        public string Senha { get; set; }
        public string Email { get; set; }
        public string StatusAtivo { get; set; }
    }

    /// <summary>Address of a person sent to the back-office system.</summary>
    public class EnderecoModel
    {
        public int IdEndereco { get; set; }
        public int IdPessoa { get; set; }
        public string TipoEndereco { get; set; }
        public string RecebeCorrespondencia { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public int CodigoMunicipio { get; set; }
        public string CEP { get; set; }
        public string UF { get; set; }
        public string Pais { get; set; }
    }

    /// <summary>Phone of a person sent to the back-office system.</summary>
    public class TelefoneModel
    {
        public int IdTelefone { get; set; }
        public int IdPessoa { get; set; }
        public int TipoTelefone { get; set; }
        public string DDI { get; set; }
        public string DDD { get; set; }
        public string Numero { get; set; }
        public string Ramal { get; set; }
    }
}
