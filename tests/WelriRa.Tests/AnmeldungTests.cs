/*
 * Drives the login page through clsTestUmgebung against the server: each step is a string, either
 * a field name with '=' and the text to enter or the label of a button, and each test then waits
 * for the resulting page or message dialog. The tests cover what sign-in keeps in SecureStorage,
 * the checks made before any server call, logging out, and the wording of error messages after a
 * lost session, after a version mismatch or on an "ERROR" answer.
 */
using System;
using FormsPlatform;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace WelriRa.Tests
{
    public class AnmeldungTests
    {
        [Fact]
        public void Anmelden_MitHaken_OeffnetStartseiteUndSpeichertAlleDrei()
        {
            clsTestUmgebung.Anmelden(pSpeichern: true);

            // .Result blocks until SecureStorage's task finishes; the expected values are the
            // number, password and server that clsTestUmgebung.Anmelden enters.
            Assert.Equal("1001", SecureStorage.GetAsync("Telvilix_Personalnummer").Result);
            Assert.Equal("geheim", SecureStorage.GetAsync("Telvilix_Passwort").Result);
            Assert.Equal("localhost", SecureStorage.GetAsync("Telvilix_Serveradresse").Result);
        }

        [Fact]
        public void Anmelden_OhneHaken_SpeichertNurServerUndLeertFelder()
        {
            clsTestUmgebung.Anmelden(pSpeichern: false);

            // The login page stays at the root of the navigation stack after sign-in, so its
            // fields can still be read there.
            Page login = Application.Current.MainPage.Navigation.NavigationStack[0];
            clsTestUmgebung.Abwarten(() => login.FindByName<Entry>("txtPasswort").Text == string.Empty, "Passwort geleert");
            Assert.Equal(string.Empty, login.FindByName<Entry>("txtPersonalnummer").Text);
            Assert.Null(SecureStorage.GetAsync("Telvilix_Personalnummer").Result);
            Assert.Null(SecureStorage.GetAsync("Telvilix_Passwort").Result);
            Assert.Equal("localhost", SecureStorage.GetAsync("Telvilix_Serveradresse").Result);
        }

        [Fact]
        public void Anmelden_FalschesPasswort_ZeigtGrundDesServers()
        {
            clsTestUmgebung.AppStarten();

            clsTestUmgebung.Bedienen("txtPersonalnummer=1001", "txtPasswort=falsch", "txtServeradresse=localhost", "Anmelden");

            // MeldungAbwarten takes the index of the message to wait for, counted from the start
            // of the test; 0 is the first dialog, with its title in Item1 and its text in Item2.
            Tuple<string, string> meldung = clsTestUmgebung.MeldungAbwarten(0);
            Assert.Equal("Anmeldung fehlgeschlagen", meldung.Item1);
            Assert.Contains("Personalnummer oder Passwort ist falsch", meldung.Item2);
            Assert.IsType<frmLogin>(clsPlattform.AktuelleSeite);
        }

        [Fact]
        public void Anmelden_UngueltigeEingaben_JeEineEigeneMeldungOhneServer()
        {
            clsTestUmgebung.AppStarten();
            clsTestUmgebung.Bedienen("txtPasswort=geheim", "txtServeradresse=localhost");

            // The personnel number field was never touched: its text is null.
            string[][] faelle =
            {
                new[] { "Anmelden", "Ungültige Personalnummer" },
                new[] { "txtPersonalnummer=10a1", "Ungültige Personalnummer" },
                new[] { "txtPersonalnummer=1001", null },
                new[] { "txtPasswort=", "Passwort leer" },
                new[] { "txtPasswort=geheim", null },
                new[] { "txtServeradresse= ", "Serveradresse leer" },
            };
            // The cases run in order on the same page, so each value entered carries into later
            // cases. A null expectation only sets a field back to a valid value without pressing
            // Anmelden. Trace: the untouched number and then "10a1" both fail, 1001 fixes the
            // number, an empty password fails, "geheim" restores it, and a blank server address
            // fails.
            foreach (string[] fall in faelle)
            {
                int bisher = clsTestUmgebung.AnzahlMeldungen;
                clsTestUmgebung.Bedienen(fall[0]);
                if (fall[1] == null)
                    continue;
                if (fall[0] != "Anmelden")
                    clsTestUmgebung.Bedienen("Anmelden");

                Assert.Equal(fall[1], clsTestUmgebung.MeldungAbwarten(bisher).Item1);
                // The 300 ms pause lets any late second dialog appear, so that the count check
                // proves exactly one message per press.
                System.Threading.Thread.Sleep(300);
                Assert.Equal(bisher + 1, clsTestUmgebung.AnzahlMeldungen);
                Assert.IsType<frmLogin>(clsPlattform.AktuelleSeite);
            }
        }

        [Fact]
        public void Abmelden_BeendetSitzungAmServerUndZeigtLogin()
        {
            clsTestUmgebung.Anmelden();

            clsTestUmgebung.Bedienen("Abmelden");

            clsTestUmgebung.SeiteAbwarten<frmLogin>();
            // The server dropped the session on Abmelden and now answers with its "not
            // authenticated" text, which this call is expected to raise as an exception.
            Exception fehler = Assert.ThrowsAny<Exception>(() => clsWebServiceControl.GetInitialdaten(true, false, false, false));
            Assert.Contains("nicht authentifiziert", fehler.Message);
        }

        [Fact]
        public void Fehler_SitzungNachServerNeustartUnbekannt_MeldungUndFrischeAnmeldung()
        {
            clsTestUmgebung.Anmelden();
            Page vorher = Application.Current.MainPage;
            // Sessions live only in the server's memory, so after the restart the app's session id
            // is unknown and the next report request fails authentication.
            clsTestUmgebung.ServerNeuStarten();

            clsTestUmgebung.Bedienen("Kassenabschluss");

            Tuple<string, string> meldung = clsTestUmgebung.MeldungAbwarten(0);
            Assert.Equal("Fehler", meldung.Item1);
            Assert.Contains("Sie konnten am Server nicht authentifiziert werden. Bitte melden Sie sich erneut an.", meldung.Item2);
            // Versions still match in this test, so the Play Store hint must not be added.
            Assert.DoesNotContain("Google Play Store", meldung.Item2);
            clsTestUmgebung.SeiteAbwarten<frmLogin>();
            // A new login page replaces MainPage rather than the old stack being popped back to
            // its root.
            Assert.NotSame(vorher, Application.Current.MainPage);
        }

        [Fact]
        public void Fehler_NachVersionsunterschied_MeldungMitAktualisierungshinweis()
        {
            System.Data.DataRow einstellungen = clsTestUmgebung.ServerDatenNachStart().Tables["Einstellungen"].Rows[0];
            einstellungen["AppVersion"] = "9.9.0.0";
            try
            {
                clsTestUmgebung.Anmelden();
            }
            finally
            {
                einstellungen["AppVersion"] = "1.0.0.0";
            }
            // Ending the session makes the next request fail, and that failure's message must
            // carry the update hint recorded at sign-in.
            clsWebServiceControl.Abmelden();

            clsTestUmgebung.Bedienen("Zeitliche Auswertung");

            Tuple<string, string> meldung = clsTestUmgebung.MeldungAbwarten(0);
            Assert.Contains("nicht authentifiziert", meldung.Item2);
            Assert.Contains("prüfen Sie bitte vorab die Aktualität Ihrer WelriRa im Google Play Store", meldung.Item2);
        }

        [Fact]
        public void Fehler_ServertextMitERROR_OhneVorsilbeGezeigt()
        {
            frmLogin login = clsTestUmgebung.AppStarten();
            // IsVeraltet is static, so it is reset here to keep an earlier version mismatch from
            // adding the Play Store hint.
            clsUtil.IsVeraltet = false;

            clsUtil.DoExceptionHandling(new Exception("ERROR Datenbank nicht erreichbar."), login);

            Tuple<string, string> meldung = clsTestUmgebung.MeldungAbwarten(0);
            // Trace: "ERROR Datenbank nicht erreichbar." loses only the word "ERROR", so the space
            // after it stays at the start of the second line.
            Assert.Equal("In der WelriRa ist folgendes Problem aufgetreten:" + Environment.NewLine + " Datenbank nicht erreichbar.", meldung.Item2);
            // This error leaves the user on the same page; there is no navigation to a new login
            // page.
            Assert.Same(login, clsPlattform.AktuelleSeite);
        }
    }
}
