/*
 * Shared constants: prefixes of external workbook and sheet references used to build table
 * references (FindScaleTab uses CstQxWS and CstScaleWS), the survival table length read by
 * interpolateLx, the default table name used by zzNomQx, defaults for payment frequency and
 * timing, and month names in French and English.
 */
using ExcelDna.Integration;
using ExcelDna.Documentation;
using Microsoft.Office.Interop.Excel;

namespace ActuarialFunctions
{
    public class Globals
    {
        /// <summary>
        /// These reference prefixes are static but not readonly, so they can be reassigned at run
        /// time.
        /// </summary>
        public static string CstQxWS = "'[Belvevel Qx.xlsm]Qx'!";
        public static string CstScaleWS = "'[Belvevel Qx.xlsm]";
        public static string CstImpotWS = "'[Belvevel Stat.xlsm]RPPLimits'!";
        public const string CstStatWS = "'[Belvevel Stat.xlsm]";
        public static string CstStatWSBourse = "'[Belvevel Stocks.xlsm]";
        /// <summary>
        /// Ages at or above this value make interpolateLx stop interpolating and return the fixed
        /// element 121.
        /// </summary>
        public const int CstLenQx = 120;
        public const double CstFreq = 12;
        public const bool CstIsDue = true;
        public const bool CstIsQxPre = true;
        public const string CstNomQx = "UP94ICA";

        public static readonly string[] gFrench = { "janvier", "février", "mars", "avril", "mai", "juin", "juillet",
                                                "août", "septembre", "octobre", "novembre", "décembre" };
        public static readonly string[] gEnglish = { "January", "February", "March", "April", "May", "June", "July",
                                                "August", "September", "October", "November", "December" };
    }
}
