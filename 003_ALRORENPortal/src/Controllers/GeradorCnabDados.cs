/*
 * Holds a string identifier, a file name and the file's raw bytes together.
 */
namespace ALROREN.Portal.Controllers
{
	public class GeradorCnabDados
	{
		public string Guid { get; set; }
		public string NomeArquivo { get; set; }
		public byte[] Bytes { get; set; }
	}
}
