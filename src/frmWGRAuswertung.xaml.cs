/*
 * Collects the filters for a product-group sales report, fetches the report from a web service and
 * opens a page that shows the result. The constructor loads branches, sellers, product groups and
 * tills into four lists and stores every branch ID in the static key list of frmMehrfachauswahl.
 * The page and the two picker pages, frmMehrfachauswahl and frmEinfachauswahl, share that list and
 * the static dictionary of frmEinfachauswahl. The Appearing handler reads them to set the button
 * texts. The Auswerten handler turns those texts and stored keys into query arguments and builds
 * one result per branch from pairs of returned tables. Loading must finish before the page
 * appears, since every handler reads the four lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelriRa
{
    /// <summary>
    /// Die ContentPage frmWGRAuswertung rendert die Oberflaeche der Warengruppenauswertung
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmWGRAuswertung : ContentPage
    {
        // Listen der verfuegbaren Filialen
        private List<clsFiliale> listFilialen;

        // Listen der verfuegbaren Verkaeufer
        private List<clsVerkaeufer> listVerkaeufer;

        // Listen der verfuegbaren Warengruppen
        private List<clsWarengruppe> listWarengruppen;

        // Listen der verfuegbaren Kassen
        private List<clsKasse> listKassen;

        public frmWGRAuswertung ()
        {
            InitializeComponent();

            // Loads the data while the page is being constructed, so the four lists are filled
            // before the Appearing handler or any button first reads them.
            this.LoadPage();
        }

        private void LoadPage()
        {
            try
            {
                // Statische List/Dictionary Objekte zuruecksetzen
                frmEinfachauswahl.dicSchluessel.Clear();
                // Clearing both static collections drops any selection left over from an earlier
                // visit. Without this, old keys would change the button texts and the query
                // filters.
                frmMehrfachauswahl.listSchluessel.Clear();

                // Task.Run(...).Result blocks the constructing thread until the service answers. A
                // service failure arrives as an exception here and goes to the catch below. The
                // loops below read table 0 as branches, 1 as sellers, 2 as product groups and 3 as
                // tills.
                DataSet dsGetInitialdaten = Task.Run(() => { return clsWebServiceControl.GetInitialdaten(true, true, true, true); }).Result;

                this.listFilialen = new List<clsFiliale>();
                this.listVerkaeufer = new List<clsVerkaeufer>();
                this.listWarengruppen = new List<clsWarengruppe>();
                this.listKassen = new List<clsKasse>();

                foreach ( DataRow dataRow in dsGetInitialdaten.Tables[0].Rows )
                {
                    this.listFilialen.Add(clsFiliale.ConvertToData(dataRow));
                    // Every branch is stored as selected, read from column "OrgaID". With 5
                    // branches the key list then holds 5 branch entries, which equals
                    // listFilialen.Count, so the first display of the branch button is "Alle". No
                    // product-group keys are stored, so that count starts at 0 and also shows
                    // "Alle".
                    frmMehrfachauswahl.listSchluessel.Add(new Tuple<clsEnum.MehrfachauswahlTyp, int>(clsEnum.MehrfachauswahlTyp.Filiale, clsConvert.ToInt32(dataRow["OrgaID"])));
                }

                foreach (DataRow dataRow in dsGetInitialdaten.Tables[1].Rows)
                {
                    this.listVerkaeufer.Add(clsVerkaeufer.ConvertToData(dataRow));
                }

                foreach (DataRow dataRow in dsGetInitialdaten.Tables[2].Rows)
                {
                    this.listWarengruppen.Add(clsWarengruppe.ConvertToData(dataRow));
                }

                foreach (DataRow dataRow in dsGetInitialdaten.Tables[3].Rows)
                {
                    this.listKassen.Add(clsKasse.ConvertToData(dataRow));
                }
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
                // On load failure the page removes itself, since every list below would be empty
                // or null. It is not pushed yet while it is constructed, so it goes as soon as it
                // appears.
                Appearing += (s, e) => Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Event der Seite, die ueberprueft, welche Eintraege in den Selects der vorherigen Seite ausgewachlt wurden
        /// </summary>
        private void frmWGRAuswertung_Appearing(object sender, EventArgs e)
        {
            try
            {
                // Anzahl Filialen
                int intFilialenAnzahl = frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).Count();
                // Example with 5 branches: 0 or 5 stored keys give "Alle", 2 keys give
                // "Mehrfachauswahl", and exactly 1 key shows that branch's name. The name is found
                // by matching the stored ID against FilialID. If no branch matches, First throws
                // and the catch handles it.
                if ( intFilialenAnzahl == 0 || intFilialenAnzahl == this.listFilialen.Count )
                {
                    this.cmdFilialen.Text = "Alle";
                }
                else if (intFilialenAnzahl > 1)
                {
                    this.cmdFilialen.Text = "Mehrfachauswahl";
                }
                else
                {
                    int FilialID = frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).First().Item2;
                    this.cmdFilialen.Text = this.listFilialen.Where(f => f.FilialID == FilialID).First().ToString();
                }

                // Anzahl Warengruppen
                int intWarengruppenAnzahl = frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Warengruppe).Count();
                // Uses the same three cases as the branches, counted against listWarengruppen. A
                // single stored WGRID is shown by its product-group name.
                if (intWarengruppenAnzahl == 0 || intWarengruppenAnzahl == this.listWarengruppen.Count)
                {
                    this.cmdWarengruppen.Text = "Alle";
                }
                else if (intWarengruppenAnzahl > 1)
                {
                    this.cmdWarengruppen.Text = "Mehrfachauswahl";
                }
                else
                {
                    int WGRID = frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Warengruppe).First().Item2;
                    this.cmdWarengruppen.Text = this.listWarengruppen.Where(w => w.WGRID == WGRID).First().ToString();
                }

                // Ausgewaehlter Verkaeufer
                if (frmEinfachauswahl.dicSchluessel.ContainsKey(clsEnum.EinfachauswahlTyp.Verkaeufer) && frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Verkaeufer] != "0")
                {
                    this.cmdVerkaeufer.Text = this.listVerkaeufer.Where(v => v.PersNrInt == Convert.ToInt32(frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Verkaeufer])).First().ToString();
                }
                else
                {
                    this.cmdVerkaeufer.Text = "Alle";
                }

                // Ausgewaehlte Kasse
                if (frmEinfachauswahl.dicSchluessel.ContainsKey(clsEnum.EinfachauswahlTyp.Kasse) && frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Kasse] != "0")
                {
                    // The stored till key is matched against KasseID in the same way. The till
                    // list offered by the picker is limited to one branch, but this lookup
                    // searches all tills.
                    this.cmdKassen.Text = this.listKassen.Where(k => k.KasseID == Convert.ToInt32(frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Kasse])).First().ToString();
                }
                else
                {
                    this.cmdKassen.Text = "Alle";
                }
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
        }

        /// <summary>
        /// Event wird beim Selektieren eines Verkaeufers/einer Kasse geworfen
        /// </summary>
        /// <param name="sender">Treigger Oberflaechenelement</param>
        /// <param name="e">Event Daten</param>
        private async void Einfachauswahl_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Disabling the page blocks double taps while the picker is being opened. The
                // finally block enables it again whether the push succeeds or fails.
                this.IsEnabled = false;

                List<string[]> listEinfachauswahlWerte = new List<string[]>();
                // The "Alle" entry with key "0" always comes first, so the user can clear a
                // filter. The Appearing handler and cmdAuswerten_Clicked treat "0" as no choice.
                listEinfachauswahlWerte.Add(new string[] { "Alle", "0" });
                // Any sender other than cmdVerkaeufer is treated as the till button.
                clsEnum.EinfachauswahlTyp einfachauswahlTyp = sender == this.cmdVerkaeufer ? clsEnum.EinfachauswahlTyp.Verkaeufer : clsEnum.EinfachauswahlTyp.Kasse;

                // Verkaeufer wurde angeklickt
                if (sender == this.cmdVerkaeufer)
                {
                    foreach (clsVerkaeufer verkaeufer in this.listVerkaeufer)
                    {
                        listEinfachauswahlWerte.Add(new string[] { verkaeufer.ToString(), verkaeufer.PersNrInt.ToString() });
                    }
                }
                // Kasse wurde angeklickt
                else if (sender == this.cmdKassen)
                {
                    // Nur eine Filiale wurde ausgewaehlt
                    if (frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).Count() == 1)
                    {
                        int FilialID = frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).First().Item2;
                        foreach (clsKasse kasse in this.listKassen)
                        {
                            if (kasse.FilialID == FilialID)
                            {
                                listEinfachauswahlWerte.Add(new string[] { kasse.ToString(), kasse.KasseID.ToString() });
                            }
                        }
                    }
                }

                await Navigation.PushAsync(new frmEinfachauswahl(einfachauswahlTyp, listEinfachauswahlWerte));
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
            finally
            {
                this.IsEnabled = true;
            }
        }

        /// <summary>
        /// Event wird beim Selektieren einer Filiale/Warengruppenr geworfen
        /// </summary>
        /// <param name="sender">Treigger Oberflaechenelement</param>
        /// <param name="e">Event Daten</param>
        private async void Mehrfachauswahl_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.IsEnabled = false;

                List<Tuple<string, int, bool>> listMehrfachauswahlWerte = new List<Tuple<string, int, bool>>();
                clsEnum.MehrfachauswahlTyp mehrfachauswahlTyp = sender == this.cmdFilialen ? clsEnum.MehrfachauswahlTyp.Filiale : clsEnum.MehrfachauswahlTyp.Warengruppe;

                // Handelt es sich um die Erstauswahl (also noch nicht in der Liste vorhanden)
                bool blnErstauswahl = frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == mehrfachauswahlTyp) == null;

                // Filiale wurde angeklickt
                if (sender == this.cmdFilialen)
                {
                    foreach (clsFiliale Filiale in this.listFilialen)
                    {
                        // Ticked on the first selection, or when the ID is already stored.
                        bool blnIsChecked = blnErstauswahl || frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale && t.Item2 == Filiale.FilialID) != null;
                        listMehrfachauswahlWerte.Add(new Tuple<string, int, bool> (Filiale.ToString(), Filiale.FilialID, blnIsChecked));
                    }
                }
                // Warengruppe wurde angeklickt
                else if (sender == this.cmdWarengruppen)
                {
                    foreach (clsWarengruppe Warengruppe in this.listWarengruppen)
                    {
                        bool blnIsChecked = blnErstauswahl || frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Warengruppe && t.Item2 == Warengruppe.WGRID) != null;
                        listMehrfachauswahlWerte.Add(new Tuple<string, int, bool>(Warengruppe.ToString(), Warengruppe.WGRID, blnIsChecked));
                    }
                }

                // The picker receives the type plus (label, ID, ticked) tuples. When this page
                // appears again, the Appearing handler reads the selection back from the static
                // key list.
                await Navigation.PushAsync(new frmMehrfachauswahl(mehrfachauswahlTyp, listMehrfachauswahlWerte));
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
            finally
            {
                this.IsEnabled = true;
            }
        }

        /// <summary>
        /// Event wird beim klicken des Buttons "Auswerten" geworfen
        /// </summary>
        /// <param name="sender">Triggernder Knopf</param>
        /// <param name="e">Ereignisdaten</param>
        private async void cmdAuswerten_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.IsEnabled = false;

                // Eingegebene Daten holen
                DateTime DatumVon = this.dpDatumVon.Date;
                DateTime DatumBis = this.dpDatumBis.Date;
                // Each filter stays null or 0 when its button shows "Alle". This holds even when
                // every branch is ticked, because the Appearing handler shows "Alle" whenever the
                // count equals the list size.
                int[] FilialIDs = null;
                int[] WGRIDs = null;
                int Kassennummer = 0;
                int PersNrInt = 0;
                bool FilialenKumuliert = this.switchFilialenKumuliert.IsToggled;

                // Datum ueberpruefen
                string Fehlermeldung = clsUtil.CheckDate(DatumVon, DatumBis);
                // A non-empty message from CheckDate stops the evaluation before the service is
                // called. The message is shown and focus returns to the start date. The finally
                // block still re-enables the page.
                if (Fehlermeldung != String.Empty)
                {
                    await this.DisplayAlert("Datum auswählen", Fehlermeldung, "OK");
                    this.dpDatumVon.Focus();
                    return;
                }

                // Filialen ueberpruefen
                if (this.cmdFilialen.Text != "Alle")
                {
                    List<int> list = new List<int>();
                    // Collects every stored branch ID in stored order. Example: keys for branches
                    // 2 and 7 give FilialIDs {2, 7}.
                    foreach (Tuple<clsEnum.MehrfachauswahlTyp, int> ListWert in frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale))
                    {
                        list.Add(ListWert.Item2);
                    }
                    FilialIDs = list.ToArray();
                }

                // Warengruppen ueberpruefen
                if (this.cmdWarengruppen.Text != "Alle")
                {
                    List<int> list = new List<int>();
                    foreach (Tuple<clsEnum.MehrfachauswahlTyp, int> ListWert in frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Warengruppe))
                    {
                        list.Add(ListWert.Item2);
                    }
                    WGRIDs = list.ToArray();
                }

                // Verkaeufer ueberpruefen
                if (this.cmdVerkaeufer.Text != "Alle")
                {
                    // The button shows a name only when the key exists and is not "0", so the
                    // dictionary lookup is only reached with a stored key.
                    PersNrInt = clsConvert.ToInt32(frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Verkaeufer]);
                }

                // Kasse ueberpruefen
                if (this.cmdKassen.Text != "Alle")
                {
                    Kassennummer = clsConvert.ToInt32(frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Kasse]);
                }

                // Shadow-Layer einblenden
                this.txtShadow.Text = "Auswertung durchführen...";
                // The chained assignment sets both values to true, which starts the spinner and
                // shows the overlay before the long call.
                this.aiShadow.IsRunning = this.gridShadow.IsVisible = true;

                // The worker thread fills this dictionary, and it is read only after the await
                // below has completed.
                Dictionary<clsWGRAuswertungFiliale, List<clsWGRAuswertungWarengruppe>> dicWGRAuswertung = new Dictionary<clsWGRAuswertungFiliale, List<clsWGRAuswertungWarengruppe>>();
                // The web call and the parsing run off the UI thread, so the overlay stays
                // responsive. The filter values are captured as locals, so the worker thread does
                // not read any controls.
                await Task.Run(() => {
                    // Daten holen
                    using (DataSet dsGetWGRAuswertung = clsWebServiceControl.GetWGRAuswertung(DatumVon, DatumBis, FilialIDs, FilialenKumuliert, WGRIDs, Kassennummer, PersNrInt))
                    {
                        clsWGRAuswertungFiliale WGRAuswertungFiliale = new clsWGRAuswertungFiliale();
                        List<clsWGRAuswertungWarengruppe> listWGRAuswertungWarengruppe = new List<clsWGRAuswertungWarengruppe>();

                        // Tables arrive in pairs. An even index holds one row per product group,
                        // and its table name is the branch label. The next odd index holds the
                        // summary for that branch. Example: 4 tables give 2 dictionary entries. A
                        // final even table with no partner is never added.
                        for (int i = 0; i < dsGetWGRAuswertung.Tables.Count; i++)
                        {
                            using (DataTable dtbl = dsGetWGRAuswertung.Tables[i])
                            {
                                if ( i % 2 == 0 )
                                {
                                    // A fresh result object and list are made for each pair, so
                                    // each dictionary entry keeps its own rows.
                                    WGRAuswertungFiliale = new clsWGRAuswertungFiliale();
                                    listWGRAuswertungWarengruppe = new List<clsWGRAuswertungWarengruppe>();
                                    WGRAuswertungFiliale.Filiale = dtbl.TableName;

                                    foreach(DataRow dataRow in dtbl.Rows)
                                    {
                                        listWGRAuswertungWarengruppe.Add(clsWGRAuswertungWarengruppe.ConvertToWGRAuswertungWarengruppe(dataRow));
                                    }
                                }
                                else
                                {
                                    // Only the first row of the summary table is read. The entry
                                    // is added to the dictionary here, so a branch counts only
                                    // once its summary table has been processed.
                                    WGRAuswertungFiliale.Kundenanzahl = clsConvert.ToInt32(dtbl.Rows[0]["Kundenanzahl"]);
                                    WGRAuswertungFiliale.UmsatzOhne = clsConvert.ToDouble(dtbl.Rows[0]["UmsatzMwst0"]);
                                    WGRAuswertungFiliale.UmsatzReduziert = clsConvert.ToDouble(dtbl.Rows[0]["UmsatzMwst9"]);
                                    WGRAuswertungFiliale.UmsatzVoll = clsConvert.ToDouble(dtbl.Rows[0]["UmsatzMwst4"]);
                                    WGRAuswertungFiliale.UmsatzGesamt = clsConvert.ToDouble(dtbl.Rows[0]["GesamtUmsatz"]);
                                    dicWGRAuswertung.Add(WGRAuswertungFiliale, listWGRAuswertungWarengruppe);
                                }
                            }
                        }
                    }
                });

                // Seite anzeigen
                if (!FilialenKumuliert)
                {
                    // With the switch off, the server answers one pair per branch; they go to a
                    // page that lists them, one entry per branch pair read above.
                    await Navigation.PushAsync(new frmWGRAuswertungFiliale(dicWGRAuswertung));
                }
                else
                {
                    // With the switch on, the server answers one pair for all chosen branches,
                    // which is shown directly. With no tables returned FirstOrDefault yields a
                    // default pair and the page receives null key and value.
                    await Navigation.PushAsync(new frmWGRAuswertungShow(dicWGRAuswertung.FirstOrDefault().Key, dicWGRAuswertung.FirstOrDefault().Value, false));
                }
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
            finally
            {
                // Shadow-Layer ausblenden
                this.IsEnabled = true;
                // Runs after success, error or the early date return. In the date case the overlay
                // was never shown, so hiding it does nothing visible.
                this.aiShadow.IsRunning = this.gridShadow.IsVisible = false;
            }
        }
    }
}
