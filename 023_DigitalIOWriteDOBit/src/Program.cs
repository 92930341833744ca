/*
 * Asks for an IPv4 address until it matches the regex, then opens the HSDAQ device there, waits
 * for a key press, and switches DO bits 0 to 3 on in turn and then off in turn. After each write
 * it reads the DI and DO registers back and prints DO in hex. If device creation returns a zero
 * handle, the program just ends. The handle is released before the final wait for Q.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using HSDAQNet;

namespace Digital_IO_WriteDOBit
{
    class Program
    {
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}" +
                        @"(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        static void Main(string[] args)
        {
            Boolean ip_b = false;
            Boolean exitflag = false;
            string serverip = "";
            IntPtr hDevice = IntPtr.Zero;
            UInt64 DI = 0, DO = 0;
            Int32 DO_cnt = 4;
            

            while (!ip_b)
            {
                Console.WriteLine("Please Enter IP!!");
                serverip = Console.ReadLine();
                ip_b = IsIP(serverip);
                if(!ip_b)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    ip_b = true;
                    Thread.Sleep(100);
                }
            }
            

            hDevice = Sys.HS_Device_Create(serverip);
            if (hDevice != IntPtr.Zero)
            {
                Console.WriteLine("ET-7H16 Digital I/O WriteDObit Testing");
                Console.WriteLine("HSDAQ SDK Ver= " + Sys.GetSDKVersion());
                Console.WriteLine("ET7H16 Firmware Ver= " + Sys.GetFirmwareVersion(hDevice));

                IO.ReadDIO(hDevice, ref DI, ref DO);
                Console.WriteLine("Read DI=" + DI + " , DO=" + DO);
                Console.WriteLine("DO output test, press any key to continue...");
                // Polls without consuming the key, so that key stays buffered and the final
                // ReadKey reads it; pressing Q here quits as soon as the test ends.
                while (!exitflag)
                {
                    if (Console.KeyAvailable)
                    {
                        exitflag = true;
                    }
                }
                for (int i = 0; i < DO_cnt; i++)
                {
                    IO.WriteDOBit(hDevice, i, true);
                    IO.ReadDIO(hDevice, ref DI, ref DO);
                    Console.WriteLine("Read DO=0x" + DO.ToString("X"));
                    Thread.Sleep(10);
                }
                // Clears the same bits in the same order, reading DO back after each write.
                for(int i = 0; i < DO_cnt; i++)
                {
                    IO.WriteDOBit(hDevice, i, false);
                    IO.ReadDIO(hDevice, ref DI, ref DO);
                    Console.WriteLine("Read DO=0x" + DO.ToString("X"));
                    Thread.Sleep(10);
                }

                // Released before the quit prompt, since the handle is not used after this.
                Sys.HS_Device_Release(hDevice);

                Console.WriteLine("Press 'Q' to quit program");
                ConsoleKeyInfo cki;
                do
                {
                    cki = Console.ReadKey(true);
                } while (cki.Key != ConsoleKey.Q);//press 'q' to quit
            }
        }
    }
}
