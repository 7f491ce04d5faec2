/*
 * Shows the given clsKassenabschluss list and, when an entry is tapped, pushes
 * frmKassenabschlussShowDetail for it.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelriRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmKassenabschlussShow : ContentPage
    {
        public frmKassenabschlussShow(List<clsKassenabschluss> pAbschluesse)
        {
            InitializeComponent();

            // The list must not be null; the empty-list text appears only when it has no entries.
            this.txtLeer.IsVisible = pAbschluesse.Count == 0;
            this.lvKassenabschluesse.ItemsSource = pAbschluesse;
        }

        async private void lvKassenabschluesse_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Disabling the page blocks further taps until navigation finishes, so a double
                // tap cannot push two detail pages.
                this.IsEnabled = false;

                clsKassenabschluss sel = e.Item as clsKassenabschluss;

                await Navigation.PushAsync(new frmKassenabschlussShowDetail(sel));
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
            finally
            {
                // Runs even after an exception, so the page never stays disabled.
                this.IsEnabled = true;
            }
        }
    }
}
