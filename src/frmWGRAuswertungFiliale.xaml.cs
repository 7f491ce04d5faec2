/*
 * Lists the branch entries that are the keys of the dictionary given to the constructor. Tapping
 * one opens a detail page with that entry and its group list from the same dictionary, which is
 * kept in a field for this lookup.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelriRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmWGRAuswertungFiliale : ContentPage
    {
        Dictionary<clsWGRAuswertungFiliale, List<clsWGRAuswertungWarengruppe>> dicWGRAuswertung;
        public frmWGRAuswertungFiliale(Dictionary<clsWGRAuswertungFiliale, List<clsWGRAuswertungWarengruppe>> pWGRAuswertung)
        {
            InitializeComponent();

            // The empty-state label shows only when the dictionary has no entries.
            txtLeer.IsVisible = pWGRAuswertung.Count == 0;

            dicWGRAuswertung = pWGRAuswertung;

            List<clsWGRAuswertungFiliale> wgrFilialsList = new List<clsWGRAuswertungFiliale>();
            foreach (var key in dicWGRAuswertung.Keys)
            {
                wgrFilialsList.Add(key);
            }
            lvFilialen.ItemsSource = wgrFilialsList;
        }

        private async void lvFilialen_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Disabling the page blocks further taps while navigation is awaited; the finally
                // block re-enables it even after an exception.
                IsEnabled = false;
                clsWGRAuswertungFiliale wgrAuswertungFiliale = e.Item as clsWGRAuswertungFiliale;
                // A null or unknown key makes the indexer throw, which the catch handles.
                await Navigation.PushAsync(new frmWGRAuswertungShow(wgrAuswertungFiliale, dicWGRAuswertung[wgrAuswertungFiliale], true));
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
            finally
            {
                IsEnabled = true;
            }
        }
    }
}
