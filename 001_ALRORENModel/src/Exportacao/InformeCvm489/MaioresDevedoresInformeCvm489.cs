/*
 * One debtor entry: a description, an identifier and an amount as text, plus an integer Ordem
 * position.
 */
namespace ALROREN.Model.Exportacao.InformeCvm489
{
	public class MaioresDevedoresInformeCvm489
	{
		public string Descricao { get; set; }
		public string CpfCnpj { get; set; }
		public string Valor { get; set; }
		public int Ordem { get; set; }
	}
}
