/*
 * Holds thirty string fields in three groups of ten: A1 to A10, B1 to B10 and C1 to C10, each
 * stored as plain text. Unlike the tagged report classes, none of them has an XmlElement mapping,
 * so nothing in this class ties a field to an output tag name.
 */
namespace ALROREN.Model.Exportacao.InformeCvm489
{
	public class ComportamentoCarteiraInformeCvm489
	{
		/// <summary>
		/// Each group is a fixed run of ten properties, so adding an eleventh slot means adding a
		/// new property, since there is no collection that can grow.
		/// </summary>
		public string ComportamentoA1 { get; set; }
		public string ComportamentoA2 { get; set; }
		public string ComportamentoA3 { get; set; }
		public string ComportamentoA4 { get; set; }
		public string ComportamentoA5 { get; set; }
		public string ComportamentoA6 { get; set; }
		public string ComportamentoA7 { get; set; }
		public string ComportamentoA8 { get; set; }
		public string ComportamentoA9 { get; set; }
		public string ComportamentoA10 { get; set; }

		public string ComportamentoB1 { get; set; }
		public string ComportamentoB2 { get; set; }
		public string ComportamentoB3 { get; set; }
		public string ComportamentoB4 { get; set; }
		public string ComportamentoB5 { get; set; }
		public string ComportamentoB6 { get; set; }
		public string ComportamentoB7 { get; set; }
		public string ComportamentoB8 { get; set; }
		public string ComportamentoB9 { get; set; }
		public string ComportamentoB10 { get; set; }

		public string ComportamentoC1 { get; set; }
		public string ComportamentoC2 { get; set; }
		public string ComportamentoC3 { get; set; }
		public string ComportamentoC4 { get; set; }
		public string ComportamentoC5 { get; set; }
		public string ComportamentoC6 { get; set; }
		public string ComportamentoC7 { get; set; }
		public string ComportamentoC8 { get; set; }
		public string ComportamentoC9 { get; set; }
		public string ComportamentoC10 { get; set; }
	}
}
