/*
 * Declares a WCF SOAP contract for asking whether a signature was completed. The client sends a
 * statusAssinatura carrying cnpjConsultora and identificador. It gets back a retornoStatus that
 * wraps an operacao with consultoraAssinou and identificador. The synchronous method and the
 * Task-returning Async method describe the same operation.
 */
namespace ALROREN.Portal.CRDC {
    using System.ServiceModel;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    
    // Contract and messages of the CRDC signature-status service (document/literal, unqualified
    // elements) used by StatusAssinaturaIntegrationClient. The endpoint address comes from the
    // <client> endpoint whose contract is "CRDC.StatusAssinaturaIntegration" in Web.config.
    
    [ServiceContract(Namespace="http://integracao.statusassinatura/", ConfigurationName="CRDC.StatusAssinaturaIntegration")]
    [XmlSerializerFormat(Style=OperationFormatStyle.Document, Use=OperationFormatUse.Literal)]
    public interface StatusAssinaturaIntegration {
        
        /// <summary>
        /// An empty Action sends no specific SOAPAction header, and ReplyAction "*" accepts a reply
        /// with any action.
        /// </summary>
        [OperationContract(Action="", ReplyAction="*")]
        [XmlSerializerFormat(Style=OperationFormatStyle.Document, Use=OperationFormatUse.Literal)]
        [return: MessageParameter(Name="return")]
        retornoStatus retornoStatusAssinatura(statusAssinatura statusAssinatura);
        
        [OperationContract(Action="", ReplyAction="*")]
        [XmlSerializerFormat(Style=OperationFormatStyle.Document, Use=OperationFormatUse.Literal)]
        [return: MessageParameter(Name="return")]
        System.Threading.Tasks.Task<retornoStatus> retornoStatusAssinaturaAsync(statusAssinatura statusAssinatura);
    }
    
    [XmlType(Namespace="http://integracao.statusassinatura/")]
    public partial class statusAssinatura {
        /// <summary>
        /// Order fixes the element sequence on the wire, so cnpjConsultora is serialized before
        /// identificador.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string cnpjConsultora { get; set; }
        
        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string identificador { get; set; }
    }
    
    [XmlType(Namespace="http://integracao.statusassinatura/")]
    public partial class retornoStatus {
        /// <summary>
        /// The response carries a single operacao child under the return element.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public operacao operacao { get; set; }
    }
    
    [XmlType(Namespace="http://integracao.statusassinatura/")]
    public partial class operacao {
        /// <summary>
        /// The signed flag arrives as raw text and is not converted to a boolean here.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string consultoraAssinou { get; set; }
        
        [XmlElement(Form=XmlSchemaForm.Unqualified, Order=1)]
        public string identificador { get; set; }
    }
}
