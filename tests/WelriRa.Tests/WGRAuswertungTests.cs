/*
 * Drives the WGR evaluation through its screens. Each test logs in, opens the settings page with a
 * fixed date range, picks options, and checks the totals on the result pages against the sums of
 * their list rows. Amounts are read back from German-formatted text, so sums are compared to two
 * decimals. The last test builds a single DataTable row and checks the tax text produced from it.
 */
using System;
using System.Data;
using System.Linq;
using Xamarin.Forms;
using Xunit;
using static WelriRa.Tests.clsTestUmgebung;

namespace WelriRa.Tests
{
    public class WGRAuswertungTests
    {
        private static void WGRAuswertungOeffnen()
        {
            Anmelden();
            Bedienen("Warengruppen-Auswertung");
            SeiteAbwarten<frmWGRAuswertung>();
            Bedienen("dpDatumVon=30.11.2026", "dpDatumBis=01.12.2026");
        }

        /// <summary>
        /// Strips the euro suffix and parses with de-DE, so "1.234,50 €" gives 1234.5.
        /// </summary>
        private static double Betrag(string pText)
        {
            return double.Parse(pText.Replace(" €", ""), new System.Globalization.CultureInfo("de-DE"));
        }

        [Fact]
        public void WGRAuswertung_FilialenKumuliert_EineListeMitSummen()
        {
            WGRAuswertungOeffnen();
            // "Keine" clears the selection before entries #1 and #2 are picked; with two entries
            // picked, the button reads "Mehrfachauswahl".
            Bedienen("cmdWarengruppen", "Keine", "#1", "#2", "Auswahl bestätigen");
            Assert.Equal("Mehrfachauswahl", Element<Button>("cmdWarengruppen").Text);

            Bedienen("Auswerten");

            SeiteAbwarten<frmWGRAuswertungShow>();
            Assert.Equal("Zurück zu den Einstellungen", Element<Label>("txtNavigation").Text);
            string[][] gruppen = Zeilen("lvWarengruppen");
            Assert.Equal(new[] { "1:1 | Backwaren", "1:2 | Getränke" }, gruppen.Select(g => g[1]));
            Assert.Matches(@"^7 % \| \d+,\d\d €$", gruppen[0][3]);
            Assert.Matches(@"^19 % \| \d+,\d\d €$", gruppen[1][3]);
            // Precision 0 rounds both sides to whole numbers, so shares such as 60.4 and 39.6
            // still pass.
            Assert.Equal(100, gruppen.Sum(g => double.Parse(g[5].Replace(" %", ""))), 0);
            Assert.Equal(gruppen.Sum(g => Betrag(g[7])), Betrag(Element<Label>("txtUmsatzGesamt").Text), 2);
            // Only the first group carries 7 %, so the reduced-rate total equals that row alone;
            // no zero-rate group is chosen, so the untaxed total must be 0,00 €.
            Assert.Equal(Betrag(gruppen[0][7]), Betrag(Element<Label>("txtUmsatzReduziert").Text), 2);
            Assert.Equal("0,00 €", Element<Label>("txtUmsatzOhne").Text);
            Assert.False(Element<Label>("txtLeer").IsVisible);
        }

        [Fact]
        public void WGRAuswertung_JeFiliale_UebersichtUndGruppenDerFiliale()
        {
            WGRAuswertungOeffnen();
            Bedienen("Auswerten");
            SeiteAbwarten<frmWGRAuswertungShow>();
            double kumuliert = Betrag(Element<Label>("txtUmsatzGesamt").Text);
            // The cumulated total is read first; the switch is then turned off, so the same date
            // range yields the per-branch overview, whose rows must add up to that total.
            Bedienen("zurück", "switchFilialenKumuliert=aus", "Auswerten");

            SeiteAbwarten<frmWGRAuswertungFiliale>();
            string[][] filialen = Zeilen("lvFilialen");
            Assert.Equal(new[] { "001 | Nord", "002 | Süd", "003 | Mitte" }, filialen.Select(f => f[1]));
            Assert.Equal(kumuliert, filialen.Sum(f => Betrag(f[11])), 2);

            // "#2" opens the second branch, which is index 1 in the zero-based rows read above.
            Bedienen("#2");
            SeiteAbwarten<frmWGRAuswertungShow>();
            Assert.Equal("Zurück zur Filialübersicht", Element<Label>("txtNavigation").Text);
            Assert.Equal(filialen[1][11], Element<Label>("txtUmsatzGesamt").Text);
            Assert.Equal(Betrag(filialen[1][11]), Zeilen("lvWarengruppen").Sum(g => Betrag(g[7])), 2);
        }

        [Fact]
        public void WGRAuswertung_KeineUmsaetzeUndDatumspruefung()
        {
            WGRAuswertungOeffnen();
            // A start date after the end date must raise the message and keep the settings page
            // current.
            Bedienen("dpDatumVon=02.12.2026", "Auswerten");
            Assert.Equal("Datum auswählen", MeldungAbwarten(0).Item1);
            Assert.IsType<frmWGRAuswertung>(FormsPlatform.clsPlattform.AktuelleSeite);

            Bedienen("dpDatumVon=05.12.2026", "dpDatumBis=06.12.2026", "Auswerten");
            SeiteAbwarten<frmWGRAuswertungShow>();
            Assert.True(Element<Label>("txtLeer").IsVisible);
            Assert.False(Element<Grid>("gridGesamtwerte").IsVisible);

            Bedienen("zurück", "switchFilialenKumuliert=aus", "Auswerten");
            SeiteAbwarten<frmWGRAuswertungFiliale>();
            Assert.True(Element<Label>("txtLeer").IsVisible);
        }

        [Fact]
        public void ConvertToWGRAuswertungWarengruppe_SatzUndEnthalteneSteuer()
        {
            AppStarten();
            DataTable tabelle = new DataTable();
            foreach (string spalte in new[] { "Warengruppe", "MwStSatz", "Umsatz", "Anzahl", "Prozent" })
                tabelle.Columns.Add(spalte);
            // The row holds invariant-format text. The expected 19,00 € is the tax contained in a
            // gross 119.00 at 19 %: 119 × 19 / 119 = 19.
            DataRow zeile = tabelle.Rows.Add("1:2 | Getränke", "19", "119.00", "3", "40");

            Assert.Equal("19 % | 19,00 €", clsWGRAuswertungWarengruppe.ConvertToWGRAuswertungWarengruppe(zeile).Mehrwertsteuer);
        }
    }
}
