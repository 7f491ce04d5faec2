/*
 * Represents one register closing and builds it from a DataRow. ConvertToAbschluss reads named
 * columns into the properties, using clsConvert for numbers and dates and Convert.ToString for
 * text. It then derives GesamtNetto from the three turnover buckets and the two VAT rates read
 * from the same row. A null row yields an empty instance instead of an exception, and any failure
 * while reading is rethrown unchanged to the caller.
 */
using System;
using System.Data;
using Xamarin.Forms;

namespace WelriRa
{
    public class clsKassenabschluss
    {
        public int Kasse { get; set; }
        public string Filiale { get; set; } 
        /// <summary>
        /// Filled from the ABSID column of the row.
        /// </summary>
        public int Nummer { get; set; } 
        public string Verkaeufer { get; set; }
        public DateTime Zeitpunkt { get; set; } 
        public string Typ { get; set; }
        public double GesamtKredit { get; set; }
        /// <summary>
        /// Filled from the TagKredit column, while GesamtKredit comes from GesKredit.
        /// </summary>
        public double Kredit { get; set; }
        public double Anfangsbestand { get; set; }
        public double BarUmsatz { get; set; }
        public double BarEinzahlung { get; set; }
        public double BarEntnahme { get; set; }
        public double BarBestandSoll { get; set; }
        public double BarBestandIst { get; set; }
        /// <summary>
        /// Read directly from the BarDiff column; nothing here recomputes it from BarBestandSoll
        /// and BarBestandIst.
        /// </summary>
        public double BarDifferenz { get; set; }
        public double BarAbschoepfung { get; set; }
        public double Bestandsvortrag { get; set; }
        public double CashBestand { get; set; }
        public int AnzahlKunden { get; set; } 
        public int AnzahlNullBons { get; set; }
        public int AnzahlRabattBons { get; set; }
        public double CashKarte { get; set; } 
        public double Gutschein { get; set; }
        public double Lieferschein { get; set; } 
        public double DeutschlandCard { get; set; } 
        public double UmsatzOhne { get; set; } 
        public double UmsatzReduziert { get; set; } 
        public double UmsatzVoll { get; set; } 
        public int BonAbbAnz { get; set; }  
        public double BonAbbBet { get; set; } 
        public int BonStornoAnz { get; set; } 
        public double BonStornoBet { get; set; } 
        public int PosStornoAnz { get; set; } 
        public double PosStornoBet { get; set; } 
        public int RuecknahmeAnz { get; set; }
        public double RuecknahmeBet { get; set; }
        /// <summary>
        /// Read from the BruttoGes column as given, not summed from the three Umsatz properties, so
        /// nothing here ties it to GesamtNetto.
        /// </summary>
        public double GesamtBrutto { get; set; }
        /// <summary>
        /// The only property not read from the row; ConvertToAbschluss computes it after the
        /// initializer has set the turnovers and rates.
        /// </summary>
        public double GesamtNetto { get; set; }
        /// <summary>
        /// Held as a percent value such as 7 or 19, since the netto calculation divides by 100 plus
        /// the rate.
        /// </summary>
        public double MWSTSatzReduziert { get; set; } 
        public double MWSTSatzVoll { get; set; }




