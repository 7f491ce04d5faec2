/*
 * Tests the till closing report end to end through clsTestUmgebung: filter choices on
 * frmKassenabschluss, the list and detail pages built from the server's answer, the input checks,
 * and the branch, till and seller choices. These choices are kept in static fields shared by the
 * selection pages, so the tests read those fields directly. The last test calls
 * clsKassenabschluss.ConvertToAbschluss without the server to check how net totals are derived,
 * including under an English culture.
 */
using System.Data;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xunit;
using static WelriRa.Tests.clsTestUmgebung;

namespace WelriRa.Tests
{
    public class KassenabschlussTests
    {
        private static void KassenabschlussOeffnen()
        {
            Anmelden();
            Bedienen("Kassenabschluss");
            SeiteAbwarten<frmKassenabschluss>();
            // These two days hold the test closings; dates are entered as dd.MM.yyyy.
            Bedienen("dpDatumVon=30.11.2026", "dpDatumBis=01.12.2026");
        }

        [Fact]
        public void Kassenabschluss_AuswahlAuswertenUndDetail()
        {
            KassenabschlussOeffnen();

            // "#n" picks the nth row of the list shown, counting from 1, so "#1" here is the first
            // branch.
            Bedienen("cmdFilialen", "Keine", "#1", "Auswahl bestätigen");
            Assert.Equal("001 | Nord", Element<Button>("cmdFilialen").Text);
            Bedienen("cmdKassen");
            Assert.Equal(new[] { "Alle", "Kasse 1", "Kasse 2" }, Zeilen("lvEinfachauswahl").Select(z => z[0]));
            // The till list starts with "Alle", so "#2" is Kasse 1; in the seller list below, "#2"
            // is Anna Becker.
            Bedienen("#2");
            Assert.Equal("Kasse 1", Element<Button>("cmdKassen").Text);
            Bedienen("cmdVerkaeufer");
            Assert.Equal(new[] { "Alle", "1001 | Anna Becker", "1002 | Bernd Schulz", "1003 | Clara Wolf" }, Zeilen("lvEinfachauswahl").Select(z => z[0]));
            Bedienen("#2", "Auswerten");

            SeiteAbwarten<frmKassenabschlussShow>();
            string[][] abschluesse = Zeilen("lvKassenabschluesse");
            // Each closing row is a flat run of label and value pairs, so in the next check index
            // 1 is the number, index 9 the date and index 13 the type.
            Assert.Equal(new[] { "Nummer", "501", "Filiale", "Nord", "Kasse", "1", "Verkäufer", "Anna Becker", "Datum", "30.11.2026", "Zeit", "19:15:00", "Typ", "Z-Abschluss" }, abschluesse[0]);
            Assert.Equal(new[] { "504", "01.12.2026", "X-Abschluss" }, new[] { abschluesse[1][1], abschluesse[1][9], abschluesse[1][13] });
            // Only closings 501 and 504 match branch Nord, till 1 and seller Anna Becker within
            // the two days.
            Assert.Equal(2, abschluesse.Length);

            Bedienen("#1");
            SeiteAbwarten<frmKassenabschlussShowDetail>();
            Assert.Equal("501", Element<Label>("txtABSID").Text);
            Assert.Equal("-0,50 €", Element<Label>("txtBarDifferenz").Text);
            Assert.Equal("2 | 5,68 €", Element<Label>("txtBonAbbruch").Text);
            // Gross adds the three VAT parts, 30,68 + 285,09 + 210,69 = 526,46; net divides them
            // by 1,07 and 1,19, so 30,68 + 266,44 + 177,05 = 474,17.
            Assert.Equal("526,46 €", Element<Label>("txtGesamtBrutto").Text);
            // 30,68 € without VAT + 285,09 € at 7 % + 210,69 € at 19 %
            Assert.Equal("474,17 €", Element<Label>("txtGesamtNetto").Text);
        }

        [Fact]
        public void Kassenabschluss_PruefungenUndKeinTreffer()
        {
            KassenabschlussOeffnen();

            // A from-date after the to-date is refused with a message, and the page stays open.
            Bedienen("dpDatumVon=02.12.2026", "Auswerten");
            Assert.Equal("Datum auswählen", MeldungAbwarten(0).Item1);
            Assert.IsType<frmKassenabschluss>(FormsPlatform.clsPlattform.AktuelleSeite);

            // The same check applies to numbers: 510 to 505 is refused.
            Bedienen("dpDatumVon=30.11.2026", "txtNummerVon=510", "txtNummerBis=505", "Auswerten");
            Assert.Equal("Abschlussnummer auswählen", MeldungAbwarten(1).Item1);
            Assert.IsType<frmKassenabschluss>(FormsPlatform.clsPlattform.AktuelleSeite);

            // Typing "51x" leaves the field at its previous "510", so text that is not a number is
            // not taken.
            Bedienen("txtNummerVon=51x");
            Assert.Equal("510", Element<Entry>("txtNummerVon").Text);

            // an empty to-number is an open end
            Bedienen("txtNummerVon=900", "txtNummerBis=", "Auswerten");
            SeiteAbwarten<frmKassenabschlussShow>();
            // No closing reaches number 900, so the empty-list label shows instead of any rows.
            Assert.True(Element<Label>("txtLeer").IsVisible);
            Assert.Empty(Zeilen("lvKassenabschluesse"));
        }

