using System.Reflection;

namespace WelriRa.Host
{
    /// <summary>
    /// The platform's IAppVersion: the installed app's version, which is the WelriRa assembly's
    /// version (the value the app compares with the server's).
    /// </summary>
    public class clsAppVersion : IAppVersion
    {
        public string Version
        {
            get { return typeof(App).Assembly.GetName().Version.ToString(); }
        }
    }
}
