/*
 * Checks the app details page: the version label must match the App assembly's version, and the
 * hotline and link buttons must reach the platform, whose phone and browser actions write lines to
 * the console.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xunit;
using static WelriRa.Tests.clsTestUmgebung;

namespace WelriRa.Tests
{
    public class InformationenTests
    {
        [Fact]
        public void AppDetails_VersionHotlineUndLinks()
        {
            Anmelden();
            Bedienen("App-Details");
            SeiteAbwarten<frmInformationen>();
            Assert.Equal("Version " + typeof(App).Assembly.GetName().Version, Element<Label>("txtVersion").Text);

            // Console output is captured and restored in finally, so a failing step still leaves
            // later tests writing to the real console.
            TextWriter vorher = Console.Out;
            StringWriter konsole = new StringWriter();
            Console.SetOut(konsole);
            try
            {
                Bedienen("Kundenhotline", "Datenschutzerklärung", "Telvilix-Homepage");
            }
            finally
            {
                Console.SetOut(vorher);
            }

            Assert.Equal("[Telefon] wählt 012345678900" + Environment.NewLine
                         + "[Browser] öffnet https://www.shop.example/datenschutzerklaerung.html" + Environment.NewLine
                         + "[Browser] öffnet http://www.shop.example" + Environment.NewLine, konsole.ToString());
        }
    }
}
