/*
 * Request carrying a header id, a DataInicio–DataFim date window and a Table enum value.
 */
using System;
using ALROREN.Model.Enums;

namespace ALROREN.Model.Integracao
{
    public class ArquivoRequest
    {
        public int IdHeader { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public Table Table { get; set; }
    }
}
