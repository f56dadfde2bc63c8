/*
 * Holds one imported PadraoRec settlement row and turns its numeric TipoBaixa code into a
 * Portuguese label. TipoBaixaDs calls TipoBaixaDePara on every read. It is kept out of the Entity
 * Framework mapping and out of Newtonsoft.Json output, so only the int code is stored or
 * serialized.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Importacao.PadraoRec
{
    public class ArquivoPadraoRecBaixa : BaseModel
    {

        #region Properties
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataImportacao { get; set; }
        public string CnpjCarteira { get; set; }
        public string NomeCarteira { get; set; }
        public string CpfCnpjCedente { get; set; }
        public string NomeCedente { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string NomeSacado { get; set; }
        public string SeuNumero { get; set; }
        public string NumeroDocumento { get; set; }
        public DateTime DataVencimento { get; set; }
        public DateTime DataPagamento { get; set; }
        public decimal ValorPago { get; set; }
        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        public int IdHeader { get; set; }
        public Nullable<System.DateTime> DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
        /// <summary>
        /// TipoBaixa is nullable; a null code still gets the label of code 1 from TipoBaixaDePara.
        /// </summary>
        public int? TipoBaixa { get; set; }

        /// <summary>
        /// NotMapped stops the label from being treated as a column, and JsonIgnore drops it from
        /// Newtonsoft.Json output.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string TipoBaixaDs => TipoBaixaDePara(TipoBaixa);

        /// <summary>
        /// Maps a code to its label by a switch. For example, 74 gives "Baixa por Recompra
        /// (Cedente)" and null gives "Baixa Total".
        /// </summary>
        private string TipoBaixaDePara(int? tipoBaixa)
        {
            // This reassigns the parameter only, so the stored TipoBaixa property stays null.
            if (tipoBaixa == null)
                tipoBaixa = 1;

            // After the null check tipoBaixa always holds a value, so each case compares against a
            // plain int constant.
            switch (tipoBaixa)
            {
                case 1:
                    return "Baixa Total";
                case 2:
                    return "Baixa Parcial";
                case 3:
                    return "Baixa total/recompra";
                case 4:
                    return "Baixa Parcial por Recompra";
                // Codes 5 and 6 both yield "Pagamento Juros", so the label alone cannot tell them
                // apart.
                case 5:
                    return "Pagamento Juros";
                case 6:
                    return "Pagamento Juros";
                case 10:
                    return "Repasse";
                case 11:
                    return "Resolução";
                // Codes 71, 92 and 96 carry "(Consultoria)" and 74, 93 and 97 carry "(Cedente)".
                case 71:
                    return "Baixa por Recompra (Consultoria)";
                case 74:
                    return "Baixa por Recompra (Cedente)";
                case 92:
                    return "Substituição Saída (Consultoria)";
                case 93:
                    return "Substituição Saída (Cedente)";
                case 96:
                    return "Estorno Substituição Saída (Consultoria)";
                case 97:
                    return "Estorno Substituição Saída (Cedente)";
            }

            // Any code not listed, such as 0, 7 or 12, falls through to an empty label rather than
            // an error.
            return "";
        }
        #endregion
    }
}
