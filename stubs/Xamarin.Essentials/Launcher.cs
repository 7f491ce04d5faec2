// Stand-in for Xamarin.Essentials.Launcher: there is no browser here, so it says on the console
// what it would open.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine("[Browser] öffnet " + uri);
            return Task.CompletedTask;
        }
    }
}
