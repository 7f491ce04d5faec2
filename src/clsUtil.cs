/*
 * Holds app-wide state and helpers: a server address, a flag telling whether the app version
 * differs from the server's, a date-range check, a digits-only test, and a routine that turns an
 * exception into a German alert on the given page. The web-service layer sets the flag and the
 * alert routine reads it. After an authentication failure the alert routine sends the user back to
 * the login page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelriRa
{
  class clsUtil
  {
    internal static string Serveradresse = string.Empty;

    internal static bool IsVeraltet = false;

    /// <summary>
    /// Returns an empty string when the range is acceptable and a German message otherwise; the
    /// year test runs first, so a reversed range with a year before 1800 reports the year.
    /// </summary>
    internal static string CheckDate(DateTime pDateVon, DateTime pDateBis)
    {
      try
      {
        // a date predates 1800
        if (pDateVon.Year < 1800 || pDateBis.Year < 1800)
          return "Ein Datum vor dem Jahr 1800 ist nicht gültig.";

        // time period is negative
        if (pDateVon > pDateBis)
          return "Der Zeitraum zwischen den beiden Datumsangaben ist negativ.";

        // there seem to be no problems ;-)
        return String.Empty;
      }
      catch (Exception)
      {
        throw;
      }
    }

    internal static bool IsNumeric(string pText)
    {
      try
      {
        // \d* alone would match an empty string, hence the IsNullOrEmpty test; signs, separators
        // and spaces make "-5" or "1 000" count as non-numeric.
        return !string.IsNullOrEmpty(pText) && Regex.IsMatch(pText, @"^\d*$");
      }
      catch (Exception)
      {
        throw;
      }
    }

    internal static async void DoExceptionHandling(Exception pFehler, Xamarin.Forms.ContentPage pMaske)
    {
      try
      {
        string fehlerText = pFehler.Message;

        // Detected by that word anywhere in the message, ignoring case; such an error replaces the
        // server text entirely.
        bool IsNichtAngemeldet = fehlerText.ToLower().Contains("authentifiziert");

        if (IsNichtAngemeldet)
        {
          fehlerText = "Sie konnten am Server nicht authentifiziert werden. Bitte melden Sie sich erneut an.";
            }
        else if (fehlerText.ToUpper().StartsWith("ERROR"))
        {
          // Cuts the five-character ERROR prefix that server error replies carry into the
          // exception message, so only the reason after it is shown.
          fehlerText = fehlerText.Remove(0, 5);
            }

        fehlerText = "In der WelriRa ist folgendes Problem aufgetreten:" + Environment.NewLine + fehlerText;

        // The update hint is added when the version check at sign-in, or any later server call the server does not know, flagged a version mismatch.
        if (IsVeraltet)
        {
          fehlerText = fehlerText + Environment.NewLine + Environment.NewLine
              + "Um eine funktionierende Verbindung zum CALLAREL-Server zu gewährleisten und um Probleme durch Versionsunterschiede zu vermeiden, prüfen Sie bitte vorab die Aktualität Ihrer WelriRa im Google Play Store." + Environment.NewLine
              + Environment.NewLine + "Sollten weiterhin Probleme auftreten, setzen Sie sich bitte mit der TELVILIX-Hotline in Verbindung.";
            }

        await pMaske.DisplayAlert("Fehler", fehlerText, "OK");

        // Runs only after the user closes the alert, since the await completes then; replacing
        // MainPage discards the current navigation stack.
        if (IsNichtAngemeldet)
        {
          Xamarin.Forms.Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new frmLogin());
            }
      }
      catch (Exception)
      {
            }
    }
  }
}
