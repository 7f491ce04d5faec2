/*
 * Turns one DataRow of a product-group evaluation into a display object. It copies the name,
 * share, turnover and count, and builds a text that shows the VAT rate together with the tax
 * contained in the turnover.
 */
using System;
using System.Data;
using Xamarin.Forms;

namespace WelriRa
{
   public class clsWGRAuswertungWarengruppe
    {
        public string Warengruppe { get; set; } 
        public string Mehrwertsteuer { get; set; } 
        public double Prozent { get; set; }
        public double Umsatz { get; set; }
        public double Artikelanzahl { get; set; }


        internal static clsWGRAuswertungWarengruppe ConvertToWGRAuswertungWarengruppe(DataRow pDataRow)
        {
            try
            {
                if (pDataRow == null)
                {
                    return new clsWGRAuswertungWarengruppe();
                }

                double mwst = clsConvert.ToDouble(pDataRow["MwStSatz"]);



                return new clsWGRAuswertungWarengruppe()
                {
                    Warengruppe = pDataRow["Warengruppe"].ToString(),
                    Mehrwertsteuer = mwst.ToString() + " % | " + Math.Round((clsConvert.ToDouble(pDataRow["Umsatz"]) * mwst) / (100 + mwst), 2, MidpointRounding.AwayFromZero).ToString("0.00") + " €",
                    Prozent = clsConvert.ToDouble(pDataRow["Prozent"]),
                    Umsatz = clsConvert.ToDouble(pDataRow["Umsatz"]),
                    Artikelanzahl = clsConvert.ToDouble(pDataRow["Anzahl"])
                };
            }
            catch (Exception)
            {
                throw;
            }


        }//ConvertToWGRAuswertungWarengruppe
    }
}
