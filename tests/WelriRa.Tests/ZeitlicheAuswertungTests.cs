/*
 * Drives the time-based evaluation. After login and a fixed date range, tests set times, weekdays
 * and dates, read the result page and compare totals. Auswerten runs one evaluation and returns to
 * the settings page, so a test can change a single setting and compare the new total with an
 * earlier one.
 */
using System.Linq;
using Xamarin.Forms;
using Xunit;
using static WelriRa.Tests.clsTestUmgebung;

namespace WelriRa.Tests
{
    public class ZeitlicheAuswertungTests
    {
        private static void ZeitlicheAuswertungOeffnen()
        {
            Anmelden();
            Bedienen("Zeitliche Auswertung");
            SeiteAbwarten<frmZeitlicheAuswertung>();
            Bedienen("dpDatumVon=30.11.2026", "dpDatumBis=04.12.2026");
        }

        /// <summary>
        /// Returns the total as displayed text, so two runs can be compared as strings, and
        /// navigates back so the caller stays on the settings page.
        /// </summary>
        private static string Auswerten()
        {
            Bedienen("Auswerten");
            SeiteAbwarten<frmZeitlicheAuswertungShow>();
            string gesamt = Element<Label>("txtGesamtumsatz").Text;
            Bedienen("zurück");
            return gesamt;
        }

        [Fact]
        public void ZeitlicheAuswertung_StundenMitSummen()
        {
            ZeitlicheAuswertungOeffnen();

            Bedienen("tpUhrzeitVon=08:00", "tpUhrzeitBis=10:00", "Auswerten");

            SeiteAbwarten<frmZeitlicheAuswertungShow>();
            string[][] stunden = Zeilen("lvZeitlicheAuswertung");
            Assert.Equal("08:00 - 09:00", stunden[0][1]);
            // A window from 08:00 to 10:00 may also yield the 10:00 - 11:00 row, so all three
            // slots are accepted.
            Assert.All(stunden, s => Assert.Contains(s[1], new[] { "08:00 - 09:00", "09:00 - 10:00", "10:00 - 11:00" }));
            double Betrag(string pText) => double.Parse(pText.Replace(" €", ""));
            Assert.Equal(stunden.Sum(s => Betrag(s[3])), Betrag(Element<Label>("txtGesamtumsatz").Text), 2);
            // The summed hourly customer counts must not fall below the overall customer count.
            Assert.True(stunden.Sum(s => int.Parse(s[5])) >= int.Parse(Element<Label>("txtKundenanzahl").Text));
            Assert.False(Element<Label>("txtLeer").IsVisible);

            // the whole day has more sales than the two hours
            double zweiStunden = Betrag(Element<Label>("txtGesamtumsatz").Text);
            Bedienen("zurück", "tpUhrzeitVon=00:00", "tpUhrzeitBis=23:59");
            Assert.True(Betrag(Auswerten()) > zweiStunden);
        }

        [Fact]
        public void ZeitlicheAuswertung_PruefungenUndWochentage()
        {
            ZeitlicheAuswertungOeffnen();

            Bedienen("dpDatumVon=05.12.2026", "Auswerten");
            Assert.Equal("Datum auswählen", MeldungAbwarten(0).Item1);
            // Same day, but the start time is after the end time; this is the second message, so
            // one message is already counted.
            Bedienen("dpDatumVon=01.12.2026", "dpDatumBis=01.12.2026", "tpUhrzeitVon=12:00", "tpUhrzeitBis=09:00", "Auswerten");
            Assert.Equal("Uhrzeit auswählen", MeldungAbwarten(1).Item1);
            Assert.IsType<frmZeitlicheAuswertung>(FormsPlatform.clsPlattform.AktuelleSeite);

            // Monday alone over the week gives the figures of Monday 30.11. alone
            Bedienen("dpDatumVon=30.11.2026", "dpDatumBis=30.11.2026", "tpUhrzeitVon=00:00", "tpUhrzeitBis=23:59");
            string montag = Auswerten();
            // Selecting only weekday #1 over the whole range must give the same total as that
            // single day.
            Bedienen("dpDatumBis=04.12.2026", "cmdWochentage", "Keine", "#1", "Auswahl bestätigen");
            Assert.Equal("Montag", Element<Button>("cmdWochentage").Text);
            Assert.Equal(montag, Auswerten());

            Bedienen("cmdWochentage", "#5", "Auswahl bestätigen");
            Assert.Equal("Mehrfachauswahl", Element<Button>("cmdWochentage").Text);

            // "Keine" and then "#7" alone select a weekday with no sales in the range, so the
            // empty label shows and the totals grid is hidden.
            Bedienen("cmdWochentage", "Keine", "#7", "Auswahl bestätigen", "Auswerten");
            SeiteAbwarten<frmZeitlicheAuswertungShow>();
            Assert.True(Element<Label>("txtLeer").IsVisible);
            Assert.False(Element<Grid>("gridGesamt").IsVisible);
        }
    }
}
