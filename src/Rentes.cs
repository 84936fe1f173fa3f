using System;
using ExcelDna.Integration;

namespace ActuarialFunctions
{
    /// <summary>
    /// Fonctions Excel. Excel passes numbers as double, TRUE/FALSE as bool and ranges as object[];
    /// an argument left out comes as ExcelMissing and Optional.Check gives its default.
    /// </summary>
    public static class Rentes
    {
        [ExcelFunction(Description = "Valeur d'une rente simple ou réversible, garantie, différée et indexée")]
        public static double RenteJS(double age1, object[] lx1, object[] interet, object age2, object[] lx2, object reversion, object garantie,
            object differe, object annpaye, object[] indexation, object first_age_index, object freq, object due, object qxpre, object certain_reduced, object pcmar)
        {
            double d_freq = Optional.Check(freq, Globals.CstFreq);
            double d_annpaye = Optional.Check<double>(annpaye, Globals.CstLenQx);

            // JSClass pays nothing after annpaye years, so freq x annpaye payments, rounded up.
            return new JSClass(age1, Optional.Check<double>(lx1), Optional.Check<double>(interet), Optional.Check(age2, 0d),
                Optional.Check<double>(lx2), Optional.Check(reversion, 0d), Optional.Check(garantie, 0d), Optional.Check(differe, 0d),
                d_annpaye, Optional.Check<double>(indexation), Optional.Check(first_age_index, -1d), d_freq,
                Optional.Check(due, Globals.CstIsDue), Optional.Check(qxpre, Globals.CstIsQxPre), Optional.Check(certain_reduced, false),
                Optional.Check(pcmar, 1d), (int)Math.Ceiling(d_freq * d_annpaye)).getSum();
        }
    }
}
