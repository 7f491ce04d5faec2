/*
 * Wraps the SOAP client of the mobile web service. InitializeControl must run first to build the
 * HTTPS client. Anmelden then stores the session ID, which PrepareServerRequest attaches as a
 * header to each later request. Data calls receive XML text and load it into a DataSet; a reply
 * starting with ERROR is thrown as an exception carrying that text. On failure every call also
 * records in clsUtil.IsVeraltet whether the server rejected the operation as unknown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace WelriRa
{
  class clsWebServiceControl
  {
    /// <summary>
    /// Shared by all requests; InitializeControl must run before any of them.
    /// </summary>
    private static MobileWebservice.MobileWebserviceClient client;

    /// <summary>
    /// Set by Anmelden, even when the server answers with an ERROR text, and sent as the "session"
    /// header with each later request.
    /// </summary>
    private static string SessionID;

    internal static void InitializeControl(string pServer)
    {
      try
      {
        // Accepts a server certificate only when the platform reports no SSL policy error for it.
        ServicePointManager.ServerCertificateValidationCallback += (sender, zertifikat, chain, sslError) => { return sslError == System.Net.Security.SslPolicyErrors.None; };
        BasicHttpBinding binding = new BasicHttpBinding();
        binding.Security.Mode = BasicHttpSecurityMode.Transport;
        binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;

        EndpointAddress endpoint = new EndpointAddress("https://" + pServer + ":42793/MobileWebservice");

        client = new MobileWebservice.MobileWebserviceClient(binding, endpoint);
      }
      catch (Exception)
      {
        throw;
      }
    }

    private static void PrepareServerRequest(int pTimeOutInMinuten)
    {
      try
      {
        MessageHeader h = new MessageHeader<string>(SessionID).GetUntypedHeader("session", "ns");
        // Makes a new context on the client's channel current, so the header below goes out with
        // calls made on this thread; it replaces any context left by an earlier request.
        OperationContext.Current = new OperationContext(client.InnerChannel);
        OperationContext.Current.OutgoingMessageHeaders.Add(h);

        client.InnerChannel.OperationTimeout = TimeSpan.FromMinutes(pTimeOutInMinuten);

      }
      catch (Exception)
      {
        throw;
      }
    }

    internal static string Anmelden(int pPersonalNr, string pPasswort)
    {
      try
      {
        PrepareServerRequest(1);

        SessionID = client.Anmelden(pPersonalNr, pPasswort);

        // A refusal arrives as text starting with ERROR rather than as an exception; the five
        // prefix characters are cut before the reason is shown.
        if (SessionID.StartsWith("ERROR"))
          return "Die Anmeldung ist fehlgeschlagen: " + SessionID.Remove(0, 5);
        else
          return "Anmeldung erfolgreich";
      }
      catch (Exception)
      {
        // Transport failures become a message instead of an exception, so callers tell success
        // apart only by the returned text.
        return "Die Anmeldung am Server war nicht erfolgreich. Überprüfen Sie Ihre Internetverbindung und ob der Server unter der angegebenen Adresse erreichbar ist.";
            }
    }

    internal static void Abmelden()
    {
      try
      {
        PrepareServerRequest(1);

        client.Abmelden(SessionID);
      }
      catch (Exception)
      {
        //do nothing
            }
    }

    internal static void GetAndroidAppVersion()
    {
      try
      {
        // No session header is attached here; only the timeout is set before the version query.
        client.InnerChannel.OperationTimeout = TimeSpan.FromMinutes(1);

        Version serverVersion = new Version(client.GetAndroidAppVersion());
        Version localVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

        clsUtil.IsVeraltet = serverVersion != localVersion;
      }
      catch (Exception ex)
      {
        // Assigns rather than ORs, so any other failure clears the flag; only an operation the
        // server does not know counts as a mismatch.
        clsUtil.IsVeraltet = ex is ActionNotSupportedException;

        throw;
      }
    }

    internal static DataSet GetInitialdaten(bool pGetFilialen, bool pGetVerkaeufer, bool pGetWarengruppen, bool pGetKassen)
    {
      try
      {
        PrepareServerRequest(1);

        string result = client.GetInitialdaten(pGetFilialen, pGetVerkaeufer, pGetWarengruppen, pGetKassen);

        if (result.StartsWith("ERROR"))
          throw new Exception(result);

        DataSet ds = new DataSet();
        // ReadXml infers the tables from the XML when the reply carries no schema.
        ds.ReadXml(XmlReader.Create(new StringReader(result)));
        return ds;
      }
      catch (Exception ex)
      {
        // OR keeps a mismatch already found by the version check, and an unknown operation here
        // also sets it.
        clsUtil.IsVeraltet |= ex is ActionNotSupportedException;

        throw;
      }
    }

    internal static DataTable GetKassenabschluesse(DateTime pVon, DateTime pBis, int[] pOrgaIDs, int pKasseNr, int pPersNr, int pABSIDVon, int pABSIDBis)
    {
      try
      {

        PrepareServerRequest(10);

        string xmlString = client.GetKassenabschluesse(pVon, pBis, pOrgaIDs, pKasseNr, pPersNr, pABSIDVon, pABSIDBis);

        if (xmlString.StartsWith("ERROR"))
          throw new Exception(xmlString);

        DataSet ds = new DataSet();

        ds.ReadXml(XmlReader.Create(new StringReader(xmlString)));
                
        // Only the first table is returned, and a reply with no tables yields null.
        return ds.Tables.Count > 0 ? ds.Tables[0] : null;
      }
      catch (Exception ex)
      {
        clsUtil.IsVeraltet |= ex is ActionNotSupportedException;

        throw;
      }
    }

    internal static DataSet GetWGRAuswertung(DateTime pVon, DateTime pBis, int[] pOrgaIDs, bool pFilialenKumuliert, int[] pWGRIDs, int pKasseNr, int pPersNr)
    {
      try
      {
        //kann bis zu 30 Minuten dauern...
        PrepareServerRequest(30);

        string result = client.GetWGRAuswertung(pVon, pBis, pOrgaIDs, pFilialenKumuliert, pWGRIDs, pKasseNr, pPersNr);

        if (result.StartsWith("ERROR"))
          throw new Exception(result);

        DataSet ds = new DataSet();

        ds.ReadXml(XmlReader.Create(new StringReader(result)));

        return ds;

      }
      catch (Exception ex)
      {
        clsUtil.IsVeraltet |= ex is ActionNotSupportedException;

        throw;
      }
    }

    internal static DataSet GetZeitlicheAuswertung(DateTime pVonTag, DateTime pBisTag, int[] pOrgaIDs, int pKasseNr, int pPersNr, bool pOrgaKumu, DateTime pVonZeit, DateTime pBisZeit, bool pStunde, bool[] pTage)
    {
      try
      {
        //kann bis zu 30 Minuten dauern...
        PrepareServerRequest(30);

        string result = client.GetZeitlicheAuswertung(pVonTag, pBisTag, pOrgaIDs, pKasseNr, pPersNr, pOrgaKumu, pVonZeit, pBisZeit, pStunde, pTage);

        if (result.StartsWith("ERROR"))
          throw new Exception(result);

        DataSet ds = new DataSet();

        ds.ReadXml(XmlReader.Create(new StringReader(result)));

        return ds;

      }
      catch (Exception ex)
      {
        clsUtil.IsVeraltet |= ex is ActionNotSupportedException;

        throw;
      }
    }
  }
}
