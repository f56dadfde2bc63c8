namespace ALROREN.Portal.crdc.cli {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    
    // Web-reference proxy of the CRDC signature-status service (SOAP 1.1, document/literal). Its
    // address is the application setting CA_Portal_crdc_cli_v1 (Properties.Settings, overridden in
    // Web.config's applicationSettings).
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBinding(Name="StatusAssinaturaIntegrationPortBinding", Namespace="http://integracao.statusassinatura/")]
    public partial class v1 : SoapHttpClientProtocol {
        
        /// <summary>
        /// Url is read once per instance; changing the setting later does not affect instances
        /// already built.
        /// </summary>
        public v1() {
            this.Url = global::ALROREN.Portal.Properties.Settings.Default.CA_Portal_crdc_cli_v1;
        }
        
        /// <summary>
        /// Wrapped style puts the argument inside a retornoStatusAssinatura element in the service
        /// namespace, and the reply's "return" element becomes the result.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace="http://integracao.statusassinatura/", ResponseNamespace="http://integracao.statusassinatura/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("return")]
        public retornoStatus retornoStatusAssinatura([XmlElement(Form=XmlSchemaForm.Unqualified)] statusAssinatura statusAssinatura) {
            // A SOAP fault surfaces as a SoapException from Invoke; results[0] is the deserialized
            // "return" element.
            object[] results = this.Invoke("retornoStatusAssinatura", new object[] {
                        statusAssinatura});
            return ((retornoStatus)(results[0]));
        }
    }
    
    [XmlType(Namespace="http://integracao.statusassinatura/")]
    public partial class statusAssinatura {
        /// <summary>
        /// These types share names with those in ALROREN.Portal.CRDC but are distinct types; one
        /// cannot be passed where the other is expected.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string cnpjConsultora { get; set; }
        
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string identificador { get; set; }
    }
    
    [XmlType(Namespace="http://integracao.statusassinatura/")]
    public partial class retornoStatus {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public operacao operacao { get; set; }
    }
    
    [XmlType(Namespace="http://integracao.statusassinatura/")]
    public partial class operacao {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string consultoraAssinou { get; set; }
        
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string identificador { get; set; }
    }
}
