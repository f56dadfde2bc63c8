/*
 * Web service reply holding a success flag and a sequence of error wrappers, each carrying one
 * message string.
 */
using System;
using System.Collections.Generic;

namespace ALROREN.Model.IntegracaoPAS
{
    public class RetornoPASWS
    {
        public Boolean Sucesso { get; set; }
        public IEnumerable<MensagensErroRetornoPASWS> Mensagem { get; set; }
    }

    public class MensagensErroRetornoPASWS
    {
        public string ErrorMessage { get; set; }
    }
}
