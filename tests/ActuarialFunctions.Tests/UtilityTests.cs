/*
 * Checks Utility helpers against hand-worked numbers: lx interpolation in the Table layout,
 * discounting and indexation over a rate schedule, the CIA standard year by date, table sheet
 * names, and LXParams hash strings.
 */
using System;
using System.Globalization;
using System.Linq;
using ActuarialFunctions;
using Xunit;

public class UtilityTests
{
    [Fact]
    public void InterpolateLx_FullTable()
    {
        double[] lx = RentesTests.Table(n => 200 - n);
        // With lx = 200 − n, age 10.5 lies midway between 190 and 189. Age 120.5 gives 80, and age
        // 121 gives 0.
        Assert.Equal(189.5, Utility.interpolateLx(lx, 10.5));
        Assert.Equal(80, Utility.interpolateLx(lx, 120.5));
        Assert.Equal(0, Utility.interpolateLx(lx, 121));
    }

    [Fact]
    public void VTFindTauxAndFindIndex_ReadARateSchedule()
    {
        // Reads as 5% for 10 years, then 4%, so 12 years discount by 1.05¹⁰ and 1.04². A one-cell
        // schedule applies its rate to every year.
        double[] taux = { 0.05, 10, 0.04 };
        Assert.Equal(1 / Math.Pow(1.05, 10) / Math.Pow(1.04, 2), Utility.VT(taux, 12), 12);
        Assert.Equal(1 / Math.Pow(1.05, 3), Utility.VT(taux, 3), 12);
        Assert.Equal(1 / 1.05 / 1.05, Utility.VT(new[] { 0.05 }, 2), 12);
        Assert.Equal(0.05, Utility.FindTaux(0, taux));
        Assert.Equal(0.05, Utility.FindTaux(10, taux));
        // Time 10 still takes 5%, while 10.5 takes 4%. FindIndex(9, 11) is asserted as 1.05 × 1.05
        // × 1.04, and an end before the start gives 1.
        Assert.Equal(0.04, Utility.FindTaux(10.5, taux));
        Assert.Equal(1.05 * 1.05 * 1.04, Utility.FindIndex(9, 11, taux), 12);
        Assert.Equal(1, Utility.FindIndex(3, 2, taux));
    }

    [Fact]
    public void CIAStandard_ChangesOnEachStandardsDate()
    {
        DateTime[] dates = { new DateTime(1993, 8, 31), new DateTime(1993, 9, 1), new DateTime(2004, 6, 1), new DateTime(2005, 1, 31),
            new DateTime(2005, 2, 1), new DateTime(2008, 12, 31), new DateTime(2009, 3, 31), new DateTime(2009, 4, 1), new DateTime(2020, 1, 1) };
        // Each pair of dates falls on either side of a change. 31 August 1993 gives 1988 and 1
        // September 1993 gives 1993; the same holds on 1 February 2005 and 1 April 2009.
        Assert.Equal(new[] { 1988, 1993, 1993, 1993, 2005, 2005, 2005, 2009, 2009 }, dates.Select(Utility.CIAStandard));
    }

    [Fact]
    public void TableNamesAndLXParamsHash()
    {
        // The default prefix is UP94ICA, followed by Q and the code. Code 3 gets no digit.
        Assert.Equal("UP94ICAQ1", Utility.zzNomQx(1));
        Assert.Equal("GAM83Q2", Utility.zzNomQx(2, "GAM83"));
        Assert.Equal("GAM83Q", Utility.zzNomQx(3, "GAM83"));
        // Equal start and end scale years give CstQxWS, while other years give the scale sheet's
        // quoted name.
        Assert.Equal(Globals.CstQxWS, Utility.FindScaleTab("MP2014", 2014, 2014));
        Assert.Equal(Globals.CstScaleWS + "MP2014'!", Utility.FindScaleTab("MP2014", 2014, 2030));
        // The invariant culture makes 1.1 print with a dot in the hash.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Assert.Equal("1|UP94ICA|-1|1.1|True|MP2014|2014|2020|6", new LXParams(1, "UP94ICA", -1, 1.1, true, "MP2014", 2014, 2020, 6).hash());
        // The fields 1 and 10 and the fields 11 and 0 would read the same run together, so the |
        // separators keep the two hashes apart.
        Assert.NotEqual(new LXParams(1, "UP94ICA", 1, 10, false, "", 0, 2020, 65).hash(), new LXParams(1, "UP94ICA", 11, 0, false, "", 0, 2020, 65).hash());
    }
}
