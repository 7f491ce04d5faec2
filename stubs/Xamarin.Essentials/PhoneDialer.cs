// Stand-in for Xamarin.Essentials.PhoneDialer: there is no phone here, so it says on the console
// what it would dial.
using System;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            Console.WriteLine("[Telefon] wählt " + number);
        }
    }
}