        [Fact]
        public void Auswahlseiten_GemeinsameAuswahlUndSchaltflaechen()
        {
            KassenabschlussOeffnen();
            // Counts the branch keys stored in the shared static list; all three are stored when
            // the page opens.
            int FilialAnzahl() => frmMehrfachauswahl.listSchluessel.Count(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale);
            Assert.Equal(3, FilialAnzahl());
            Assert.Equal("Alle", Element<Button>("cmdFilialen").Text);

            Bedienen("cmdFilialen", "Keine", "Auswahl bestätigen");
            // Confirming "Keine" stores no branch, yet the button still reads "Alle", so an empty
            // choice stands for every branch.
            Assert.Equal(0, FilialAnzahl());
            Assert.Equal("Alle", Element<Button>("cmdFilialen").Text);

            // with none stored, every branch opens ticked
            Bedienen("cmdFilialen");
            Assert.All(Element<ListView>("lvMehrfachauswahl").ItemsSource.Cast<MehrfachauswahlEintrag>(), e => Assert.True(e.Selected));
            Bedienen("#1", "Auswahl bestätigen");
            // Unticking the first of the three leaves branches 2 and 3, and the button then reads
            // "Mehrfachauswahl".
            Assert.Equal(new[] { 2, 3 }, frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).Select(t => t.Item2));
            Assert.Equal("Mehrfachauswahl", Element<Button>("cmdFilialen").Text);
            Bedienen("cmdKassen");
            Assert.Equal(new[] { "Alle" }, Zeilen("lvEinfachauswahl").Select(z => z[0]));
            Bedienen("zurück");

            Bedienen("cmdFilialen", "Keine", "#2", "Auswahl bestätigen", "cmdKassen", "#2");
            // The stored key "21" differs from the label "Kasse 1" that the button shows.
            Assert.Equal("21", frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Kasse]);
            Assert.Equal("Kasse 1", Element<Button>("cmdKassen").Text);

            // a new branch choice drops the till
            Bedienen("cmdFilialen", "Alle", "Auswahl bestätigen");
            Assert.False(frmEinfachauswahl.dicSchluessel.ContainsKey(clsEnum.EinfachauswahlTyp.Kasse));
            Assert.Equal("Alle", Element<Button>("cmdKassen").Text);
            Assert.Equal("Alle", Element<Button>("cmdFilialen").Text);

            // Picking seller #3 and then "Alle" (#1) stores "0", the value the server's filter
            // reads as all sellers.
            Bedienen("cmdVerkaeufer", "#3", "cmdVerkaeufer", "#1");
            Assert.Equal("0", frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Verkaeufer]);
            Assert.Equal("Alle", Element<Button>("cmdVerkaeufer").Text);
        }

        [Fact]
        public void ConvertToAbschluss_NettoAusBeidenSteuersaetzen()
        {
            AppStarten();
            // Only the VAT columns get values below; every other column stays DBNull.
            DataTable tabelle = new DataTable();
            foreach (string spalte in ("KasseNr Filiale ABSID Verkaeufer Zeitpunkt AbschlussTyp GesKredit TagKredit CashKarteBestand AnfBest BarUmsatz "
                                     + "BarEinzahlung BarEntnahme BarBestSol BarBestIst BarDiff BarAbschoepf BestVort KDAnz NullBon RabBons CashKarte Gutschein "
                                     + "Lieferschein DeutschlandCard BonAbbAnz PosStorno RueckAnz BonStornoAnz BonAbbBet PosStornoBet RueckBet BonStornoBet "
                                     + "UmsKZ0 UmsKZ9 UmsKZ4 BruttoGes MWSTSatzReduziert MWSTSatzVoll").Split(' '))
                tabelle.Columns.Add(spalte);
            DataRow zeile = tabelle.NewRow();
            zeile["UmsKZ0"] = "50";
            zeile["UmsKZ9"] = "107.00";
            zeile["UmsKZ4"] = "119";
            zeile["MWSTSatzReduziert"] = "7";
            zeile["MWSTSatzVoll"] = "19";

            // 50 + 107 / 1,07 + 119 / 1,19 = 50 + 100 + 100 = 250, compared to 9 decimal places.
            Assert.Equal(250, clsKassenabschluss.ConvertToAbschluss(zeile).GesamtNetto, 9);

            // the same on a phone set to English, where a comma groups thousands
            CultureInfo bisher = CultureInfo.CurrentCulture;
            // The result must stay 250 under en-US; finally restores the culture for later code on
            // this thread.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.Equal(250, clsKassenabschluss.ConvertToAbschluss(zeile).GesamtNetto, 9);
            }
            finally
            {
                CultureInfo.CurrentCulture = bisher;
            }
        }
    }
}
