namespace WebService.WayBillGeneration {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WayBillGenerationClient : System.ServiceModel.ClientBase<WayBillGeneration.IWayBillGeneration>, WayBillGeneration.IWayBillGeneration {
        
        public WayBillGenerationClient() {
        }
        
        public WayBillGenerationClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WayBillGenerationClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WayBillGenerationClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WayBillGenerationClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public WayBillGeneration.WayBillGenerationResponse GenerateWayBill(WayBillGeneration.WayBillGenerationRequest Request, WayBillGeneration.UserProfile Profile) {
            return base.Channel.GenerateWayBill(Request, Profile);
        }

        public System.Threading.Tasks.Task<WayBillGeneration.WayBillGenerationResponse> GenerateWayBillAsync(WayBillGeneration.WayBillGenerationRequest Request, WayBillGeneration.UserProfile Profile) {
            return base.Channel.GenerateWayBillAsync(Request, Profile);
        }

        public WayBillGeneration.WayBillGenerationResponse[] ImportData(WayBillGeneration.WayBillGenerationRequest[] Request, WayBillGeneration.UserProfile Profile) {
            return base.Channel.ImportData(Request, Profile);
        }

        public System.Threading.Tasks.Task<WayBillGeneration.WayBillGenerationResponse[]> ImportDataAsync(WayBillGeneration.WayBillGenerationRequest[] Request, WayBillGeneration.UserProfile Profile) {
            return base.Channel.ImportDataAsync(Request, Profile);
        }

        public WayBillGeneration.AWBCancelationResponse CancelWaybill(WayBillGeneration.AWBCancelationRequest Request, WayBillGeneration.UserProfile Profile) {
            return base.Channel.CancelWaybill(Request, Profile);
        }

        public System.Threading.Tasks.Task<WayBillGeneration.AWBCancelationResponse> CancelWaybillAsync(WayBillGeneration.AWBCancelationRequest Request, WayBillGeneration.UserProfile Profile) {
            return base.Channel.CancelWaybillAsync(Request, Profile);
        }

        public WayBillGeneration.EwayBillResponse UpdateEwayBill(WayBillGeneration.EwayBillRequest ERequest, WayBillGeneration.UserProfile Profile) {
            return base.Channel.UpdateEwayBill(ERequest, Profile);
        }

        public System.Threading.Tasks.Task<WayBillGeneration.EwayBillResponse> UpdateEwayBillAsync(WayBillGeneration.EwayBillRequest ERequest, WayBillGeneration.UserProfile Profile) {
            return base.Channel.UpdateEwayBillAsync(ERequest, Profile);
        }

        public WayBillGeneration.WayBillGenerationResponse UpdateWayBill(WayBillGeneration.WayBillGenerationRequest Request, WayBillGeneration.UserProfile Profile) {
            return base.Channel.UpdateWayBill(Request, Profile);
        }

        public System.Threading.Tasks.Task<WayBillGeneration.WayBillGenerationResponse> UpdateWayBillAsync(WayBillGeneration.WayBillGenerationRequest Request, WayBillGeneration.UserProfile Profile) {
            return base.Channel.UpdateWayBillAsync(Request, Profile);
        }
    }
}
