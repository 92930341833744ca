/*
 * Prompts until the typed text is a valid dotted IPv4 address, then connects to that device
 * through HSDAQNet, prints its identity and starts a continuous analog-input scan. A polling loop
 * asks the driver how many samples are buffered, reads that many into a new array and adds the
 * returned count to a running total. The loop ends on an error bit in the buffer status or when Q
 * is pressed, and then the handle is released.
 */
using System;
using HSDAQNet;

namespace PETAR400_AI_Continue_Mode
{
    class Program
    {
        public static bool IsIP(string ip)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        static void Main(string[] args)
        {
            bool done = false;
            bool isIP = false;
            string IPstr = "";
            IntPtr h = IntPtr.Zero;
            uint countsum = 0;
            Console.WriteLine("!!This program demonstrates how to use the continuous acquisition AI Buffer mode!!");
            Console.WriteLine("PET-AR400 has 4 AI channel");
            while (done != true)
            {
                Console.WriteLine("Please Enter IP!!");
                IPstr = Console.ReadLine();
                isIP = IsIP(IPstr);
                if (isIP == false)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    done = true;
                    System.Threading.Thread.Sleep(100);
                }
            }
            done = false;
            h = Sys.HS_Device_Create(IPstr);
            // A zero handle means no connection, so the program returns before any other driver
            // call uses it.
            if (h == IntPtr.Zero)
            {
                Console.WriteLine("Connect Fail");
                Console.WriteLine("\nPress any key to close...");
                Console.ReadKey();
                return;
            }
            // read the device information
            string ModuleName = Sys.HS_GetModelName(h);
            Console.WriteLine("Module Name      : " + ModuleName);
            Console.WriteLine("Firmware Version : " + Sys.GetFirmwareVersion(h));
            Console.WriteLine("HSDAQ Version    : V." + Sys.GetSDKVersion());
            Console.WriteLine("HSDAQNet Version : V." + Sys.GetHSDAQNetVersion());
            /// AI Scan Parameter
            short Channel = 4;               // How many AI channels to scan{1, 2, 3, 4}
            short Gain = 0;                  // 0 : 1, 1 : 2, 2 : 4, 3 : 8, 4 : 16, 5 : 32
            short Mode = 0;                  // 0 : Differential
            short trigsrc = 0;
            short trigslp = 0;
            int samplerate = 32000;          // Range is 1 ~ 250k
            uint targetcnt = 0;              // Default is 0, the unit is sample 
            /// Setting the AI scanning parameters
            HSIO.HS_SetAIScanParam(h, Channel, Gain, Mode, samplerate, targetcnt, trigsrc, trigslp);
            /// Getting the AI scanning parameters
            HSIO.HS_GetAIScanParam(h, ref Channel, ref Gain, ref Mode, ref samplerate, ref targetcnt, ref trigsrc, ref trigslp);
            Console.WriteLine("Channel    : " + Channel);
            Console.WriteLine("Gain       : " + Gain);
            Console.WriteLine("Mode       : " + Mode);
            Console.WriteLine("Samplerate : " + samplerate);
            Console.WriteLine("targetcnt  : " + targetcnt);
            Console.WriteLine("---------------------------------------------------------");
            Console.WriteLine("Start AI scan!");
            HSIO.HS_StartAIScan(h);
            // done is reused here as the stop flag. It was reset to false after the address loop
            // so this loop can run.
            while (done != true)//press q escape
            {
                ushort status = 0;
                uint datacnt = 0;
                HSIO.HS_GetAIBufferStatus(h, ref status, ref datacnt);
                // Either bit 0x02 or bit 0x08 in the status is treated as an error, which stops
                // the scan and leaves the loop.
                if ((status & 0x02) == 0x02 | (status & 0x08) == 0x08)
                {
                    Console.WriteLine("Error code 0x" + ErrHandling.GetLastError().ToString("x8"));
                    HSIO.HS_StopAIScan(h);
                    break;
                }
                // The array is sized from the count just reported, so a count of zero gives an
                // empty array.
                float[] AIvalue = new float[datacnt];
                // The total grows by what the read returns, not by datacnt.
                countsum += HSIO.HS_GetAIBuffer(h, AIvalue, datacnt);
                Console.Write(countsum + "\r");
                if (Console.KeyAvailable)
                {
                    // ReadKey(true) hides the key, and any key other than Q is consumed and
                    // ignored.
                    if (Console.ReadKey(true).Key == ConsoleKey.Q)
                    {
                        HSIO.HS_StopAIScan(h);
                        done = true;
                    }
                }
            }
            // Reached after both Q and the error break, so the handle is released either way.
            Sys.HS_Device_Release(h);
            Console.WriteLine("\nTotal reads : " + countsum);
            Console.WriteLine("\nPress any key to close...");
            Console.ReadKey();
        }
    }
}
