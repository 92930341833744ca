/*
 * Reads an IPv4 address from the console and opens the device at that address. If the device
 * opens, it writes an enable flag and an input mode to each of eight analog-input channels and
 * prints the values read back. It then starts a logger that writes files into the current
 * directory and polls the sample count until 8000 samples, a buffer status flag or a Q key press.
 * It stops the logger and releases the device before reading anything back. Finally it reopens
 * every log file found in that same directory and prints the first few values of each.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using HSDAQNet;

namespace ET_2217H_AI_Log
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
            bool is_ip;
            bool IP_finish = false;

            bool QuitLoop = false;

            IntPtr handle;

            // Sets the number of channels configured in the loop below and the row width used when
            // the logged values are printed.
            short total_ch = 8;
            // These two values are passed by ref to HS_GetConfig, so each channel's read-back
            // value replaces them and becomes what the next channel is set to.
            int enable = 1;
            int inputmode = 4;

            uint state = 0;

            uint data_count = 0;

            // The same value goes to HS_StartLogger and to HS_GetAllLogFiles, so the files are
            // listed under the same setting they were written with.
            int OverWrite = 1;

            // This directory is both the logger's output location and the place scanned for log
            // files after logging stops.
            string path = Directory.GetCurrentDirectory();

            Console.WriteLine("This example program is only applicable to the ET-2217H !!");
            while (!IP_finish)
            {
                Console.WriteLine("Please Enter IP!!");
                ip = Console.ReadLine();
                is_ip = IsIP(ip);

                if (!is_ip)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    IP_finish = true;
                    Thread.Sleep(100);
                }                      
            }

            handle = Sys.HS_Device_Create(ip);
            
            // When the device cannot be created, nothing else runs and the program ends without a
            // message.
            if (handle != IntPtr.Zero)
            {
                for (int channel = 0; channel < total_ch; channel++)
                {
                    Config.HS_SetConfig(handle, (Int16)Conf_GetSet.AI_Enable, channel, enable);
                    Thread.Sleep(100);
                    Config.HS_GetConfig(handle, (Int16)Conf_GetSet.AI_Enable, channel, ref enable);
                    Thread.Sleep(100);

                    Config.HS_SetConfig(handle, (Int16)Conf_GetSet.Input_Mode, channel, inputmode);
                    Thread.Sleep(100);
                    Config.HS_GetConfig(handle, (Int16)Conf_GetSet.Input_Mode, channel, ref inputmode);
                    Thread.Sleep(100);

                    Console.WriteLine("[ch" + channel + "] Enable = " + enable + " , Type = " + inputmode);
                }

                bool is_started;

                Console.WriteLine(DateTime.Now);

                is_started = DATALOG.HS_StartLogger(handle, path, (Byte)data_Form.Volt, OverWrite);

                // A failed start is only reported, and polling still follows.
                if (!is_started)
                {
                    Console.WriteLine("Error code2 0x" + ErrHandling.GetLastError().ToString("x8"));
                }
                //Main loop

                Console.WriteLine("Press 'Q' to stop capturing data");
                while (!QuitLoop)
                {
                    // data_count and state are filled by ref on each pass, and the \r below
                    // rewrites the count in place on one console line.
                    is_started = HSIO.HS_GetTotalSamplingStatus(handle, ref data_count, ref state);

                    Console.Write(data_count + "\r");
                    if (!is_started)
                    {
                        Console.WriteLine("Error code3 0x" + ErrHandling.GetLastError().ToString("x8"));
                    }
                    else if ((state & (Int32)Cmd_Status.AI_BufferOverrun) == (Int32)Cmd_Status.AI_BufferOverrun ||
                            (state & (Int32)Cmd_Status.AI_BufferUnderrun) == (Int32)Cmd_Status.AI_BufferUnderrun ||
                            (state & (Int32)Cmd_Status.AI_RingHalfBufferFlag) == (Int32)Cmd_Status.AI_RingHalfBufferFlag)
                    {
                        // Any of the three flags in state ends polling through break. The stop and
                        // release steps after the loop still run.
                        Console.WriteLine("BufferStatus Error<" + state + ">," + data_count);
                        break;
                    }

                    if (data_count >= 8000) QuitLoop = true;



                    // Q is read on every pass, so it also stops a logger that reports no samples.
                    if (Console.KeyAvailable)
                    {
                        ConsoleKeyInfo key = Console.ReadKey(true);
                        if (key.Key == ConsoleKey.Q) QuitLoop = true;
                    }
                }

                // The logger is stopped before the handle is released. Everything after this point
                // works only on files on disk.
                DATALOG.HS_StopLogger(handle);
                Thread.Sleep(10);
                Sys.HS_Device_Release(handle);

                Console.WriteLine("\r\nAP total read = " + data_count + "\r\n");

                //load log file

                int n_fileNum = 0;
                string n_StartTime = "";
                string n_StartDate = "";
                UInt32 n_SampleCount = 0;
                string stringpathname = "";

                Thread.Sleep(10);
                n_fileNum = DATALOG.HS_GetAllLogFiles(path, OverWrite);
                Console.WriteLine("fileNum : " + n_fileNum);

                for (int file_index = 0; file_index < n_fileNum; file_index++)
                {
                    // Files are opened by index from 0 to n_fileNum - 1, and each one is closed
                    // before the next is opened.
                    IntPtr file_handle = DATALOG.HS_LogFile_Open_byIndex(file_index, ref stringpathname);
                    DATALOG.HS_GetLogFile_AIScanSampleInfo(file_handle, ref n_SampleCount, ref n_StartDate, ref n_StartTime);

                    Console.WriteLine("Open file : " + stringpathname);

                    // The buffer is sized from the file's sample count, so a count of zero gives
                    // an empty array and nothing is printed for that file.
                    float[] read_data = new float[n_SampleCount];


                    Console.WriteLine(n_SampleCount);

                    DATALOG.HS_GetLogFile_AIData(file_handle, 0, n_SampleCount, read_data);

                    // At most 5 * 8 = 40 values are printed. Each index where i % 8 == 7 ends a
                    // line, so i = 7 closes row one and i = 8 starts row two.
                    for (int i = 0; i < 5 * total_ch && i < read_data.Length; i++)
                    {
                        if ((i % total_ch) == (total_ch - 1))
                        {
                            Console.Write(read_data[i].ToString("F4") + "\r\n");
                        }
                        else
                        {
                            Console.Write(read_data[i].ToString("F4") + ",");
                        }
                    }

                    DATALOG.HS_LogFile_Close(file_handle);
                }

                Console.WriteLine("Press 'Q' to quit program");
                ConsoleKeyInfo keyInfo;
                // Blocks until Q is pressed. Other keys are read and ignored.
                do
                {
                    keyInfo = Console.ReadKey(true);
                } while (keyInfo.Key != ConsoleKey.Q);


            }
        }
    }
}
