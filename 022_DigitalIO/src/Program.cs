/*
 * Asks for an IPv4 address until IsIP accepts it, then opens a device handle with it through Sys.
 * With a non-zero handle, it prints the SDK and firmware versions and reads DI and DO. It then
 * waits for a key, writes 0x3 to DO and reads both again. It releases the handle before waiting
 * for Q.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using HSDAQNet;

namespace Digital_IO
{
    class Program
    {
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }

        static void Main(string[] args)
        {
            bool check = false;
            bool isOK = false;
            bool stop = false;
            String IP = "";

            IntPtr hdev;
            ulong Di = 0;
            ulong Do = 0;

            while (!check)
            {
                Console.WriteLine("Please Enter IP!!");
                IP = Console.ReadLine();
                isOK = IsIP(IP);

                if (!isOK)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    check = true;
                    Thread.Sleep(100);
                }
            }

            hdev = Sys.HS_Device_Create(IP);

            // A zero handle means creation failed, and the program then ends without any message.
            if (hdev != System.IntPtr.Zero)
            {

                Console.WriteLine("ET-7H16 Digital I/O Testing");
                Console.WriteLine("HSDAQ SDK Ver= " + Sys.GetSDKVersion());
                Console.WriteLine("ET7H16 Firmware Ver= " + Sys.GetFirmwareVersion(hdev));

                // read DI and DO
                IO.ReadDIO(hdev, ref Di, ref Do);
                Console.WriteLine("Read DI=" + Di + " , DO=" + Do);

                // write 0x3 to DO
                Console.WriteLine("Write 0x3 to Digital output, press any key to continue...");
                // The key is only detected, not read, so it stays buffered and the closing ReadKey
                // loop gets it first; pressing Q here ends the program right after the second
                // read.
                while (!stop)
                {
                    if (Console.KeyAvailable == true)
                    {
                        stop = true;
                    }
                }

                IO.WriteDO(hdev, 0x3);

                // read DI and DO
                IO.ReadDIO(hdev, ref Di, ref Do);
                Console.WriteLine("Read DI=" + Di + " , DO=" + Do);

                // release device handle
                Sys.HS_Device_Release(hdev);

                Console.WriteLine("Press 'Q' to quit program");
                ConsoleKeyInfo inKey;
                do
                {
                    inKey = Console.ReadKey(true);
                } while (inKey.Key != ConsoleKey.Q);
            }
        }
    }
}
