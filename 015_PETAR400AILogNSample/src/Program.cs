/*
 * Finds the data-log files in the working directory, then opens each by index, reads its sample
 * count, loads that many AI values into a float array, and prints the first few, four to a line,
 * before closing it. The file count from HS_GetAllLogFiles bounds the indices passed to
 * HS_LogFile_Open_byIndex, so the listing call must come first.
 */
using System;
using System.IO;
using HSDAQNet;

namespace PETAR400_AI_Log_N_Sample
{
    class Program
    {
        public static Boolean IsIP(string ip)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }

        static void Main(string[] args)
        {
            IntPtr hModule = IntPtr.Zero;

            Console.WriteLine("!!This program demonstrates how to use N-sample mode for save file!!");

			//===Edit part for change program's behaviors  start===
            string strLoadPath;
            int AIoption = 1; //0~3
            int FileTotalNum=0;
            //===Edit part end===

            Console.WriteLine("PET-AR400 has 4 AI channel");
            short AIchannel = 4;

            //===Edit part start===
            //Specify the file path, default: current path; eg:"c:\\test" or "c:\\test\\test"
            strLoadPath = Directory.GetCurrentDirectory();
            //===Edit part end===

            string StartDate = "";
            string StartTime = "";
            uint SampleNum = 0;

            // file numbers
            FileTotalNum = DATALOG.HS_GetAllLogFiles(strLoadPath, AIoption);
           	            
            for (int k = 0; k < FileTotalNum; k++)
            {
                string filename = "";
                IntPtr hFile = DATALOG.HS_LogFile_Open_byIndex(k, ref filename);                
                DATALOG.HS_GetLogFile_AIScanSampleInfo(hFile, ref SampleNum, ref StartDate, ref StartTime);
                Console.WriteLine("Open file : " + filename);

                // Sized from the SampleNum just read for this file, so each array is exactly as
                // long as that file's reported sample count.
                float[] AIdata = new float[SampleNum];
                                              
                Console.WriteLine(SampleNum);
                DATALOG.HS_GetLogFile_AIData(hFile, 0, SampleNum, AIdata);//get AI data
                for (int n = 0; n < 40 && n < AIdata.Length; n++)
                {
                    // With four channels, n = 3, 7, 11 … end a row, so the 40-value cap prints at
                    // most ten rows of four values.
                    if ((n % AIchannel) == (AIchannel-1))
                        Console.Write(AIdata[n].ToString("F4") + "\r\n");
                    else
                        Console.Write(AIdata[n].ToString("F4") + ",");
                }
                
                DATALOG.HS_LogFile_Close(hFile);
            } 

            Console.WriteLine("\nPress any key to close...");
            Console.ReadKey();
        }
	}
}
