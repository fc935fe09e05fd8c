namespace WebService.ALTInstructionUpdate {
    using System.Diagnostics;
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ALTInstructionUpdate.IALTInstructionUpdate")]
    public interface IALTInstructionUpdate {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IALTInstructionUpdate/CustALTInstructionUpdate", ReplyAction="http://tempuri.org/IALTInstructionUpdate/CustALTInstructionUpdateResponse")]
        WebService.ALTInstructionUpdate.ALTInstructionResponse CustALTInstructionUpdate(WebService.ALTInstructionUpdate.ALTInstructionRequest altreq, WebService.ALTInstructionUpdate.UserProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IALTInstructionUpdate/CustALTInstructionUpdate", ReplyAction="http://tempuri.org/IALTInstructionUpdate/CustALTInstructionUpdateResponse")]
        System.Threading.Tasks.Task<WebService.ALTInstructionUpdate.ALTInstructionResponse> CustALTInstructionUpdateAsync(WebService.ALTInstructionUpdate.ALTInstructionRequest altreq, WebService.ALTInstructionUpdate.UserProfile profile);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ALTInstructionUpdateClient : System.ServiceModel.ClientBase<WebService.ALTInstructionUpdate.IALTInstructionUpdate>, WebService.ALTInstructionUpdate.IALTInstructionUpdate {

        public ALTInstructionUpdateClient() {
        }

        public ALTInstructionUpdateClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public ALTInstructionUpdateClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ALTInstructionUpdateClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ALTInstructionUpdateClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public WebService.ALTInstructionUpdate.ALTInstructionResponse CustALTInstructionUpdate(WebService.ALTInstructionUpdate.ALTInstructionRequest altreq, WebService.ALTInstructionUpdate.UserProfile profile) {
            return base.Channel.CustALTInstructionUpdate(altreq, profile);
        }

        public System.Threading.Tasks.Task<WebService.ALTInstructionUpdate.ALTInstructionResponse> CustALTInstructionUpdateAsync(WebService.ALTInstructionUpdate.ALTInstructionRequest altreq, WebService.ALTInstructionUpdate.UserProfile profile) {
            return base.Channel.CustALTInstructionUpdateAsync(altreq, profile);
        }
    }
}
