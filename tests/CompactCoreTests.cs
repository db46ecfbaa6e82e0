/*
 * Checks that an FTP reply yields its leading number as the code, or 0 when the text has none or
 * is null, with the text kept whole, and that MeasuredText shrinks to .. when only 1 pixel is
 * allowed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Allevex.Compact.Core;
using Xunit;

public class CompactCoreTests
{
    [Fact]
    public void FtpResponseSplitsCodeAndText()
    {
        FtpResponse ok = new FtpResponse("230 Login successful.\r\n");
        Assert.Equal(230, ok.Code);
        Assert.Equal("230 Login successful.\r\n", ok.Text);
        Assert.Equal(0, new FtpResponse("Hello").Code);
        Assert.Equal(0, new FtpResponse(null).Code);
    }

    [Fact]
    public void MeasuredTextShortensToWhatFits()
    {
        using (Control owner = new Control())
        {
            Assert.Equal("..", new MeasuredText(owner, "Приёмка", owner.Font, 1).Text);
            Assert.Equal("Приёмка", new MeasuredText(owner, "Приёмка", owner.Font, 1000).Text);
        }
    }
}
