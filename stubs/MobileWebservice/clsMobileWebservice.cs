// Stand-in for the reporting server: computes every answer from Daten.xml and the request. Sessions
// live in memory, so a restart ends them all.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Http;

namespace MobileWebserviceServer
{
    /// <summary>
    /// Answers every call from the DataSet loaded at start, reading each field as a string and
    /// parsing it with the invariant culture through Zahl, Betrag and Zeit. Anmelden maps a fresh
    /// GUID to the staff member's PersNrInt in Sitzungen. Every Get method except
    /// GetAndroidAppVersion then needs the HttpContext item "session" to be one of those keys;
    /// otherwise it returns the "ERROR" text instead of data. Gefiltert applies the shared date,
    /// branch, till and seller filters, with null or 0 meaning all. Results go out as a DataSet
    /// written to XML together with its schema.
    /// </summary>
    public class clsMobileWebservice : IMobileWebservice
    {
        private const string NichtAuthentifiziert = "ERROR Sie sind nicht authentifiziert.";

        private readonly DataSet Daten;

        private readonly IHttpContextAccessor Kontext;

        // session id -> PersNrInt of the signed-in staff member
        private readonly ConcurrentDictionary<string, int> Sitzungen = new ConcurrentDictionary<string, int>();

        public clsMobileWebservice(DataSet pDaten, IHttpContextAccessor pKontext)
        {
            Daten = pDaten;
            Kontext = pKontext;
        }

        public string Anmelden(int pPersonalNr, string pPasswort)
        {
            DataRow person = Zeilen("Personal").FirstOrDefault(p => Zahl(p, "PersNr") == pPersonalNr && (string)p["Passwort"] == pPasswort);
            if (person == null)
                return "ERROR Personalnummer oder Passwort ist falsch.";

            string sitzung = Guid.NewGuid().ToString("N");
            Sitzungen[sitzung] = Zahl(person, "PersNrInt");
            return sitzung;
        }

        public void Abmelden(string pSessionID)
        {
            Sitzungen.TryRemove(pSessionID ?? "", out _);
        }

        public string GetAndroidAppVersion()
        {
            return (string)Zeilen("Einstellungen").First()["AppVersion"];
        }

        public string GetInitialdaten(bool pGetFilialen, bool pGetVerkaeufer, bool pGetWarengruppen, bool pGetKassen)
        {
            if (!IsAngemeldet())
                return NichtAuthentifiziert;

            DataSet ergebnis = new DataSet("Initialdaten");
            if (pGetFilialen)
                ergebnis.Tables.Add(Daten.Tables["Filiale"].DefaultView.ToTable("Filialen", false, "OrgaID", "OrgaNr", "Name"));
            if (pGetVerkaeufer)
                ergebnis.Tables.Add(Daten.Tables["Personal"].DefaultView.ToTable("Verkaeufer", false, "PersNrInt", "PersNr", "Name"));
            if (pGetWarengruppen)
                ergebnis.Tables.Add(Daten.Tables["Warengruppe"].DefaultView.ToTable("Warengruppen", false, "ID", "WGR", "UWGR", "Bezeichnung"));
            if (pGetKassen)
                ergebnis.Tables.Add(Daten.Tables["Kasse"].DefaultView.ToTable("Kassen", false, "KasseID", "KasseNr", "OrgaID"));
            return AlsXml(ergebnis);
        }

        public string GetKassenabschluesse(DateTime pVon, DateTime pBis, List<int> pOrgaIDs, int pKasseNr, int pPersNr, int pABSIDVon, int pABSIDBis)
        {
            if (!IsAngemeldet())
                return NichtAuthentifiziert;

            DataTable abschluesse = Daten.Tables["Kassenabschluss"].Clone();
            abschluesse.TableName = "Kassenabschluesse";
            abschluesse.Columns.Add("Filiale");
            abschluesse.Columns.Add("Verkaeufer");
            abschluesse.Columns.Add("KasseNr");
            abschluesse.Columns.Add("MWSTSatzReduziert");
            abschluesse.Columns.Add("MWSTSatzVoll");

            DataRow einstellungen = Zeilen("Einstellungen").First();
            foreach (DataRow abschluss in Gefiltert("Kassenabschluss", pVon, pBis, pOrgaIDs, pKasseNr, pPersNr))
            {
                int absID = Zahl(abschluss, "ABSID");
                if (absID < pABSIDVon || (pABSIDBis > 0 && absID > pABSIDBis))
                    continue;

                DataRow zeile = abschluesse.NewRow();
                zeile.ItemArray = abschluss.ItemArray;
                zeile["Filiale"] = Nachschlagen("Filiale", "OrgaID", abschluss["OrgaID"])["Name"];
                zeile["Verkaeufer"] = Nachschlagen("Personal", "PersNrInt", abschluss["PersNrInt"])["Name"];
                zeile["KasseNr"] = Nachschlagen("Kasse", "KasseID", abschluss["KasseID"])["KasseNr"];
                zeile["MWSTSatzReduziert"] = einstellungen["MwStSatzReduziert"];
                zeile["MWSTSatzVoll"] = einstellungen["MwStSatzVoll"];
                abschluesse.Rows.Add(zeile);
            }

            DataSet ergebnis = new DataSet("Kassenabschluesse");
            ergebnis.Tables.Add(abschluesse);
            return AlsXml(ergebnis);
        }

