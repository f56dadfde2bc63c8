namespace ALROREN.Portal.CRDC {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class StatusAssinaturaIntegrationClient : System.ServiceModel.ClientBase<ALROREN.Portal.CRDC.StatusAssinaturaIntegration>, ALROREN.Portal.CRDC.StatusAssinaturaIntegration {
        
        public StatusAssinaturaIntegrationClient() {
        }
        
        public StatusAssinaturaIntegrationClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public StatusAssinaturaIntegrationClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public StatusAssinaturaIntegrationClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public StatusAssinaturaIntegrationClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public ALROREN.Portal.CRDC.retornoStatus retornoStatusAssinatura(ALROREN.Portal.CRDC.statusAssinatura statusAssinatura) {
            return base.Channel.retornoStatusAssinatura(statusAssinatura);
        }
        
        public System.Threading.Tasks.Task<ALROREN.Portal.CRDC.retornoStatus> retornoStatusAssinaturaAsync(ALROREN.Portal.CRDC.statusAssinatura statusAssinatura) {
            return base.Channel.retornoStatusAssinaturaAsync(statusAssinatura);
        }
    }
}
