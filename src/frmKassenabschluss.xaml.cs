/*
 * Collects the filters for a cash-closing report and runs it: date range, branches, seller,
 * register and a closing-number range. The constructor clears the static selection stores of
 * frmEinfachauswahl and frmMehrfachauswahl and waits for the initial data from the web service. It
 * then marks every branch as selected and fills the three lookup lists. Each time the page
 * appears, those shared stores are turned into button captions. The click handlers build choice
 * lists from the lookup lists and push a selection page. The evaluate handler reads the captions
 * and the stores again to form the query, then pushes the result page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelriRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmKassenabschluss : ContentPage
    {
        /// <summary>
        /// Filled once in LoadPage. Used by Appearing to turn stored IDs into captions and by the
        /// click handlers to build choice lists.
        /// </summary>
        List<clsFiliale> listFilialen;
        List<clsVerkaeufer> listVerkaeufer;
        List<clsKasse> listKassen;

        public frmKassenabschluss()
        {
            InitializeComponent();
            LoadPage();
        }

        private void LoadPage()
        {
            try
            {
                //alle Einträge aus der Mehrfach- und Einfachauswahl löschen
                frmEinfachauswahl.dicSchluessel.Clear();
                // The stores are static and outlive this page instance, so choices left from an
                // earlier visit are cleared before the fresh defaults are added.
                frmMehrfachauswahl.listSchluessel.Clear();

                // Blocks the constructor on .Result until the web service answers. Tables 0, 1 and
                // 2 are then read as branches, sellers and registers, in that order.
                DataSet ds = Task.Run(() => clsWebServiceControl.GetInitialdaten(true,
                                                                                 true,
                                                                                 false,
                                                                                 true)).Result;

                //Filialen einlesen
                listFilialen = new List<clsFiliale>();
                //Verkaeufer einlesen
                listVerkaeufer = new List<clsVerkaeufer>();
                //Kassen einlesen
                listKassen = new List<clsKasse>();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    listFilialen.Add(clsFiliale.ConvertToData(dr));
                    // Every loaded branch starts out selected. So on first appearance the branch
                    // count equals listFilialen.Count and the button shows "Alle".
                    frmMehrfachauswahl.listSchluessel.Add(new Tuple<clsEnum.MehrfachauswahlTyp, int>(clsEnum.MehrfachauswahlTyp.Filiale,
                                                                                                     clsConvert.ToInt32(dr["OrgaID"])));
                }

                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    listVerkaeufer.Add(clsVerkaeufer.ConvertToData(dr));
                }

                foreach (DataRow dr in ds.Tables[2].Rows)
                {
                    listKassen.Add(clsKasse.ConvertToData(dr));
                }
            }
            catch (Exception ex)
            {
                // If the initial data cannot be loaded, the page closes itself, because the
                // lookups in Appearing rely on these lists. While it is constructed it is not
                // pushed yet, so it closes as soon as it appears.
                clsUtil.DoExceptionHandling(ex, this);
                Appearing += (s, e) => Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Runs on every appearance, including the return from a selection page, so the captions
        /// always reflect the current contents of the shared stores.
        /// </summary>
        private void frmKassenabschluss_Appearing(object sender,
                                                  EventArgs e)
        {
            try
            {
                //falls alle oder keine Filialen ausgewählt wurden den Text auf "Alle" setzen
                int anzahlFiliale = frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).Count();
                // For example, with 5 branches loaded: 0 or 5 selected tuples give "Alle", 2 give
                // "Mehrfachauswahl", and exactly 1 shows that branch's own name.
                if (anzahlFiliale == 0 || anzahlFiliale == listFilialen.Count)
                {
                    cmdFilialen.Text = "Alle";
                }
                else if (anzahlFiliale > 1)
                {
                    cmdFilialen.Text = "Mehrfachauswahl";
                }
                else
                {
                    int FilialID = frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).First().Item2;
                    // First throws when no loaded branch has the stored ID. The catch below then
                    // handles it instead of setting a caption.
                    cmdFilialen.Text = listFilialen.Where(f => f.FilialID == FilialID).First().ToString();
                }

                //Verkäufer
                if (frmEinfachauswahl.dicSchluessel.ContainsKey(clsEnum.EinfachauswahlTyp.Verkaeufer) && frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Verkaeufer] != "0")
                {
                    cmdVerkaeufer.Text = listVerkaeufer.Where(v => v.PersNrInt == Convert.ToInt32(frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Verkaeufer]))
                                                       .First().ToString();
                }
                else
                {
                    cmdVerkaeufer.Text = "Alle";
                }

                //Kassen
                if (frmEinfachauswahl.dicSchluessel.ContainsKey(clsEnum.EinfachauswahlTyp.Kasse) && frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Kasse] != "0")
                {
                    cmdKassen.Text = listKassen.Where(k => k.KasseID == Convert.ToInt32(frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Kasse]))
                                               .First().ToString();
                }
                else
                {
                    cmdKassen.Text = "Alle";
                }
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
        }

        /// <summary>
        /// Shared by the seller and register buttons. Each list starts with "Alle"/"0", so the user
        /// can always clear the filter.
        /// </summary>
        private async void Einfachauswahl_Clicked(object sender,
                                                  EventArgs e)
        {
            try
            {
                // Disabling the page blocks a second tap from pushing another selection page while
                // this one is awaited. The finally block enables it again even after an exception.
                IsEnabled = false;

                //Einfachauswahl Typ prüfen und entsprechende Seite aufrufen
                List<string[]> listAuswahl = new List<string[]>() { new[] { "Alle", "0" } };
                // Any sender other than cmdVerkaeufer is treated as the register button.
                clsEnum.EinfachauswahlTyp auswahlTyp = sender == cmdVerkaeufer ? clsEnum.EinfachauswahlTyp.Verkaeufer : clsEnum.EinfachauswahlTyp.Kasse;
                if (sender == cmdVerkaeufer)
                {
                    foreach (clsVerkaeufer v in listVerkaeufer)
                    {
                        listAuswahl.Add(new[] { v.ToString(), v.PersNrInt.ToString() });
                    }
                }
                else if (sender == cmdKassen)
                {
                    //nur die Kassen der ausgewählten Filiale aufnehmen; aber nur wenn nur eine Filiale ausgewählt ist
                    if (frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).Count() == 1)
                    {
                        int FilialID = frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).First().Item2;
                        foreach (clsKasse k in listKassen)
                        {
                            if (k.FilialID == FilialID)
                            {
                                listAuswahl.Add(new[] { k.ToString(), k.KasseID.ToString() });
                            }
                        }
                    }
                }

                await Navigation.PushAsync(new frmEinfachauswahl(auswahlTyp,
                                                                 listAuswahl));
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

        /// <summary>
        /// Builds one entry per loaded branch with its caption, ID and a preselected flag. The
        /// branch selection page opens with the current choice already checked.
        /// </summary>
        private async void Mehrfachauswahl_Clicked(object sender,
                                                   EventArgs e)
        {
            try
            {
                IsEnabled = false;

                List<Tuple<string, int, bool>> listAuswahl = new List<Tuple<string, int, bool>>();
                // No branch tuple in the store counts the same as all selected, so every entry is
                // preselected.
                bool allesLeer = frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale) == null;
                foreach (clsFiliale Filiale in listFilialen)
                {
                    // Otherwise a branch is preselected only when a tuple with its ID is stored.
                    bool isAuswahl = allesLeer || frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale && t.Item2 == Filiale.FilialID) != null;

                    listAuswahl.Add(new Tuple<string, int, bool>(Filiale.ToString(),
                                                                 Filiale.FilialID,
                                                                 isAuswahl));
                }

                await Navigation.PushAsync(new frmMehrfachauswahl(clsEnum.MehrfachauswahlTyp.Filiale,
                                                                  listAuswahl));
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

        /// <summary>
        /// Keeps the closing-number fields digits only. An invalid edit is undone by restoring the
        /// previous text, e.g. typing "12a" puts back "12".
        /// </summary>
        private void Nummer_TextChanged(object sender,
                                        TextChangedEventArgs e)
        {
            try
            {
                //nur Zahlen
                if (!String.IsNullOrEmpty(e.NewTextValue))
                {
                    if (!Regex.Match(e.NewTextValue, "^[1234567890]*$").Success)
                    {
                        ((Entry)sender).Text = e.OldTextValue;
                    }
                }
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
        }

        private async void cmdAuswerten_Clicked(object sender,
                                                EventArgs e)
        {
            try
            {
                IsEnabled = false;

                DateTime DatumVon = dpDatumVon.Date;
                DateTime DatumBis = dpDatumBis.Date;
                // These values mean no filter unless the checks below fill them: null for all
                // branches, 0 for any register or seller.
                int[] FilialIDs = null;
                int Kassennummer = 0;
                int PersNrInt = 0;
                int ABSIDVon = clsConvert.ToInt32(txtNummerVon.Text);
                int ABSIDBis = clsConvert.ToInt32(txtNummerBis.Text);

                //prüfen ob das Datum einen zulässigen Zeitraum beschreibt
                var checkMessage = clsUtil.CheckDate(DatumVon,
                                                     DatumBis);
                // A non-empty message from CheckDate means the range is not allowed. The user is
                // told, focus moves to the start date and nothing is queried.
                if (checkMessage != String.Empty)
                {
                    await DisplayAlert("Datum auswählen",
                                       checkMessage,
                                       "OK");
                    dpDatumVon.Focus();
                    return;
                }

                //prüfen, ob nicht die Differenz zwischen ABSIDvon und ABSIDbis negativ ist
                if (ABSIDVon > ABSIDBis && ABSIDBis > 0)
                {
                    await DisplayAlert("Abschlussnummer auswählen",
                                       "Die Differenz zwischen den beiden Abschlussnummern ist negativ.",
                                       "OK");
                    txtNummerVon.Focus();
                    return;
                }

                //Filiale
                if (cmdFilialen.Text != "Alle")
                {
                    List<int> listFilialIDs = new List<int>();
                    foreach (Tuple<clsEnum.MehrfachauswahlTyp, int> items in frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale))
                    {
                        listFilialIDs.Add(items.Item2);
                    }
                    FilialIDs = listFilialIDs.ToArray();
                }

                //PersNr
                if (cmdVerkaeufer.Text != "Alle")
                {
                    // The caption is not "Alle" only when Appearing found a stored non-"0" value,
                    // so the key is present here.
                    PersNrInt = clsConvert.ToInt32(frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Verkaeufer]);
                }

                //Kasse
                if (cmdKassen.Text != "Alle")
                {
                    Kassennummer = clsConvert.ToInt32(frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Kasse]);
                }

                txtShadow.Text = "Auswertung durchführen...";
                // Shows the busy overlay. The finally block hides it on every exit path, including
                // the early returns above.
                aiShadow.IsRunning = gridShadow.IsVisible = true;

                //Webserviceaufruf
                List<clsKassenabschluss> listAbschluesse = new List<clsKassenabschluss>();
                // The web call and the row conversion run on a background thread. The UI only
                // continues to the result page after the list is complete.
                await Task.Run(() =>
                {
                    using (DataTable dataAbschluesse = clsWebServiceControl.GetKassenabschluesse(DatumVon,
                                                                                                 DatumBis,
                                                                                                 FilialIDs,
                                                                                                 Kassennummer,
                                                                                                 PersNrInt,
                                                                                                 ABSIDVon,
                                                                                                 ABSIDBis))
                    {
                        // A null table leaves the list empty, and the result page is still pushed
                        // with no entries.
                        if (dataAbschluesse != null)
                        {
                            foreach (DataRow Row in dataAbschluesse.Rows)
                            {
                                listAbschluesse.Add(clsKassenabschluss.ConvertToAbschluss(Row));
                            }
                        }
                    }                    
                });

                await Navigation.PushAsync(new frmKassenabschlussShow(listAbschluesse));
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
            finally
            {
                IsEnabled = true;
                // The returns after the alerts also pass through here, so the page is re-enabled
                // even when no query was made.
                aiShadow.IsRunning = gridShadow.IsVisible = false;
            }
        }
    }
}