        public string GetWGRAuswertung(DateTime pVon, DateTime pBis, List<int> pOrgaIDs, bool pFilialenKumuliert, List<int> pWGRIDs, int pKasseNr, int pPersNr)
        {
            if (!IsAngemeldet())
                return NichtAuthentifiziert;

            List<DataRow> verkaeufe = Gefiltert("Verkauf", pVon, pBis, pOrgaIDs, pKasseNr, pPersNr)
                .Where(v => pWGRIDs == null || pWGRIDs.Contains(Zahl(v, "WGRID")))
                .ToList();

            // One block for all chosen branches together, or one per branch, each named with its label.
            List<Tuple<string, List<DataRow>>> bloecke = new List<Tuple<string, List<DataRow>>>();
            if (pFilialenKumuliert)
                bloecke.Add(Tuple.Create("Filialen kumuliert", verkaeufe));
            else
                foreach (DataRow filiale in Zeilen("Filiale"))
                    bloecke.Add(Tuple.Create(filiale["OrgaNr"] + " | " + filiale["Name"], verkaeufe.Where(v => Zahl(v, "OrgaID") == Zahl(filiale, "OrgaID")).ToList()));

            DataSet ergebnis = new DataSet("WGRAuswertung");
            foreach (Tuple<string, List<DataRow>> block in bloecke.Where(b => b.Item2.Count > 0))
            {
                double gesamt = block.Item2.Sum(v => Betrag(v, "Brutto"));

                DataTable warengruppen = Tabelle(block.Item1, "Warengruppe", typeof(string), "MwStSatz", typeof(double), "Umsatz", typeof(double), "Anzahl", typeof(int), "Prozent", typeof(double));
                foreach (var gruppe in block.Item2.GroupBy(v => new { WGRID = Zahl(v, "WGRID"), MwStKZ = Zahl(v, "MwStKZ") }).OrderBy(g => g.Key.WGRID).ThenBy(g => g.Key.MwStKZ))
                {
                    DataRow wgr = Nachschlagen("Warengruppe", "ID", gruppe.Key.WGRID.ToString(CultureInfo.InvariantCulture));
                    double umsatz = Math.Round(gruppe.Sum(v => Betrag(v, "Brutto")), 2);
                    warengruppen.Rows.Add(wgr["WGR"] + ":" + wgr["UWGR"] + " | " + wgr["Bezeichnung"],
                                          MwStSatz(gruppe.Key.MwStKZ),
                                          umsatz,
                                          gruppe.Sum(v => Zahl(v, "Menge")),
                                          Math.Round(umsatz * 100 / gesamt, 2));
                }

                DataTable summe = Tabelle(block.Item1 + " Gesamt", "Kundenanzahl", typeof(int), "UmsatzMwst0", typeof(double), "UmsatzMwst9", typeof(double), "UmsatzMwst4", typeof(double), "GesamtUmsatz", typeof(double));
                summe.Rows.Add(block.Item2.Select(v => Zahl(v, "BonNr")).Distinct().Count(),
                               Math.Round(block.Item2.Where(v => Zahl(v, "MwStKZ") == 0).Sum(v => Betrag(v, "Brutto")), 2),
                               Math.Round(block.Item2.Where(v => Zahl(v, "MwStKZ") == 9).Sum(v => Betrag(v, "Brutto")), 2),
                               Math.Round(block.Item2.Where(v => Zahl(v, "MwStKZ") == 4).Sum(v => Betrag(v, "Brutto")), 2),
                               Math.Round(gesamt, 2));

                ergebnis.Tables.Add(warengruppen);
                ergebnis.Tables.Add(summe);
            }
            return AlsXml(ergebnis);
        }

