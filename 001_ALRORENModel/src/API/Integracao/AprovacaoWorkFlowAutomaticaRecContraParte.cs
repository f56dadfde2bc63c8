/*
 * Request body with IdCarteira, IdHeader, Login and LayoutArquivo. The summary example leaves out
 * LayoutArquivo, which stays null when it is not sent.
 */
using System;

namespace ALROREN.Model.API.Integracao
{
    public class AprovacaoWorkFlowAutomaticaRecContraParte
    {
        /// <summary>
        /// Body
        /// { 
        /// "IdCarteira": 167,
        /// "IdHeader":0,
        /// "Login" : "..."
        /// }
        /// </summary>
        public Int32 IdCarteira { get; set; }
        public Int32 IdHeader { get; set; }
        public string Login { get; set; }
        public string LayoutArquivo { get; set; }
    }
}
