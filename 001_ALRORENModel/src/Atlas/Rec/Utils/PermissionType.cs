/*
 * Maps access levels to the int values 1 to 4. Each alias is set equal to the first name of its
 * group, so any two names of a group compare equal and cast to the same int. Every name carries
 * the same StringValue text as the rest of its group. Reading that text from any alias therefore
 * gives one of the four Portuguese labels.
 */
using EnumStringValues;

namespace Atlas.Rec.Utils
{
    /// <summary>
    /// Access level of a Permissao row (Permissao.Acesso holds its int value). There are four
    /// levels; the screens name them with several spellings, which are aliases of the same value.
    /// </summary>
    public enum PermissionType
    {
        /// <summary>
        /// Enum.ToString on a value shared by many names may return any of them. Code should
        /// compare values or read the StringValue text, rather than compare names as text.
        /// </summary>
        [StringValue("Consulta")] Read = 1,
        [StringValue("Consulta")] READ = Read,
        [StringValue("Consulta")] R = Read,
        [StringValue("Consulta")] CanRead = Read,
        [StringValue("Consulta")] ReadOnly = Read,
        [StringValue("Consulta")] View = Read,
        [StringValue("Consulta")] Visit = Read,
        [StringValue("Consulta")] Check = Read,
        [StringValue("Consulta")] RouteAccess = Read,
        [StringValue("Consulta")] Consult = Read,
        [StringValue("Consulta")] Consultar = Read,
        [StringValue("Consulta")] SoConsulta = Read,
        [StringValue("Consulta")] Pesquisar = Read,
        [StringValue("Consulta")] Listar = Read,
        [StringValue("Consulta")] LIST = Read,
        [StringValue("Consulta")] Ler = Read,
        [StringValue("Consulta")] Leitura = Read,
        [StringValue("Consulta")] Visualizar = Read,
        [StringValue("Consulta")] Visualizacao = Read,
        [StringValue("Consulta")] Acessar = Read,

        [StringValue("Inclusão")] Insert = 2,
        [StringValue("Inclusão")] INSERT = Insert,
        [StringValue("Inclusão")] Create = Insert,
        [StringValue("Inclusão")] Add = Insert,
        [StringValue("Inclusão")] Include = Insert,
        [StringValue("Inclusão")] Write = Insert,
        [StringValue("Inclusão")] ReadAndWrite = Insert,
        [StringValue("Inclusão")] A = Insert,
        [StringValue("Inclusão")] Inserir = Insert,
        [StringValue("Inclusão")] Insercao = Insert,
        [StringValue("Inclusão")] Inclusao = Insert,

        [StringValue("Alteração")] Update = 3,
        [StringValue("Alteração")] Edit = Update,
        [StringValue("Alteração")] Editar = Update,
        [StringValue("Alteração")] Alterar = Update,
        [StringValue("Alteração")] Alteracao = Update,
        [StringValue("Alteração")] Atualizar = Update,

        /// <summary>
        /// A new alias must be set equal to its group's base member and copy its StringValue text.
        /// Otherwise it would become a new level or show a different label.
        /// </summary>
        [StringValue("Exclusão")] Delete = 4,
        [StringValue("Exclusão")] Deletar = Delete,
        [StringValue("Exclusão")] Excluir = Delete,
        [StringValue("Exclusão")] Exclusao = Delete,
    }
}
