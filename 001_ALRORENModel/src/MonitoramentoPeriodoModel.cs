/*
 * Holds a monitoring period for the carteira given by IdCarteira, with start and end dates and
 * pairs of Habilitar flags and nullable limits. Some Agrupado pairs also carry a Quantidade count.
 * ObterNomesColunas uses reflection to build column headers from the Display attributes, sorted by
 * their Order.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;


namespace ALROREN.Model
{
    [Table("MonitoramentoPeriodo")]
    public class MonitoramentoPeriodoModel : BaseModel
    {
        [Display(Name ="Guid", Order = 0)]
        public Guid Guid { get; set; }

        [Display(Name = "IdCarteira", Order = 1)]
        public int IdCarteira { get; set; }
        public DateTime DataInicio { get; set; }
        /// <summary>
        /// This is display-only text: NotMapped keeps it out of the table, JsonIgnore keeps it out
        /// of JSON, and Display adds it to the column names.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        [Display(Name = "Data Início", Order = 2)]
        public string DataInicioDescricao => DataInicio.ToString("dd/MM/yyyy");
        public DateTime DataFim { get; set; }
        [NotMapped]
        [JsonIgnore]
        [Display(Name = "Data Fim", Order = 3)]
        public string DataFimDescricao => DataFim.ToString("dd/MM/yyyy");

        public bool HabilitarDC { get; set; }

        /// <summary>
        /// The limit is nullable, so it can stay unset, and nothing in this class ties it to its
        /// Habilitar flag.
        /// </summary>
        public decimal? MinimoPercentualDc { get; set; }

        public bool HabilitarPdd { get; set; }

        public decimal? MaximoPercentualPdd { get; set; }

        public bool HabilitarConcentracaoCedente { get; set; }

        public decimal? MaximoConcentracaoCedente { get; set; }

        public bool HabilitarConcentracaoSacado { get; set; }

        public decimal? MaximoConcentracaoSacado { get; set; }
        public bool HabilitarPrazoMedio { get; set; }

        public int? MaximoDiasPrazoMedio { get; set; }

        public bool HabilitarConcentracaoSacadoAgrupado { get; set; }

        public int? QuantidadeConcentracaoSacadoAgrupado { get; set; }
        public decimal? MaximoConcentracaoSacadoAgrupado { get; set; }

        public bool HabilitarConcentracaoMaximaCoobrigacao { get; set; }

        public decimal? ConcentracaoMaximaCoobrigacao { get; set; }

        public bool HabilitarConcentracaoMaximaGrupoEconomico { get; set; }

        public decimal? ConcentracaoMaximaGrupoEconomico { get; set; }
        public bool HabilitarConcentracaoMaximaCoobrigacaoAgrupado { get; set; }

        public int? QuantidadeConcentracaoMaximaCoobrigacaoAgrupado { get; set; }
        public decimal? ConcentracaoMaximaCoobrigacaoAgrupado { get; set; }

        public bool HabilitarConcentracaoMaximaGrupoEconomicoAgrupado { get; set; }

        public int? QuantidadeConcentracaoMaximaGrupoEconomicoAgrupado { get; set; }

        public decimal? ConcentracaoMaximaGrupoEconomicoAgrupado { get; set; }

        /// <summary>
        /// Of the properties declared here, four carry Display with Order 0 to 3, so the list is
        /// Guid, IdCarteira, Data Início, Data Fim. Properties without the attribute are dropped by
        /// the Where.
        /// </summary>
        public List<string> ObterNomesColunas()
        {
            List<string> result = new List<string>();
            IEnumerable<PropertyInfo> properties = typeof(MonitoramentoPeriodoModel)
                .GetProperties()
                .Select(p => new { p, orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault() })
                .Where(p => p.orderAtribute != null)
                .OrderBy(p => p.orderAtribute.Order)
                .Select(p => p.p);

            foreach (PropertyInfo property in properties)
            {
                // This looks up the same attribute again instead of reusing the one found in the
                // query, and Name may be null if the attribute leaves it unset.
                DisplayAttribute attr = (DisplayAttribute)Attribute.GetCustomAttribute(property, typeof(DisplayAttribute));
                result.Add(attr.Name);
            }
            return result;
        }

    }
}
