/*
 * Numeric and lookup helpers for the actuarial functions. Rate schedules are arrays that alternate
 * a rate and the number of years it lasts, with a final rate last. VT turns such a schedule into a
 * discount factor, FindTaux picks the rate in force at a duration, and FindIndex multiplies yearly
 * growth factors built from it. interpolateLx reads survival tables in which element i + 1 holds
 * age i, and zzNomQx and FindScaleTab build table names and sheet references from Globals.
 */
using System;
using ExcelDna.Integration;

namespace ActuarialFunctions {
    static class Utility {
        /// fonction qui renvoi la partie décimale d'un nombre
        internal static double Frac(double num) {
            // The sign is kept: 2.75 gives 0.75 and -2.75 gives -0.75. Convert.ToInt32 throws
            // OverflowException outside the int range.
            if (num >= 0)
            {
                return (num - Convert.ToInt32(Math.Floor(num)));
            }
            else
            {
                return (-1.0 * ((Math.Abs(num)) - Convert.ToInt32(Math.Floor(Math.Abs(num)))));
            }
        }

        /// <summary>
        /// Floors through decimal, so -1.5 gives -2; values outside the decimal range throw
        /// OverflowException.
        /// </summary>
        internal static double Tronque(double N) { return (Convert.ToDouble(Math.Floor(Convert.ToDecimal(N)))); }

        /// <summary>
        /// The result is Taux[0]; an empty array throws IndexOutOfRangeException.
        /// </summary>
        internal static double GetFirstTaux(double[] Taux) {
            double Retour = 0;
            int o = 0;
            try {
                foreach (var i in Taux) {
                    o++;
                }
            }
            catch (Exception ex) {
                throw ex;
            }
            finally {
                if (o > 0)
                {
                    Retour = Taux[0];
                }
                else
                {
                    Retour = Taux[0];
                }
            }
            return Retour;
        }

        /// <summary>
        /// Extension method that returns min or max when val lies outside [min, max], and val
        /// otherwise.
        /// </summary>
        public static T Clamp<T>(this T val, T min, T max) where T : IComparable<T> {
            if (val.CompareTo(min) < 0) return min;
            else if (val.CompareTo(max) > 0) return max;
            else return val;
        }

