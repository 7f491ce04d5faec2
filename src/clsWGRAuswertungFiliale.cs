/*
 * Plain data holder for one branch's evaluation: a customer count, three turnover buckets and a
 * total, creatable only inside this assembly.
 */
using Xamarin.Forms;

namespace WelriRa
{
    public class clsWGRAuswertungFiliale
    {
        public string Filiale { get; set; } 
        public int Kundenanzahl { get; set; }
        public double UmsatzOhne{ get; set; }
        public double UmsatzReduziert { get; set; }
        public double UmsatzVoll { get; set; }
        public double UmsatzGesamt { get; set; }

        internal clsWGRAuswertungFiliale()
        {
        }
    }
}
