/*
 * Start page that sends the user to the other pages and logs out. Each navigation handler locks
 * the page, shows a busy overlay with a status text, pushes a new page onto the navigation stack
 * and then restores the page. Errors are passed with this page to clsUtil.DoExceptionHandling.
 * Logout calls the web service off the UI thread and then pops this page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelriRa
{
    /// <summary>
    /// Startseite
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmStart : ContentPage
    {
        /// <summary>
        /// Initialisierung
        /// </summary>
        public frmStart()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Aufgerufen wenn cmdKassenabschluss angeklickt wird
        /// </summary>
        /// <param name="sender">cmdKassenabschluss</param>
        /// <param name="e">Ereignisargumente</param>
        private async void cmdKassenabschluss_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Disabling the page blocks further taps while the push is pending, so a quick
                // double tap cannot push the same page twice.
                IsEnabled = false;
                txtShadow.Text = "Kassenabschluss laden";
                // The chained assignment starts the spinner and shows the overlay grid in one
                // statement.
                aiShadow.IsRunning = gridShadow.IsVisible = true;
                await Navigation.PushAsync(new frmKassenabschluss());
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
            finally
            {
                // The finally block runs on both success and failure. The page is unlocked and the
                // overlay hidden, so both are back in their normal state when the user returns.
                IsEnabled = true;
                aiShadow.IsRunning = gridShadow.IsVisible = false;
            }
        }

        /// <summary>
        /// Aufgerufen wenn cmdWarengruppenAuswertung angeklickt wird
        /// </summary>
        /// <param name="sender">cmdWarengruppenAuswertung</param>
        /// <param name="e">Ereignisargumente</param>
        private async void cmdWarengruppenAuswertung_Clicked(object sender, EventArgs e)
        {
            try
            {
                IsEnabled = false;
                txtShadow.Text = "Warengruppen-Auswertung laden";
                aiShadow.IsRunning = gridShadow.IsVisible = true;
                await Navigation.PushAsync(new frmWGRAuswertung());
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
            finally
            {
                IsEnabled = true;
                aiShadow.IsRunning = gridShadow.IsVisible = false;
            }
        }

        /// <summary>
        /// Aufgerufen wenn cmdZeitlicheAuswertung angeklickt wird
        /// </summary>
        /// <param name="sender">cmdZeitlicheAuswertung</param>
        /// <param name="e">Ereignisargumente</param>
        private async void cmdZeitlicheAuswertung_Clicked(object sender, EventArgs e)
        {
            try
            {
                IsEnabled = false;
                txtShadow.Text = "Zeitliche Auswertung laden";
                aiShadow.IsRunning = gridShadow.IsVisible = true;
                await Navigation.PushAsync(new frmZeitlicheAuswertung());
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
            finally
            {
                IsEnabled = true;
                aiShadow.IsRunning = gridShadow.IsVisible = false;
            }
        }

        /// <summary>
        /// Aufgerufen wenn cmdInformationen angeklickt wird
        /// </summary>
        /// <param name="sender">cmdInformationen</param>
        /// <param name="e">Ereignisargumente</param>
        private async void cmdInformationen_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Only the page is locked here, without the overlay, unlike the other navigation
                // handlers.
                IsEnabled = false;
                await Navigation.PushAsync(new frmInformationen());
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
        /// Aufgerufen wenn cmdAbmelden angeklickt wird
        /// </summary>
        /// <param name="sender">cmdAbmelden</param>
        /// <param name="e">Ereignisargumente</param>
        private async void cmdAbmelden_Clicked(object sender, EventArgs e)
        {
            try
            {
                // This handler does not disable the page. Only the overlay signals that work is in
                // progress.
                txtShadow.Text = "Am Webservice abmelden";
                aiShadow.IsRunning = gridShadow.IsVisible = true;

                // Task.Run moves the logout call off the UI thread, so the spinner can keep
                // animating while it runs.
                await Task.Run(() => clsWebServiceControl.Abmelden());

                // This line is reached only if logout did not throw. The overlay stays visible on
                // success because this page is being removed.
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
                // The overlay is hidden only on failure, so the user stays on this page and can
                // try to log out again.
                aiShadow.IsRunning = gridShadow.IsVisible = false;
            }
        }
    }
}
