using System;
using System.Text.RegularExpressions;
using System.Threading;
using HSDAQNet;

namespace ET7H24_Basic_IO
{
    class Program
    {
        //This is for IP checking
        public static bool IsIP(String ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }

        static void Main(string[] args)
        {
            bool CheckIP = false;
            bool ConnectIP = false;

            string IP = "";

            ulong DIValue = 0, DOValue = 0;

            IntPtr ptr = IntPtr.Zero;

            Console.WriteLine("!!This demo is about how to use the DI, DO and AO functions of ET-7H24!!");
            Console.WriteLine("ET-7H24 has 3 DI channel , 4 DO channel , 2 AO channel");
            /********* Input the IP address *********/
            while (!ConnectIP)
            {
                Console.WriteLine("Please Enter IP!!");
                IP = Console.ReadLine();
                CheckIP = IsIP(IP);
                if (!CheckIP)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    ConnectIP = true;
                    Thread.Sleep(100);
                }
            }
            // The flag is reset after the loop so it no longer tracks the input prompt.
            ConnectIP = false;

            // Create the connection with the IP
            ptr = Sys.HS_Device_Create(IP);
            // A zero handle means the device could not be opened, so no IO call may use it and
            // there is nothing to release.
            if(ptr == IntPtr.Zero)
            {
                Console.WriteLine("Connect Fail");
                Console.WriteLine("\nPress any key to close...");
                Console.ReadKey();
                return;
            }

            //Call function to control DIO
            //This function assumes that all entering arguments are correct.
            Console.WriteLine("1) Read DI/DO");
            Console.WriteLine("2) Write DO");
            Console.WriteLine("3) Clear DO");
            Console.WriteLine("4) Write AO");
            Console.WriteLine("Q) Quit");
            // Only one key is read, so the program runs a single command and then exits; any other
            // key just releases the device.
            ConsoleKeyInfo inputKey = Console.ReadKey();
            switch (inputKey.Key)
            {
                //Call ReadDIO to see the input & output value
                case ConsoleKey.D1:         // Normal keyboard 1
                case ConsoleKey.NumPad1:    // Keypad 1
                    // DI and DO come back in one call as bit masks; each channel is one bit of the
                    // ulong.
                    IO.ReadDIO(ptr, ref DIValue, ref DOValue);
                    Console.WriteLine("\nDI value : " + DIValue);
                    Console.WriteLine("DO value : " + DOValue);
                    break;
                //Call WriteDO to write value to DO channel
                case ConsoleKey.D2:         // Normal keyboard 2
                case ConsoleKey.NumPad2:    // Keypad 2
                    // 7 is binary 111, so DO channels 0, 1 and 2 turn on and channel 3 stays off.
                    IO.WriteDO(ptr, 7);
                    IO.ReadDIO(ptr, ref DIValue, ref DOValue);
                    Console.WriteLine("\nWrite DO value : " + DOValue);
                    // DO is reset before the single-bit write, so the value read back afterwards
                    // shows only channel 1's bit.
                    IO.WriteDO(ptr, 0);         //Restore the value of DO to 0

                    //Write DO for specific channel.
                    int channel = 1;
                    bool Value = true;
                    IO.WriteDOBit(ptr, channel, Value);
                    IO.ReadDIO(ptr, ref DIValue, ref DOValue);
                    Console.WriteLine("Write DO bit value : " + DOValue);
                    break;
                //Call WriteDO with 0 to reset all DO channels to zero.
                case ConsoleKey.D3:     // Normal keyboard 3
                case ConsoleKey.NumPad3:// Keypad 3
                    IO.WriteDO(ptr, 0);
                    break;
                //Call WriteAO to write value to specific AO channel
                case ConsoleKey.D4:     // Normal keyboard 4
                case ConsoleKey.NumPad4:// Keypad 4
                    // rng picks the output range code passed to WriteAO; Vol must lie within that
                    // range.
                    int ch = 1, rng = 0;
                    float Vol = 2.3f;
                    //Set the channel 1 voltage to 2.3V
                    IO.WriteAO(ptr, ch, rng, Vol);
                    Console.WriteLine("\nPlease use an electric meter to measure the analog output!");
                    break;
                case ConsoleKey.Q:      // Exit
                    // Quit releases here and returns, so it skips the shared release below and the
                    // closing prompt.
                    Sys.HS_Device_Release(ptr);
                    return;
            }
            //  Let ET-7H24 release
            Sys.HS_Device_Release(ptr);
          
            Console.WriteLine("\nPress any key to close...");
            Console.ReadKey();
        }
        
    }
}
