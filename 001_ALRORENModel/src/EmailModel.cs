/*
 * Links one email address, by IdEmail, to the person identified by IdPessoa.
 */
namespace ALROREN.Model
{
    public class EmailModel
    {
        public int IdEmail { get; set; }
        public int IdPessoa { get; set; }
        public string Email { get; set; }
    }
}
