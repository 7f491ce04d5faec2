/*
 * Binds the given list to the list view and shows the passed total and count as text; an empty
 * list hides the totals grid and shows the empty-notice label instead.
 */
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelriRa
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class frmZeitlicheAuswertungShow : ContentPage
	{
        public frmZeitlicheAuswertungShow(List<clsZeitlicheAuswertung> pZeitlicheAuswertung, double pGesamtumsatz, int pKundenanzahl)
        {
            InitializeComponent();

            // The list must not be null, since Count is read here.
            if (pZeitlicheAuswertung.Count == 0)
            {
                txtLeer.IsVisible = true;
                gridGesamt.IsVisible = false;
            }

            lvZeitlicheAuswertung.ItemsSource = pZeitlicheAuswertung;
            // Two fixed decimals with a literal euro sign, e.g. 12.5 becomes "12.50 €"; the
            // decimal separator follows the current culture.
            txtGesamtumsatz.Text = pGesamtumsatz.ToString("0.00 €");
            txtKundenanzahl.Text = pKundenanzahl.ToString();
		}
	}
}
