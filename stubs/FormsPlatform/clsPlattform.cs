// Stand-in for the renderer side of the Xamarin.Forms platform: instead of drawing pages it shows the
// page at the top as text on the console, answers every alert with its button, and turns typed lines
// into the touches a user would make. Like a renderer, it marks each page that comes to the top as
// platform-enabled and sends Appearing/Disappearing as pages are pushed, popped and replaced.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsPlatform
{
    public static class clsPlattform
    {
        /// <summary>
        /// Every alert shown so far, as title and message, oldest first.
        /// </summary>
        public static List<Tuple<string, string>> Meldungen = new List<Tuple<string, string>>();

        private static Application anwendung;

        private static bool IsInitialisiert;

        public static void Init()
        {
            if (IsInitialisiert)
                return;
            IsInitialisiert = true;

            Device.PlatformServices = new clsPlattformDienste();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new clsSystemRessourcen());

            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(clsPlattform), Page.AlertSignalName, (seite, meldung) =>
            {
                lock (Meldungen)
                    Meldungen.Add(Tuple.Create(meldung.Title, meldung.Message));
                Console.WriteLine("[Meldung] " + meldung.Title + Environment.NewLine + meldung.Message + Environment.NewLine + "[" + (meldung.Accept ?? meldung.Cancel) + "]");
                // Answered with its first button, as a user who reads and confirms it.
                meldung.SetResult(meldung.Accept != null);
            });
        }

        /// <summary>
        /// Shows the application's MainPage and follows it whenever the application replaces it.
        /// </summary>
        public static void Anzeigen(Application pAnwendung)
        {
            anwendung = pAnwendung;
            pAnwendung.PropertyChanging += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    pAnwendung.MainPage?.SendDisappearing();
            };
            pAnwendung.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Zeigen(pAnwendung.MainPage);
            };
            Zeigen(pAnwendung.MainPage);
        }

        private static void Zeigen(Page pSeite)
        {
            if (pSeite is NavigationPage navigation)
            {
                navigation.Pushed += (s, e) =>
                {
                    IReadOnlyList<Page> stapel = navigation.Navigation.NavigationStack;
                    if (stapel.Count > 1)
                        stapel[stapel.Count - 2].SendDisappearing();
                    Einblenden(e.Page);
                };
                navigation.Popped += (s, e) =>
                {
                    e.Page.SendDisappearing();
                    Einblenden(navigation.CurrentPage);
                };
            }
            Einblenden(pSeite);
        }

        private static void Einblenden(Page pSeite)
        {
            Page oben = pSeite is NavigationPage navigation ? navigation.CurrentPage : pSeite;
            oben.IsPlatformEnabled = true;
            pSeite.IsPlatformEnabled = true;
            pSeite.SendAppearing();
        }

        /// <summary>
        /// The page the user sees now: the top of the MainPage's navigation stack.
        /// </summary>
        public static ContentPage AktuelleSeite
        {
            get
            {
                Page seite = anwendung?.MainPage;
                return (seite is NavigationPage navigation ? navigation.CurrentPage : seite) as ContentPage;
            }
        }

        /// <summary>
        /// Waits until the page is at rest: the same page on top and no activity indicator running.
        /// </summary>
        public static void WarteAufRuhe()
        {
            DateTime ende = DateTime.Now.AddMinutes(2);
            Page vorher = null;
            int ruhig = 0;
            while (ruhig < 4 && DateTime.Now < ende)
            {
                Thread.Sleep(50);
                ContentPage seite = AktuelleSeite;
                bool beschaeftigt = seite == null || Elemente(seite).OfType<ActivityIndicator>().Any(a => a.IsRunning);
                ruhig = seite == vorher && !beschaeftigt ? ruhig + 1 : 0;
                vorher = seite;
            }
        }

        /// <summary>
        /// Every element of the page, its title view first, hidden parts left out.
        /// </summary>
        public static IEnumerable<Element> Elemente(Element pElement)
        {
            if (pElement is VisualElement sichtbar && !sichtbar.IsVisible)
                yield break;
            yield return pElement;

            IEnumerable<Element> kinder = Enumerable.Empty<Element>();
            if (pElement is Page seite && NavigationPage.GetTitleView(seite) is View titel)
                kinder = kinder.Append(titel);
            if (pElement is ContentPage inhalt && inhalt.Content != null)
                kinder = kinder.Append(inhalt.Content);
            else if (pElement is ContentView ansicht && ansicht.Content != null)
                kinder = kinder.Append(ansicht.Content);
            else if (pElement is ScrollView rolle && rolle.Content != null)
                kinder = kinder.Append(rolle.Content);
            else if (pElement is Grid raster)
                kinder = raster.Children.OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn);
            else if (pElement is Layout<View> layout)
                kinder = layout.Children;
            else if (pElement is ListView liste)
                kinder = Zellen(liste).OfType<ViewCell>().Select(z => (Element)z.View);

            foreach (Element kind in kinder)
                foreach (Element element in Elemente(kind))
                    yield return element;
        }

        /// <summary>
        /// The list's rows, each cell made from its template and bound to its item.
        /// </summary>
        public static IList<Cell> Zellen(ListView pListe)
        {
            ITemplatedItemsList<Cell> zellen = ((ITemplatedItemsView<Cell>)pListe).TemplatedItems;
            return Enumerable.Range(0, zellen.Count).Select(i => zellen[i]).ToList();
        }

        /// <summary>
        /// The page as the user reads it, one element a line.
        /// </summary>
        public static string Text(Page pSeite)
        {
            StringBuilder text = new StringBuilder("==== " + pSeite.GetType().Name + " ====" + Environment.NewLine);
            int zeile = 0;
            foreach (Element element in Elemente(pSeite))
            {
                string name = string.IsNullOrEmpty(element.StyleId) ? "" : element.StyleId + ": ";
                if (element.Parent is ViewCell)
                    text.AppendLine("--- #" + ++zeile);
                switch (element)
                {
                    case Label label when !string.IsNullOrEmpty(label.Text):
                        text.AppendLine(label.Text);
                        break;
                    case Button button:
                        text.AppendLine("<" + button.Text + ">");
                        break;
                    case Entry entry:
                        text.AppendLine("[" + name + (entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? "****" : entry.Text) + "]");
                        break;
                    case DatePicker datum:
                        text.AppendLine("[" + name + datum.Date.ToString(datum.Format) + "]");
                        break;
                    case TimePicker zeit:
                        text.AppendLine("[" + name + new DateTime(zeit.Time.Ticks).ToString(zeit.Format) + "]");
                        break;
                    case Switch schalter:
                        text.AppendLine("[" + name + (schalter.IsToggled ? "an" : "aus") + "]");
                        break;
                    case CheckBox box:
                        text.AppendLine("[" + name + (box.IsChecked ? "x" : " ") + "]");
                        break;
                    case ListView liste:
                        zeile = 0;
                        break;
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// One touch of the user, typed as a line: "Name=Wert" fills a field (dates dd.MM.yyyy, times
        /// HH:mm, switches and boxes an/aus), "#n" taps row n of the list, "zurück" goes back, any
        /// other text taps the button of that name or text.
        /// </summary>
        public static void Bedienen(string pEingabe)
        {
            ContentPage seite = AktuelleSeite;
            List<Element> elemente = Elemente(seite).ToList();
            int gleich = pEingabe.IndexOf('=');
            if (pEingabe == "zurück")
            {
                seite.Navigation.PopAsync();
            }
            else if (pEingabe.StartsWith("#"))
            {
                ListView liste = elemente.OfType<ListView>().First();
                int zeile = int.Parse(pEingabe.Substring(1)) - 1;
                liste.NotifyRowTapped(zeile, Zellen(liste)[zeile]);
            }
            else if (gleich > 0)
            {
                string wert = pEingabe.Substring(gleich + 1);
                switch (seite.FindByName<object>(pEingabe.Substring(0, gleich).Trim()))
                {
                    case Entry entry: entry.Text = wert; break;
                    case DatePicker datum: datum.Date = DateTime.ParseExact(wert, "dd.MM.yyyy", CultureInfo.InvariantCulture); break;
                    case TimePicker zeit: zeit.Time = TimeSpan.ParseExact(wert, "hh\\:mm", CultureInfo.InvariantCulture); break;
                    case Switch schalter: schalter.IsToggled = wert == "an"; break;
                    case CheckBox box: box.IsChecked = wert == "an"; break;
                    default: Console.WriteLine("Kein Eingabefeld " + pEingabe.Substring(0, gleich)); break;
                }
            }
            else
            {
                Button button = seite.FindByName<object>(pEingabe) as Button ?? elemente.OfType<Button>().FirstOrDefault(b => b.Text == pEingabe);
                if (button == null)
                    Console.WriteLine("Keine Schaltfläche " + pEingabe);
                else
                    ((IButtonController)button).SendClicked();
            }
        }
    }
}
