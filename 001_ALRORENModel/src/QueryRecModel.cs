using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    /// <summary>
    /// Saved SQL query of the query screen and of the eligibility algorithms. Consulta is a format
    /// text whose {n} placeholders the callers fill; MostrarTela is the TelasQuery screen that
    /// lists it.
    /// </summary>
    [Table("QueryRec")]
    public class QueryRecModel : BaseModel
    {
        public string Descricao { get; set; }
        public string TituloResumido { get; set; }
        public string Consulta { get; set; }
        public int MostrarTela { get; set; }

        /// <summary>Users who marked the query as favourite; filled by QueryRecNegocio.</summary>
        [NotMapped, JsonIgnore]
        public List<QueryRecFavorito> Favoritos { get; set; }

        /// <summary>Whether the current user marked it; set by the screen.</summary>
        [NotMapped]
        public bool IsFavorito { get; set; }
    }

    /// <summary>A user's favourite mark on a saved query.</summary>
    [Table("QueryRecFavorito")]
    public class QueryRecFavorito : BaseModel
    {
        public int IdQuery { get; set; }
        public Guid GuidUsuario { get; set; }
    }

    /// <summary>
    /// Eligibility algorithm of a portfolio: a saved query (IdQuery) run for every imported title
    /// with the two rule variables; a Retorno of 1 rejects the title.
    /// </summary>
    public class CarteiraAlgoritmosElegibilidade : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public int IdQuery { get; set; }
        public string Variavel1 { get; set; }
        public string Variavel2 { get; set; }

        /// <summary>The query of IdQuery; filled by CarteiraAlgoritmosElegibilidadeNegocio.</summary>
        [NotMapped, JsonIgnore]
        public QueryRecModel Query { get; set; }
    }

    /// <summary>Result row of an eligibility algorithm query: 1 rejects, 2 is a rule error.</summary>
    public class AlgoritmoElegibilidadeDTO
    {
        public int Retorno { get; set; }
    }

    /// <summary>A chart image posted by the query screen for the PDF export.</summary>
    public class ChartDataModel
    {
        public string Title { get; set; }
        public string ChartType { get; set; }
        public string Base64Image { get; set; }
    }
}
