/*
 * Loads branches, sellers and registers from a web service while the page is being built, and
 * stores the filter choices in the static selection collections of frmEinfachauswahl and
 * frmMehrfachauswahl, which this page and the selection pages share. At the start, every branch is
 * marked as selected and any earlier single selections are cleared. Each time the page appears,
 * the filter buttons are relabelled from those shared collections. Tapping a filter opens a
 * selection page with the candidate entries. The evaluate button checks the dates and times, turns
 * the labels and stored keys into query parameters, fetches the results on a background thread and
 * opens the result page.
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
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class frmZeitlicheAuswertung : ContentPage
	{
		/// <summary>
		/// Branches loaded once in LoadPage. Their count decides whether the stored branch keys
		/// mean "Alle", and each ID is looked up here to show a single branch's name.
		/// </summary>
		private List<clsFiliale> listFilialen;
		/// <summary>
		/// Sellers, matched against the stored single-selection key through PersNrInt.
		/// </summary>
		private List<clsVerkaeufer> listVerkaeufer;
		/// <summary>
		/// Registers. Each one carries a FilialID, so the register choice can be limited to one
		/// selected branch.
		/// </summary>
		private List<clsKasse> listKassen;



		public frmZeitlicheAuswertung()
		{
			InitializeComponent();
			// LoadPage waits synchronously on the web service, so the constructor does not return
			// until the initial data has arrived or failed.
			LoadPage();
		}

		/// <summary>
		/// Clears both shared selection stores, then adds one key for every branch. The appearing
		/// handler therefore starts with a key count equal to listFilialen.Count. For example,
		/// three branches give three keys and the label "Alle".
		/// </summary>
		private void LoadPage()
		{
			try
			{
				// EinfachAuswahl leeren
				frmEinfachauswahl.dicSchluessel.Clear();
				// MehrfachAuswahl leeren
				frmMehrfachauswahl.listSchluessel.Clear();
				// Initialdaten laden
				DataSet DSInitialdaten = Task<DataSet>.Run(() =>
				{
					// Blocking on .Result holds the calling thread until the pool task ends. A
					// failure inside the task arrives as an exception and lands in the catch
					// below. The tables are read by position: 0 holds branches, 1 sellers and 2
					// registers. If a table is missing, the indexer throws and the same catch
					// handles it.
					return clsWebServiceControl.GetInitialdaten(true, true, false, true);
				}).Result;
				// Listen initialisieren
				listFilialen = new List<clsFiliale>();
				listVerkaeufer = new List<clsVerkaeufer>();
				listKassen = new List<clsKasse>();

				// Filialen
				foreach (DataRow dr in DSInitialdaten.Tables[0].Rows)
				{
					// Filiale hinzufügen
					listFilialen.Add(clsFiliale.ConvertToData(dr));
					// Schlüssel hinzufügen
					frmMehrfachauswahl.listSchluessel.Add(new Tuple<clsEnum.MehrfachauswahlTyp, int>(clsEnum.MehrfachauswahlTyp.Filiale, clsConvert.ToInt32(dr["OrgaID"])));
				}
				// Verkaeufer
				foreach (DataRow dr in DSInitialdaten.Tables[1].Rows)
				{
					// Verkaeufer hinzufügen
					listVerkaeufer.Add(clsVerkaeufer.ConvertToData(dr));
				}
				// Kassen
				foreach (DataRow dr in DSInitialdaten.Tables[2].Rows)
				{
					// Kasse hinzufügen
					listKassen.Add(clsKasse.ConvertToData(dr));
				}
			}
			// Fehlermeldung
			catch (Exception excep)
			{
				// Fehler behandeln
				clsUtil.DoExceptionHandling(excep, this);
				// Seite schließen, sobald sie erscheint (beim Laden ist sie noch nicht geöffnet)
				Appearing += (s, e) => Navigation.PopAsync();
			}
		}

		/// <summary>
		/// Runs again whenever the page is shown, including on return from a selection page, so the
		/// labels follow whatever those pages left in the shared stores. Branches: no key, or as
		/// many keys as branches, shows "Alle"; two or more shows "Mehrfachauswahl"; exactly one
		/// shows that branch's name. For example, five branches with two keys give
		/// "Mehrfachauswahl". A stored ID that is not in listFilialen makes First throw, and the
		/// catch handles it.
		/// </summary>
		private void frmZeitlicheAuswertung_Appearing(object sender, EventArgs e)
		{
			// Fehlerbehandlung
			try
			{
				// Anzahl der Filialen aus der Mehrfachauswahl
				int AnzahlFilialen = frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).Count();
				// Alle Auswahlmöglichkeiten?
				if (AnzahlFilialen == 0 || AnzahlFilialen == listFilialen.Count)
				{
					// Alle anzeigen
					cmdFilialen.Text = "Alle";
				}
				// Mehrfachauswahl?
				else if (AnzahlFilialen > 1)
				{
					// Mehrfachauswahl anzeigen
					cmdFilialen.Text = "Mehrfachauswahl";
				}
				// Einfachauswahl
				else
				{
					// Filial-ID holen
					int FilialID = frmMehrfachauswahl.listSchluessel.First(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).Item2;
					// Name der Filiale anzeigen
					cmdFilialen.Text = listFilialen.First(f => f.FilialID == FilialID).ToString();
				}

				// Anzahl der Wochentage aus der Mehrfachauswahl
				int AnzahlWochentage = frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag).Count();
				// Alle Auswahlmöglichkeiten?
				if (AnzahlWochentage == 0 || AnzahlWochentage == 7)
				{
					// Alle anzeigen
					cmdWochentage.Text = "Alle";
				}
				// Mehrfachauswahl?
				else if (AnzahlWochentage > 1)
				{
					// Mehrfachauswahl anzeigen
					cmdWochentage.Text = "Mehrfachauswahl";
				}
				// Einfachauswahl
				else
				{
					// bestimmten Wochentag holen
					int Wochentag = frmMehrfachauswahl.listSchluessel.First(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag).Item2;
					// Bezeichnung des Wochentag anzeigen
					cmdWochentage.Text = ((clsEnum.Wochentag)Wochentag).ToString();
				}

				// Verkaeufer
				if (frmEinfachauswahl.dicSchluessel.ContainsKey(clsEnum.EinfachauswahlTyp.Verkaeufer) && frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Verkaeufer] != "0")
				{
					// "0" is the key of the "Alle" entry added in Einfachauswahl_Clicked, so it is
					// excluded above. A stored key that matches no seller makes First throw.
					cmdVerkaeufer.Text = listVerkaeufer.First(v => v.PersNrInt == Convert.ToInt32(frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Verkaeufer])).ToString();
				}
				else
				{
					cmdVerkaeufer.Text = "Alle";
				}

				// Kasse
				if (frmEinfachauswahl.dicSchluessel.ContainsKey(clsEnum.EinfachauswahlTyp.Kasse) && frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Kasse] != "0")
				{
					// Same lookup for registers, through KasseID. It throws when the chosen
					// register is not in listKassen.
					cmdKassen.Text = listKassen.First(k => k.KasseID == Convert.ToInt32(frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Kasse])).ToString();
				}
				else
				{
					cmdKassen.Text = "Alle";
				}
			}
			// Fehlermeldung
			catch (Exception excep)
			{
				// Fehler behandeln
				clsUtil.DoExceptionHandling(excep, this);
			}
		}

		/// <summary>
		/// Builds [display text, key] pairs for the single-selection page. Any sender other than
		/// cmdVerkaeufer is treated as a register choice. Registers are offered only when exactly
		/// one branch is stored. For example, with only branch 4 selected, just the registers with
		/// FilialID 4 follow "Alle". With none or several branches stored, the list holds only
		/// "Alle".
		/// </summary>
		private async void Einfachauswahl_Clicked(object sender, EventArgs e)
		{
			// Disabling the whole page blocks repeated taps. The finally block re-enables it once
			// the push has finished, not when the pushed page closes.
			try
			{
				// Button sperren
				this.IsEnabled = false;

				// List mit Typ und Schlüssel definieren
				List<string[]> listSchluessel = new List<string[]>();
				// The first entry always means "no filter". Its key "0" is what the appearing
				// handler checks for.
				listSchluessel.Add(new string[] { "Alle", "0" });
				// Auswahl-Typ
				clsEnum.EinfachauswahlTyp AuswahlTyp = (sender == cmdVerkaeufer) ? clsEnum.EinfachauswahlTyp.Verkaeufer : clsEnum.EinfachauswahlTyp.Kasse;
				// Verkaeufer
				if (sender == cmdVerkaeufer)
				{
					// Keys are stored as strings and parsed back to int when the label and the
					// query parameters are built.
					foreach (clsVerkaeufer Verkaeufer in listVerkaeufer)
					{
						// Schlüssel hinzufügen
						listSchluessel.Add(new string[] { Verkaeufer.ToString(), Verkaeufer.PersNrInt.ToString() });
					}
				}
				// Kasse
				else if (sender == cmdKassen)
				{
					// Anzahl der Filiale aus der Mehrfachauswahl
					int AnzahlFiliale = frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).Count();
					// Einfachauswahl
					if (AnzahlFiliale == 1)
					{
						// Filial-ID holen
						int FilialID = frmMehrfachauswahl.listSchluessel.First(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale).Item2;
						// Passende Kassen holen
						foreach (clsKasse Kasse in listKassen)
						{
							// Kasse auswählen?
							if (Kasse.FilialID == FilialID)
							{
								// Schlüssel hinzufügen
								listSchluessel.Add(new string[] { Kasse.ToString(), Kasse.KasseID.ToString() });
							}
						}
					}
				}
				// Einfachauswahl aufrufen
				await this.Navigation.PushAsync(new frmEinfachauswahl(AuswahlTyp, listSchluessel));
			}
			// Fehlermeldung
			catch (Exception excep)
			{
				// Fehler behandeln
				clsUtil.DoExceptionHandling(excep, this);
			}
			// Noch oder wieder durchführen
			finally
			{
				// Button freigeben
				this.IsEnabled = true;
			}
		}

		/// <summary>
		/// Builds (text, id, preselected) tuples for the multi-selection page. Any sender other
		/// than cmdFilialen is treated as the weekday choice. When no key of the chosen type is
		/// stored, every entry starts preselected. Otherwise an entry is preselected only when its
		/// id is stored.
		/// </summary>
		private async void Mehrfachauswahl_Clicked(object sender, EventArgs e)
		{
			try
			{
				// Button sperren
				this.IsEnabled = false;

				// List mit Typ und Schlüssel definieren
				List<Tuple<string, int, bool>> listSchluessel = new List<Tuple<string, int, bool>>();
				// Auswahl-Typ
				clsEnum.MehrfachauswahlTyp AuswahlTyp = (sender == cmdFilialen) ? clsEnum.MehrfachauswahlTyp.Filiale : clsEnum.MehrfachauswahlTyp.Wochentag;
				// Aktueller Wert vorhanden (Alle)?
				bool AlleVorhanden = frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == AuswahlTyp) == null;

				// Filialen
				if (sender == cmdFilialen)
				{
					// Filialen holen
					foreach (clsFiliale Filiale in listFilialen)
					{
						// Aktueller Wert vorhanden?
						bool ValueAvailable = AlleVorhanden || frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale && t.Item2 == Filiale.FilialID) != null;
						// Schlüssel wird hinzugefügt
						listSchluessel.Add(new Tuple<string, int, bool>(Filiale.ToString(), Filiale.FilialID, ValueAvailable));
					}
				}
				// Wochentage
				else if (sender == cmdWochentage)
				{
					// Aktueller Wert vorhanden?
					bool ValueAvailableMonday = AlleVorhanden || frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Montag) != null;
					// Each weekday gets the same test. Its id is the int value of the
					// clsEnum.Wochentag member, which the appearing handler casts back to get the
					// label.
					bool ValueAvailableTuesday = AlleVorhanden || frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Dienstag) != null;
					bool ValueAvailableWednesday = AlleVorhanden || frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Mittwoch) != null;
					bool ValueAvailableThursday = AlleVorhanden || frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Donnerstag) != null;
					bool ValueAvailableFriday = AlleVorhanden || frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Freitag) != null;
					bool ValueAvailableSaturday = AlleVorhanden || frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Samstag) != null;
					bool ValueAvailableSunday = AlleVorhanden || frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Sonntag) != null;
					// Auswahlelemente speichern
					listSchluessel.Add(new Tuple<string, int, bool>(clsEnum.Wochentag.Montag.ToString(), (int)clsEnum.Wochentag.Montag, ValueAvailableMonday));
					// Entries are added in a fixed Monday-to-Sunday order, whatever order the keys
					// were stored in.
					listSchluessel.Add(new Tuple<string, int, bool>(clsEnum.Wochentag.Dienstag.ToString(), (int)clsEnum.Wochentag.Dienstag, ValueAvailableTuesday));
					listSchluessel.Add(new Tuple<string, int, bool>(clsEnum.Wochentag.Mittwoch.ToString(), (int)clsEnum.Wochentag.Mittwoch, ValueAvailableWednesday));
					listSchluessel.Add(new Tuple<string, int, bool>(clsEnum.Wochentag.Donnerstag.ToString(), (int)clsEnum.Wochentag.Donnerstag, ValueAvailableThursday));
					listSchluessel.Add(new Tuple<string, int, bool>(clsEnum.Wochentag.Freitag.ToString(), (int)clsEnum.Wochentag.Freitag, ValueAvailableFriday));
					listSchluessel.Add(new Tuple<string, int, bool>(clsEnum.Wochentag.Samstag.ToString(), (int)clsEnum.Wochentag.Samstag, ValueAvailableSaturday));
					listSchluessel.Add(new Tuple<string, int, bool>(clsEnum.Wochentag.Sonntag.ToString(), (int)clsEnum.Wochentag.Sonntag, ValueAvailableSunday));
				}
				// Mehrfachauswahl aufrufen
				await this.Navigation.PushAsync(new frmMehrfachauswahl(AuswahlTyp, listSchluessel));
			}
			// Fehlermeldung
			catch (Exception excep)
			{
				// Fehler behandeln
				clsUtil.DoExceptionHandling(excep, this);
			}
			// Noch oder wieder durchführen
			finally
			{
				// Button freigeben
				this.IsEnabled = true;
			}
		}

		/// <summary>
		/// The outer try/finally restores the page even after an early return or a handled error.
		/// The inner catch passes failures to the common error handling.
		/// </summary>
		private async void cmdAuswerten_Clicked(object sender, EventArgs e)
		{
			try
			{
				// Fehlerbehandlung
				try
				{
					// Button sperren
					this.IsEnabled = false;

					// Daten holen
					DateTime DatumVon = this.dpDatumVon.Date;
					// Only the date parts are compared by CheckDate. The time parts are added to
					// each date just below.
					DateTime DatumBis = this.dpDatumBis.Date;
					// For example, a start date with a picked time of 08:30 gives that date at
					// 08:30. Only TimeOfDay is compared later, and both full values go to the web
					// service.
					DateTime UhrzeitVon = new DateTime((this.dpDatumVon.Date + this.tpUhrzeitVon.Time).Ticks);
					DateTime UhrzeitBis = new DateTime((this.dpDatumBis.Date + this.tpUhrzeitBis.Time).Ticks);
					// These defaults mean "no filter" and are sent unchanged while the matching
					// button reads "Alle": null branch IDs, all seven weekdays true, and register
					// and seller 0.
					int[] FilialIDs = null;
					bool[] Wochentage = new bool[] { true, true, true, true, true, true, true };
					int Kassennummer = 0;
					int PersNrInt = 0;

					// Datumsauswahl prüfen
					string MessageDatum = clsUtil.CheckDate(DatumVon, DatumBis);
					// Datum wurde nicht richtig ausgewählt
					if (MessageDatum != string.Empty)
					{
						// Meldung rausgeben
						await this.DisplayAlert("Datum auswählen", MessageDatum, "OK");
						// Datum markieren
						dpDatumVon.Focus();
						// Returning here still runs the outer finally, which re-enables the page.
						return;
					}
					// Uhrzeitauswahl prüfen
					if (DatumVon == DatumBis && UhrzeitVon.TimeOfDay > UhrzeitBis.TimeOfDay)
					{
						// Meldung rausgeben
						await this.DisplayAlert("Uhrzeit auswählen", "Der Zeitraum zwischen den beiden Uhrzeiten ist negativ.", "OK");
						// UhrzeitMarkieren
						tpUhrzeitVon.Focus();
						// The time check applies only when both dates are equal. On a single day,
						// 14:00 to 09:00 is rejected, while the same times across two different
						// dates pass.
						return;
					}

					// Filiale auswählen?
					if (cmdFilialen.Text != "Alle")
					{
						// Filialen holen
						List<int> listSchluessel = new List<int>();
						// Reached only for one or several branches. When all branches are stored,
						// the label is "Alle" and FilialIDs stays null.
						foreach (Tuple<clsEnum.MehrfachauswahlTyp, int> Schluessel in frmMehrfachauswahl.listSchluessel.Where(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Filiale))
						{
							// Schlüssel hinzufügen
							listSchluessel.Add(Schluessel.Item2);
						}
						// Filialen holen
						FilialIDs = listSchluessel.ToArray();
					}
					// Wochentage auswählen?
					if (cmdWochentage.Text != "Alle")
					{
						// Wochentage holen
						Wochentage[0] = frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Montag) != null;
						// Index 0 is Monday and index 6 is Sunday, matching the order the web
						// service receives.
						Wochentage[1] = frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Dienstag) != null;
						Wochentage[2] = frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Mittwoch) != null;
						Wochentage[3] = frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Donnerstag) != null;
						Wochentage[4] = frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Freitag) != null;
						Wochentage[5] = frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Samstag) != null;
						Wochentage[6] = frmMehrfachauswahl.listSchluessel.FirstOrDefault(t => t.Item1 == clsEnum.MehrfachauswahlTyp.Wochentag && t.Item2 == (int)clsEnum.Wochentag.Sonntag) != null;
					}
					// Verkaeufer auswählen?
					if (cmdVerkaeufer.Text != "Alle")
					{
						// PersNr Holen
						PersNrInt = clsConvert.ToInt32(frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Verkaeufer]);
					}
					// Kasse auswählen?
					if (cmdKassen.Text != "Alle")
					{
						// Kasse holen
						Kassennummer = clsConvert.ToInt32(frmEinfachauswahl.dicSchluessel[clsEnum.EinfachauswahlTyp.Kasse]);
					}

					// Shadow Bescheid geben, dass die Auswertung läuft
					this.txtShadow.Text = "Auswertung durchführen...";
					// Shows the overlay with its spinner for the duration of the request. The
					// finally block hides it again.
					this.aiShadow.IsRunning = this.gridShadow.IsVisible = true;
					// Initialisierung
					double Gesamtumsatz = 0;
					// Both totals and the result list are filled inside the background lambda and
					// read after the await. Tables with an even index add result rows; tables with
					// an odd index supply one totals row. Later totals overwrite earlier ones:
					// with four tables, rows come from tables 0 and 2, and the totals from table
					// 3. An empty odd table makes Rows[0] throw, and the inner catch handles it.
					int Kundenanzahl = 0;
					// Zeitliche Auswertungen initialisieren
					List<clsZeitlicheAuswertung> listZeitlicheAuswertung = new List<clsZeitlicheAuswertung>();
					// Thread starten
					await Task.Run(() =>
					{
						// Zeitliche Auswertungen holen
						using (DataSet DSZeitlicheAuswertungen = clsWebServiceControl.GetZeitlicheAuswertung(DatumVon, DatumBis, FilialIDs, Kassennummer, PersNrInt, true, UhrzeitVon, UhrzeitBis, true, Wochentage))
						{
							// Tabellen durchlaufen
							for (int i = 0; i < DSZeitlicheAuswertungen.Tables.Count; i++)
							{
								// Tabelle holen
								using (DataTable DTZeitlicheAuswertungen = DSZeitlicheAuswertungen.Tables[i])
								{
									// Geraden sind die Zeitlichen Auswertungen
									if (i % 2 == 0)
									{
										// Datensätze durchlaufen
										foreach (DataRow DRZeitlicheAuswertungen in DTZeitlicheAuswertungen.Rows)
										{
											// Zeitliche Auswertungen hinzufügen
											listZeitlicheAuswertung.Add(clsZeitlicheAuswertung.ConvertToZeitlicheAuswertung(DRZeitlicheAuswertungen));
										}
									}
									// Ungeraden ist der Gesamtumsatz und die Kundenanzahl
									else
									{
										// Gesamtumsatz
										Gesamtumsatz = clsConvert.ToDouble(DTZeitlicheAuswertungen.Rows[0]["Gesamtumsatz"]);
										// Kundenanzahl
										Kundenanzahl = clsConvert.ToInt32(DTZeitlicheAuswertungen.Rows[0]["Kundenanzahl"]);
									}
								}
							}
						}
					});
					// Seite aufrufen
					await this.Navigation.PushAsync(new frmZeitlicheAuswertungShow(listZeitlicheAuswertung, Gesamtumsatz, Kundenanzahl));
				}
				// Fehlermeldung
				catch (Exception excep)
				{
					// Fehler behandeln
					clsUtil.DoExceptionHandling(excep, this);
				}
			}
			// Noch oder wieder durchführen
			finally
			{
				// Button freigeben
				this.IsEnabled = true;
				// Shadow Bescheid geben, dass die Auswertung beendet ist
				this.aiShadow.IsRunning = this.gridShadow.IsVisible = false;
			}
		}
	}
}
