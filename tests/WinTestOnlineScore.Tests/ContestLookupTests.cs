/*
 * Checks the ContestLookup helpers that turn Win-Test summary field codes into breakdown columns:
 * the mode code of a field, its multiplier type, and whether a code counts as a QSO, points or
 * multiplier field.
 */
using System.Linq;
using Xunit;

public class ContestLookupTests
{
    [Fact]
    public void RulesSortTheBreakdownColumns()
    {
        // The mode comes from the field code when it names one, whatever the contest mode: code 2
        // gives PH in a CW contest, and code 3 gives CW in an SSB contest.
        Assert.Equal("PH", ContestLookup.ToModeCode(2, "CW"));
        Assert.Equal("CW", ContestLookup.ToModeCode(3, "SSB"));
        Assert.Equal("ALL", ContestLookup.ToModeCode(5, "CW"));
        Assert.Equal("ALL", ContestLookup.ToModeCode(14, "MIXED"));
        Assert.Equal("RTTY", ContestLookup.ToModeCode(14, "RTTY"));

        // A code with no multiplier type, such as 1, is expected to give an empty string.
        Assert.Equal(new[] { "zone", "hq", "country", "gridsquare", "prefix", "state", "year", "QTC", "EEC", "ALL", "" },
            new[] { 7, 9, 10, 13, 28, 11, 34, 35, 45, 12, 1 }.Select(ContestLookup.GetMultType));

        Assert.Equal(new[] { false, true, true, true, true, false }, new[] { 1, 2, 3, 4, 5, 6 }.Select(ContestLookup.IsQsoField));
        Assert.Equal(new[] { true, false }, new[] { 14, 2 }.Select(ContestLookup.IsPointsField));
        Assert.Equal(new[] { true, true, false, false }, new[] { 7, 55, 2, 14 }.Select(ContestLookup.IsMultField));
    }
}
