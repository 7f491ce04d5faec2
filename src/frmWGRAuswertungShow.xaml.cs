/*
 * Shows one branch's totals and a list of product groups; without a branch, an empty notice
 * replaces the totals grid, while the list is still bound.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelriRa
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class frmWGRAuswertungShow : ContentPage
	{
		public frmWGRAuswertungShow(clsWGRAuswertungFiliale pFiliale, List<clsWGRAuswertungWarengruppe> pWarengruppen, bool pIsFiliale)
		{
			InitializeComponent();

            // The two flags are opposites, so exactly one of the notice and the totals grid is
            // visible.
            txtLeer.IsVisible = pFiliale == null;
            gridGesamtwerte.IsVisible = pFiliale != null;

            lvWarengruppen.ItemsSource = pWarengruppen;

            if (pIsFiliale)
                txtNavigation.Text = "Zurück zur Filialübersicht";
            // Stop here, since every field below reads pFiliale.
            if (pFiliale == null)
                return;
            // Two decimals plus a literal euro sign, e.g. 1234.5 gives "1234.50 €", with the
            // current culture's decimal separator.
            string FormatStr = "0.00 €";
            txtKundenanzahl.Text = pFiliale.Kundenanzahl.ToString();
            txtUmsatzOhne.Text = pFiliale.UmsatzOhne.ToString(FormatStr);
            txtUmsatzReduziert.Text = pFiliale.UmsatzReduziert.ToString(FormatStr);
            txtUmsatzVoll.Text = pFiliale.UmsatzVoll.ToString(FormatStr);
            txtUmsatzGesamt.Text = pFiliale.UmsatzGesamt.ToString(FormatStr);
        }
	}
}
