/*
 * Checks Rentes.RenteJS and JSClass against annuity values worked out by hand on small lx tables.
 * Table builds lx arrays in the layout where cell n + 1 holds age n, and Range boxes them as Excel
 * would pass a range. Rente calls JSClass directly at age 60 with yearly payments and fixed
 * defaults, while the RenteJS tests pass m or mr wherever Excel would leave an argument out.
 */
using System;
using System.Linq;
using ActuarialFunctions;
using ExcelDna.Integration;
using Xunit;

public class RentesTests
{
    /// <summary>
    /// m stands for a left-out scalar and mr for a left-out range, as Excel-DNA passes them.
    /// </summary>
    static readonly object m = ExcelMissing.Value;
    static readonly object[] mr = { m };

    /// <summary>lx table as Utility.interpolateLx reads it: cell n + 1 holds lx at age n.</summary>
    internal static double[] Table(Func<int, double> lx, int cells = Globals.CstLenQx + 2)
    {
        // Starting at -1 puts age -1 in cell 0, so the default count of CstLenQx + 2 cells covers
        // ages -1 to CstLenQx.
        return Enumerable.Range(-1, cells).Select(lx).ToArray();
    }

    static readonly double[] Ones = Table(n => 1);
    /// <summary>
    /// Gives 60 alive at 60, 59 at 61 and 58 at 62, the counts the guarantee and deferral tests
    /// divide by.
    /// </summary>
    static readonly double[] Linear = Table(n => 120 - n);

    static object[] Range(double[] cells)
    {
        return cells.Cast<object>().ToArray();
    }

    /// <summary>JSClass at 60, yearly payments, 3 years paid at most, 10 payment slots.</summary>
    static double Rente(double[] lx1, double[] interet = null, double age2 = 0, double[] lx2 = null, double reversion = 0, double garantie = 0,
        double differe = 0, double annpaye = 3, double[] indexation = null, double first_age_index = -1, bool due = true, bool certain_reduced = false, double pcmar = 1)
    {
        // A null array becomes one zero cell, the same value Optional.Check<double>(mr) gives, so
        // a left-out rate means 0%.
        return new JSClass(60, lx1, interet ?? new double[1], age2, lx2 ?? new double[1], reversion, garantie, differe, annpaye,
            indexation ?? new double[1], first_age_index, 1, due, true, certain_reduced, pcmar, 10).getSum();
    }

    [Fact]
    public void RenteJS_ValuesAnAnnuityOnATableWithNoDeaths()
    {
        // With no deaths and 0% the three payments sum to 3; at 4%, due payments at 0, 1 and 2
        // years give 1 + 1/1.04 + 1/1.04².
        Assert.Equal(3, Rentes.RenteJS(65, Range(Ones), new object[] { 0d }, m, mr, m, m, m, 3d, mr, m, 1d, m, m, m, m), 10);
        Assert.Equal(1 + 1 / 1.04 + 1 / 1.04 / 1.04,
            Rentes.RenteJS(65, Range(Ones), new object[] { 0.04 }, m, mr, m, m, m, 3d, mr, m, 1d, true, m, m, m), 10);
    }

    [Fact]
    public void RenteJS_ArgumentsLeftOutTakeTheirDefaults()
    {
        double[] interet = { 0.04 }, indexation = { 0.02 };
        // 1440 takes the place of the payment count that RenteJS computes as freq × annpaye
        // rounded up.
        double attendu = new JSClass(65, Linear, interet, 62, Linear, 0.6, 0, 0, Globals.CstLenQx, indexation, -1,
            Globals.CstFreq, Globals.CstIsDue, Globals.CstIsQxPre, false, 1, 1440).getSum();

        Assert.Equal(attendu, Rentes.RenteJS(65, Range(Linear), Range(interet), 62d, Range(Linear), 0.6, m, m, m, Range(indexation), m, m, m, m, m, m));
        // No table, no annuity.
        Assert.Equal(0, Rentes.RenteJS(65, mr, mr, m, mr, m, m, m, m, mr, m, m, m, m, m, m));
    }

