/*
 * Connects to an ET-7H24 data acquisition device at a typed-in IP address, sets up a four-channel
 * analog input scan with an analog trigger, and waits for the scan to finish. The handle from
 * HS_Device_Create is passed to every later device call and is released at the end. Scan
 * parameters are written, then read back into the same local variables, and those read-back values
 * drive the trigger setup, the console report and the printout. Progress is polled from the buffer
 * status until the scan stops or ends, and then the first 400 buffered values are printed as rows.
 */
using System;
using System.IO;
using HSDAQNet;
using System.Text.RegularExpressions;
using System.Threading;

namespace ET7H24_AI_Trigger
{
    class Program
    {
        
        /// <summary>
        /// Accepts exactly four dot-separated numbers, each from 0 to 255; an octet such as 256, or
        /// a fifth part, fails the anchored pattern.
        /// </summary>
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        static void Main(string[] args)
        {
            bool done = false;
            bool ok = false;
            string ip = "";
            IntPtr handle = System.IntPtr.Zero;

            UInt16 iStatus=0;
            UInt32 iTotalReads=0;

            Console.WriteLine("!!This program demonstrates how to use Analog Input Trigger!!");
            Console.WriteLine("ET-7H24 has 4 AI channel");
            // Repeats the prompt until the input passes IsIP; done is reset afterwards so the
            // polling loop can reuse it.
            while (!done) {
                Console.WriteLine("Please Enter IP!!");
                ip = Console.ReadLine();
                ok = IsIP(ip);
                if (ok)
                {
                    done = true;
                    Thread.Sleep(100);
                }
                else
                {
                    Console.WriteLine("Please enter the correct IP");
                }
            }
            done = false;
            // A zero handle means the connection failed, which is checked next.
            handle = HSDAQNet.Sys.HS_Device_Create(ip);

 
            if (handle == System.IntPtr.Zero)
            {
                Console.WriteLine("Connect Fail");
                Console.WriteLine("\nPress any key to close...");
                Console.ReadKey();
                return;
            }
            
            String modelname = HSDAQNet.Sys.HS_GetModelName(handle);
            Console.WriteLine("Module Name      : " + modelname);
            Console.WriteLine("Firmware Version : " + HSDAQNet.Sys.GetFirmwareVersion(handle));
            Console.WriteLine("HSDAQ Version    : V." + HSDAQNet.Sys.GetSDKVersion());
            Console.WriteLine("HSDAQNet Version : V." + HSDAQNet.Sys.GetHSDAQNetVersion());

            Int16 channel = 4; 
            Int16 gain = 0; 
            Int16 mode = 6; 
            Int16 mask = 0; 
            Int16 ClockSource = 0; 
            Int32 samplerate = 20000; 
            Int32 TriggerMode = 2;
            UInt32 targetcnt = 4000;
            UInt32 ProTime = 0;
            UInt32 HoldTime = 4000;
            byte[] EnableArray = new byte[] { 1, 1, 1, 1 };
            float[] UpperArray = new float[]{ 2, 2, 2, 2 };
            float[] LowerArray = new float[] { 1.5f, 1.5f, 1.5f, 1.5f };

            float[] values = new float[targetcnt];

            string path = Directory.GetCurrentDirectory();
            HSDAQNet.HSIO.HS_SetAIScanParam(handle, channel, gain, mode, samplerate, targetcnt, mask, ClockSource);
            Thread.Sleep(10);
            // Overwrites channel, gain, mode, samplerate, targetcnt, mask and ClockSource with the
            // settings the device reports, so everything after this line uses those values.
            HSDAQNet.HSIO.HS_GetAIScanParam(handle, ref channel, ref gain, ref mode, ref samplerate, ref targetcnt, ref mask, ref ClockSource);

            ok = HSDAQNet.HSIO.HS_SetAIAnalogTriggerParam(handle, TriggerMode, EnableArray, UpperArray, LowerArray, channel, ProTime, HoldTime, 0); 

            Console.WriteLine("Channel    : "+channel);
            Console.WriteLine("Gain       : "+gain);
            Console.WriteLine("Mode       : "+mode);
            Console.WriteLine("Samplerate : "+samplerate);
            Console.WriteLine("targetcnt  : "+targetcnt);
	        Console.WriteLine("---------------------------------------------------------");

            Console.WriteLine("Start!");

            HSDAQNet.HSIO.HS_StartAIScan(handle);

            while (!done)
            {
                ok = HSDAQNet.HSIO.HS_GetAIBufferStatus(handle, ref iStatus, ref iTotalReads);

                if (ok)
                {
                    // A set isStop bit ends polling early and prints the last error code;
                    // HS_GetAIBuffer is then never called, so values keeps its zero defaults.
                    if ((iStatus & (UInt16)(HSDAQMode.Enums.iStatus.isStop)) == (UInt16)(HSDAQMode.Enums.iStatus.isStop))
                    {
                        Console.WriteLine("Error code 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
                        HSDAQNet.HSIO.HS_StopAIScan(handle);
                        break;
                    }
                    else
                    {
                        // The carriage return rewrites the count on the same console line.
                        Console.Write(iTotalReads + "\r");
                    }
                }

                // Both conditions are required, enough reads and a set ScanEnd bit, so a high
                // count alone does not end the loop.
                if ((iTotalReads >= targetcnt) && ((iStatus & (UInt16)(HSDAQMode.Enums.iStatus.ScanEnd)) == (UInt16)(HSDAQMode.Enums.iStatus.ScanEnd)))
                {
                    HSDAQNet.HSIO.HS_GetAIBuffer(handle, values, targetcnt);
                    HSDAQNet.HSIO.HS_StopAIScan(handle);
                    break;
                }
            }

            // Samples are interleaved by channel, so with channel at 4 every index where i % 4 is
            // 3 ends a row, giving 100 rows of four values.
            for (int i = 0; i < 400; i++)
            {
                if ((i % channel) == channel - 1)
                {
                    Console.Write(values[i].ToString("F4") + "\r\n");
                }
                else
                {
                    Console.Write(values[i].ToString("F4") + ",");
                }
            }

            // Frees the device handle, which is not used after this.
            HSDAQNet.Sys.HS_Device_Release(handle);

            Console.WriteLine("\nTotal reads : " + iTotalReads);

            Console.WriteLine("\nPress any key to close...");

            Console.ReadKey();
        }
    }
}
