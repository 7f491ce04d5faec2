using Xamarin.Forms;
using System.Globalization;
using WelriRa;


namespace WelriRa
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            // The NavigationPage lets later pages be pushed and picks up the bar colour from
            // App.xaml.
            MainPage = new NavigationPage(new frmLogin());

            // German number and date formatting for threads without their own culture.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
