using System;
using System.Runtime.InteropServices;
using HSDAQNet;
using Xunit;

namespace ConsoleTests
{
    /// <summary>The tests that call the libraries in this process share the driver, so they run one at a time.</summary>
    [CollectionDefinition("unit", DisableParallelization = true)]
    public class UnitCollection { }

    static class Unit
    {
        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        static extern int unsetenv(string name);

        static readonly string[] Inputs = { "HSDAQ_AI", "HSDAQ_DI", "HSDAQ_PULSE_HZ", "HSDAQ_TRIG_MS", "HSDAQ_SD" };

        /// <summary>Connects to the simulated unit with these inputs wired (name, value pairs).</summary>
        public static IntPtr Connect(params string[] env)
        {
            foreach (string name in Inputs) unsetenv(name);
            for (int i = 0; i + 1 < env.Length; i += 2) setenv(env[i], env[i + 1], 1);
            IntPtr h = Sys.HS_Device_Create("127.0.0.1");
            Assert.NotEqual(IntPtr.Zero, h);
            return h;
        }
    }
}
