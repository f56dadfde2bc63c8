/*
 * Describes a file layout. RecConfigLayoutArquivo holds file-wide settings such as the header and
 * trailer flags, the separator and the fill value. Each Layout entry describes one field by name,
 * size, start and end positions and default value. LayoutRec bundles one configuration with its
 * list of field entries.
 */
using System;
using System.Collections.Generic;

namespace ALROREN.Model
{

    public class LayoutRec
    {
        public RecConfigLayoutArquivo ConfiguracaoLayout { get; set; }
        public List<Layout> layoutArquivo { get; set; }
    }

    public class Layout
    {
        public Guid Guid { get; set; }
        public Guid GuidConfigLayout { get; set; }
        public string Tipo { get; set; }
        public string NomeCampo { get; set; }
        public string NomeCampoClasse { get; set; }
        public int Tamanho { get; set; }
        public int PosicaoInicio { get; set; }
        public int PosicaoFim { get; set; }
        public string ValorDefault { get; set; }
        public bool TemDePara { get; set; }
        /// <summary>
        /// Nullable, so fields without a decimal precision carry null.
        /// </summary>
        public int? PrecisaoDecimal { get; set; }
      
    }


    public class RecConfigLayoutArquivo
    {
        public Guid Guid { get; set; }
        public Guid GuidCliente { get; set; }
        public string Nome { get; set; }
        public string Tipo { get; set; }
        public bool Header { get; set; }
        public bool Trailer { get; set; }
        public string Separador { get; set; }
        public string CompletarCom { get; set; }  
        public DateTime DataCriacao { get; set; }
    }
}
