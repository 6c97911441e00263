/*
 * Checks that List.Sort, given no comparer and so using the types' own comparison, orders message
 * and call histories newest first. Texts at 21:00, 21:30 and 21:10 come out as new, mid, old. Of
 * two calls an hour apart, B, the later one, comes first.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class HistoryOrderTests
{
    [Fact]
    public void MessageAndCallHistoriesSortNewestFirst()
    {
        var day = new DateTime(2014, 11, 4, 21, 0, 0);
        var texts = new List<MessageHistory>
        {
            new MessageHistory("A", "1", day, 1, "old", 0),
            new MessageHistory("B", "2", day.AddMinutes(30), 2, "new", 0),
            new MessageHistory("C", "3", day.AddMinutes(10), 1, "mid", 0),
        };
        texts.Sort();
        Assert.Equal(new[] { "new", "mid", "old" }, texts.ConvertAll(m => m.Content));

        var calls = new List<CallHistory>
        {
            new CallHistory("A", "1", day, 1, "", true),
            new CallHistory("B", "2", day.AddHours(1), 2, "", true),
        };
        calls.Sort();
        Assert.Equal("B", calls[0].Name);
    }
}
