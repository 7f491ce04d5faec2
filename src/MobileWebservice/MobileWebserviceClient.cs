namespace MobileWebservice {
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Diagnostics;
    using System.Threading.Tasks;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public partial class MobileWebserviceClient : System.ServiceModel.ClientBase<MobileWebservice.IMobileWebservice>, MobileWebservice.IMobileWebservice {
        
        /// <summary>
        /// Implement this partial method to configure the service endpoint.
        /// </summary>
        /// <param name="serviceEndpoint">The endpoint to configure</param>
        /// <param name="clientCredentials">The client credentials</param>
        static partial void ConfigureEndpoint(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Description.ClientCredentials clientCredentials);
        
        public MobileWebserviceClient() : 
                base(MobileWebserviceClient.GetDefaultBinding(), MobileWebserviceClient.GetDefaultEndpointAddress()) {
            this.Endpoint.Name = EndpointConfiguration.BasicHttpBinding_IMobileWebservice.ToString();
        }
        
        public MobileWebserviceClient(EndpointConfiguration endpointConfiguration) : 
                base(MobileWebserviceClient.GetBindingForEndpoint(endpointConfiguration), MobileWebserviceClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public MobileWebserviceClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(MobileWebserviceClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public MobileWebserviceClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(MobileWebserviceClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public MobileWebserviceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Anmelden(int pPersonalNr, string pPasswort) {
            return base.Channel.Anmelden(pPersonalNr, pPasswort);
        }
        
        public System.Threading.Tasks.Task<string> AnmeldenAsync(int pPersonalNr, string pPasswort) {
            return base.Channel.AnmeldenAsync(pPersonalNr, pPasswort);
        }
        
        public void Abmelden(string pSessionID) {
            base.Channel.Abmelden(pSessionID);
        }
        
        public System.Threading.Tasks.Task AbmeldenAsync(string pSessionID) {
            return base.Channel.AbmeldenAsync(pSessionID);
        }
        
        public string GetKassenabschluesse(System.DateTime pVon, System.DateTime pBis, int[] pOrgaIDs, int pKasseNr, int pPersNr, int pABSIDVon, int pABSIDBis) {
            return base.Channel.GetKassenabschluesse(pVon, pBis, pOrgaIDs, pKasseNr, pPersNr, pABSIDVon, pABSIDBis);
        }
        
        public System.Threading.Tasks.Task<string> GetKassenabschluesseAsync(System.DateTime pVon, System.DateTime pBis, int[] pOrgaIDs, int pKasseNr, int pPersNr, int pABSIDVon, int pABSIDBis) {
            return base.Channel.GetKassenabschluesseAsync(pVon, pBis, pOrgaIDs, pKasseNr, pPersNr, pABSIDVon, pABSIDBis);
        }
        
        public string GetWGRAuswertung(System.DateTime pVon, System.DateTime pBis, int[] pOrgaIDs, bool pFilialenKumuliert, int[] pWGRIDs, int pKasseNr, int pPersNr) {
            return base.Channel.GetWGRAuswertung(pVon, pBis, pOrgaIDs, pFilialenKumuliert, pWGRIDs, pKasseNr, pPersNr);
        }
        
        public System.Threading.Tasks.Task<string> GetWGRAuswertungAsync(System.DateTime pVon, System.DateTime pBis, int[] pOrgaIDs, bool pFilialenKumuliert, int[] pWGRIDs, int pKasseNr, int pPersNr) {
            return base.Channel.GetWGRAuswertungAsync(pVon, pBis, pOrgaIDs, pFilialenKumuliert, pWGRIDs, pKasseNr, pPersNr);
        }
        
        public string GetZeitlicheAuswertung(System.DateTime pVonTag, System.DateTime pBisTag, int[] pOrgaIDs, int pKasseNr, int pPersNr, bool pOrgaKumu, System.DateTime pVonZeit, System.DateTime pBisZeit, bool pStunde, bool[] pTage) {
            return base.Channel.GetZeitlicheAuswertung(pVonTag, pBisTag, pOrgaIDs, pKasseNr, pPersNr, pOrgaKumu, pVonZeit, pBisZeit, pStunde, pTage);
        }
        
        public System.Threading.Tasks.Task<string> GetZeitlicheAuswertungAsync(System.DateTime pVonTag, System.DateTime pBisTag, int[] pOrgaIDs, int pKasseNr, int pPersNr, bool pOrgaKumu, System.DateTime pVonZeit, System.DateTime pBisZeit, bool pStunde, bool[] pTage) {
            return base.Channel.GetZeitlicheAuswertungAsync(pVonTag, pBisTag, pOrgaIDs, pKasseNr, pPersNr, pOrgaKumu, pVonZeit, pBisZeit, pStunde, pTage);
        }
        
        public string GetInitialdaten(bool pGetFilialen, bool pGetVerkaeufer, bool pGetWarengruppen, bool pGetKassen) {
            return base.Channel.GetInitialdaten(pGetFilialen, pGetVerkaeufer, pGetWarengruppen, pGetKassen);
        }
        
        public System.Threading.Tasks.Task<string> GetInitialdatenAsync(bool pGetFilialen, bool pGetVerkaeufer, bool pGetWarengruppen, bool pGetKassen) {
            return base.Channel.GetInitialdatenAsync(pGetFilialen, pGetVerkaeufer, pGetWarengruppen, pGetKassen);
        }
        
        public string GetAndroidAppVersion() {
            return base.Channel.GetAndroidAppVersion();
        }
        
        public System.Threading.Tasks.Task<string> GetAndroidAppVersionAsync() {
            return base.Channel.GetAndroidAppVersionAsync();
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IMobileWebservice)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Es wurde kein Endpunkt mit dem Namen \"{0}\" gefunden.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IMobileWebservice)) {
                return new System.ServiceModel.EndpointAddress("https://localhost:42793/MobileWebservice/");
            }
            throw new System.InvalidOperationException(string.Format("Es wurde kein Endpunkt mit dem Namen \"{0}\" gefunden.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return MobileWebserviceClient.GetBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_IMobileWebservice);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return MobileWebserviceClient.GetEndpointAddress(EndpointConfiguration.BasicHttpBinding_IMobileWebservice);
        }
        
        public enum EndpointConfiguration {
            
            BasicHttpBinding_IMobileWebservice,
        }
    }
}
