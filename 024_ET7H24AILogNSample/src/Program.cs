/*
 * Reads an IPv4 address from the console until it matches, connects to the device through the
 * HSDAQ library, sets up an AI scan and logs its samples to files in the current directory while
 * polling the sampling status. When the target count and the finish bit are both reached, or an
 * error bit appears, it stops the logger, releases the device, then opens every log file found and
 * prints up to 40 values from each. Calls run in a fixed order: set scan parameters, start the
 * logger, poll, stop the logger, release the device, then read the files.
 */
using System;
using System.Text.RegularExpressions;
using HSDAQNet;
using System.Threading;

namespace ET7H24_AI_Log_N_Sample
{
    class Program
    {
        public static bool IsIP(string ip)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        static void Main(string[] args)
        {
            // CheckIP serves as the exit flag for both loops: it ends the IP prompt, is reset to
            // false after it, and then ends the polling loop.
            bool CheckIP=false;
            bool isIP = false;            
            string str_IP ="";
            IntPtr ModHandle = IntPtr.Zero;
            UInt32 AIScanStatus = 0, SampleCount = 0;

            Console.WriteLine("!!This program demonstrates how to use N-sample mode for save file!!");
            Console.WriteLine("ET-7H24 has 4 AI channel");
            //Check IP
            while (CheckIP == false)
            {
                Console.WriteLine("Please Enter IP!!");
                str_IP = Console.ReadLine();
                isIP = IsIP(str_IP);
                if (isIP == false)
                {
                    //打印不是IP地址
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    CheckIP = true;
                    System.Threading.Thread.Sleep(100);
                }
            }
            CheckIP = false;
            // A zero handle means no connection, so the program waits for a key and returns before
            // any scan setup.
            ModHandle = Sys.HS_Device_Create(str_IP);
            //ET7H24
            if (ModHandle == IntPtr.Zero)
            {
                Console.WriteLine("Connect Fail");
                Console.WriteLine("\nPress any key to close...");
                Console.ReadKey();
                return;
            }

            string str_ModelName = Sys.HS_GetModelName(ModHandle);
            Console.WriteLine("Module Name      : " + str_ModelName);
            Console.WriteLine("Firmware Version : " + Sys.GetFirmwareVersion(ModHandle));
            Console.WriteLine("HSDAQ Version    : V." + Sys.GetSDKVersion());/* 取得 HSDAQ Library版本 */
            Console.WriteLine("HSDAQNet Version : V." + Sys.GetHSDAQNetVersion());


            // Channel is also the row width when printing file data, and it is overwritten by the
            // value read back from the device.
            short Channel = 4; // 0 : AI0,1:AI1,2:AI2,3:AI3,4：AI0,AI1,AI2,AI3
            short Gain = 0; //0 : ±10V,1 : 0~10V,0x3: ±41.2V,4 : ±5V,5 : ±2.5V,6 : ±1.25V,8 : 0~41.2V,9 : 0~20V,10 : 0~5V,11 : 0~2.5V
            short Mode = 0; //0 single-ended 1 differntial
            short Trigger = 0; // 0 software 
            short Edge = 0; // 0 rising 1 falling

            int Samplerate = 2000; // Samplerate (Hz)
            UInt32 TotalCount = 4000; // number of A/D sample

            string str_dataPath = System.IO.Directory.GetCurrentDirectory();

            int Unit = 2; // 0 : 16 Byte ,1 : 4 Kbyte ,2 : 32 Kbyte ,3 : 512 Kbyte, 4 : 4 Mbyte
            int SaveFileFlag = 1; // 1 : Save to file ,2 : Not save to file

            // Prints whatever the set call returns; the short sleep comes before the parameters
            // are read back.
            Console.WriteLine(HSIO.HS_SetAIScanParam(ModHandle, Channel, Gain, Mode, Samplerate, TotalCount, Trigger, Edge));
            Thread.Sleep(10);
            //AI Scan Param
            #region Confirm AI Scan Param

            HSIO.HS_GetAIScanParam(ModHandle, ref Channel, ref Gain, ref Mode, ref Samplerate, ref TotalCount, ref Trigger, ref Edge);
            // These values come back by ref from the device, so they show what it holds rather
            // than the locals set above.
            Console.WriteLine("Channel    : " + Channel);
            Console.WriteLine("Gain       : " + Gain);
            Console.WriteLine("Mode       : " + Mode);
            Console.WriteLine("Samplerate : " + Samplerate);
            Console.WriteLine("targetcnt  : " + TotalCount);
            Console.WriteLine("---------------------------------------------------------");

            #endregion


            Console.WriteLine("Start!");

            // Logging goes to the current directory; Unit picks the file size unit and
            // SaveFileFlag 1 writes files, per the comments above.
            DATALOG.HS_StartLogger(ModHandle, str_dataPath, Unit, SaveFileFlag);

            do
            {
                // check data
                bool res = HSIO.HS_GetTotalSamplingStatus(ModHandle, ref SampleCount, ref AIScanStatus);  // Get Ai Scan Status		
                if (res == true)
                {
                    // Status bit 0x20 counts as an error: the last error code is printed as eight
                    // hex digits, the logger stops and the loop ends.
                    if ((AIScanStatus & 0x20) == 0x20)
                    {
                        Console.WriteLine("Error code 0x" + ErrHandling.GetLastError().ToString("x8"));
                        // Stop Ai
                        DATALOG.HS_StopLogger(ModHandle);

                        break;
                    }
                    else
                    {
                        // The carriage return keeps the running count on one console line.
                        Console.Write(SampleCount + "\r");
                    }
                }
                
                // This check also runs when the status call fails, using the previous SampleCount
                // and AIScanStatus; the loop polls with no delay between calls.
                if (SampleCount >= TotalCount && (AIScanStatus & 0x80) == 0x80)
                {
                    // Stop Ai
                    DATALOG.HS_StopLogger(ModHandle);
                    CheckIP = true;
                }
            } while (CheckIP == false);
            // Release
            Sys.HS_Device_Release(ModHandle);
            Console.WriteLine("\nThe file is stored in " + str_dataPath);

            int LogCount = 0;
            string StartTime = "", StartDate = "";
            UInt32 SampleCnt = 0;
            string FilePath = "";

            // The returned count drives the index used to open each file.
            LogCount = DATALOG.HS_GetAllLogFiles(str_dataPath, SaveFileFlag);
            for (int f = 0; f < LogCount; f++)
            {
                IntPtr logHandle = DATALOG.HS_LogFile_Open_byIndex(f, ref FilePath);
                DATALOG.HS_GetLogFile_AIScanSampleInfo(logHandle, ref SampleCnt, ref StartDate, ref StartTime);
                Console.WriteLine("Open file : " + FilePath);
                // The buffer is sized from the file's own sample count, so a count of zero prints
                // nothing.
                float[] buf = new float[SampleCnt];
                Console.WriteLine(SampleCnt);
                DATALOG.HS_GetLogFile_AIData(logHandle, 0, SampleCnt, buf);
                for (int i = 0; i < 40 && i < SampleCnt; i++)
                {
                    // With Channel 4, i = 3, 7, 11 … end a row, so 40 values print as 10 lines of
                    // four.
                    if (i % Channel == Channel - 1)
                    {
                        Console.Write(buf[i].ToString("F4") + "\r\n");
                    }
                    else
                    {
                        Console.Write(buf[i].ToString("F4") + ",");
                    }
                }
                DATALOG.HS_LogFile_Close(logHandle);
            }

            Console.WriteLine("\nPress any key to close...");
            Console.ReadKey();
        }
       
    }
}
