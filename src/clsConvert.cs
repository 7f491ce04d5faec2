/*
 * Converts loosely typed values, such as database fields, into Int16, int, double or DateTime,
 * returning a default instead of failing when the value is null, DBNull or text that does not
 * parse.
 */
using System;
using System.Globalization;

namespace WelriRa
{
  public static class clsConvert
  {
    public static Int16 ToInt16(object pValue)
    {
      try
      {
        // Stays 0 for null or DBNull; TryParse also sets it to 0 when the text does not parse or
        // lies outside -32768..32767, so "40000" yields 0.
        Int16 result = 0;

        if (pValue != null && pValue != DBNull.Value)
        {
          Int16.TryParse(pValue.ToString(), out result);
            }

        return result;
      }
      catch (Exception)
      {
        throw;
      }
    }

    public static int ToInt32(object pValue)
    {
      try
      {
        int result = 0;

        if (pValue != null && pValue != DBNull.Value)
        {
          // Parses with the current culture as a whole number, so "12.5" or "3000000000" fail and
          // leave 0.
          int.TryParse(pValue.ToString(), out result);
            }

        return result;
      }
      catch (Exception)
      {
        throw;
      }
    }

    public static double ToDouble(object pValue)
    {
      try
      {
        double result = 0;

        if (pValue != null && pValue != DBNull.Value)
        {
          // A '.' is turned into ',' before parsing with the German culture, whatever the device's
          // culture is. The result is rounded to two decimals away from zero, so 1.125 becomes
          // 1.13. Text that does not parse yields 0.
          if (double.TryParse(pValue.ToString().Replace('.',','), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.GetCultureInfo("de-DE"), out result))
            result = Math.Round(result, 2, MidpointRounding.AwayFromZero);
          }

        return result;
      }
      catch (Exception)
      {
        throw;
      }
    }

    public static DateTime ToDateTime(object pValue)
    {
      try
      {
        DateTime result;

        // DBNull needs no separate test here, because its text is empty and does not parse, so it
        // also ends at DateTime.MinValue.
        if (pValue != null && DateTime.TryParse(pValue.ToString(), out result))
          return result;
        else
          return DateTime.MinValue;
      }
      catch (Exception)
      {
        throw;
      }
    }
  }
}
