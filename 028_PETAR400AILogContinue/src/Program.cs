/*
 * Reads an IPv4 address from the console and connects to a data acquisition device at that
 * address. It then sets up a four-channel analog input scan and logs samples to text files in the
 * current directory until the user presses Q or the device reports an error status. The device
 * handle is released before the saved log files are reopened through the DATALOG calls. The first
 * values of each file are printed as comma-separated rows.
 */
using System;
using System.Threading;
using System.IO;
using System.Text.RegularExpressions;
using HSDAQNet;

namespace PETAR400_AI_Log_Continue
{
    class Program
    {
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }

        static void Main(string[] args)
        {
            bool bStop = false;
            bool bRet = false;
            string IP = "";
            IntPtr hDevice = IntPtr.Zero;

            Console.WriteLine("!!This program demonstrates how to use continue mode for save file!!");
            Console.WriteLine("PET-AR400 has 4 AI channel");

            // Repeats until the input passes IsIP. bStop is reused as the loop flag, so it is
            // reset afterwards for the logging loop.
            while (bStop == false)
            {
                Console.WriteLine("Please Enter IP!!");
                IP = Console.ReadLine();
                bRet = IsIP(IP);

                if (bRet == false)
                {
                    Console.WriteLine("Please enter the correct IP");
                    continue;
                }
                else
                {
                    bStop = true;
                    Thread.Sleep(100);
                }
            }
            bStop = false;

            hDevice = Sys.HS_Device_Create(IP); //Connects to the device with a specific IP address.
            if (hDevice == IntPtr.Zero)
            {
                Console.WriteLine("Connect Fail");
                Console.WriteLine("\nPress any key to close...");
                Console.ReadKey();
                return;
            }

            string modelName = Sys.HS_GetModelName(hDevice);
            Console.WriteLine("Module Name      : " + modelName);
            Console.WriteLine("Firmware Version : " + Sys.GetFirmwareVersion(hDevice));
            Console.WriteLine("HSDAQ Version    : V." + Sys.GetSDKVersion());
            Console.WriteLine("HSDAQNet Version : V." + Sys.GetHSDAQNetVersion());

            short channel = 4;
            short gain = 0;
            short mode = 0;
            short trigger_mode = 0;
            short trigger_condition = 0;
            int sampleRate = 32000;
            uint targetCount = 0;

            string filepath = Directory.GetCurrentDirectory(); //Store file to current folder
            int logMode = 2;      //ContinueMode=2
            int format = 1;     //Binary=0, TextFile=1.

            // The settings are read back into the same variables. The values printed below, and
            // the channel count used when printing file data, are therefore the ones reported by
            // the device.
            HSIO.HS_SetAIScanParam(hDevice, channel, gain, mode, sampleRate, targetCount, trigger_mode, trigger_condition);
            Thread.Sleep(10);
            HSIO.HS_GetAIScanParam(hDevice, ref channel, ref gain, ref mode, ref sampleRate, ref targetCount, ref trigger_mode, ref trigger_condition);

            Console.WriteLine("Channel    : " + channel);
            Console.WriteLine("Gain       : " + gain);
            Console.WriteLine("Mode       : " + mode);
            Console.WriteLine("Samplerate : " + sampleRate);
            Console.WriteLine("targetcnt  : " + targetCount);
            Console.WriteLine("---------------------------------------------------------");
            Console.WriteLine("Start!");
            Console.WriteLine("Press 'Q' to stop!");
            // Logging runs while the loop below polls the device, and HS_StopLogger is called on
            // both exit paths before the handle is released.
            DATALOG.HS_StartLogger(hDevice, filepath, logMode, format);       //The HS_StartLogger function sets the save method as continuous mode.
                                                                            //bsfName is by default, and will be saved by log file format.(0020_2019_09_01_18_13_29.log)

            uint status;
            uint scanCount;
            bool getStatus;
            while (bStop == false)
            {
                status = 0;
                scanCount = 0;
                // Both counters are zeroed before each call. If the call fails, printing is
                // skipped but the key check still runs.
                getStatus = HSIO.HS_GetTotalSamplingStatus(hDevice, ref scanCount, ref status); //Get ScanCount and DAQ status
                if (getStatus == true)
                {
                    // Status bit values 2 or 8 end logging and print the last error as eight hex
                    // digits. The break leaves bStop false, but the device is still released after
                    // the loop.
                    if ((status & 2u) == 2u || (status & 8u) == 8u)
                    {
                        Console.WriteLine("Error code 0x" + ErrHandling.GetLastError().ToString("x8"));
                        DATALOG.HS_StopLogger(hDevice);
                        break;
                    }
                    else
                    {
                        // The carriage return keeps the running count on one console line.
                        Console.Write(scanCount);
                        Console.Write("\r");
                    }
                }

                if (Console.KeyAvailable == true)
                {
                    if (Console.ReadKey(true).Key == ConsoleKey.Q)
                    {
                        Thread.Sleep(10);
                        DATALOG.HS_StopLogger(hDevice);
                        bStop = true;
                    }
                }
            }
            Sys.HS_Device_Release(hDevice);
            Console.WriteLine("\nThe file is stored in " + filepath);

            /************** Loading Log File **************/
            int fileNum = 0;
            string startTime = "";
            string startDate = "";
            uint scanCnt = 0;
            string fileName = "";
            // The returned count decides how many files are opened by index below, starting from
            // 0.
            fileNum = DATALOG.HS_GetAllLogFiles(filepath, format); //Get all file in the folder;
            Console.WriteLine("fileNum : {0}",fileNum);

            for (int i = 0; i < fileNum; i++)
            {
                IntPtr logFile = DATALOG.HS_LogFile_Open_byIndex(i, ref fileName);
                DATALOG.HS_GetLogFile_AIScanSampleInfo(logFile, ref scanCnt, ref startDate, ref startTime);
                Console.WriteLine("Open file : " + fileName);

                // The buffer is sized by the sample count reported for this file, and all samples
                // are read from offset 0.
                float[] data = new float[scanCnt];
                Console.WriteLine(scanCnt);
                DATALOG.HS_GetLogFile_AIData(logFile, 0, scanCnt, data);

                // Prints at most 40 values. A line break follows each value whose index mod
                // channel equals channel minus 1. With channel 4, indices 3, 7 and 11 end rows,
                // giving up to ten rows of four.
                for (int j = 0; j < 40 && j < data.Length; j++)
                {
                    if ((j % channel) == (channel - 1))
                    {
                        Console.Write(data[j].ToString("F4") + "\r\n");
                    }
                    else
                        Console.Write(data[j].ToString("F4") + ",");
                }
                DATALOG.HS_LogFile_Close(logFile);
            }
            Console.WriteLine("\nPress any key to close...");
            Console.ReadKey();

        }
    }
}
