/*
 * Checks NtpTimeForm against a local NTP server, accepting any time within a minute of the local
 * clock.
 */
using System;
using MailMakerPop;
using Xunit;

// Runs under stubs/ntp/run: a local NTP server, with the fallback names mapped to it.
public class NtpTests
{
    private static void AssertNow(DateTime dt)
    {
        Assert.InRange(dt, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    }

    [Fact]
    public void FireNtpGetsTheServersTime()
    {
        NtpTimeForm f = new NtpTimeForm();
        f.Fire_NTP("localhost");
        AssertNow(DateTime.Parse(f.Get_Result()));
    }

    [Fact]
    public void GetTimeStampAsksTheNtpNames()
    {
        AssertNow((DateTime)new NtpTimeForm().Get_TimeStamp());
    }

    [Fact]
    public void FireNtpLeavesNoResultWhenTheServerCantBeReached()
    {
        NtpTimeForm f = new NtpTimeForm();
        f.Fire_NTP("no-such-host.invalid");
        // An unreachable host leaves an empty result rather than throwing.
        Assert.Equal("", f.Get_Result());
    }
}