        public string GetZeitlicheAuswertung(DateTime pVonTag, DateTime pBisTag, List<int> pOrgaIDs, int pKasseNr, int pPersNr, bool pOrgaKumu, DateTime pVonZeit, DateTime pBisZeit, bool pStunde, bool[] pTage)
        {
            if (!IsAngemeldet())
                return NichtAuthentifiziert;

            // pTage[0] is Monday; the app always asks for all branches together and per hour.
            List<DataRow> verkaeufe = Gefiltert("Verkauf", pVonTag, pBisTag, pOrgaIDs, pKasseNr, pPersNr)
                .Where(v => pTage[((int)Zeit(v).DayOfWeek + 6) % 7]
                            && Zeit(v).TimeOfDay >= pVonZeit.TimeOfDay
                            && Zeit(v).TimeOfDay <= pBisZeit.TimeOfDay)
                .ToList();
            double gesamt = verkaeufe.Sum(v => Betrag(v, "Brutto"));

            DataTable stunden = Tabelle("Stunden", "Zeitraum", typeof(string), "Kunden", typeof(int), "Umsatz", typeof(double), "Prozent", typeof(double));
            foreach (IGrouping<int, DataRow> stunde in verkaeufe.GroupBy(v => Zeit(v).Hour).OrderBy(g => g.Key))
            {
                double umsatz = Math.Round(stunde.Sum(v => Betrag(v, "Brutto")), 2);
                stunden.Rows.Add(string.Format("{0:00}:00 - {1:00}:00", stunde.Key, stunde.Key + 1),
                                 stunde.Select(v => Zahl(v, "BonNr")).Distinct().Count(),
                                 umsatz,
                                 Math.Round(umsatz * 100 / gesamt, 2));
            }

            DataTable summe = Tabelle("Gesamt", "Gesamtumsatz", typeof(double), "Kundenanzahl", typeof(int));
            summe.Rows.Add(Math.Round(gesamt, 2), verkaeufe.Select(v => Zahl(v, "BonNr")).Distinct().Count());

            DataSet ergebnis = new DataSet("ZeitlicheAuswertung");
            ergebnis.Tables.Add(stunden);
            ergebnis.Tables.Add(summe);
            return AlsXml(ergebnis);
        }

        private bool IsAngemeldet()
        {
            return Kontext.HttpContext.Items["session"] is string sitzung && Sitzungen.ContainsKey(sitzung);
        }

        /// <summary>
        /// The rows of a table that pass the page's filters: whole days from..to, the branches (null =
        /// all), the till's KasseID and the seller's PersNrInt (0 = all).
        /// </summary>
        private IEnumerable<DataRow> Gefiltert(string pTabelle, DateTime pVon, DateTime pBis, List<int> pOrgaIDs, int pKasseID, int pPersNrInt)
        {
            return Zeilen(pTabelle).Where(z => Zeit(z).Date >= pVon.Date
                                               && Zeit(z).Date <= pBis.Date
                                               && (pOrgaIDs == null || pOrgaIDs.Contains(Zahl(z, "OrgaID")))
                                               && (pKasseID == 0 || Zahl(z, "KasseID") == pKasseID)
                                               && (pPersNrInt == 0 || Zahl(z, "PersNrInt") == pPersNrInt));
        }

        private double MwStSatz(int pMwStKZ)
        {
            DataRow einstellungen = Zeilen("Einstellungen").First();
            return pMwStKZ == 9 ? Betrag(einstellungen, "MwStSatzReduziert") : pMwStKZ == 4 ? Betrag(einstellungen, "MwStSatzVoll") : 0;
        }

        private IEnumerable<DataRow> Zeilen(string pTabelle)
        {
            return Daten.Tables[pTabelle].Rows.Cast<DataRow>();
        }

        private DataRow Nachschlagen(string pTabelle, string pSpalte, object pWert)
        {
            return Zeilen(pTabelle).First(z => z[pSpalte].Equals(pWert));
        }

        private static DataTable Tabelle(string pName, params object[] pSpalten)
        {
            DataTable tabelle = new DataTable(pName);
            for (int i = 0; i < pSpalten.Length; i += 2)
                tabelle.Columns.Add((string)pSpalten[i], (Type)pSpalten[i + 1]);
            return tabelle;
        }

        private static int Zahl(DataRow pZeile, string pSpalte)
        {
            return int.Parse((string)pZeile[pSpalte], CultureInfo.InvariantCulture);
        }

        private static double Betrag(DataRow pZeile, string pSpalte)
        {
            return double.Parse((string)pZeile[pSpalte], CultureInfo.InvariantCulture);
        }

        private static DateTime Zeit(DataRow pZeile)
        {
            return DateTime.Parse((string)pZeile["Zeitpunkt"], CultureInfo.InvariantCulture);
        }

        // With the schema, so that empty tables keep their place when the app reads the answer.
        private static string AlsXml(DataSet pErgebnis)
        {
            using (StringWriter text = new StringWriter(CultureInfo.InvariantCulture))
            {
                pErgebnis.WriteXml(text, XmlWriteMode.WriteSchema);
                return text.ToString();
            }
        }
    }
}
