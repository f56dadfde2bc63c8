/*
 * Declares two plain data shapes. ConciliacaoModel maps to the Conciliacao table, with one row per
 * título held by a carteira on a given Data, along with its cedente, sacado, values and dates.
 * CarteiraPAS is a record of carteira attributes with no table attribute and no base class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using ALROREN.Model;

namespace ALROREN.Model
{
    [Table("Conciliacao")]
    public class ConciliacaoModel : BaseModel
    {
        public Guid Guid { get; set; }
        public DateTime Data { get; set; }
        public int IdCarteira { get; set; }
        public string TipoTitulo { get; set; }
        public string NumeroDocumento { get; set; }
        public string CNPJCedente { get; set; }
        public string NomeCedente { get; set; }
        public string CNPJSacado { get; set; }
        public string NomeSacado { get; set; }
        /// <summary>
        /// Amounts use decimal, which avoids binary floating-point rounding on currency values.
        /// </summary>
        public decimal ValorNominal { get; set; }
        public decimal ValorPDD { get; set; }
        /// <summary>
        /// DataAquisicao may be null while DataVencimento may not, so readers of a row must handle
        /// a missing acquisition date.
        /// </summary>
        public DateTime? DataAquisicao { get; set; }
        public DateTime DataVencimento { get; set; }
        public decimal ValorPresente { get; set; }
        public decimal TaxaCessao { get; set; }
        public string SeuNumero { get; set; }
    }
    public class CarteiraPAS
    {
        public int IdCarteira { get; set; }
        public string Nome { get; set; } 
        public string Apelido { get; set; } 
        public DateTime DataInicioCota { get; set; } 
        public DateTime DataDia { get; set; } 
        public string NomeMoeda { get; set; } 
        public string CodigoISOMoeda { get; set; } 
        public int IdIndiceBenchmark { get; set; } 
        public int IdAgenteAdministrador { get; set; } 
        public int IdAgenteGestor { get; set; } 
        public int IdGrupoProcessamento { get; set; } 
        public int IdPessoa { get; set; } 
        public string Status { get; set; }  
        public string Cpfcnpj { get; set; } 
        public int Indice { get; set; } 
        public string DescricaoIndice { get; set; }
        /// <summary>
        /// These two are the only nullable ids in the class; the other ids default to 0 when unset.
        /// </summary>
        public int? IdClasseCota { get; set; }
        public int? IdSerieCota { get; set; }
    }
}
