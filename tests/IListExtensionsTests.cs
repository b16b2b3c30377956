/*
 * Checks the list and string helpers: Shuffle must reorder a list in place while keeping the same
 * items, and the string helpers join with commas.
 */
using System.Linq;
using Xunit;

public class IListExtensionsTests
{
    [Fact]
    public void ShuffleReordersTheSameItemsInPlace()
    {
        var list = Enumerable.Range(0, 100).ToList();
        list.Shuffle();
        // A shuffle of 100 items keeps their order only with negligible odds.
        Assert.NotEqual(Enumerable.Range(0, 100), list);
        Assert.Equal(Enumerable.Range(0, 100), list.OrderBy(i => i));
    }

    [Fact]
    public void StringsJoinWithCommas()
    {
        Assert.Equal("a,b", "a".AppendWithSeparator("b", "a", ""));
        Assert.Equal(",a,b", IListExtensions.ToString(new[] { "a", "b" }));
    }
}
