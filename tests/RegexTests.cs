/*
 * Tests digitRegex2, whose options and pending matches persist between calls on the same instance.
 */
using Xunit;

// Forms share one display and the classes keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RegexTests
{
    [Fact]
    public void ReplaceXUsesTheOptionsNamed()
    {
        digitRegex2 d = new digitRegex2();
        // Option names match case-insensitively, unknown names are dropped, and the result lists
        // each option followed by a space.
        Assert.Equal("IgnoreCase Multiline ", d.SetRegexOptions("multiline,IGNORECASE,Foo"));
        Assert.Equal("a\n-\n-", d.ReplaceX("^abc$", "a\nABC\nabc", "-"));
        Assert.Equal("", d.SetRegexOptions(""));
        // With the options cleared, ^ and $ anchor only the whole text and case matters, so
        // nothing matches.
        Assert.Equal("a\nABC\nabc", d.ReplaceX("^abc$", "a\nABC\nabc", "-"));
        Assert.Equal("x-y-", d.ReplaceX("a", "xaya", "-"));
    }

    [Fact]
    public void MatchXWalksTheMatches()
    {
        digitRegex2 d = new digitRegex2();
        d.SetRegexOptions("");
        // MatchX returns the first match and keeps the rest for GetNextMatch, which returns an
        // empty string once they run out.
        Assert.Equal("12", d.MatchX("(?<n>\\d+)", "a12 b34"));
        Assert.Equal("12", d.GetMatchGroups("n"));
        Assert.Equal("34", d.GetNextMatch());
        Assert.Equal("", d.GetNextMatch());
        // a text with lone CRs is matched as CRLF
        Assert.Equal("x\r\n", d.MatchX("x\r\n", "x\ry"));
    }

    [Fact]
    public void LineBreaksAreConverted()
    {
        digitRegex2 d = new digitRegex2();
        // r_rn turns lone CRs into CRLF but leaves existing CRLFs alone, while RN_R turns CRLF and
        // LF into CR.
        Assert.Equal("a\r\nb\r\nc", d.r_rn("a\rb\rc"));
        Assert.Equal("a\r\nb\rc", d.r_rn("a\r\nb\rc"));
        Assert.Equal("a\rb\rc", d.RN_R("a\r\nb\nc"));
    }
}
