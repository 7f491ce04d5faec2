/*
 * Maps a database row onto a till record holding its own ID, its till number and the ID of the
 * branch it belongs to, and shows it as "Kasse" followed by that number.
 */
using System;

namespace WelriRa
{
    public class clsKasse
    {
        public int KasseID { get; set; }
        public int KasseNr { get; set; }
        public int FilialID { get; set; }

        public clsKasse() { }

        public static clsKasse ConvertToData(System.Data.DataRow pKasse)
        {
            try
            {
                if (pKasse == null)
                {
                    return new clsKasse();
                }
                else
                {
                    clsKasse kasse = new clsKasse();
                    kasse.KasseID = clsConvert.ToInt32(pKasse["KasseID"]);
                    kasse.KasseNr = clsConvert.ToInt32(pKasse["KasseNr"]);
                    // The branch link comes from the OrgaID column, the same column the branch
                    // mapping reads as its ID, so tills can be matched to branches by this value.
                    kasse.FilialID = clsConvert.ToInt32(pKasse["OrgaID"]);
                    return kasse;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override string ToString()
        {
            try
            {
                return "Kasse " + KasseNr;
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
