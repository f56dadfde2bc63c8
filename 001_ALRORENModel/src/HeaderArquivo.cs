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
        /// Empty string when no date is set; in the format, "/" becomes the current culture's date
        /// separator.
        /// </summary>
        public string DataGravaString => DataGravacao is null ? "" : DataGravacao.Value.ToString("dd/MM/yyyy");

        public DateTime? DataImportacao { get; set; }
        public string DataImportacaoString => DataImportacao is null ? "" : DataImportacao.Value.ToString("dd/MM/yyyy");

        public string ValorTotalNominal { get; set; }
        public decimal ValorTotalNominalNumber { get; set; }

        public string ValorTotalPago { get; set; }
        public decimal ValorTotalPagoNumber { get; set; }
        /// <summary>
        /// The text and numeric forms are set independently and never synced here; this text
        /// defaults to "0,00" while the numeric value defaults to 0.
        /// </summary>
        public string ValorRecompras { get; set; } = "0,00";
        /// <summary>
        /// Hidden from the debugger's variable view; inspect ValorRecomprasNumber instead.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal recompras = 0;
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
        /// Formats the same net total as ValorTotalNumber, recomputed from the numeric fields on
        /// every read rather than from the string fields.
        /// </summary>
        public string ValorTotal
        {
            get
            {
                return NumberUtils.ConvertToNumberFormat(ValorTotalPagoNumber - ValorReembolsoNumber - ValorRecomprasNumber);
            }
        }

        public decimal ValorTotalNumber
        {
            get
            {
                // Net total is paid minus refunds minus buybacks, e.g. 1000.00 - 50.00 - 200.00 =
                // 750.00; it can go negative and is not clamped. Keep this formula in step with
                // ValorTotal.
                return ValorTotalPagoNumber - ValorReembolsoNumber - ValorRecomprasNumber;
            }
        }

        public string StatusElegibilidade { get; set; }

        public bool LiberarStatusGestor { get; set; }
        public string StatusGestor { get; set; }

        public string UsuarioGestor { set; get; }

        /// <summary>
        /// Kept as free text; nothing here parses or validates it.
        /// </summary>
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
        /// Only the administrator and manager releases unlock rejected details; the consultant and
        /// custodian flags do not.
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

        public DateTime? DataLiquidacao { get; set; } = null;
        public string DataLiquidacaoString => DataLiquidacao is null ? "" : DataLiquidacao.Value.ToString("dd/MM/yyyy");

        public bool LiberarUpload { get; set; }

        public bool Evrilin { get; set; } = false;

        public string ValorReembolso { get; set; }
        public decimal ValorReembolsoNumber { get; set; }

        public string TermoCessao { get; set; }

        public int? ConsultorId { get; set; }

        /// <summary>
        /// Maps the file type id to its category by exact, case-sensitive string match; a null or
        /// unlisted id yields an empty string, so new types need a case here.
        /// </summary>
        public string TipoArquivoDescricao
        {
            get
            {
                switch (TipoArquivo)
                {
                    case "5e869a89-f161-4281-a161-36e485c70002":
                    case "655d87ac-a9dc-48a3-b836-1ef526666d8b":
                    case "3a82211f-31a3-4856-a714-8b1bd6963625":
                    case "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6":
                    case "773bc88c-8c84-48d9-8da5-575281fb186c":
                    case "0e74c489-f194-4197-833e-d258cdf057de":
                    case "5a656d76-d345-4ee3-960f-ad31b1b3218e":
                    case "9d4928ff-a847-4613-8e40-d9fe3ea71cba":
                    case "d5654c15-0b5d-4402-a44b-e30b0d9776ba":
                        return "Baixa";
                    case "c1289278-8f7c-4b36-b16f-2f1db4e8bffc":
                        return "Cessão";
                    case "2152abe2-11fe-4678-bf5f-dfac102f9a90":
                    case "0acc9999-bfa2-461c-9beb-9869a10bdb20":
                    case "a5b5bdb4-c614-443e-a736-3f483615e8a8":
                    case "f861f06f-82a9-416b-9757-50c4fea5d7b3":
                    case "71f94251-425f-4dce-b631-c695224001a4":
                    case "b9d0f69f-0dce-4189-97b2-e0832b8a9770":
                    case "5f608b89-abb2-4b31-93ce-e860ad003e25":
                    case "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1":
                        return "Remessa";
                    case "7838602b-ca50-413e-ad37-5b5016f00b9e":
                    case "01692a43-b65e-417b-be75-ee1fa2a9a3b3":
                    case "db4ac65d-7dd8-442e-9eae-eb3b439571b0":
                    case "e80e1e7a-94ec-4106-9731-315e6c87f2d3":
                    case "522dda44-3010-42f2-9bae-deae3e43cd0a":
                    case "424f07eb-29cd-4a67-84b8-151f34aefb78":
                        return "Retorno";
                    default:
                        return "";                 
                }
            }
        }

        /// <summary>
        /// Not initialized, so it stays null until assigned.
        /// </summary>
        public List<string> LiquidacoesFuturas {get;set;}
    }
}