    [Fact]
    public void RenteJS_TableThatEndsEarlyStopsPaying()
    {
        // Ages -1 to 100: payments at 98 and 99 read the last cells, nothing is paid from 100 on.
        Assert.Equal(2, Rentes.RenteJS(98, Range(Table(n => 1, 102)), new object[] { 0d }, m, mr, m, m, m, m, mr, m, 1d, m, m, m, m), 10);
    }

    [Fact]
    public void Optional_GivesTheDefaultOfWhatIsLeftOut()
    {
        // Given values are converted to the default's type, so 2d becomes "2" and 3d becomes the
        // int 3. A left-out value gives the default.
        Assert.Equal("2", Optional.Check(2d, "x"));
        Assert.Equal("x", Optional.Check(m, "x"));
        Assert.Equal(7, Optional.Check(3d, 7));
        Assert.Equal(3d, Optional.Check(3d, 7d));
        Assert.Equal(new double[1], Optional.Check<double>(mr));
        Assert.Equal(new[] { 1d, 2d }, Optional.Check<double>(new object[] { 1d, 2d }));
        Assert.Equal(new[] { 9d }, Optional.Check(mr, new[] { 9d }));
        // A double is read as an Excel date serial, so 45000 gives 15 March 2023. A bool cannot
        // become a date and throws.
        Assert.Equal(new DateTime(2023, 3, 15), Optional.Check(45000d, DateTime.MinValue));
        Assert.Equal(DateTime.MinValue, Optional.Check(m, DateTime.MinValue));
        Assert.Throws<ArgumentException>(() => Optional.Check(true, DateTime.MinValue));
    }

    [Fact]
    public void JSClass_DueImmediateDeferralAndAnnpaye()
    {
        double[] i10 = { 0.1 };
        Assert.Equal(1 + 1 / 1.1, Rente(Ones, i10, annpaye: 2), 10);
        // Immediate payments fall a year later than due ones, so they discount as 1/1.1 and
        // 1/1.21.
        Assert.Equal(1 / 1.1 + 1 / 1.21, Rente(Ones, i10, annpaye: 2, due: false), 10);
        // Survival counts from the end of the deferral (58 alive at 62), discounting from age1.
        Assert.Equal(1 / 1.21 + 57d / 58 / 1.331, Rente(Linear, i10, differe: 2, annpaye: 2), 10);
    }

    [Fact]
    public void JSClass_GuaranteeAndReversion()
    {
        // Payments 1 and 2 fall in a one year guarantee; 60, 59 and 58 alive at 60, 61 and 62.
        Assert.Equal(1 + 1 + 58d / 60, Rente(Linear, garantie: 1, reversion: 0.6), 10);
        // With certain_reduced, the guaranteed payment at 61 becomes the survival share 59/60 plus
        // 0.6 times the 1/60 who died.
        Assert.Equal(1 + (59d / 60 + 0.6 / 60) + 58d / 60, Rente(Linear, garantie: 1, reversion: 0.6, certain_reduced: true), 10);
        // With a second life, each payment scales by 1 + pcmar × reversion × deaths of the first
        // life / 60. That is one death by 61 and two by 62.
        Assert.Equal(1 + 59d / 60 * (1 + 0.5 * 0.6 / 60) + 58d / 60 * (1 + 0.5 * 0.6 * 2 / 60),
            Rente(Linear, age2: 60, lx2: Linear, reversion: 0.6, pcmar: 0.5), 10);
    }

    [Fact]
    public void JSClass_IndexationStartsAYearAfterTheFirstPaymentOrAtFirstAgeIndex()
    {
        double[] i10 = { 0.1 };
        // A 10% indexation lifts the payments to 1, 1.1 and 1.21. When it starts at age 62, only
        // the third payment rises.
        Assert.Equal(1 + 1.1 + 1.21, Rente(Ones, indexation: i10), 10);
        Assert.Equal(1 + 1 + 1.1, Rente(Ones, indexation: i10, first_age_index: 62), 10);
    }
}
