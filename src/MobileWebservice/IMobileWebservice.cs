#pragma warning disable 1591

namespace MobileWebservice {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MobileWebservice.IMobileWebservice")]
    public interface IMobileWebservice {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/Anmelden", ReplyAction="http://tempuri.org/IMobileWebservice/AnmeldenResponse")]
        string Anmelden(int pPersonalNr, string pPasswort);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/Anmelden", ReplyAction="http://tempuri.org/IMobileWebservice/AnmeldenResponse")]
        System.Threading.Tasks.Task<string> AnmeldenAsync(int pPersonalNr, string pPasswort);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/Abmelden", ReplyAction="http://tempuri.org/IMobileWebservice/AbmeldenResponse")]
        void Abmelden(string pSessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/Abmelden", ReplyAction="http://tempuri.org/IMobileWebservice/AbmeldenResponse")]
        System.Threading.Tasks.Task AbmeldenAsync(string pSessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/GetKassenabschluesse", ReplyAction="http://tempuri.org/IMobileWebservice/GetKassenabschluesseResponse")]
        string GetKassenabschluesse(System.DateTime pVon, System.DateTime pBis, int[] pOrgaIDs, int pKasseNr, int pPersNr, int pABSIDVon, int pABSIDBis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/GetKassenabschluesse", ReplyAction="http://tempuri.org/IMobileWebservice/GetKassenabschluesseResponse")]
        System.Threading.Tasks.Task<string> GetKassenabschluesseAsync(System.DateTime pVon, System.DateTime pBis, int[] pOrgaIDs, int pKasseNr, int pPersNr, int pABSIDVon, int pABSIDBis);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/GetWGRAuswertung", ReplyAction="http://tempuri.org/IMobileWebservice/GetWGRAuswertungResponse")]
        string GetWGRAuswertung(System.DateTime pVon, System.DateTime pBis, int[] pOrgaIDs, bool pFilialenKumuliert, int[] pWGRIDs, int pKasseNr, int pPersNr);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/GetWGRAuswertung", ReplyAction="http://tempuri.org/IMobileWebservice/GetWGRAuswertungResponse")]
        System.Threading.Tasks.Task<string> GetWGRAuswertungAsync(System.DateTime pVon, System.DateTime pBis, int[] pOrgaIDs, bool pFilialenKumuliert, int[] pWGRIDs, int pKasseNr, int pPersNr);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/GetZeitlicheAuswertung", ReplyAction="http://tempuri.org/IMobileWebservice/GetZeitlicheAuswertungResponse")]
        string GetZeitlicheAuswertung(System.DateTime pVonTag, System.DateTime pBisTag, int[] pOrgaIDs, int pKasseNr, int pPersNr, bool pOrgaKumu, System.DateTime pVonZeit, System.DateTime pBisZeit, bool pStunde, bool[] pTage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/GetZeitlicheAuswertung", ReplyAction="http://tempuri.org/IMobileWebservice/GetZeitlicheAuswertungResponse")]
        System.Threading.Tasks.Task<string> GetZeitlicheAuswertungAsync(System.DateTime pVonTag, System.DateTime pBisTag, int[] pOrgaIDs, int pKasseNr, int pPersNr, bool pOrgaKumu, System.DateTime pVonZeit, System.DateTime pBisZeit, bool pStunde, bool[] pTage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/GetInitialdaten", ReplyAction="http://tempuri.org/IMobileWebservice/GetInitialdatenResponse")]
        string GetInitialdaten(bool pGetFilialen, bool pGetVerkaeufer, bool pGetWarengruppen, bool pGetKassen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/GetInitialdaten", ReplyAction="http://tempuri.org/IMobileWebservice/GetInitialdatenResponse")]
        System.Threading.Tasks.Task<string> GetInitialdatenAsync(bool pGetFilialen, bool pGetVerkaeufer, bool pGetWarengruppen, bool pGetKassen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/GetAndroidAppVersion", ReplyAction="http://tempuri.org/IMobileWebservice/GetAndroidAppVersionResponse")]
        string GetAndroidAppVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMobileWebservice/GetAndroidAppVersion", ReplyAction="http://tempuri.org/IMobileWebservice/GetAndroidAppVersionResponse")]
        System.Threading.Tasks.Task<string> GetAndroidAppVersionAsync();
    }
}
#pragma warning restore 1591
