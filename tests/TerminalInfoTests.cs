using System;
using Bravitor.ResourceCoordination;
using Xunit;

public class TerminalInfoTests
{
    [Fact]
    public void ReportsTheTerminalIdentifiersAsHex()
    {
        TerminalInfo info = new TerminalInfo();
        // Set after construction, so the properties are expected to read these variables when
        // accessed.
        Environment.SetEnvironmentVariable("STUB_DEVICEID", "00112233445566778899AABBCCDDEEFF0102");
        Environment.SetEnvironmentVariable("STUB_UUID", "DEADBEEF");
        try
        {
            Assert.Equal("00112233445566778899AABBCCDDEEFF0102", info.DEVICEID);
            Assert.Equal("DEADBEEF", info.UUID);
        }
        finally
        {
            // Clearing in finally keeps the stubs from leaking into other tests when an assertion
            // fails.
            Environment.SetEnvironmentVariable("STUB_DEVICEID", null);
            Environment.SetEnvironmentVariable("STUB_UUID", null);
        }
        // Once the stubs are cleared, UUID is expected to match the trimmed, upper-cased machine
        // id.
        string machine = System.IO.File.ReadAllText("/etc/machine-id").Trim().ToUpperInvariant();
        Assert.Equal(machine, info.HWENTROPY);
        Assert.Equal(machine, info.UUID);
    }
}
