/*
 * Asks for an IPv4 address and opens the acquisition device at that address. If the device opens,
 * it sets up an analog input scan, reads the scan settings back, prints each channel's gain and
 * offset, and logs samples to the current directory until sampling is done. It then searches that
 * same directory for log files whatever happened with the device. For each file found it prints
 * the stored scan settings, per-channel calibration and file details, converts the raw samples to
 * calibrated floats and prints them in rows of eight. filePath carries the directory from logging
 * to the search and is then reused to receive each opened file's path.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using HSDAQNet;

namespace AI_SoftwareTrigger_Log
{
    class Program
    {
        /// <summary>
        /// Matches four dot-separated octets from 0 to 255 and anchors both ends. Octets like "07"
        /// or "007" pass through the [01]?\d\d? branch, while "256" fails every branch. Surrounding
        /// spaces make the match fail.
        /// </summary>
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        static void Main(string[] args)
        {
            String ip = "";
            bool bRetVal = false;
            bool bValidIP = false;
            bool key2Continue = false;

            IntPtr hDevice;
            ushort eAIGainCode = 0;
            short eAIOffsetCode = 0;

            // These per-channel tables hold the device's calibration codes first, then the values
            // read from each log file.
            ushort[] eGainTbl = new ushort[8];
            short[] eOffsetTbl = new short[8];

            // The settings are sent by value and then read back by ref, so the values printed and
            // used later are the device's. The result of that read-back is not checked.
            short nAIChannelCount = 8;
            short nAIScanGainCode = 0;
            uint dwAITotalSamples = 0;
            uint dwAIScanStatus = 0;
            short nAITriggerMode = 0;
            // Also sets how many samples are read from each log file and the size of the data
            // arrays. It stays 800 if the device never opens. 800 is a multiple of 8, so the
            // eight-per-row print loop ends exactly at index 799.
            uint nAIScanCount = 800;
            int dwAISampleRate = 1000;
            short nAISampleClkSrc = 0;
            short nAIExttrigEdge = 0;


            // The logger writes here and the file search later reads from the same directory.
            string filePath = Directory.GetCurrentDirectory();

            // Invalid input repeats the prompt. The loop only ends once the regex accepts the
            // text.
            while (!bValidIP)
            {
                Console.WriteLine("Please Enter IP!!");
                ip = Console.ReadLine();
                bRetVal = IsIP(ip);
                if (bRetVal == false)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    bValidIP = true;
                    System.Threading.Thread.Sleep(100);
                }

            }

            // A zero handle skips all device work, but the log file search below still runs.
            hDevice = Sys.HS_Device_Create(ip);

            if (hDevice != IntPtr.Zero)
            {
                Console.WriteLine("HSDAQ SDK Ver= " + Sys.GetSDKVersion());
                Console.WriteLine("ET7H16 Firmware Ver= " + Sys.GetFirmwareVersion(hDevice));


                // The result is kept but only checked after the read-back and the gain/offset
                // loop. Those steps run even if setting the scan parameters failed.
                bRetVal = HSIO.HS_SetAIScanParam(hDevice, nAIChannelCount, nAIScanGainCode,
                                                     nAITriggerMode, dwAISampleRate, nAIScanCount,
                                                     nAISampleClkSrc, nAIExttrigEdge);

                HSIO.HS_GetAIScanParam(hDevice,
                       ref nAIChannelCount,
                       ref nAIScanGainCode,
                       ref nAITriggerMode,
                       ref dwAISampleRate,
                       ref nAIScanCount,
                       ref nAISampleClkSrc,
                       ref nAIExttrigEdge);

                Console.WriteLine("Ch=" + nAIChannelCount + ",Gain=" + nAIScanGainCode + ",TrigMode=" +
                   nAITriggerMode + ",sampleRate=" + dwAISampleRate + ",targetCnt=" + nAIScanCount);

                // Always reads eight channels, using the gain code returned by the read-back.
                for (int ch = 0; ch < 8; ch++)
                {
                    Config.HS_ReadGainOffset(hDevice,
                       ch,
                       nAIScanGainCode,
                       ref eAIGainCode,
                       ref eAIOffsetCode);

                    eGainTbl[ch] = eAIGainCode;
                    eOffsetTbl[ch] = eAIOffsetCode;

                    Console.WriteLine("[ch" + ch + "]Gain = " + eAIGainCode + " , Offset = " + eAIOffsetCode);
                }

                // When setting the scan failed, the device is released without starting the
                // logger.
                if (bRetVal == false)
                {
                    Console.WriteLine("Error code1 0x" + ErrHandling.GetLastError().ToString("x8"));
                    Sys.HS_Device_Release(hDevice);
                }
                else
                {
                    // A failed start prints the error and skips the polling loop. The stop and
                    // release that follow still run.
                    bRetVal = DATALOG.HS_StartLogger(hDevice, filePath, 2, 0);

                    if (bRetVal == false)
                    {
                        Console.WriteLine("Error code2 0x" + ErrHandling.GetLastError().ToString("x8"));
                    }
                    // This loop has no delay and no timeout. A logger that did not start skips it,
                    // a failed status call ends it, and otherwise it exits through the break below.
                    while (bRetVal && key2Continue == false)
                    {
                        bRetVal = HSIO.HS_GetTotalSamplingStatus(hDevice, ref dwAITotalSamples, ref dwAIScanStatus);
                        // The finish check needs both conditions: the total count has reached the
                        // configured scan count, and the scan status shifted right by 7 equals
                        // exactly 1, which holds only for values 128 to 255. When the call fails,
                        // the error is printed and polling ends.
                        if (bRetVal == false)
                        {
                            Console.WriteLine("Error code3 0x" + ErrHandling.GetLastError().ToString("x8"));
                        }
                        else if ((dwAITotalSamples >= nAIScanCount) && (dwAIScanStatus >> 7) == 1)
                        {
                            Console.WriteLine("\r\nAP total read = " + dwAITotalSamples + "\r\n");
                            System.Threading.Thread.Sleep(10);
                            break;
                        }

                    }

                    // The logger is stopped before the device handle is released.
                    System.Threading.Thread.Sleep(1000);
                    DATALOG.HS_StopLogger(hDevice);
                    System.Threading.Thread.Sleep(10);
                    Sys.HS_Device_Release(hDevice);
                }
            }

            //file search

            short nChCount = 0;

            short nScanGainCode = 0;
            short triggerMode = 0;
            short nDataTransMethod = 0;
            short nSyncMode = 0;
            int nSampleRate = 0;
            uint nFileSize = 0;
            uint nSamples = 0;
            int nFileType = 0;
            int nFileVersion = 0;


            ushort fGain = 0;
            short fOffset = 0;


            Console.WriteLine("Waiting for search .....");
            // Later files are opened by their index in this search's result, so this call must
            // come before any HS_LogFile_Open_byIndex.
            int nLogCount = DATALOG.HS_GetAllLogFiles(filePath, 0);
            if (nLogCount > 0)
            {
                for (int i = 0; i < nLogCount; i++)
                {
                    // Cleared so the open call fills in the path of file i.
                    filePath = "";
                    IntPtr hLogFile = DATALOG.HS_LogFile_Open_byIndex(i, ref filePath);
                    Console.WriteLine("\r\n" + i + " ==> " + filePath);

                    DATALOG.HS_GetLogFile_AIScanConfigInfo(hLogFile,
                       ref nChCount,
                       ref nScanGainCode,
                       ref triggerMode,
                       ref nSampleRate,
                       ref nDataTransMethod,
                       ref nSyncMode);
                    Console.WriteLine("Ch= " + nChCount + ",Gain= " + nScanGainCode + ",TriggMode= " +
                        triggerMode + ",SampleRate= " + nSampleRate + ",DataTransMethod= " + nDataTransMethod);

                    // Resetting here means a file reporting zero channels prints no stale gain or
                    // offset.
                    fGain = 0;
                    fOffset = 0;
                    for (int j = 0; j < nChCount; j++)
                    {
                        // The gain code passed here is the file's own, read above.
                        DATALOG.HS_GetLogFile_GainOffset(hLogFile, j, nScanGainCode,
                                   ref fGain,
                                   ref fOffset);
                        eGainTbl[j] = fGain;
                        eOffsetTbl[j] = fOffset;

                        Console.WriteLine(j + ",Gain= " + fGain + ",Offset= " + fOffset);
                    }

                    // These outputs are reset for each file, so values from the previous file are
                    // not shown if a call leaves them unset.
                    nFileSize = 0;
                    nFileType = 0;
                    nFileVersion = 0;
                    nSamples = 0;

                    string sStartDate = "";
                    string sStartTime = "";
                    string sFileName = "";

                    DATALOG.HS_GetLogFileInfo(hLogFile, ref sFileName, ref nFileSize, ref nFileType,
                             ref nFileVersion);

                    Console.WriteLine("FileName = " + sFileName);
                    Console.WriteLine("Filesize = " + nFileSize + ",Filetype = " + nFileType);

                    DATALOG.HS_GetLogFile_AIScanSampleInfo(hLogFile,
                        ref nSamples, ref sStartDate, ref sStartTime);

                    Console.WriteLine("Samplecount= " + nSamples + ",DataTime= " + sStartDate + ",StartTime= " +
                        sStartTime);

                    // Sized by the scan count from the device step, not by the file's nSamples.
                    // Every file is read with the same length.
                    int[] pnData = new int[nAIScanCount];
                    float[] pfData = new float[nAIScanCount];

                    // Reads nAIScanCount raw values starting at sample 0.
                    DATALOG.HS_GetLogFile_AIDataHex(hLogFile, 0, nAIScanCount, pnData);

                    // Samples are interleaved by channel, so index p belongs to channel p % the
                    // file's channel count. For example, with 8 channels sample 13 is calibrated
                    // with channel 5's settings.
                    for (long p = 0; p < nAIScanCount; p++)
                    {
                        IO.HS_Calibrate_Data_Float(hLogFile, (int)(p % nChCount),
                            nScanGainCode,
                            pnData[p], ref pfData[p]);
                    }
                    // Each printed row holds eight consecutive samples, one per channel when the
                    // file has eight channels. With 800 samples, n runs 0, 8, …, 792, which gives
                    // rows [0] through [99].
                    int nNum = 0;
                    for (long n = 0; n < nAIScanCount; n += 8)
                    {
                        Console.WriteLine("[" + nNum + "]," + pfData[n].ToString("F4") + "," + pfData[n + 1].ToString("F4") + "," +
                            pfData[n + 2].ToString("F4") + "," + pfData[n + 3].ToString("F4")
                        + "," + pfData[n + 4].ToString("F4") + "," + pfData[n + 5].ToString("F4") + "," +
                            pfData[n + 6].ToString("F4") + "," + pfData[n + 7].ToString("F4"));
                        nNum++;
                    }

                    // Each file handle is closed before the next index is opened.
                    DATALOG.HS_LogFile_Close(hLogFile);
                }
            }
            else
            {
                Console.WriteLine("No File!!");
            }

            Console.WriteLine("Press 'Q' to quit program");
            // ReadKey(true) does not echo the key. Any key other than Q is ignored.
            do
            {
            } while (Console.ReadKey(true).Key != ConsoleKey.Q);
        }
    }
}
