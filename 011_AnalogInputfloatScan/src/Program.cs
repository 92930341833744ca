/*
 * Console program that asks for a device IP address, opens it through HSDAQNet, configures an
 * analog-input scan and prints its settings and per-channel gain and offset. It then starts the
 * scan and polls the buffer status until the user presses Q or the status reports an error. It
 * reads the reported count of samples as floats, stops the scan and releases the device. Every
 * failing library call prints the value from ErrHandling.GetLastError as eight hex digits.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using HSDAQNet;


namespace Analog_Input_float_Scan
{
    class Program
    {
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        static void Main(string[] args)
        {
            string DeviceIp = "";
            bool bcheck = false;
            bool boutRet = false;
            bool boutloop = false;
            bool bscanloop = false;
            IntPtr ET7;
            uint RetErr;
            ushort Gain = 0;
            short Offset = 0;
            ushort[] Gain1 = new ushort[8];
            short[] Offset1 = new short[8];

            short Ch = 8;
            short Gain1ADC = 0;

            uint cnt = 0;
            ushort Status = 0;
            uint AlreadyCnt = 0;
            short TrigMode = 0;
            uint targetCnt = 0;
            int SampleRate = 1000;
            short ConvClkSrc = 0;
            short TrigClkSrc = 0;
            // Keeps asking until IsIP accepts the input, so HS_Device_Create is never called with
            // malformed text.
            while (!boutloop)
            {
                Console.WriteLine("Please Enter IP!!");
                DeviceIp = Console.ReadLine();
                bcheck = IsIP(DeviceIp);
                if (bcheck == false)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    boutloop = true;
                    Thread.Sleep(100);
                }

            }
         

            ET7 = Sys.HS_Device_Create(DeviceIp);

            // A zero handle skips everything below, including the final Q prompt, so the program
            // exits at once.
            if (ET7 != System.IntPtr.Zero) // == 0, if create device object exception, will return 0
            {
                Console.WriteLine("HSDAQ SDK Ver= " + Sys.GetSDKVersion());
                Console.WriteLine("ET7H16 Firmware Ver= " + Sys.GetFirmwareVersion(ET7));
                // Requests 8 channels at 1000 samples per second, with zero for the gain code,
                // trigger mode, target count and both clock sources.
                boutRet = HSIO.HS_SetAIScanParam(ET7, Ch, Gain1ADC, TrigMode, SampleRate, targetCnt, ConvClkSrc, TrigClkSrc);
                if (boutRet == false)
                {
                    RetErr = ErrHandling.GetLastError();
                    Console.WriteLine("Error code1 0x" + RetErr.ToString("x8"));
                }
                else
                {
                     // Reads the settings back into the same variables, so the gain loop below and
                     // the printed line use the values the device reports.
                     HSIO.HS_GetAIScanParam(ET7, ref Ch, ref Gain1ADC, ref TrigMode, ref SampleRate, ref targetCnt, ref ConvClkSrc, ref TrigClkSrc);
                     Console.WriteLine("Ch=" + Ch +",Gain=" + Gain1ADC + ",TrigMode=" + TrigMode + ",sampleRate=" + SampleRate+ ",targetCnt=" + targetCnt);
                }
                //Get Gain and OffSet
                for (int i = 0; i < 8; i++)
                {
                    // Reads gain and offset for channels 0 to 7 at the gain code returned above.
                    Config.HS_ReadGainOffset(ET7, i, Gain1ADC, ref Gain, ref Offset);
                    Gain1[i] = Gain;
                    Offset1[i] = Offset;
                    Console.WriteLine("[ch" + i + "]Gain = " + Gain + " , Offset = " + Offset);
                }
                // boutRet still holds the HS_SetAIScanParam result here, so a failed setup prints
                // its error again, skips the scan and releases the device.
                if (boutRet == false)
                {
                    RetErr = ErrHandling.GetLastError();
                    Console.WriteLine("Error code1 0x" + RetErr.ToString("x8"));
                    Sys.HS_Device_Release(ET7);
                }
                else
                {
                    boutRet = HSIO.HS_StartAIScan(ET7);   // start scan
                    if (boutRet == false)
                    {
                        RetErr = ErrHandling.GetLastError();
                        Console.WriteLine("Error code2 0x" + RetErr.ToString("x8"));
                    }

                    Console.WriteLine("Press 'Q' to stop capturing data");

                    // bscanloop is never set, so the loop ends only through one of the two breaks.
                    while (!bscanloop)
                    {
                        boutRet = HSIO.HS_GetAIBufferStatus(ET7, ref Status, ref cnt);
                        Console.Write("{0}\r", cnt);
                        if (boutRet == false)
                        {
                            RetErr = ErrHandling.GetLastError();
                            Console.WriteLine("Error code3 0x" + RetErr.ToString("x8"));
                        }
                        else
                        {
                            // Status values 0 to 2 pass, and so does any value with bit 7 set: 3
                            // stops the scan here, while 129 (bit 7 set) keeps polling.
                            if ((Status > 2) && ((Status >> 7 & 0x01) != 1))
                            {
                                Console.WriteLine("BufferStatus Error<" + Status + ">," + cnt);
                                break;
                            }
                        }

                        // Q is checked on every pass, so the user can also stop a scan that
                        // delivers nothing.
                        if (Console.KeyAvailable)
                        {
                            ConsoleKeyInfo key = Console.ReadKey(true);
                            if (key.Key == ConsoleKey.Q)
                                break;
                        }
                    }

                    // Sized from the last polled cnt, so cnt = 100 gives 1600 floats; a count of 0
                    // gives an empty array.
                    float[] buffer = new float[(cnt * 16)];
                    // AlreadyCnt is the count HS_GetAIBuffer returns, which is printed after the
                    // device is released.
                    AlreadyCnt = HSIO.HS_GetAIBuffer(ET7, buffer, cnt);

                    HSIO.HS_StopAIScan(ET7);
                    Sys.HS_Device_Release(ET7);
                    Console.WriteLine("\r\nAP total read = " + AlreadyCnt + "\r\n");

                }
                Console.WriteLine("Press 'Q' to quit program");
                // Holds the console open until Q is pressed.
                do
                {
                  
                }
                while (Console.ReadKey(true).Key != ConsoleKey.Q);


            }
        }
    }
}