        /// <summary>
        /// Returns a new instance on each call. With a null row every number stays zero, strings
        /// stay null and Zeitpunkt stays DateTime.MinValue.
        /// </summary>
        internal static clsKassenabschluss ConvertToAbschluss(DataRow pDataRow)
        {
            try
            {
                if (pDataRow == null)
                {
                    return new clsKassenabschluss();
                }

                // The DataRow indexer throws ArgumentException when a named column is missing, so
                // the row must carry all of these columns. Their names differ from the property
                // names, for example KDAnz for AnzahlKunden and UmsKZ9 for UmsatzReduziert.
                clsKassenabschluss neuerAbschluss = new clsKassenabschluss()
                {
                    Kasse = clsConvert.ToInt32(pDataRow["KasseNr"]),
                    Filiale = Convert.ToString(pDataRow["Filiale"]),
                    Nummer = clsConvert.ToInt32(pDataRow["ABSID"]),
                    Verkaeufer = Convert.ToString(pDataRow["Verkaeufer"]),
                    Zeitpunkt = clsConvert.ToDateTime(pDataRow["Zeitpunkt"]),
                    Typ = Convert.ToString(pDataRow["AbschlussTyp"]),
                    GesamtKredit = clsConvert.ToDouble(pDataRow["GesKredit"]),
                    Kredit = clsConvert.ToDouble(pDataRow["TagKredit"]),
                    CashBestand = clsConvert.ToDouble(pDataRow["CashKarteBestand"]),
                    Anfangsbestand = clsConvert.ToDouble(pDataRow["AnfBest"]),
                    BarUmsatz = clsConvert.ToDouble(pDataRow["BarUmsatz"]),
                    BarEinzahlung = clsConvert.ToDouble(pDataRow["BarEinzahlung"]),
                    BarEntnahme =  clsConvert.ToDouble(pDataRow["BarEntnahme"]),
                    BarBestandSoll = clsConvert.ToDouble(pDataRow["BarBestSol"]),
                    BarBestandIst = clsConvert.ToDouble(pDataRow["BarBestIst"]),
                    BarDifferenz = clsConvert.ToDouble(pDataRow["BarDiff"]),
                    BarAbschoepfung = clsConvert.ToDouble(pDataRow["BarAbschoepf"]),
                    Bestandsvortrag = clsConvert.ToDouble(pDataRow["BestVort"]),
                    AnzahlKunden = clsConvert.ToInt32(pDataRow["KDAnz"]),
                    AnzahlNullBons = clsConvert.ToInt32(pDataRow["NullBon"]),
                    AnzahlRabattBons = clsConvert.ToInt32(pDataRow["RabBons"]),
                    CashKarte = clsConvert.ToDouble(pDataRow["CashKarte"]),
                    Gutschein = clsConvert.ToDouble(pDataRow["Gutschein"]),
                    Lieferschein = clsConvert.ToDouble(pDataRow["Lieferschein"]),
                    DeutschlandCard = clsConvert.ToDouble(pDataRow["DeutschlandCard"]),
                    BonAbbAnz = clsConvert.ToInt32(pDataRow["BonAbbAnz"]),
                    PosStornoAnz = clsConvert.ToInt32(pDataRow["PosStorno"]),
                    RuecknahmeAnz = clsConvert.ToInt32(pDataRow["RueckAnz"]),
                    BonStornoAnz = clsConvert.ToInt32(pDataRow["BonStornoAnz"]),
                    BonAbbBet = clsConvert.ToDouble(pDataRow["BonAbbBet"]),
                    PosStornoBet = clsConvert.ToDouble(pDataRow["PosStornoBet"]),
                    RuecknahmeBet = clsConvert.ToDouble(pDataRow["RueckBet"]),
                    BonStornoBet = clsConvert.ToDouble(pDataRow["BonStornoBet"]),
                    UmsatzOhne = clsConvert.ToDouble(pDataRow["UmsKZ0"]),
                    UmsatzReduziert = clsConvert.ToDouble(pDataRow["UmsKZ9"]),
                    UmsatzVoll = clsConvert.ToDouble(pDataRow["UmsKZ4"]),
                    GesamtBrutto = clsConvert.ToDouble(pDataRow["BruttoGes"]),
                    MWSTSatzReduziert = clsConvert.ToDouble(pDataRow["MWSTSatzReduziert"]),
                    MWSTSatzVoll = clsConvert.ToDouble(pDataRow["MWSTSatzVoll"])
                };


                // Tax-free turnover is taken as is, and the other two are turned from gross to net
                // by multiplying by 100 and dividing by 100 plus their rate. For example, 10, plus
                // 107 at 7 % (giving 100), plus 119 at 19 % (giving 100) adds up to 210. A rate of
                // 0 leaves the amount unchanged, and the result is not rounded.
                neuerAbschluss.GesamtNetto = neuerAbschluss.UmsatzOhne +
                    ((neuerAbschluss.UmsatzReduziert * 100) / (100 + neuerAbschluss.MWSTSatzReduziert)) +
                    ((neuerAbschluss.UmsatzVoll * 100) / (100 + neuerAbschluss.MWSTSatzVoll));
                    
                return neuerAbschluss;
            }
            catch (Exception)
            {
                // The bare throw keeps the original stack trace, so a missing column or a failed
                // conversion reaches the caller as the original exception.
                throw;
            }


        }//ConvertToAbschluss
    }//CLS
}//NS
