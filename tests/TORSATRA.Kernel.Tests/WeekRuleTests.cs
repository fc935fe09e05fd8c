using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.Helpers;

namespace TORSATRA.Kernel.Tests;

/// <summary>
/// Weeks start on Monday. 1 January 2021 is a Friday, so ISO counts it in the last week of 2020
/// and starts week 1 on Monday 4 January, while Normal counts it in week 1.
/// </summary>
public class WeekRuleTests
{
    [Fact]
    public void IsoWeekOneHoldsTheFirstThursday()
    {
        Assert.Equal(53, new DateOnly(2021, 1, 1).GetWeekNumber(WeekDefinition.ISO));
        Assert.Equal(1, new DateOnly(2021, 1, 4).GetWeekNumber(WeekDefinition.ISO));
        Assert.Equal(1, DateOnlyHelper.GetWeekNumber(WeekDefinition.ISO, new DateOnly(2024, 12, 30)));
        Assert.Equal(new DateOnly(2021, 1, 4), DateOnlyHelper.WeekAndYearToDate(WeekDefinition.ISO, 1, 2021));
        Assert.Equal(new DateOnly(2024, 12, 30), DateOnlyHelper.WeekAndYearToDate(WeekDefinition.ISO, 1, 2025));
    }

    [Fact]
    public void NormalWeekOneHoldsTheFirstOfJanuary()
    {
        Assert.Equal(1, new DateOnly(2021, 1, 1).GetWeekNumber(WeekDefinition.Normal));
        Assert.Equal(1, new DateOnly(2021, 1, 3).GetWeekNumber(WeekDefinition.Normal));
        Assert.Equal(2, new DateOnly(2021, 1, 4).GetWeekNumber(WeekDefinition.Normal));
        Assert.Equal(new DateOnly(2020, 12, 28), DateOnlyHelper.WeekAndYearToDate(WeekDefinition.Normal, 1, 2021));
        Assert.Equal(new DateOnly(2021, 1, 4), DateOnlyHelper.WeekAndYearToDate(WeekDefinition.Normal, 2, 2021));
        Assert.Equal(new DateOnly(2021, 1, 4), DateOnlyHelper.EnsureMonday(new DateOnly(2021, 1, 10)));
    }
}
