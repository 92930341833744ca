/*
 * Asks for an IPv4 address until one matches a dotted-quad pattern, then opens an HSDAQ device
 * handle with it. With a nonzero handle it polls 100 times, printing the digital input and output
 * words and eight analog input readings on each pass. It then releases the handle and waits for Q.
 * A zero handle ends the program without reading anything.
 */
using System;


namespace Read_AI_DIO
{
    class Program
    {

        public static bool IsIP(string ip)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(ip,
         @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }


        static void Main(string[] args)
        {
            bool isIpaddress = false;
            bool valid_ip = false;
            string IpAddress = "";
            IntPtr hsDevice;
            ulong gDI = 0;
            ulong gDO = 0;

            int i = 0;

            // This must not exceed the length of fAIValues, because the print loop indexes up to
            // channel minus one.
            int channel = 8;

            float[] fAIValues = new float[8];



            while (isIpaddress == false)
            {
                Console.WriteLine("Please Enter IP!!");
                IpAddress = Console.ReadLine();

                valid_ip = IsIP(IpAddress);

                if (valid_ip == false)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    isIpaddress = true;
                    System.Threading.Thread.Sleep(100);
                }
            }


            hsDevice = HSDAQNet.Sys.HS_Device_Create(IpAddress);
            if (hsDevice != IntPtr.Zero)
            {
                Console.WriteLine("ET-7H16 Read AI / DIO");
                Console.WriteLine("HSDAQ SDK Ver= " + HSDAQNet.Sys.GetSDKVersion());
                Console.WriteLine("ET7H16 Firmware Ver= " + HSDAQNet.Sys.GetFirmwareVersion(hsDevice));

                // 100 passes with a 10 ms sleep each take at least about one second.
                while (i < 100)
                {
                    Console.WriteLine("[" + i + "]");

                    //Digital I/O 
                    HSDAQNet.IO.ReadDIO(hsDevice, ref gDI, ref gDO);
                    // gDI and gDO are passed by ref and hold the values from the latest read.
                    Console.WriteLine("Read DI=" + gDI + " , " + "DO=" + gDO);

                    //Analog Input 
                    HSDAQNet.IO.ReadAIALL(hsDevice, 0, fAIValues, channel);
                    // This prints the same number of values that ReadAIALL was asked to fill.
                    for (int j = 0; j < channel; j++)
                    {
                        Console.WriteLine("[CH" + j + "]"
                         + fAIValues[j]);
                    }

                    i++;
                    System.Threading.Thread.Sleep(10);
                }

                // The handle is released before the key wait, so the device is not held while the
                // console stays open.
                HSDAQNet.Sys.HS_Device_Release(hsDevice);
                Console.WriteLine("Press 'Q' to quit program");

                ConsoleKeyInfo keypress;
                do
                {
                    keypress = Console.ReadKey(true);
                }
                while (keypress.Key != ConsoleKey.Q);
            }
        }
    }
}
