/*
 * Checks start-up: stored login data must appear on the login page, and a cash closing with the
 * server stopped must show an error and leave the start page current.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace WelriRa.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_ZeigtLoginMitVersionUndGespeichertenAnmeldedaten()
        {
            // The stored values are written after AppStarten and before Program.Starten, so the
            // login page that Starten creates can read them.
            clsTestUmgebung.AppStarten();
            SecureStorage.SetAsync("Telvilix_Personalnummer", "1002").Wait();
            SecureStorage.SetAsync("Telvilix_Passwort", "kasse2").Wait();
            SecureStorage.SetAsync("Telvilix_Serveradresse", "localhost").Wait();

            App app = WelriRa.Host.Program.Starten();

            frmLogin login = (frmLogin)((NavigationPage)app.MainPage).CurrentPage;
            // The address field is polled instead of asserted at once, so the test still passes if
            // the field is filled after the page appears.
            clsTestUmgebung.Abwarten(() => login.FindByName<Entry>("txtServeradresse").Text == "localhost", "Serveradresse nachgefüllt");
            Assert.Equal("Version " + typeof(App).Assembly.GetName().Version, login.FindByName<Label>("lblVersion").Text);
            Assert.Equal("1002", login.FindByName<Entry>("txtPersonalnummer").Text);
            Assert.Equal("kasse2", login.FindByName<Entry>("txtPasswort").Text);
            Assert.True(login.FindByName<CheckBox>("chkAnmeldeDatenSpeichern").IsChecked);
        }

        [Fact]
        public void Start_KassenabschlussOhneServer_MeldungUndStartseiteBleibtOben()
        {
            clsTestUmgebung.Anmelden();
            clsTestUmgebung.ServerStoppen();

            // The message count is taken before the action, so MeldungAbwarten waits only for a
            // message newer than any already shown.
            int bisher = clsTestUmgebung.AnzahlMeldungen;
            clsTestUmgebung.Bedienen("Kassenabschluss");
            Assert.Equal("Fehler", clsTestUmgebung.MeldungAbwarten(bisher).Item1);
            Assert.IsType<frmStart>(FormsPlatform.clsPlattform.AktuelleSeite);
        }
    }
}
