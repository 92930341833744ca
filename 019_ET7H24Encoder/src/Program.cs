/*
 * Console demo for one encoder channel of a networked ET-7H24. It asks for an IPv4 address until
 * one passes IsIP, then opens a device handle with Sys.HS_Device_Create. A key menu collects mode,
 * low pass filter and XOR settings, which are sent with HS_SetEncoderMode only when Run is chosen.
 * The program then polls HS_ReadEncoder every 500 ms until Q is pressed, calls HS_ClearEncoder,
 * and releases the handle, which must not be used after that.
 */
using HSDAQNet;
using System;
using System.Text.RegularExpressions;
using System.Threading;


//This demo is about how to use the ENCODER functions of ET-7H24
// ET-7H24 has 1 ENCODER channel

namespace ET7H24_Encoder
{
    class Program
    {
        // Check if IP is in correct format
        public static bool IsIP(string ip)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }


        static void Main(string[] args)
        {
            // The same flag ends both the IP prompt loop and the settings menu loop.
            bool flag = false;
            bool result = false;
            string IP = "";
            IntPtr hEt7H24 = IntPtr.Zero;
            // Every IO call below uses this channel index.
            int Channel = 0;        // ET-7H24 has 1 ENCODER channel
            //----- Parameter of Encoder -----//
            int Mode = 0;
            int Lpf = 0;
            int Xor = 0;
            UInt32 value = 0;



            // Check if IP is in the correct format
            Console.WriteLine("!!This demo is about how to use the encoder functions of ET-7H24!!");
            Console.WriteLine("ET-7H24 has 1 encoder channel");
            while (flag == false)
            {
                Console.WriteLine("Please Enter IP!!");
                IP = Console.ReadLine();
                result = IsIP(IP);
                if (result == false)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    flag = true;
                    Thread.Sleep(100);

                }
            }
            // Without this reset, the menu loop below would be skipped because flag is still true.
            flag = false;



            // Establish connection to the ET-7H24
            hEt7H24 = Sys.HS_Device_Create(IP);
            // A zero handle means the connection failed, so the program exits without calling
            // HS_Device_Release.
            if (hEt7H24 == IntPtr.Zero)
            {
                Console.WriteLine("Connect Fail");
                Console.WriteLine("\nPress any key to close...");
                Console.ReadKey();
                return;
            }
            IO.HS_ClearEncoder(hEt7H24, Channel);



            // Start to set parameter of encoder
            while (flag == false)
            {
                Console.WriteLine("1) Set Mode");
                Console.WriteLine("2) Set Low pass filter");
                Console.WriteLine("3) Set Xor");
                Console.WriteLine("9) Run");
                Console.WriteLine("Q) Quit");

                // Quit , Enter 9 , 1~3
                ConsoleKeyInfo inputKey = Console.ReadKey();
                    // Console.ReadKey echoes the pressed key, which is why the prompts begin with
                    // a newline; keys not listed simply show the menu again.
                    switch(inputKey.Key)
                {
                    case ConsoleKey.D1:
                    case ConsoleKey.NumPad1:
                        Console.WriteLine("\nInput Mode 0 ~ 2");
                        Console.WriteLine("[0] CW/CCW");
                        Console.WriteLine("[1] DIR/PLS");
                        Console.WriteLine("[2] A/B Phase");
                        // Non-numeric input keeps the previous value; the number is not
                        // range-checked against 0 to 2.
                        Mode = Int32.TryParse(Console.ReadLine(), out int mode) ? mode : Mode;
                        break;

                    case ConsoleKey.D2:
                    case ConsoleKey.NumPad2:
                        Console.WriteLine("\nInput LPF Mode 0 ~ 8");
                        Console.WriteLine("[0] Disable");
                        Console.WriteLine("[1] 3.6 MHz");
                        Console.WriteLine("[2] 1.8 MHz");
                        Console.WriteLine("[3] 950 KHz");
                        Console.WriteLine("[4] 480 KHz");
                        Console.WriteLine("[5] 240 KHz");
                        Console.WriteLine("[6] 120 KHz");
                        Console.WriteLine("[7] 60  KHz");
                        Console.WriteLine("[8] 30  KHz");
                        // As with Mode, non-numeric input keeps the old value and the range is not
                        // checked.
                        Lpf = Int32.TryParse(Console.ReadLine(), out int lpf) ? lpf : Lpf;
                        break;

                    case ConsoleKey.D3:
                    case ConsoleKey.NumPad3:
                        Console.WriteLine("\nInput Xor Mode 0 ~ 3");
                        Console.WriteLine("[0] A disable , B disable");
                        Console.WriteLine("[1] A enable  , B disable");
                        Console.WriteLine("[2] A disable , B enable");
                        Console.WriteLine("[3] A enable  , B enable");
                        Xor = Int32.TryParse(Console.ReadLine(), out int xor) ? xor : Xor;
                        break;

                    case ConsoleKey.D9:
                    case ConsoleKey.NumPad9:
                        flag = true;
                        // The settings reach the device only here, once, and cannot be changed
                        // after the menu loop ends.
                        IO.HS_SetEncoderMode(hEt7H24, Channel, Mode, Lpf, Xor);
                        break;

                    case ConsoleKey.Q:
                        // Quitting from the menu releases the handle without ever sending encoder
                        // settings.
                        Sys.HS_Device_Release(hEt7H24);
                        return;
                }
            }
            

            // Start to read ENCODER value 
            Console.WriteLine("\nPress 'Q' to stop...");
            while (true)
            {
                // The reading is written into value through the ref argument.
                IO.HS_ReadEncoder(hEt7H24, Channel, ref value);
                // The carriage return moves the cursor back so each reading overwrites the same
                // console line.
                Console.Write("\rENC value : " + value);
                Thread.Sleep(500);

                // Checking KeyAvailable keeps the loop from blocking; because of the 500 ms sleep,
                // Q can take up to about half a second to take effect, and other keys are read
                // without echo and ignored.
                if (Console.KeyAvailable) //Close
                {
                    if (Console.ReadKey(true).Key == ConsoleKey.Q)
                    {
                        break;
                    }
                }
            }
            // This runs while the handle is still valid, so it must come before the release.
            IO.HS_ClearEncoder(hEt7H24, Channel);
            Sys.HS_Device_Release(hEt7H24);


            Console.WriteLine("\nPress any key to close...");
            Console.ReadKey();
        }
    }


}
