// Stand-in for Xamarin.Essentials.SecureStorage: keeps the values in a file under the user's local
// application data (WelriRa/SecureStorage.xml), so that they are there again on the next start.
// Not encrypted: the phone's key store is not here.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        private static readonly object Sperre = new object();

        private static string Datei
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "WelriRa", "SecureStorage.xml"); }
        }

        private static XElement Laden()
        {
            return File.Exists(Datei) ? XElement.Load(Datei) : new XElement("SecureStorage");
        }

        public static Task<string> GetAsync(string key)
        {
            lock (Sperre)
            {
                XElement eintrag = Laden().Elements("Eintrag").FirstOrDefault(e => (string)e.Attribute("Schluessel") == key);
                return Task.FromResult(eintrag?.Value);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            lock (Sperre)
            {
                XElement daten = Laden();
                daten.Elements("Eintrag").Where(e => (string)e.Attribute("Schluessel") == key).Remove();
                daten.Add(new XElement("Eintrag", new XAttribute("Schluessel", key), value));
                Directory.CreateDirectory(Path.GetDirectoryName(Datei));
                daten.Save(Datei);
            }
            return Task.CompletedTask;
        }

        public static void RemoveAll()
        {
            lock (Sperre)
            {
                if (File.Exists(Datei))
                    File.Delete(Datei);
            }
        }
    }
}
