/*
 * Shows the details of one cash closing: the constructor copies each value of the passed
 * clsKassenabschluss into the Text of a matching page control, once. The values are plain strings
 * rather than bindings, so later changes to the object do not show on the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelriRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmKassenabschlussShowDetail : ContentPage
    {
        public frmKassenabschlussShowDetail(clsKassenabschluss pAbschluss)
        {
            // The txt controls are created from the XAML here, so this call has to come before any
            // Text assignment below.
            InitializeComponent();

            // Custom numeric format: at least one integer digit, exactly two decimals, literal "
            // €" suffix, e.g. 12.5 becomes "12.50 €" and -3.1 becomes "-3.10 €". The decimal
            // separator follows the current culture, so under German settings it is "12,50 €".
            string Waehrung = "0.00 €";

            txtKasse.Text = pAbschluss.Kasse.ToString();
            txtFiliale.Text = pAbschluss.Filiale;
            txtABSID.Text = pAbschluss.Nummer.ToString();
            txtVerkaeufer.Text = pAbschluss.Verkaeufer;
            // Date and time come from the same Zeitpunkt and are split into two fields; HH below
            // is the 24-hour clock, e.g. "14:05:09".
            txtDatum.Text = pAbschluss.Zeitpunkt.ToString("dd.MM.yyyy");
            txtZeit.Text = pAbschluss.Zeitpunkt.ToString("HH:mm:ss");

            txtGesamtkredit.Text = pAbschluss.GesamtKredit.ToString(Waehrung);
            txtKredit.Text = pAbschluss.Kredit.ToString(Waehrung);
            txtECBestand.Text = pAbschluss.CashBestand.ToString(Waehrung);
            txtAnfangsbestand.Text = pAbschluss.Anfangsbestand.ToString(Waehrung);
            txtBarUmsatz.Text = pAbschluss.BarUmsatz.ToString(Waehrung);
            txtBarEinzahlung.Text = pAbschluss.BarEinzahlung.ToString(Waehrung);
            txtBarEntnahme.Text = pAbschluss.BarEntnahme.ToString(Waehrung);
            txtBarBestandSoll.Text = pAbschluss.BarBestandSoll.ToString(Waehrung);
            txtBarBestandIst.Text = pAbschluss.BarBestandIst.ToString(Waehrung);
            txtBarDifferenz.Text = pAbschluss.BarDifferenz.ToString(Waehrung);
            txtBarAbschoepfung.Text = pAbschluss.BarAbschoepfung.ToString(Waehrung);
            txtBestandsvortrag.Text = pAbschluss.Bestandsvortrag.ToString(Waehrung);

            // Counts are shown with the default format, without the currency suffix.
            txtAnzahlKunden.Text = pAbschluss.AnzahlKunden.ToString();
            txtAnzahlNullBons.Text = pAbschluss.AnzahlNullBons.ToString();
            txtAnzahlRabattBons.Text = pAbschluss.AnzahlRabattBons.ToString();

            txtCashKarte.Text = pAbschluss.CashKarte.ToString(Waehrung);
            txtGutschein.Text = pAbschluss.Gutschein.ToString(Waehrung);
            txtLieferschein.Text = pAbschluss.Lieferschein.ToString(Waehrung);
            txtDeutschlandCard.Text = pAbschluss.DeutschlandCard.ToString(Waehrung);

            // Each line pairs a count with its amount, e.g. count 3 and amount 12.5 give "3 |
            // 12.50 €".
            txtBonAbbruch.Text = pAbschluss.BonAbbAnz.ToString() + " | " + pAbschluss.BonAbbBet.ToString(Waehrung);
            txtBonStorno.Text = pAbschluss.BonStornoAnz.ToString() + " | " + pAbschluss.BonStornoBet.ToString(Waehrung);
            txtPosStorno.Text = pAbschluss.PosStornoAnz.ToString() + " | " + pAbschluss.PosStornoBet.ToString(Waehrung);
            txtRuecknahme.Text = pAbschluss.RuecknahmeAnz.ToString() + " | " + pAbschluss.RuecknahmeBet.ToString(Waehrung);

            txtUmsatzOhne.Text = pAbschluss.UmsatzOhne.ToString(Waehrung);
            txtUmsatzReduziert.Text = pAbschluss.UmsatzReduziert.ToString(Waehrung);
            txtUmsatzVoll.Text = pAbschluss.UmsatzVoll.ToString(Waehrung);
            txtGesamtBrutto.Text = pAbschluss.GesamtBrutto.ToString(Waehrung);
            txtGesamtNetto.Text = pAbschluss.GesamtNetto.ToString(Waehrung);
        }
    }
}
