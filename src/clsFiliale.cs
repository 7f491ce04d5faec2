/*
 * Maps a database row onto a branch record with an ID, a number and a name, and formats it as
 * "number | name" for display. A null row yields an empty instance instead of an exception.
 */
using System;

namespace WelriRa
{
    public class clsFiliale
    {
        public int FilialID { get; set; }
        public string Nummer { get; set; }
        public string Bezeichnung { get; set; }

        public clsFiliale() { }

        /// <summary>
        /// Reads the columns OrgaID, OrgaNr and Name. If a column is missing, the row indexer
        /// throws and the exception is passed on unchanged.
        /// </summary>
        public static clsFiliale ConvertToData(System.Data.DataRow pFiliale)
        {
            try
            {
                if (pFiliale == null)
                {
                    return new clsFiliale();
                }
                else
                {
                    clsFiliale filiale = new clsFiliale();
                    filiale.FilialID = clsConvert.ToInt32(pFiliale["OrgaID"]);
                    filiale.Nummer = pFiliale["OrgaNr"].ToString();
                    filiale.Bezeichnung = pFiliale["Name"].ToString();
                    return filiale;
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
                return Nummer + " | " + Bezeichnung;
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
