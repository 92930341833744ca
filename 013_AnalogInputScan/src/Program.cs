/*
 * Reads an IPv4 address from the console until it matches a dotted-quad pattern, opens the device
 * at that address, and writes the analog-input scan parameters and then reads them back. It then
 * reads gain and offset for eight channels. Next it starts a scan and keeps polling the buffer
 * status, copying hex samples into a new array on each pass and adding the returned count to a
 * running total. Polling ends on a status error or a Q key press. The scan is then stopped and the
 * device handle released before the total is printed.
 */
using HSDAQNet;
using System;
using System.Text.RegularExpressions;

namespace Analog_Input_Scan
{
    class Program
    {
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }

        static void Main(string[] args) {
            string cIP = "";

            bool Active = false;
            bool StopFlg = false;
            bool boolOk = false;
            IntPtr hDevice;

            ushort gainValue = 0;
            short offsetValue = 0;
            ushort[] IsoGain = new ushort[8];
            short[] IsoOffset = new short[8];

            //scan param
            short ChCount = 8;
            short nGain = 0;
            uint dwReadCountHex = 0;
            ushort BufferStatus = 0;
            uint dwTotCount = 0;

            short TriggerSource = 0;
            int SampleRate = 30000;
            uint targetCount = 0;
            short TriggerMode = 0;
            short TriggerLevel = 0;
            short Overwrite = 0;


            while (!boolOk) {
                //show IP
                Console.WriteLine("Please Enter IP!!");
                // Console.ReadLine returns null at end of input, which Regex.IsMatch does not
                // accept.
                cIP = Console.ReadLine();
                Active = Program.IsIP(cIP);
                if (Active == false) {
                    Console.WriteLine("Please enter the correct IP");
                } else {
                    boolOk = true;
                    System.Threading.Thread.Sleep(100);
                }
            }

            // A zero handle means the device was not created; every later call is skipped and Main
            // returns.
            hDevice = Sys.HS_Device_Create(cIP);
            if (hDevice != IntPtr.Zero) {

                Console.WriteLine("HSDAQ SDK Ver= " + Sys.GetSDKVersion());
                Console.WriteLine("ET7H16 Firmware Ver= " + Sys.GetFirmwareVersion(hDevice));

                //set scan param
                HSIO.HS_SetAIScanParam(hDevice, ChCount, nGain, TriggerSource, SampleRate, targetCount, TriggerMode, TriggerLevel);
                // The ref arguments overwrite the locals with what the device reports, so the
                // printed line shows the device's values rather than the ones just sent.
                HSIO.HS_GetAIScanParam(hDevice, ref ChCount, ref nGain, ref TriggerSource, ref SampleRate, ref targetCount, ref TriggerMode, ref TriggerLevel);
                Console.WriteLine("Ch=" + ChCount + ",Gain=" + nGain + ",TrigMode=" + TriggerSource 
                                        + ",sampleRate=" + SampleRate + ",targetCnt=" + targetCount);

                //Get Gain,Offset
                for (int i = 0; i < 8; i++) {
                    //Read the gain and offset of each channel
                    HSDAQNet.Config.HS_ReadGainOffset(hDevice, i, nGain, ref gainValue, ref offsetValue);
                    // Stored per channel index 0–7; both arrays are sized 8 to match the loop
                    // bound.
                    IsoGain[i] = gainValue;
                    IsoOffset[i] = offsetValue;

                    Console.WriteLine("[ch" + i + "]Gain = " + gainValue + " , Offset = " + offsetValue);
                }

                if (Active == false) {
                    Console.WriteLine("Error code1 0x" + ErrHandling.GetLastError().ToString("x8"));
                } else {
                    //scan start
                    Console.WriteLine(DateTime.Now);
                    // Active is reused here to hold the start result.
                    Active = HSIO.HS_StartAIScan(hDevice);
                    if (Active == false) {
                        Console.WriteLine("Error code2 0x" + ErrHandling.GetLastError().ToString("x8"));
                    }
                    Console.WriteLine("Press 'Q' to stop capturing data");

                    //continue receive
                    while (!StopFlg) {
                        //get buffer status
                        Active = HSIO.HS_GetAIBufferStatus(hDevice, ref BufferStatus, ref dwReadCountHex);
                        if (Active == false) {
                            Console.WriteLine("Error code3 0x" + ErrHandling.GetLastError().ToString("x8"));
                        } else {
                            // Status values 0–2 always go on to a read. Above 2, a read happens
                            // only if bit 7 is set. For example, 0x85 (133) is read, while 3 ends
                            // the loop.
                            if ((BufferStatus > 2) && (((BufferStatus >> 7) & 1) != 1)) {//if not is there no overflow => Data read out
                                Console.WriteLine("BufferStatus Error<" + BufferStatus + ">," + dwReadCountHex);
                                break;
                            } else {
                                // The array holds the reported count times the channel count, e.g.
                                // 100 × 8 = 800 elements. A count of 0 gives an empty array.
                                uint[] outBufHex = new uint[dwReadCountHex * ChCount];

                                //get buffer
                                dwTotCount += HSIO.HS_GetAIBufferHex(hDevice, outBufHex, dwReadCountHex);
                            }
                        }
                        // A Q press is checked on every pass, so it is also seen while the count
                        // stays at 0.
                        if (Console.KeyAvailable) {
                            // Passing true keeps the pressed key from being echoed to the console.
                            ConsoleKeyInfo key = Console.ReadKey(true);
                            if (key.Key == ConsoleKey.Q) {
                                break;
                            }
                        }
                    }

                    //scan stop
                    HSIO.HS_StopAIScan(hDevice);
                    // The handle is released only after the scan is stopped, and it is not used
                    // again.
                    Sys.HS_Device_Release(hDevice);

                    Console.WriteLine("\r\nAP total read = " + dwTotCount + "\r\n");
                }

                Console.WriteLine("Press 'Q' to quit program");
                // Blocks until Q so the console stays open after the run.
                while (Console.ReadKey(true).Key != ConsoleKey.Q) {
                    // Just ignore any key that's not q
                }
            }
        }
    }
}
