/*
 * Asks for an IPv4 address, opens the acquisition unit at that address and a serial port to a
 * pulse module, sets up an 8-channel analog scan, and polls the unit's buffer until the scan count
 * reaches the target, then reads the samples as floats. While polling, each key press makes the
 * pulse module send a burst of pulses, which the startup message describes as the external clock.
 * The two handles are opened once, used throughout the loop and released together at the end.
 */
using System;
using System.Text.RegularExpressions;

namespace Analog_Input_float_Ext_CLK

{
    class Program
    {
        public static bool IsIP(string ip)
        {
            // The anchors reject any extra text, and each of the four dot-separated parts must be
            // 0 to 255, so a value with 256 in any part fails while a part such as "010" passes.
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        static void Main(string[] args)
        {
            string IPAddress = "";
            bool ConnectionStatus = false;
            bool exitscan = false;
            bool b = false;
            IntPtr devHandle, uartHandle;
            
            //AI parameter
            UInt16 uiData = 0;
            Int16 siData = 0;
            UInt16[] uiAdGainArray = new UInt16[8];
            Int16[] siAdOffsetArray = new Int16[8];
            // Eight channels, matching the eight-entry gain and offset arrays and the 0–7 read
            // loop below.
            Int16 chCount = 8;
            // Serial port settings in the usual port, baud, parity, data bits, stop bits order.
            String Command = @"COM13,9600,N,8,1";
            short gainCode = 0;
            UInt32 scanIndex = 0;
            UInt16 ui16bufSts = 0;
            ushort u16bufferSel = 0;

            //Ext CLK parameter
            UInt32 ExtIndex = 0;
            // Pulse count sent per key press, set equal to target_count.
            short ext_clk = 20000;
            Int16 trigger_mode = 1;
            UInt32 target_count = 20000;
            Int32 sampleRate = 30000;
            Int16 triggerNum = 0;
            Int16 triggerValue = 0;
            
            Console.WriteLine("This demo uses I-7088 as a trigger module.\r\nUsers can change the trigger mode by themselves, such as using a signal generator, just remove the part about controlling I-7088 below.");
            // Only the address format is checked here; whether the unit answers is first known
            // from HS_Device_Create.
            while (ConnectionStatus == false)
            {
                Console.WriteLine("Please Enter IP!!");
                IPAddress = Console.ReadLine();
                //Check the IP format
                b = IsIP(IPAddress);
                if (!b)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    ConnectionStatus = true;
                    System.Threading.Thread.Sleep(100);
                }
            }
            // If this returns IntPtr.Zero the whole block is skipped and the program ends with no
            // message.
            devHandle = HSDAQNet.Sys.HS_Device_Create(IPAddress);
            if (devHandle != IntPtr.Zero)
            {
                //以 COM Port 13 為例
                uartHandle = PACNET.UART.Open(Command);

                Console.WriteLine("HSDAQ SDK Ver= " + HSDAQNet.Sys.GetSDKVersion());
                Console.WriteLine("ET7H16 Firmware Ver= " + HSDAQNet.Sys.GetFirmwareVersion(devHandle));

                // Create TempFile folder
                System.IO.Directory.CreateDirectory(@"C:\test");
                // OpenOrCreate leaves an existing file as it is and creates an empty one
                // otherwise; the stream is closed at once.
                System.IO.FileStream fs = new System.IO.FileStream(@"C:\test\test.txt", System.IO.FileMode.OpenOrCreate);
                fs.Close();

                // The result stays in b until the failure check after the gain/offset loop.
                b = HSDAQNet.HSIO.HS_SetAIScanParam(devHandle,
                                                    chCount,
                                                    gainCode,
                                                    trigger_mode,
                                                    sampleRate,
                                                    target_count,
                                                    triggerNum,
                                                    triggerValue
                                                    );
                if (!b)
                {
                    Console.WriteLine("Error code1 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));

                }
                else
                {
                    // Reads the parameters back into the same variables, so chCount, gainCode and
                    // target_count hold the device's values from here on, and the exit test below
                    // compares against them.
                    HSDAQNet.HSIO.HS_GetAIScanParam(devHandle, ref chCount, ref gainCode, ref trigger_mode, ref sampleRate, ref target_count, ref triggerNum, ref triggerValue);
                    Console.WriteLine("Ch=" + chCount + ",Gain=" + gainCode + ",TrigMode=" + trigger_mode + ",sampleRate=" + sampleRate + ",targetCnt=" + target_count);

                }

                //Read AI gain/offset
                for (int i = 0; i < 8; i++)
                {
                    // Each channel index 0–7 is read using the current gainCode.
                    HSDAQNet.Config.HS_ReadGainOffset(devHandle, i, gainCode, ref uiData, ref siData);
                    uiAdGainArray[i] = uiData;
                    siAdOffsetArray[i] = siData;
                }

                // The gain/offset table is read even after a failed setup; only this check stops
                // the program, and it lets the unit and the COM port go before it returns.
                if (!b)
                {
                    Console.WriteLine("Error code1 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
                    HSDAQNet.Sys.HS_Device_Release(devHandle);
                    PACNET.UART.Close(uartHandle);
                    return;
                }

                // The scan is started only after the setup check has passed.
                b = HSDAQNet.HSIO.HS_StartAIScan(devHandle);
                // A failed start skips the polling loop.
                if (!b)
                {
                    Console.WriteLine("Error code2 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
                    exitscan = true;
                }

                Console.WriteLine("Press any key to trigger an external signal....");

                while (exitscan == false)
                {
                    // scanIndex receives the number of scans in the buffer so far, which the exit
                    // test compares with target_count.
                    b = HSDAQNet.HSIO.HS_GetAIBufferStatus(devHandle, ref ui16bufSts, ref scanIndex);

                    // Sized as scanIndex × 8 × 2 floats, worked out in UInt32, and allocated on
                    // every poll; with target_count 20000 that is 320000 floats.
                    float[] adValue = new float[(scanIndex * 8) * 2];

                    if (!b)
                    {
                        Console.WriteLine("Error code3 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
                        break;
                    }
                    else
                    {

                        // Status 0, 1 or 2 always passes; a larger value passes only with bit 7
                        // set, so 0x81 continues while 0x04 ends the loop.
                        if (ui16bufSts > 0x0002 && ((ui16bufSts & 0x80) >> 7) != 1)
                        {
                            Console.WriteLine("BufferStatus Error<" + ui16bufSts + ">," + scanIndex);
                            break;
                        }
                        else
                        {
                            // The loop exits only on exact equality, after which the data is read
                            // once.
                            if (scanIndex == target_count)
                            {
                                // The returned count is kept in ExtIndex and printed after
                                // cleanup.
                                ExtIndex = HSDAQNet.HSIO.HS_GetAIBuffer(devHandle, adValue, scanIndex);//Get data from Buffer
                                exitscan = true;

                            }
                        }
                    }
                    // The pressed key is read from the input buffer, so one press fires the pulse
                    // module once.
                    if (Console.KeyAvailable == true)//If the keyboard is pressed
                    {
                        Console.ReadKey(true);
                        System.Threading.Thread.Sleep(100);
                        //Check the device status
                        if (uartHandle == new IntPtr(-1))
                        {
                            uint error = PACNET.ErrHandling.GetLastError();
                            Console.WriteLine(((PACNET.ErrCode)error).ToString() + "I-7088 COM Port open error" + "\r\n" + "Error Code: 0x" + error.ToString("X"));
                        }
                        // Sets 10000 as the frequency on channel 0 of remote module address 1
                        // before the pulse count is loaded.
                        b = PACNET.PWM.SetPWMFrequency(uartHandle, PACNET.PAC_IO.PAC_REMOTE_IO(1), 0, 10000);
                        if (!b)
                        {
                            uint error = PACNET.ErrHandling.GetLastError();
                            Console.WriteLine(((PACNET.ErrCode)error).ToString() + "\n" + "Error Code: 0x" + error.ToString("X"));
                        }
                        else
                        {
                            //Trigger the I-7088
                            PACNET.PWM.SetPWMPulseCount(uartHandle, PACNET.PAC_IO.PAC_REMOTE_IO(1), 0, ext_clk);
                            PACNET.PWM.SetPWMStart(uartHandle, PACNET.PAC_IO.PAC_REMOTE_IO(1),1);
                            Console.WriteLine("The external CLK signal is triggered");

                        }
                        //The CLK trigger is one-shot, and it is used here to return to the original state.
                        System.Threading.Thread.Sleep(1000);
                        // Runs whether or not setup succeeded, one second after the start, leaving
                        // channel 0 stopped before the next press.
                        PACNET.PWM.SetPWMStart(uartHandle, PACNET.PAC_IO.PAC_REMOTE_IO(1), 0);
                        
                    }
                    // Sets the polling pace; a key press adds about 1.1 seconds more to that pass.
                    System.Threading.Thread.Sleep(200);
                }
                // The scan is stopped before the unit is released, and the serial port is closed
                // last; this runs after a normal exit and after either break.
                HSDAQNet.HSIO.HS_StopAIScan(devHandle);
                HSDAQNet.Sys.HS_Device_Release(devHandle);
                PACNET.UART.Close(uartHandle);

                // Stays 0 if the loop ended without reaching target_count.
                Console.WriteLine("\r\nAP total read = " + ExtIndex + "\r\n");
                Console.WriteLine("Press 'Q' to quit program");
                ConsoleKeyInfo cki;
                // Only the Q key ends the program; other keys are read and ignored.
                do
                {
                    cki = Console.ReadKey(true);
                }
                while (cki.Key != ConsoleKey.Q);
            }
        }
    }
}
