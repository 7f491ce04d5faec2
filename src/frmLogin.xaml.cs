/*
 * Login page that fills its fields from SecureStorage when shown, then checks the input, stores it
 * and signs in against the web service when the login button is pressed. On success it opens the
 * start page. While the sign-in runs, an overlay with an activity indicator is shown and the page
 * is disabled. The finally block turns both back. The storing and prefilling use the same three
 * keys, so choices made at login decide what the next appearance shows.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelriRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmLogin : ContentPage
    {
        public frmLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the keys written by cmdAnmelden_Clicked. The checkbox is ticked only when a
        /// password was found, because the password is stored only when the box was checked.
        /// </summary>
        private async void frmLogin_Appearing(object sender, EventArgs e)
        {
            try
            {
                lblVersion.Text = "Version " + DependencyService.Get<IAppVersion>().Version;
                string Personalnummer = await SecureStorage.GetAsync("Telvilix_Personalnummer");
                string Passwort = await SecureStorage.GetAsync("Telvilix_Passwort");
                string Serveradresse = await SecureStorage.GetAsync("Telvilix_Serveradresse");

                if (!string.IsNullOrWhiteSpace(Personalnummer))
                {
                    txtPersonalnummer.Text = Personalnummer;
                }

                if (!string.IsNullOrWhiteSpace(Passwort))
                {
                    txtPasswort.Text = Passwort;
                    chkAnmeldeDatenSpeichern.IsChecked = true;
                }

                if (!string.IsNullOrWhiteSpace(Serveradresse))
                {
                    txtServeradresse.Text = Serveradresse;
                }                
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }            
        }

        async void cmdAnmelden_Clicked(object sender, EventArgs e)
        {
            try
            {
                int Personalnummer;

                // Checks run in the order personnel number, password, server address. The first
                // failing field gets focus, and the method returns before the overlay is shown.
                if (!clsUtil.IsNumeric(txtPersonalnummer.Text))
                {
                    await DisplayAlert("Ungültige Personalnummer", "Bitte geben Sie eine gültige Personalnummer ein.", "OK");
                    txtPersonalnummer.Focus();
                    txtPersonalnummer.CursorPosition = 0;
                    // Selects the whole entry text so it can be overwritten; ?? 0 covers a null
                    // Text.
                    txtPersonalnummer.SelectionLength = txtPersonalnummer.Text?.Length ?? 0;
                    return;
                }

                // The password check uses IsNullOrEmpty, so a whitespace-only password passes,
                // while the server address check rejects whitespace.
                if (string.IsNullOrEmpty(txtPasswort.Text))
                {
                    await DisplayAlert("Passwort leer", "Das Passwort darf nicht leer sein", "OK");
                    txtPasswort.Focus();
                    return;
                }

                if (string.IsNullOrWhiteSpace(txtServeradresse.Text))
                {
                    await DisplayAlert("Serveradresse leer", "Die Serveradresse darf nicht leer sein", "OK");
                    txtServeradresse.Focus();
                    return;
                }

                txtShadow.Text = "Am Webservice anmelden";
                aiShadow.IsRunning = gridShadow.IsVisible = true;
                IsEnabled = false;

                // If parsing fails, Personalnummer stays 0, and then nothing is written to
                // SecureStorage.
                int.TryParse(txtPersonalnummer.Text, out Personalnummer);
                string Passwort = txtPasswort.Text;
                string Serveradresse = txtServeradresse.Text.Trim();

                if (Personalnummer != 0)
                {
                    // Clears every stored entry first, so logging in with the box unticked drops
                    // credentials saved earlier. The server address is written either way.
                    SecureStorage.RemoveAll();

                    if (chkAnmeldeDatenSpeichern.IsChecked)
                    {
                        //Personalnummer speichert.
                        await SecureStorage.SetAsync("Telvilix_Personalnummer", Personalnummer.ToString());
                        //Passwort speichert.
                        await SecureStorage.SetAsync("Telvilix_Passwort", Passwort);
                    }

                    //Serveradresse speichert.
                    await SecureStorage.SetAsync("Telvilix_Serveradresse", Serveradresse);
                }

                string Ergebnis = string.Empty;

                // The web service calls run off the UI thread; Ergebnis is set inside the lambda
                // and read after the await.
                await Task.Run(() =>
                {
                    clsWebServiceControl.InitializeControl(Serveradresse);
                    clsWebServiceControl.GetAndroidAppVersion();
                    Ergebnis = clsWebServiceControl.Anmelden(Personalnummer, Passwort);
                });

                // Only the exact text "Anmeldung erfolgreich" counts as success; any other
                // returned text is shown as the error message.
                if (!Ergebnis.Equals("Anmeldung erfolgreich"))
                {
                    await DisplayAlert("Anmeldung fehlgeschlagen", Ergebnis, "OK");
                    txtPersonalnummer.Focus();
                    return;
                }

                await Navigation.PushAsync(new frmStart());

                //Credentials entfernen wenn Anmeldedaten nicht gespeichert werden sollen
                if (!chkAnmeldeDatenSpeichern.IsChecked)
                {
                    // Runs after the start page is pushed, so coming back shows empty fields
                    // unless saving was chosen. The server address stays.
                    txtPersonalnummer.Text = txtPasswort.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
                return;
            }
            finally
            {
                // Runs on every exit, including validation returns and exceptions, so the page
                // never stays disabled.
                IsEnabled = true;
                aiShadow.IsRunning = gridShadow.IsVisible = false;
            }
        }
    }
}
