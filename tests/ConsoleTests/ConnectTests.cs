/*
 * Drives the 018 console program through its IP prompt: a malformed address is asked for again,
 * the loopback address connects and prints the model and versions, and another address fails.
 */
using Xunit;

namespace ConsoleTests
{
    public class ConnectTests
    {
        [Fact]
        public void AsksAgainAfterMalformedIpThenShowsModelAndVersions()
        {
            using var pty = new Pty("018_ET7H24AIBuffreNSample");
            pty.WaitFor("Please Enter IP!!");
            pty.Send("1.2.3\n");
            string text = pty.WaitFor("Please enter the correct IP");
            pty.Send("127.0.0.1\n");
            // Searching only past the earlier output means the version lines must appear after the
            // retry.
            text = pty.WaitFor("HSDAQNet Version : V.", after: text.Length);
            Assert.Contains("Module Name      : ET-7H16", text);
            Assert.Contains("Firmware Version : 1.3.2", text);
            Assert.Contains("HSDAQ Version    : V.1.5.0", text);
        }

        [Fact]
        public void NonLoopbackAddressGivesConnectFail()
        {
            using var pty = new Pty("018_ET7H24AIBuffreNSample");
            pty.WaitFor("Please Enter IP!!");
            pty.Send("192.0.2.1\n");
            pty.WaitFor("Connect Fail");
            pty.Send("x");
            pty.WaitExit();
        }
    }
}
