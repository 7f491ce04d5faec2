/*
 * Shows a list of checkable entries for one selection type. On confirmation it writes the keys of
 * the checked entries into a static list shared by all instances, so other code can read the
 * choice after the page is popped. Entries for other types in that list are left alone, so several
 * kinds of multi-selection can exist side by side.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelriRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmMehrfachauswahl : ContentPage
    {
        /// <summary>
        /// Each tuple pairs a selection type with one chosen key, and a type appears once for every
        /// key selected for it.
        /// </summary>
        public static List<Tuple<clsEnum.MehrfachauswahlTyp, int>> listSchluessel = new List<Tuple<clsEnum.MehrfachauswahlTyp, int>>();
        clsEnum.MehrfachauswahlTyp Auswahltyp;

        public frmMehrfachauswahl(clsEnum.MehrfachauswahlTyp pAuswahltyp, List<Tuple<string, int, bool>> pAuswahl)
        {
            InitializeComponent();

            Auswahltyp = pAuswahltyp;

            List<MehrfachauswahlEintrag> listeAuswahl = new List<MehrfachauswahlEintrag>();

            foreach (var eintrag in pAuswahl)
            {
                listeAuswahl.Add(new MehrfachauswahlEintrag(eintrag.Item1, eintrag.Item2, eintrag.Item3));
            }

            lvMehrfachauswahl.ItemsSource = listeAuswahl;
        }

        private void AlleKeine_Clicked(object sender, EventArgs e)
        {
            try
            {
                // One handler serves both buttons: entries are checked when the sender is cmdAlle
                // and unchecked for any other sender.
                foreach (var eintrag in lvMehrfachauswahl.ItemsSource as List<MehrfachauswahlEintrag>)
                {
                    eintrag.Selected = sender == cmdAlle;
                }
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
        }

        private void cmdAuswahlBestaetigen_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Removing this type's old keys first makes confirmation replace the earlier
                // choice instead of adding to it.
                listSchluessel.RemoveAll(schluessel => schluessel.Item1 == Auswahltyp);

                foreach (var eintrag in lvMehrfachauswahl.ItemsSource as List<MehrfachauswahlEintrag>)
                {
                    if (eintrag.Selected)
                    {
                        listSchluessel.Add(new Tuple<clsEnum.MehrfachauswahlTyp, int>(Auswahltyp, eintrag.Schluessel));
                    }

                    // Confirming a branch selection drops the single till choice stored by the
                    // single-selection page, and the ContainsKey check makes repeating this for
                    // each entry harmless.
                    if (Auswahltyp == clsEnum.MehrfachauswahlTyp.Filiale)
                    {
                        if (frmEinfachauswahl.dicSchluessel.ContainsKey(clsEnum.EinfachauswahlTyp.Kasse))
                        {
                            frmEinfachauswahl.dicSchluessel.Remove(clsEnum.EinfachauswahlTyp.Kasse);
                        }
                    }
                }

                Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
        }

        private void lvMehrfachauswahl_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                (e.Item as MehrfachauswahlEintrag).Selected = !(e.Item as MehrfachauswahlEintrag).Selected;
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
        }
    }
}
