/*
 * Holds a Reembolso entry: a decimal Valor with its Justificativa, the attached file's name and
 * bytes, who registered it and when, and its IdCarteira and DataReembolso.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    public class ReembolsoConsultor : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdHeaderArquivo { get; set; }
        public string TipoArquivo { get; set; }
        public decimal Valor { get; set; }
        public string Justificativa { get; set; }

        /// <summary>
        /// Left out of JSON, so serialized entries keep the file name but not its content.
        /// </summary>
        [JsonIgnore]
        public byte[] FileBytes { get; set; }
        public string NomeArquivo { get; set; }
        public string UsuarioCadastro { get; set; }
        public DateTime DataInclusao { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataReembolso { get; set; }
    }
}
