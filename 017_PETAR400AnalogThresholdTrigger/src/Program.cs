/*
 * Connects to a PET-AR400 at a typed IP address, sets up a four-channel analog input scan with an
 * analog threshold trigger, and polls the device until its buffer holds the target sample count.
 * It then reads that block and prints the first 400 values as comma-separated rows, one value per
 * channel. Every HSIO call uses the handle from HS_Device_Create, which is released at the end.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using HSDAQNet;
namespace PETAR400_Analog_Threshold_Trigger
{
    class Program
    {
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        static void Main(string[] args)
        {
            bool quitloop = false, ip_ok = false;
            bool ok;
            string ip = "";
            IntPtr dev = IntPtr.Zero;

            ushort AIStatus = 0;
            uint AIBufCount = 0;

            Console.WriteLine("!!This program demonstrates how to use Analog Input Trigger!!");
            Console.WriteLine("PET-AR400 has 4 AI channel"); 
            while (!quitloop)
            {
                Console.WriteLine("Please Enter IP!!");
                ip = Console.ReadLine();
                ip_ok = IsIP(ip);
                if (!ip_ok)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else { quitloop = true; Thread.Sleep(100); }
            }
            quitloop = false;
            dev = Sys.HS_Device_Create(ip);
            // A zero handle means no device, so the program stops before any HSIO call uses it.
            if (dev == IntPtr.Zero)
            {
                Console.WriteLine("Connect Fail");
                Console.WriteLine("\nPress any key to close...");
                Console.ReadKey();
                return;
            }
            string ModuleName = Sys.HS_GetModelName(dev);
            Console.WriteLine("Module Name      : " + ModuleName);
            Console.WriteLine("Firmware Version : " + Sys.GetFirmwareVersion(dev));
            Console.WriteLine("HSDAQ Version    : V." + Sys.GetSDKVersion());
            Console.WriteLine("HSDAQNet Version : V." + Sys.GetHSDAQNetVersion());

            //只舉4路類比做測試
            short ch = 4;
            short gain = 0;
            short mode = 6;
            short trigsrc = 0;
            short trigslp = 0;
            int rate = 16000;
            int triggerMode = 2;
            uint target = 4000;


            uint pre = 0;
            uint post = 4000;

            // Enable, high and low levels hold one entry per channel, here 2 and 1.5 for all four.
            byte[] enable = { 1, 1, 1, 1 };
            float[] high = { 2, 2, 2, 2 };
            float[] low = { 1.5f, 1.5f, 1.5f, 1.5f };
            float[] buf = new float[target];

            var currentDir = Directory.GetCurrentDirectory();

            // The parameters are written, then read back into the same variables, so the printed
            // values and later uses of ch and target reflect what the device returned.
            HSIO.HS_SetAIScanParam(dev, ch, gain, mode, rate, target, trigsrc, trigslp);
            Thread.Sleep(10);
            HSIO.HS_GetAIScanParam(dev, ref ch, ref gain, ref mode, ref rate, ref target, ref trigsrc, ref trigslp);

            // Each of the four channels is enabled, with high level 2 and low level 1.5; pre and
            // post counts of 0 and 4000 are passed along with the read-back channel count.
            ok = HSIO.HS_SetAIAnalogTriggerParam(dev, triggerMode, enable, high, low, ch, pre, post, 0);
            Console.WriteLine("Channel    : " + ch);
            Console.WriteLine("Gain       : " + gain);
            Console.WriteLine("Mode       : " + mode);
            Console.WriteLine("Samplerate : " + rate);
            Console.WriteLine("targetcnt  : " + target);
            Console.WriteLine("---------------------------------------------------------");
            Console.WriteLine("Start!");
            HSIO.HS_StartAIScan(dev);
            while (!quitloop)
            {
                // If the status call fails, AIBufCount keeps its previous value, so the loop
                // simply polls again without sleeping.
                ok = HSIO.HS_GetAIBufferStatus(dev, ref AIStatus,  ref AIBufCount);
                if (ok == true)
                {
                    // Status bits 2 or 8 end the scan; buf then stays all zeros and is still
                    // printed below.
                    if (((AIStatus & 2) == 2) || ((AIStatus & 8) == 8))
                    {
                        Console.WriteLine("Error code 0x" + ErrHandling.GetLastError().ToString("x8"));
                        HSIO.HS_StopAIScan(dev);
                        break;
                    }
                    Console.Write(AIBufCount + "\r");
                }
                // The block is read and the scan stopped only once the count reaches target, which
                // also ends the loop.
                if (AIBufCount >= target)
                {
                    HSIO.HS_GetAIBuffer(dev, buf, target);
                    HSIO.HS_StopAIScan(dev);
                    quitloop = true;
                }
            }
            for (int i = 0; i < 400; i++)
            {
                // With ch 4, indexes 3, 7, 11 and so on end a row, giving 100 rows of four values.
                if (i % ch == ch - 1)
                {
                    Console.Write(buf[i].ToString("F4") + "\r\n");
                }
                else
                {
                    Console.Write(buf[i].ToString("F4") + ",");
                }
            }
            Sys.HS_Device_Release(dev);
            Console.WriteLine("\nTotal reads : " + AIBufCount);

            Console.WriteLine("\nPress any key to close...");
            Console.ReadKey();
        }
    }
}
