/*
 * Asks for an IPv4 address, opens the acquisition device at that address and opens a serial port
 * used to drive a remote PWM output as the trigger source. It then sets up an AI scan with a
 * target sample count, reads the settings back and starts the scan. A loop polls the buffer status
 * about every 10 ms, and the first key press drives the PWM output for about one second. Once
 * enough samples are buffered it reads them, stops the scan, releases the device and closes the
 * port, then waits for Q.
 */
using System;

using System.Text.RegularExpressions;

using PACNET;
using HSDAQNet;

namespace AI_Scan_N_Sample_PostTrigger
{
    class Program
    {
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }

        static void Main(string[] args)
        {
            string IP = "";
            bool isIP = false;
            bool isExitEnterLoop = false;
            bool isExitLoop = false;
            IntPtr handle, hCom;
            short ch = 8;
            int tick = 0;
            string comStr = "COM13,9600,N,8,1";
            short gain = 0;
            uint bufferCount = 0;
            ushort buffStatus = 0;
            uint AP = 0;
            short trigMode = 2;
            // The scan ends once the buffered count reaches this value.
            uint targetCnt = 30000;
            int sampleRate = 30000;
            short slope = 0;
            short ChSel = 0;
            // Holds eight times targetCnt values (30000 × 8 = 240000 floats), the same factor as
            // ch.
            float[] rawData = new float[targetCnt*8];
            uint errCode;

            Console.WriteLine("This demo uses I-7088 as a trigger module.\r\nUsers can change the trigger mode by themselves, such as using a signal generator, just remove the part about controlling I-7088 below.");

            // Repeats until the input passes IsIP, so the device is only created from a
            // well-formed address.
            while (!isExitEnterLoop)
            {
                Console.WriteLine("Please Enter IP!!");
                IP = Console.ReadLine();
                isIP = IsIP(IP);
                if (!isIP)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    isExitEnterLoop = true;
                    System.Threading.Thread.Sleep(100);
                }
            }
            handle = HSDAQNet.Sys.HS_Device_Create(IP);
            // If device creation returns IntPtr.Zero, the whole block is skipped and the program
            // ends without the Q prompt.
            if (handle != IntPtr.Zero)
            {
                Console.WriteLine("ET-7H16 Analog Input Scan Testing [N sample mode & Post-trigger] using I-7088");
                Console.WriteLine("HSDAQ SDK Ver= " + HSDAQNet.Sys.GetSDKVersion());
                Console.WriteLine("ET7H16 Firmware Ver= " + HSDAQNet.Sys.GetFirmwareVersion(handle));
                // step 0 : COM port setting for I-7088 
                hCom = PACNET.UART.Open(comStr);

                // step 0 : Stop the I-7088 trigger signal
                PWM.SetPWMStart(hCom, PAC_IO.PAC_REMOTE_IO(1), 0);

                // step 1 : Initial HS_SetAIScanParam
                // Register connection, AI sample gain setting, trigger mode setting, sample rate setting and etc.
                if (!HSIO.HS_SetAIScanParam(handle, ch, gain, trigMode, sampleRate, targetCnt, slope, ChSel))
                {
                    // A setup failure happens before the scan starts, so only the device and the
                    // port are released before returning.
                    Console.WriteLine("Error code1 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
                    HSDAQNet.Sys.HS_Device_Release(handle);
                    PACNET.UART.Close(hCom);
                    return;
                }
                // The locals are overwritten with the device's values, so the printed line shows
                // the settings actually applied.
                HSIO.HS_GetAIScanParam(handle, ref ch, ref gain, ref trigMode, ref sampleRate, ref targetCnt, ref slope, ref ChSel);
                Console.WriteLine("Ch=" + ch + ",Gain=" + gain + ",TrigMode=" + trigMode + ",sampleRate=" + sampleRate + ",targetCnt=" + targetCnt);

                // step 2 : Start AI Scan Acquisition
                // A failed start skips the monitoring loop.
                if (!HSIO.HS_StartAIScan(handle))
                {
                    Console.WriteLine("Error code2 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
                    // The loop below is skipped, but the stop, release and close steps after it
                    // still run, and AP stays 0.
                    isExitLoop = true;
                }

                // step 3 : Use HS_GetAIBufferStatus to monitor the acquisition process
                Console.WriteLine("Press any key to trigger an external signal....");

                // Ends on a successful buffer read, a status query failure or a buffer status
                // error.
                while (!isExitLoop)
                {
                    // step 3 : use HS_GetAIBufferStatus monitor acquisition process
                    if (!HSIO.HS_GetAIBufferStatus(handle, ref buffStatus, ref bufferCount))
                    {
                        Console.WriteLine("Error code3 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
                        break;
                    }
                    else
                    {
                        // Buffer status error monitor
                        if (buffStatus > 2 && ((buffStatus >> 7) & 0x01) != 1)
                        {
                            // Reached when the status is above 2 with bit 7 clear. For example, 3
                            // stops here, while 131 (0x83) passes on.
                            Console.WriteLine("BufferStatus Error<" + buffStatus + ">," + bufferCount);
                            break;
                        }

                        // Wait for user-defined buffer is filled full
                        if ((bufferCount >= targetCnt) && (buffStatus > 2))
                        {
                            // Reads bufferCount samples into rawData. The return value is the count
                            // printed as "AP total read" at the end.
                            AP = HSIO.HS_GetAIBuffer(handle, rawData, bufferCount);
                            // Reading only happens when the status is above 2 with bit 7 set and
                            // at least targetCnt samples are buffered.
                            isExitLoop = true;
                        }
                    }

                    // I-7088 trigger
                    // The key is read here, so it is not left for the quit prompt below.
                    if (Console.KeyAvailable && tick == 0)
                    {
                        // Setting tick to 1 makes the trigger fire only once per run, and later
                        // key presses stay in the console buffer.
                        Console.ReadKey(true);
                        tick = 1;
                        System.Threading.Thread.Sleep(100);
                        // This check only reports a failed port open; the PWM calls below are
                        // still attempted.
                        if (hCom == (IntPtr)(-1))
                        {
                            errCode = PACNET.ErrHandling.GetLastError();
                            Console.WriteLine(((PACNET.ErrCode)errCode).ToString() + "I-7088 COM Port open error" + "\r\n" + "Error Code: 0x" + errCode.ToString("X"));
                        }

                        // Sets channel 0 of remote module 1 to 10000, then sets mode 1 and starts
                        // the output only if this call succeeds.
                        if (!PWM.SetPWMFrequency(hCom, PAC_IO.PAC_REMOTE_IO(1), 0, 10000))
                        {
                            errCode = PACNET.ErrHandling.GetLastError();
                            Console.WriteLine(((PACNET.ErrCode)errCode).ToString() + "\n" + "Error Code: 0x" + errCode.ToString("X"));
                        }
                        else
                        {
                            PWM.SetPWMMode(hCom, PAC_IO.PAC_REMOTE_IO(1), 0, 1);
                            PWM.SetPWMStart(hCom, PAC_IO.PAC_REMOTE_IO(1), 1);
                            Console.WriteLine("The signal is triggered");
                        }

                        // The output runs for about one second before it is stopped, and buffer
                        // polling pauses during that time.
                        System.Threading.Thread.Sleep(1000);
                        PWM.SetPWMStart(hCom, PAC_IO.PAC_REMOTE_IO(1), 0);
                    }

                    // Throttles the polling to roughly 100 status queries per second.
                    System.Threading.Thread.Sleep(10);

                }

                // step 4 : Stop AI Scan Operation
                HSIO.HS_StopAIScan(handle);

                // step 5 : Release resources when AI Scan operation  complete 
                HSDAQNet.Sys.HS_Device_Release(handle);

                PACNET.UART.Close(hCom);
                // Prints 0 when the loop ended without a buffer read.
                Console.WriteLine("\r\nAP total read = " + AP + "\r\n");

                Console.WriteLine("Press 'Q' to quit program");
                ConsoleKeyInfo key;
                // Monitor exit program
                do
                {
                    // Other keys are read and ignored until Q is pressed.
                    key = Console.ReadKey(true);
                } while (key.Key != ConsoleKey.Q);
            }
        }
    }
}
