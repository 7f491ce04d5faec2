/*
 * Converts one data row into a seller record with two integer numbers and a name, and formats that
 * record as a display string of number and name. A null row gives an instance with default values
 * instead of an error.
 */
using System;
using System.Data;

namespace WelriRa
{
    public class clsVerkaeufer
    {
        public int PersNrInt
        {
            get;
            set;
        }
        public int PersNr
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }

        public clsVerkaeufer()
        {
        }

        /// <summary>
        /// The PersNrInt, PersNr and Name columns are read by name, so a row without any of them
        /// throws, and the exception reaches the caller unchanged.
        /// </summary>
        public static clsVerkaeufer ConvertToData(DataRow pVerkaeufer)
        {
            try
            {
                if (pVerkaeufer == null)
                {
                    return new clsVerkaeufer();
                }
                else
                {
                    return new clsVerkaeufer
                    {
                        PersNrInt = clsConvert.ToInt32(pVerkaeufer["PersNrInt"]),
                        PersNr = clsConvert.ToInt32(pVerkaeufer["PersNr"]),
                        Name = pVerkaeufer["Name"].ToString()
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
                // PersNr is shown here, not PersNrInt; PersNr 42 gives "42 | " followed by the
                // name.
                return String.Format("{0} | {1}", PersNr, Name);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
