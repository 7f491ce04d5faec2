/*
 * Converts one data row into a product group record with an id, a group number, a subgroup number
 * and a description, and formats it for display. A null row gives an instance whose numbers are
 * zero and whose description is null.
 */
using System;
using System.Data;

namespace WelriRa
{
    public class clsWarengruppe
    {
        public int WGRID
        {
            get;
            set;
        }
        public short WGR
        {
            get;
            set;
        }
        public short UWGR
        {
            get;
            set;
        }
        public string Bezeichnung
        {
            get;
            set;
        }
        public clsWarengruppe()
        {
        }

        /// <summary>
        /// The id comes from the row's ID column, and WGR and UWGR pass through clsConvert.ToInt16
        /// into short fields. If any column is missing, the exception reaches the caller unchanged.
        /// </summary>
        public static clsWarengruppe ConvertToData(DataRow pWarengruppe)
        {
            try
            {
                if (pWarengruppe == null)
                {
                    return new clsWarengruppe();
                }
                else
                {
                    return new clsWarengruppe
                    {
                        WGRID = clsConvert.ToInt32(pWarengruppe["ID"]),
                        WGR = clsConvert.ToInt16(pWarengruppe["WGR"]),
                        UWGR = clsConvert.ToInt16(pWarengruppe["UWGR"]),
                        Bezeichnung = pWarengruppe["Bezeichnung"].ToString()
                    };
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override string ToString()
        {
            try
            {
                // A colon joins group and subgroup before the description; WGR 3 and UWGR 12 give
                // "3:12 | " followed by the description.
                return String.Format("{0}:{1} | {2}", WGR, UWGR, Bezeichnung);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
