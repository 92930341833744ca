/*
 * Reads a dotted IPv4 address from the console, connects to a data-acquisition device at it, sets
 * up an eight-channel analog-input RMS scan and logs the samples to a file in the current
 * directory. Setup sets the scan parameters, reads them back, prints each channel's gain and
 * offset and writes one config value per channel. The logger then starts and the sampling status
 * is polled until the target count is reached. After the logger stops and the device is released,
 * the log file is opened and the program waits for Q.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using HSDAQNet;

namespace AI_Scan_N_Sample_RMS
{
    class Program
    {
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }

        static void Main(string[] args)
        {
            string ip = "";
            bool bFlag = false;
            bool bip = false;
            bool bAP_Done = false;
            IntPtr hDevice;
            UInt16 Gain = 0;
            Int16 Offset = 0;
            UInt16[] Gain_Buf = new UInt16[8];
            Int16[] Offset_Buf = new Int16[8];
            Int16 ch = 8;//The total channel is 8,maximum is 8
            Int16 gainCode = 1;
            UInt32 totalCount = 0;
            string filepath = System.IO.Directory.GetCurrentDirectory();
            Int16 SINE_VoltageRMS = 1000;
            Int16 SINE_Frequency = 100;
            Int16 SIGNAL_Type = 8; //Set  analog  input mode is  RMS,RMS_AC,RMS_DC
            UInt32 targetCnt = 100;   //user can modify target count
            int sampleRate = 3000; //AI sample Rate
            UInt32 bufStatus = 0;
            Int16 IDMode = 1;//Set RMS Mode is ISO 17025
            Int16 PreFilter = 0;    // PreFilter_OFF
            Int16 PostFilter = 0;   // PostFilter_OFF

            // Repeats the prompt until a well-formed address is entered; only the text format is
            // checked, not whether a device answers at it.
            while (bip==false)
            {
                Console.WriteLine("Please Enter IP!!");
                ip = System.Console.ReadLine();   //set IP
                bFlag = IsIP(ip);
                if (bFlag == false)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    bip = true;
                    Thread.Sleep(100);
                }
            }

            // A zero handle means no device was created, and the program then ends without
            // printing anything.
            hDevice = Sys.HS_Device_Create(ip);//create device
            if (hDevice != IntPtr.Zero)
            {
                Console.WriteLine("HSDAQ SDK Ver= " + Sys.GetSDKVersion());
                Console.WriteLine("ET7H16 Firmware Ver= " + Sys.GetFirmwareVersion(hDevice));
                bFlag = HSIO.HS_SetAIScanParam(hDevice, ch, gainCode, SIGNAL_Type, sampleRate, targetCnt, PreFilter, PostFilter);
                Config.HS_SetConfig(hDevice, 5, 0, SINE_Frequency);

                Config.HS_SetConfig(hDevice, 5, 1, SINE_VoltageRMS);
                if (bFlag == false)
                {
                    Console.WriteLine("Error code1 0x" + ErrHandling.GetLastError().ToString("x8"));
                }
                else
                {
                    // The ref arguments overwrite the local settings with what the device reports,
                    // so the targetCnt compared in the polling loop below is the read-back value.
                    HSIO.HS_GetAIScanParam(hDevice, ref ch, ref gainCode, ref SIGNAL_Type, ref sampleRate, ref targetCnt, ref PreFilter, ref PostFilter);
                    Console.WriteLine("Ch= " + ch + " ,Gain= " + gainCode + " ,TrigMode= " + SIGNAL_Type + " ,sampleRate= " + sampleRate + " ,targetCnt= " + targetCnt);
                }
                // Always reads eight channels using the current gain code, whatever ch holds; the
                // values are also kept in Gain_Buf and Offset_Buf.
                for (int i = 0; i < 8; i++)
                {
                    Config.HS_ReadGainOffset(hDevice, i, gainCode, ref Gain, ref Offset);
                    Gain_Buf[i] = Gain;
                    Offset_Buf[i] = Offset;
                    Console.WriteLine("[ch" + i + "]Gain = " + Gain + " , Offset = " + Offset);
                }
                for (int i = 0; i < 8; i++)
                {
                    // Writes IDMode * 1000, which is 1000 with IDMode set to 1, to each of the
                    // eight channels.
                    Config.HS_SetConfig(hDevice, (int)ConfigCode.RMS_EXT_DEVICE_GAIN, i, IDMode * 1000);
                }

                Console.WriteLine("-----------------------------------------------------------------");
                Console.WriteLine("Use signal generator to select 200 Hz sine wave, 10Vpp");
                Console.WriteLine("-----------------------------------------------------------------");
                // bFlag still holds the result of HS_SetAIScanParam here, since nothing in between
                // has reassigned it.
                if (bFlag == false)
                {
                    Console.WriteLine("Error code1 0x" + ErrHandling.GetLastError().ToString("x8"));
                    Sys.HS_Device_Release(hDevice);
                }
                else
                {
                    bFlag = DATALOG.HS_StartLogger(hDevice, filepath, 2, 1);    // start logging
                    // A logger that did not start ends the wait after one pass.
                    if (bFlag == false)
                    {
                        Console.WriteLine("Error code2 0x" + ErrHandling.GetLastError().ToString("x8"));
                        bAP_Done = true;
                    }

                    // Polls about every 10 ms and ends only when totalCount >= targetCnt and
                    // bufStatus >> 7 is exactly 1. For example, 0x80 ends the loop, while 0x180
                    // (which shifts to 3) or 0x7F (which shifts to 0) does not.
                    do
                    {
                        // totalCount and bufStatus are refreshed by reference on each pass, and a
                        // failed status read leaves the loop at once.
                        bFlag = HSIO.HS_GetTotalSamplingStatus(hDevice, ref totalCount, ref bufStatus);
                        if (bFlag == false)
                        {
                            Console.WriteLine("Error code3 0x" + ErrHandling.GetLastError().ToString("x8"));
                            break;
                        }
                        else
                        {
                            //If the number of read reaches the target and bufStatus shifted right by 7 equals 1, the sampling ends
                            if (totalCount >= targetCnt && (bufStatus >> 7) == 1)
                            {
                                Console.WriteLine("\r\nAP total read = " + totalCount + "\r\n");
                                bAP_Done = true;
                                Thread.Sleep(10);
                                break;
                            }
                        }
                        Thread.Sleep(10);
                    } while (bAP_Done == false);
                    // Waits one second after the loop ends before the logger is stopped.
                    Thread.Sleep(1000);

                    DATALOG.HS_StopLogger(hDevice);       //Stop logging
                    Thread.Sleep(10);
                    // Released here after logging; the failed-setup branch above releases it too.
                    Sys.HS_Device_Release(hDevice);       //disconnect device and release resource
                }
                // Runs after either branch, so the file at filepath is opened even when setup or
                // logging failed.
                DATALOG.HS_LogFile_Open(filepath);   //Open log file
                Console.WriteLine("Press 'Q' to quit program");

                ConsoleKeyInfo keyInfo;
                while (true)
                {
                    // ReadKey(true) does not echo the key, and any key other than Q is ignored, so
                    // the loop keeps waiting.
                    keyInfo = Console.ReadKey(true);
                    if (keyInfo.Key == ConsoleKey.Q)
                    {
                        break;
                    }
                }
            }
        }
    }
}
