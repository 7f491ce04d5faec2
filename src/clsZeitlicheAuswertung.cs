/*
 * Copies one DataRow of a time-based evaluation into a new object: the period label, customer
 * count, turnover and percentage. A null row gives an empty object, and errors are rethrown
 * unchanged.
 */
using System;
using System.Data;
using Xamarin.Forms;

namespace WelriRa
{
   public class clsZeitlicheAuswertung
    {
        public string Zeitraum { get; set; }
        public int Kundenanzahl  { get; set; }
        public double Umsatz { get; set; }
        public double Prozent { get; set; }

        internal static clsZeitlicheAuswertung ConvertToZeitlicheAuswertung(DataRow pDataRow)
        {
            try
            {
                if (pDataRow == null)
                {
                    return new clsZeitlicheAuswertung();
                }


                // Zeitraum uses the cell's own ToString, so a DBNull cell becomes an empty string
                // rather than throwing.
                return new clsZeitlicheAuswertung()
                {
                    Zeitraum = pDataRow["Zeitraum"].ToString(),
                    Kundenanzahl = clsConvert.ToInt32(pDataRow["Kunden"]),
                    Umsatz  = clsConvert.ToDouble(pDataRow["Umsatz"]),
                    Prozent = clsConvert.ToDouble(pDataRow["Prozent"]),

                };
            }
            catch (Exception)
            {
                throw;
            }


        }//ConvertToZeitlicheAuswertung
    }
}