        internal static bool IsIndexed(double[] Indexation) {
            int c = 0;

            try {
                // Only the even positions, which hold rates, are checked and durations are
                // skipped, so {0, 5, 0.02} counts as indexed because of 0.02.
                for (c = 0; c < Indexation.Length; c += 2) {
                    if (Indexation[c] != 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
            return false;
        }

        internal static double FindIndex(double First, double Last, double[] Indexation) {
            double RetVal = 0;
            double X = 0;
            double e = 0;

            RetVal = 1;
            // Multiplies (1 + rate) for X = First, First + 1, and so on up to Last, taking each
            // rate from FindTaux; when Last is below First the result is 1.
            if (Last >= First)
            {
                X = First;
                while (X <= Last)
                {
                    e = 1 + FindTaux(X, Indexation);
                    RetVal *= e;
                    X++;
                }
            }
            return RetVal;
        }

        internal static double FindTaux(double Dur, double[] Taux) {
            double RetVal = 0;
            int NbTaux = 0;
            int i = 0;
            double DurFin = 0;
            double DurDebut = 0;

            // Durations are summed into segment ends, and a Dur in (start, end] takes that
            // segment's rate. A Dur of 0 or less keeps Taux[0], and a Dur past the last end takes
            // the last element. For {0.03, 5, 0.02}, Dur 3 gives 0.03 and Dur 7 gives 0.02.
            NbTaux = Taux.Length;
            if (NbTaux > 0)
            {
                RetVal = Taux[0];
                for (i = 2; i <= NbTaux; i+=2)
                {
                    DurFin = DurFin + Taux[i - 1];
                    if ((Dur <= DurFin & Dur > DurDebut))
                    {
                        RetVal = Taux[i - 2];
                    }
                    DurDebut = DurFin;
                }
                if (Dur > DurFin)
                {
                    RetVal = Taux[NbTaux - 1];
                }
            }
            else
            {
                RetVal = Taux[0];
            }
            return RetVal;
        }

        internal static int CIAStandard(DateTime Dt) {
            int RetVal = 0;
            double Year = 0;
            double Month = 0;

            Year = Dt.Year;
            Month = Dt.Month;
            // Returns the year code of the period that contains Dt. Each new code applies from a
            // given month of its year, and any date after the last change gets the latest code.
            if (Year < 1993)
            {
                RetVal = 1988;
            }
            else if (Year == 1993)
            {
                if ((Month < 9))
                {
                    RetVal = 1988;
                }
                else
                {
                    RetVal = 1993;
                }
            }
            else if ((Year < 2005))
            {
                RetVal = 1993;
            }
            else if (Year == 2005)
            {
                if (Month < 2)
                {
                    RetVal = 1993;
                }
                else
                {
                    RetVal = 2005;
                }
            }
            else if (Year <= 2008)
            {
                RetVal = 2005;
            }
            else if (Year == 2009)
            {
                if (Month < 4)
                {
                    RetVal = 2005;
                }
                else
                {
                    RetVal = 2009;
                }
            }
            else
            {
                RetVal = 2009;
            }

            return RetVal;
        }

        internal static string FillGrid(string St, string Filler, int Lon) {
            string RetVal = null;
            RetVal = St;
            // Left-pads by prepending Filler until the length reaches Lon, e.g. ("7", "0", 3)
            // gives "007"; a Filler longer than one character can overshoot Lon.
            while (RetVal.Length < Lon)
            {
                RetVal = Filler + RetVal;
            }
            return RetVal;
        }

        internal static T MAX<T>(T a, T b) where T : IComparable {
            // On a tie, MAX and MIN both return a.
            if (a.CompareTo(b) < 0) return b;
            return a;
        }

        internal static T MIN<T>(T a, T b) where T : IComparable {
            if (a.CompareTo(b) > 0) return b;
            return a;
        }

        ///<summary>Fonction d'interpolation linéaire d'une fonction de survie discrète</summary>
        internal static double interpolateLx(double[] lx1, double age) {
            int i = (int)Math.Floor(age); //partie entière
            int j = i + 1;
            // A table too short for this age gives 0 survival; certain annuities rely on this. Below
            // CstLenQx interpolation also reads lx1[j + 1].
            if (lx1.Length < j + (i < Globals.CstLenQx ? 2 : 1))
            {
                return 0; //Utilisé pour les rentes certaines
            }
            // Ages at or above CstLenQx return element 121 without interpolating. They get here
            // only if the length check passed, which needs at least i + 2 elements.
            if (i >= Globals.CstLenQx)
            {
                return lx1[121];
            }
            // Interpolates linearly between whole ages: age 65.25 gives lx1[66] + 0.25 × (lx1[67]
            // − lx1[66]).
            return lx1[i + 1] + (age - i) * (lx1[j + 1] - lx1[i + 1]);
        }

        internal static string zzNomQx(double Sexe, string NomQx = "") {
            string v = NomQx;
            // An empty name falls back to CstNomQx. Then "Q" is appended, followed by "1" or "2"
            // for Sexe 1 or 2, while other Sexe values add nothing, so ("", 2) gives CstNomQx +
            // "Q2".
            if (NomQx.Length == 0)
            {
                v = Globals.CstNomQx;
            }
            v += "Q";
            if (Sexe == 1)
            {
                v += "1";
            }
            else if (Sexe == 2)
            {
                v += "2";
            }
            return v;
        }

        internal static string FindScaleTab(string ScaleName, int Starting = 0, int Ending = 0) {
            string RetVal = null;
            // Equal bounds, including the default of 0 for both, select the qx sheet; otherwise
            // ScaleName is wrapped into a sheet reference in the scale workbook.
            if (Starting == Ending)
            {
                RetVal = Globals.CstQxWS;
            }
            else
            {
                RetVal = Globals.CstScaleWS + ScaleName + "'!";
            }
            return RetVal;
        }

        internal static double VT(double[] d_interet, double d_zDur) {
            double RetVal = 0;
            double XRetVal = 1;
            double Dura = d_zDur;
            // Each pair discounts min(remaining years, its years) at its rate, and the final
            // element discounts whatever remains: {0.03, 5, 0.02} over 7 years gives 1 / 1.03^5 /
            // 1.02^2. Arrays of two or fewer elements discount the whole duration at element 0.
            if (d_interet.Length > 2)
            {
                for (int j = 0; j < d_interet.Length - 2; j+=2)
                {
                    double MinVal = MIN<double>(Dura, d_interet[j + 1]);
                    XRetVal = XRetVal / Math.Pow(1 + d_interet[j], MinVal);
                    Dura = MAX<double>(0, Dura - d_interet[j + 1]);
                }
                RetVal = XRetVal / Math.Pow(1 + d_interet[d_interet.Length - 1], Dura);
            }
            else
            {
                RetVal = XRetVal / Math.Pow(1 + d_interet[0], Dura);
            }
            return RetVal;
        }
    }
}
