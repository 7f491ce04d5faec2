using System;
using FormsPlatform;
using Xamarin.Forms;

namespace WelriRa.Host
{
    /// <summary>
    /// Starts the app as the platform head would, then shows the page on top after each line the
    /// user types (see clsPlattform.Bedienen); "ende" stops.
    /// </summary>
    public static class Program
    {
        public static App Starten()
        {
            clsPlattform.Init();
            DependencyService.Register<IAppVersion, clsAppVersion>();

            App app = new App();
            clsPlattform.Anzeigen(app);
            return app;
        }

        public static void Main(string[] args)
        {
            Starten();
            while (true)
            {
                clsPlattform.WarteAufRuhe();
                Console.Write(clsPlattform.Text(clsPlattform.AktuelleSeite) + "> ");
                string eingabe = Console.ReadLine();
                if (eingabe == null || eingabe.Trim() == "ende")
                    break;
                try
                {
                    if (eingabe.Trim() != string.Empty)
                        clsPlattform.Bedienen(eingabe.Trim());
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Eingabe nicht möglich: " + ex.Message);
                }
            }
        }
    }
}
