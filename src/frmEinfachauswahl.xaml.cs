/*
 * Shows a list of label and key pairs for one selection type. When an entry is tapped, the page
 * stores that entry's key in a static dictionary under the type and pops itself, so the caller
 * reads the choice from the dictionary after returning. Each type holds at most one key, the
 * latest one chosen.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace WelriRa
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class frmEinfachauswahl : ContentPage
  {
    /// <summary>
    /// Static, so a stored choice outlives the page that made it.
    /// </summary>
    public static Dictionary<clsEnum.EinfachauswahlTyp, string> dicSchluessel = new Dictionary<clsEnum.EinfachauswahlTyp, string>();

    clsEnum.EinfachauswahlTyp Auswahltyp;

    public frmEinfachauswahl(clsEnum.EinfachauswahlTyp pAuswahltyp, List<string[]> pAuswahl)
    {
      InitializeComponent();

      this.Auswahltyp = pAuswahltyp;

      List<EinfachauswahlEintrag> eintraege = new List<EinfachauswahlEintrag>();

      foreach(var e in pAuswahl)
        eintraege.Add(new EinfachauswahlEintrag(e[0], e[1]));    

      lvEinfachauswahl.ItemsSource = eintraege;
    }

    private void lvEinfachauswahl_ItemTapped(object sender, ItemTappedEventArgs e)
    {
      try
      {
        // Removing first lets Add store a new choice without throwing on an existing key for this
        // type.
        dicSchluessel.Remove(this.Auswahltyp);

        EinfachauswahlEintrag eintrag = e.Item as EinfachauswahlEintrag;

        dicSchluessel.Add(this.Auswahltyp, eintrag.Schluessel);

        this.Navigation.PopAsync();
      }
      catch (Exception ex)
      {
        clsUtil.DoExceptionHandling(ex, this);
      }
    }

    /// <summary>
    /// Gives the tapped cell a fixed highlight colour as feedback while ItemTapped handles the
    /// selection.
    /// </summary>
    private void ViewCell_Tapped(object sender, EventArgs e)
    {
      try
      {
        (sender as ViewCell).View.BackgroundColor = Color.FromHex("#004f8b");
        }
      catch (Exception ex)
      {
        clsUtil.DoExceptionHandling(ex, this);
      }
    }
  }

  public class EinfachauswahlEintrag
  {
    public string Bezeichnung { get; set; }

    public string Schluessel { get; set; }

    public EinfachauswahlEintrag(string pBezeichnung, string pSchluessel)
    {
      this.Bezeichnung = pBezeichnung;

      this.Schluessel = pSchluessel;
        }
  }
}
