using System;
using System.Linq;
using System.Threading;
using FormsPlatform;
using Microsoft.AspNetCore.Builder;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

// Selections, the server client and its session live in static fields: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelriRa.Tests
{
    /// <summary>
    /// Starts the app through host/'s start, with the server stand-in running in the test process,
    /// and works its pages as a user would, through the platform stand-in.
    /// </summary>
    internal static class clsTestUmgebung
    {
        private static WebApplication Server;

        internal static void ServerStarten()
        {
            if (Server != null)
                return;
            Server = MobileWebserviceServer.Program.Starten(new string[0]);
            Server.StartAsync().Wait();
        }

        internal static void ServerStoppen()
        {
            Server.StopAsync().Wait();
            Server = null;
        }

        internal static void ServerNeuStarten()
        {
            ServerStoppen();
            ServerStarten();
        }

        /// <summary>
        /// The data of the running server stand-in; a restart reads its file anew.
        /// </summary>
        internal static System.Data.DataSet ServerDatenNachStart()
        {
            ServerStarten();
            return (System.Data.DataSet)Server.Services.GetService(typeof(System.Data.DataSet));
        }

        /// <summary>
        /// A fresh start of the app, with nothing stored and no alert shown yet; the login page is on top.
        /// </summary>
        internal static frmLogin AppStarten()
        {
            ServerStarten();
            SecureStorage.RemoveAll();
            lock (clsPlattform.Meldungen)
                clsPlattform.Meldungen.Clear();
            WelriRa.Host.Program.Starten();
            return SeiteAbwarten<frmLogin>();
        }

        internal static frmStart Anmelden(string pPersonalnummer = "1001", string pPasswort = "geheim", bool pSpeichern = false)
        {
            AppStarten();
            Bedienen("txtPersonalnummer=" + pPersonalnummer, "txtPasswort=" + pPasswort, "txtServeradresse=localhost",
                     "chkAnmeldeDatenSpeichern=" + (pSpeichern ? "an" : "aus"), "Anmelden");
            return SeiteAbwarten<frmStart>();
        }

        internal static void Bedienen(params string[] pEingaben)
        {
            foreach (string eingabe in pEingaben)
            {
                clsPlattform.Bedienen(eingabe);
                clsPlattform.WarteAufRuhe();
            }
        }

        internal static void Abwarten(Func<bool> pBedingung, string pWas)
        {
            DateTime ende = DateTime.Now.AddSeconds(60);
            while (!pBedingung())
            {
                Assert.True(DateTime.Now < ende, "Nicht eingetreten: " + pWas);
                Thread.Sleep(20);
            }
        }

        internal static T SeiteAbwarten<T>() where T : Page
        {
            Abwarten(() => clsPlattform.AktuelleSeite is T, typeof(T).Name + " oben, statt " + clsPlattform.AktuelleSeite?.GetType().Name);
            clsPlattform.WarteAufRuhe();
            return (T)(Page)clsPlattform.AktuelleSeite;
        }

        /// <summary>
        /// Waits for the next alert after the ones already seen and returns its title and message.
        /// </summary>
        internal static Tuple<string, string> MeldungAbwarten(int pBisher)
        {
            Abwarten(() => { lock (clsPlattform.Meldungen) return clsPlattform.Meldungen.Count > pBisher; }, "Meldung");
            lock (clsPlattform.Meldungen)
                return clsPlattform.Meldungen[pBisher];
        }

        internal static int AnzahlMeldungen
        {
            get { lock (clsPlattform.Meldungen) return clsPlattform.Meldungen.Count; }
        }

        internal static T Element<T>(string pName) where T : Element
        {
            return clsPlattform.AktuelleSeite.FindByName<T>(pName);
        }

        /// <summary>
        /// The texts the user reads in each row of the page's list.
        /// </summary>
        internal static string[][] Zeilen(string pListe)
        {
            return clsPlattform.Zellen(Element<ListView>(pListe))
                               .Select(z => clsPlattform.Elemente(((ViewCell)z).View).OfType<Label>().Select(l => l.Text).ToArray())
                               .ToArray();
        }
    }
}
