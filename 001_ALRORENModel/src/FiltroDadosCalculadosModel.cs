/*
 * Holds the criteria for three filters, each with a required carteira id, along with lists of
 * carteiras, parameters and result rows. Required attributes drive validation. In the last two
 * classes, JsonIgnore keeps the lists out of serialized output.
 */
using ALROREN.Model.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace ALROREN.Model
{

    public class FiltroDadosRecModel
    {
        /// <summary>
        /// Validation reports Selecione 1 carteira when it finds this value missing; all three
        /// filters use the same text.
        /// </summary>
        [Required(ErrorMessage ="Selecione 1 carteira")]
        public int IdCarteira { get; set; }

        [Required]
        public DateTime Data { get; set; }

        [Required]
        public string Tipo { get; set; }
        /// <summary>
        /// Unlike the lists in the other two filters, DadosRemessa, DadosBaixa, Carteiras and
        /// TipoLayout have no JsonIgnore, so serializing this filter with Newtonsoft includes them.
        /// </summary>
        public List<ArquivoRemessa> DadosRemessa { get; set; }
        public List<ArquivoBaixa> DadosBaixa { get; set; }

        public List<CarteiraModel> Carteiras { get; set; }
        public IEnumerable<RecConfigLayoutArquivo> TipoLayout { get; set; }
    }

    public class FiltroDadosCalculadosModel
    {
        [Required(ErrorMessage ="Selecione 1 carteira")]
        public int IdCarteira { get; set; }

        [Required]
        public DateTime Data { get; set; }

        [Required]
        public int IdDadosParametros { get; set; }
        public string SeuNumero { get; set; }
        public string Cedentes { get; set; }
        public string Sacados { get; set; }
        public string TipoTitulos { get; set; }
        public string NumeroTitulos { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string TipoBaixas { get; set; }
        /// <summary>
        /// DataInicio and DataFim are non-nullable, so an unset range reads DateTime.MinValue at
        /// both ends.
        /// </summary>
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public bool Vencidos { get; set; }
        public bool Pdd { get; set; }
        public bool Wo { get; set; }
        public int Originador { get; set; }
        public string ModalidadeOperacao { get; set; }

        [JsonIgnore]
        public List<DadosPosicaoCalculadaVM> Dados { get; set; }

        [JsonIgnore]
        public List<CarteiraModel> Carteiras { get; set; }

        [JsonIgnore]
        public List<DadosParametros> DadosParametros { get; set; }
    }

    public class FiltroHistoricoPddTitulosAlteradosModel
    {
        [Required(ErrorMessage = "Selecione 1 carteira")]
        public int IdCarteira { get; set; }
        public string TipoTitulo { get; set; }
        public string NumeroDocumento { get; set; }
        public string SeuNumero { get; set; }

        [JsonIgnore]
        public List<CarteiraModel> Carteiras { get; set; }

        [JsonIgnore]
        public List<HistoricoPddTitulosAlteradosModel> Dados { get; set; }
    }
}
