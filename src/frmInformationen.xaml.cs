/*
 * Shows the app version and offers three buttons: one opens the phone dialer for the hotline, and
 * two pass web addresses to the system launcher. Each handler sends any exception to
 * clsUtil.DoExceptionHandling together with this page.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelriRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmInformationen : ContentPage
    {
        public frmInformationen()
        {
            InitializeComponent();
            
            // The version text comes through the dependency service from a platform implementation
            // of IAppVersion, so each platform must register one.
            txtVersion.Text = "Version " + DependencyService.Get<IAppVersion>().Version;
        }

        private void cmdKundenhotline_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The dialer opens with the number filled in, and the user still starts the call.
                PhoneDialer.Open("012345678900");
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
        }

        private void cmdDatenschutz_Clicked(object sender, EventArgs e)
        {
            try
            {
                Launcher.OpenAsync("https://www.shop.example/datenschutzerklaerung.html");
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
        }

        private void cmdHomepage_Clicked(object sender, EventArgs e)
        {
            try
            {
                Launcher.OpenAsync("http://www.shop.example");
            }
            catch (Exception ex)
            {
                clsUtil.DoExceptionHandling(ex, this);
            }
        }
    }
}
