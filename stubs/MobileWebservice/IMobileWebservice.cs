// Stand-in for the reporting server: the SOAP contract as the app's client calls it (namespace
// http://tempuri.org/, the client's operation and parameter names), synchronous operations only.
// The branch and product-group filters are List<int> where the client sends int[]: the same XML,
// and SoapCore reads the client's nil ("all") as a null list, where it refuses a nil array.
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace MobileWebserviceServer
{
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface IMobileWebservice
    {
        [OperationContract]
        string Anmelden(int pPersonalNr, string pPasswort);

        [OperationContract]
        void Abmelden(string pSessionID);

        [OperationContract]
        string GetKassenabschluesse(DateTime pVon, DateTime pBis, List<int> pOrgaIDs, int pKasseNr, int pPersNr, int pABSIDVon, int pABSIDBis);

        [OperationContract]
        string GetWGRAuswertung(DateTime pVon, DateTime pBis, List<int> pOrgaIDs, bool pFilialenKumuliert, List<int> pWGRIDs, int pKasseNr, int pPersNr);

        [OperationContract]
        string GetZeitlicheAuswertung(DateTime pVonTag, DateTime pBisTag, List<int> pOrgaIDs, int pKasseNr, int pPersNr, bool pOrgaKumu, DateTime pVonZeit, DateTime pBisZeit, bool pStunde, bool[] pTage);

        [OperationContract]
        string GetInitialdaten(bool pGetFilialen, bool pGetVerkaeufer, bool pGetWarengruppen, bool pGetKassen);

        [OperationContract]
        string GetAndroidAppVersion();
    }
}
