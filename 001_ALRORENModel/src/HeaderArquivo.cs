/*
 * HeaderArquivo holds the header of one imported file in a portfolio: identity, recording and
 * import dates, monetary totals, approval status per role (manager, administrator, consultant,
 * custodian), integration flags and settlement data. Most members are plain settable properties. A
 * few read-only ones derive values: date strings, a net total computed from the decimal amounts, a
 * rejected-details release flag, and a category label chosen from TipoArquivo. Each amount has a
 * string form and a decimal form that are set independently, and nothing here keeps the two in
 * step.
 */
using System;
using Atlas.Rec.Utils.Utils;
using System.Web;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace ALROREN.Model
{
    public class HeaderArquivo : BaseModel
    {
        public string Identificador { get; set; }
        public string IdCarteira { get; set; }
        public string NomeCarteira { get; set; }
        public string NomeArquivo { get; set; }
        public string LayoutArquivo { get; set; }
        public string TipoArquivo { get; set; }

        public DateTime? DataGravacao { get; set; }
        /// <summary>
        /// Yields an empty string instead of null when no date is set; the import and settlement
        /// date strings follow the same pattern.
        /// </summary>
        public string DataGravaString => DataGravacao is null ? "" : DataGravacao.Value.ToString("dd/MM/yyyy");

        public DateTime? DataImportacao { get; set; }
        public string DataImportacaoString => DataImportacao is null ? "" : DataImportacao.Value.ToString("dd/MM/yyyy");

        public string ValorTotalNominal { get; set; }
        public decimal ValorTotalNominalNumber { get; set; }

        public string ValorTotalPago { get; set; }
        public decimal ValorTotalPagoNumber { get; set; }
        /// <summary>
        /// Both forms of the repurchase amount start at zero: the text uses a comma decimal
        /// separator, and the decimal backing field below starts at 0.
        /// </summary>
        public string ValorRecompras { get; set; } = "0,00";
        /// <summary>
        /// Hides the backing field from the debugger's variable view, so only ValorRecomprasNumber
        /// is shown.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal recompras = 0;
        /// <summary>
        /// Reads and writes recompras directly, with no validation, and does not touch the string
        /// ValorRecompras.
        /// </summary>
        public decimal ValorRecomprasNumber
        {
            get
            {
                return recompras;
            }

            set
            {
                recompras = value;
            }
        }


        /// <summary>
        /// Uses only the decimal fields, not the string ones. For example, paid 1000, refund 150
        /// and repurchases 50 give 800 before NumberUtils formats it. The result goes negative when
        /// refund plus repurchases exceed the amount paid.
        /// </summary>
        public string ValorTotal
        {
            get
            {
                return NumberUtils.ConvertToNumberFormat(ValorTotalPagoNumber - ValorReembolsoNumber - ValorRecomprasNumber);
            }
        }

        /// <summary>
        /// Same formula as ValorTotal but unformatted, so a change to one must be mirrored in the
        /// other.
        /// </summary>
        public decimal ValorTotalNumber
        {
            get
            {
                return ValorTotalPagoNumber - ValorReembolsoNumber - ValorRecomprasNumber;
            }
        }

        public string StatusElegibilidade { get; set; }

        public bool LiberarStatusGestor { get; set; }
        public string StatusGestor { get; set; }

        public string UsuarioGestor { set; get; }

        public string DataHoraGestor { set; get; }


        public bool LiberarStatusAdministrador { get; set; }
        public string StatusAdministrador { get; set; }

        public string UsuarioAdministrador { set; get; }

        public string DataHoraAdministrador { set; get; }



        public bool LiberarStatusConsultor { get; set; }
        public string StatusConsultor { get; set; }

        public string UsuarioConsultor { set; get; }

        public string DataHoraConsultor { set; get; }

        public bool LiberarStatusCustodiante { get; set; }
        public string StatusCustodiante { get; set; }

        public string UsuarioCustodiante { set; get; }

        public string DataHoraCustodiante { set; get; }

        /// <summary>
        /// Only the administrator and manager flags count here; the consultant and custodian flags
        /// have no effect.
        /// </summary>
        public bool LiberarDetalhesRejeitados { get {   return LiberarStatusAdministrador || LiberarStatusGestor; } }

        public bool HasDataLiquidacao { get; set; } = false;

        public bool HasIntegracaoCertificadora { get; set; } = false;
        public string StatusIntegracao { get; set; }

        public bool HasIntegracaoRegistradora { get; set; } = false;
        public string StatusIntegracaoRegistradora { get; set; }

        public bool HasIntegracaoRecContraparte { get; set; } = false;
        public string StatusIntegracaoRecContraparte { get; set; }

        public bool HasIntegracaoAdministradora { get; set; } = false;
        public string StatusIntegracaoAdministradora { get; set; }

        public bool Grafeno { get; set; }

        public bool LiberarRegistradora { get; set; }

        public bool LiberarCertificadora { get; set; }

        public bool HasLiquidacao { get; set; } = false;

        public bool Liquidado { get; set; } = false;

        /// <summary>
        /// The explicit null matches the default for a nullable DateTime, so DataLiquidacaoString
        /// starts empty.
        /// </summary>
        public DateTime? DataLiquidacao { get; set; } = null;
        public string DataLiquidacaoString => DataLiquidacao is null ? "" : DataLiquidacao.Value.ToString("dd/MM/yyyy");

        public bool LiberarUpload { get; set; }

        public bool Evrilin { get; set; } = false;

        public string ValorReembolso { get; set; }
        public decimal ValorReembolsoNumber { get; set; }

        public string TermoCessao { get; set; }

        public int? ConsultorId { get; set; }

        /// <summary>
        /// The case labels must be compile-time string constants on EnumLayoutArquivo for this
        /// switch on a string to compile. Matching is exact and case-sensitive, so a layout code
        /// with different casing gets no label.
        /// </summary>
        public string TipoArquivoDescricao
        {
            get
            {
                switch (TipoArquivo)
                {
                    case EnumLayoutArquivo.LayoutBaixaBancoBrasil:
                    case EnumLayoutArquivo.LayoutElnodorBaixa:
                    case EnumLayoutArquivo.LayoutRalrotroBaixa:
                    case EnumLayoutArquivo.LayoutBaixaItau:
                    case EnumLayoutArquivo.LayoutRecPadraoBaixa:
                    case EnumLayoutArquivo.LayoutGarretixBaixa:
                    case EnumLayoutArquivo.LayoutRalrotroRETBaixa:
                    case EnumLayoutArquivo.LayoutSelverenBaixa:
                    case EnumLayoutArquivo.LayoutEvrilinBaixa:
                        return "Baixa";
                    case EnumLayoutArquivo.LayoutRecPadraoCessao:
                        return "Cessão";
                    case EnumLayoutArquivo.LayoutCnab500RemessaRalrotro:
                    case EnumLayoutArquivo.LayoutCnab900Remessa:
                    case EnumLayoutArquivo.LayoutElnodorRemessa:
                    case EnumLayoutArquivo.LayoutElnodorRemessaL:
                    case EnumLayoutArquivo.LayoutRalrotroRemessa:
                    case EnumLayoutArquivo.LayoutGarretixRemessa:
                    case EnumLayoutArquivo.LayoutSelverenRemessa:
                    case EnumLayoutArquivo.LayoutEvrilinRemessa:
                        return "Remessa";
                    case EnumLayoutArquivo.LayoutElnodorRetorno:
                    case EnumLayoutArquivo.LayoutRalrotroRetorno:
                    case EnumLayoutArquivo.LayoutRetornoItau:
                    case EnumLayoutArquivo.LayoutRetornoItauTipoU:
                    case EnumLayoutArquivo.LayoutRetornoSantander:
                    case EnumLayoutArquivo.LayoutRetornoSantanderTipoU:
                        return "Retorno";
                    // A null TipoArquivo, or any layout not listed above, falls here and yields an
                    // empty label.
                    default:
                        return "";                 
                }
            }
        }

        /// <summary>
        /// No initializer, so the list stays null until a caller assigns it.
        /// </summary>
        public List<string> LiquidacoesFuturas {get;set;}
    }
}
