/*
 * Binds the HSDAQ.dll calls for logging scan data and reading log files back: start and stop a
 * logger, list and open log files, query a file's header and scan settings, and read its samples
 * as floats or raw integers. The device also keeps its own log files, which can be counted,
 * queried and downloaded by index. Where the native side writes text into a caller buffer, the
 * import takes a byte array. A public wrapper of the same or a similar name then sizes that buffer
 * and decodes it into a .NET string.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace HSDAQNet
{
    public class DATALOG
    {
        /// <summary>
        /// The W entry point with CharSet.Unicode and LPWStr sends filePath as a NUL-terminated
        /// UTF-16 string. HS_GetAllLogFiles, HS_LogFile_Open and HS_DownloadSDFileW pass their
        /// paths the same way.
        /// </summary>
        [DllImport("HSDAQ.dll", EntryPoint = "HS_StartLoggerW", CharSet=CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_StartLogger(IntPtr hobj, [MarshalAs(UnmanagedType.LPWStr)]String filePath, int interval, int filetype);


        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_StopLogger(IntPtr hobj);

        [DllImport("HSDAQ.dll", EntryPoint = "HS_GetAllLogFilesW", CharSet = CharSet.Unicode)]
        public static extern int HS_GetAllLogFiles([MarshalAs(UnmanagedType.LPWStr)]String filePath, int filetype);

        /// <summary>
        /// Takes a raw byte buffer that the native side fills with the path. Callers use the
        /// HS_LogFile_Open_byIndex wrapper below, which allocates and decodes that buffer.
        /// </summary>
        [DllImport("HSDAQ.dll", EntryPoint = "HS_LogFile_Open_byIndexW")]
        public static extern IntPtr HS_LogFile_Open_byIndex_Array(Int32 index, byte[] filePath);

        [DllImport("HSDAQ.dll", EntryPoint = "HS_LogFile_OpenW", CharSet = CharSet.Unicode)]
        public static extern IntPtr HS_LogFile_Open([MarshalAs(UnmanagedType.LPWStr)]String filePath);

        [DllImport("HSDAQ.dll")]
        public static extern bool HS_LogFile_Close(IntPtr hobj);

        /// <summary>
        /// Private because the public overload of the same name turns the raw name bytes into a
        /// string.
        /// </summary>
        [DllImport("HSDAQ.dll")]
        private static extern bool HS_GetLogFileInfo(IntPtr hobj, Byte[] name, ref UInt32 filesize, ref Int32 filetype, ref Int32 fileversion);

        [DllImport("HSDAQ.dll")]
        public static extern bool HS_GetLogFile_AIScanConfigInfo(IntPtr hobj, ref Int16 rChCnt, ref Int16 pacerGain, ref Int16 triggerMode, ref int sampleRate, ref Int16 DataTransMethod, ref Int16 SyncMode);

        [DllImport("HSDAQ.dll")]
        public static extern bool HS_GetLogFile_GainOffset(IntPtr hobj, Int32 ch, Int32 gain, ref UInt16 gainVal, ref Int16 offsetVal);

        /// <summary>
        /// Renamed import: the public HS_GetLogFile_AIScanSampleInfo wrapper supplies the two byte
        /// buffers and decodes them.
        /// </summary>
        [DllImport("HSDAQ.dll", EntryPoint = "HS_GetLogFile_AIScanSampleInfo")]
        public static extern bool GetLogFile_AIScanSampleInfo_Array(IntPtr hobj, ref UInt32 sampleCount, Byte[] StartDate, Byte[] StartTime);

        [DllImport("HSDAQ.dll")]
        public static extern UInt32 HS_GetLogFile_AIData(IntPtr hobj, Int32  StartIndx,  UInt32 count,  float[] fAIData);

        [DllImport("HSDAQ.dll")]
        public static extern UInt32 HS_GetLogFile_AIDataHex(IntPtr hobj, Int32 StartIndx, UInt32 count, Int32[] AIData);


        [DllImport("HSDAQ.dll")]
        public static extern bool HS_GetSDAllLogFiles(IntPtr hobj, ref UInt32 count);

        [DllImport("HSDAQ.dll")]
        public static extern bool HS_GetSDLogFile_Info(IntPtr hobj, UInt32 idx, ref UInt32 filesize, ref UInt32 samplecount, Byte[] date_time);

        [DllImport("HSDAQ.dll", CharSet = CharSet.Unicode)]
        public static extern bool HS_DownloadSDFileW(IntPtr hobj, UInt32 idx, UInt32 Is_delect, [MarshalAs(UnmanagedType.LPWStr)]String filePath, Int32 filetype);

        /// <summary>
        /// The native call writes the path of the log file at index into the buffer as UTF-16, and
        /// this method decodes it. filePath is assigned only when the returned handle is non-zero,
        /// so on failure the caller's old string is kept and the handle is what tells success.
        /// </summary>
        public static IntPtr HS_LogFile_Open_byIndex(Int32 index, ref string filePath)
        {
            // Fixed at 500 bytes, which holds up to 250 UTF-16 characters. The zeros after the
            // path are trimmed from the decoded text.
            byte[] array = new byte[500];

            IntPtr hobj = HS_LogFile_Open_byIndex_Array(index, array);
            if (hobj != IntPtr.Zero)
                filePath = System.Text.Encoding.Unicode.GetString(array).TrimEnd('\0');

            return hobj;
        }


        /// <summary>
        /// Fills a 20-byte buffer through the private import, keeps only its first 7 bytes decoded
        /// with the system default code page, and removes every NUL from them. Bytes "LOG01\0\0"
        /// give the name "LOG01". The numeric outputs are copied even when bRet is false, in which
        /// case they hold the zeros set here unless the native call wrote them.
        /// </summary>
        public static bool HS_GetLogFileInfo(IntPtr hobj, ref string name, ref UInt32 filesize, ref Int32 filetype, ref Int32 fileversion)
        {
            bool bRet = false;
            UInt32 df_size = 0;
            Int32 df_type = 0;
            Int32 df_version = 0;
            Byte[] df_name = new byte[20];
            bRet = HS_GetLogFileInfo(hobj, df_name, ref df_size, ref df_type, ref df_version);
            name = System.Text.Encoding.Default.GetString(df_name, 0, 7);
            name = name.Replace("\0", "");
            filesize = df_size;
            filetype = df_type;
            fileversion = df_version;

            return bRet;
        }

        public static bool HS_GetLogFile_AIScanSampleInfo(IntPtr hobj, ref UInt32 sampleCount, ref string StartDate, ref string StartTime)
        {
            // Two 64-byte buffers receive the start date and time as ASCII text.
            Byte[] array1 = new byte[64];
            Byte[] array2 = new byte[64];


            bool retVal = false;

            Array.Clear(array1, 0, array1.Length);
            Array.Clear(array2, 0, array2.Length);
            // Any exception from the native call is swallowed, so retVal stays false. Buffers it
            // did not write decode to empty strings after the NUL trim.
            try
            {
                retVal = GetLogFile_AIScanSampleInfo_Array(hobj, ref sampleCount, array1, array2);
            }
            catch
            {
            }

            StartDate = System.Text.Encoding.ASCII.GetString(array1).Trim(new char[] { '\0' });
            StartTime = System.Text.Encoding.ASCII.GetString(array2).Trim(new char[] { '\0' });

            return retVal;
        }



        /// <summary>
        /// Same pattern for the device log file at idx. Passing a byte array selects the extern
        /// overload, so the call at its core does not recurse. filesize and samplecount are written
        /// directly by the native call, and date_time is decoded from the 64-byte ASCII buffer with
        /// NULs trimmed from both ends.
        /// </summary>
        public static bool HS_GetSDLogFile_Info(IntPtr hobj, UInt32 idx, ref UInt32 filesize, ref UInt32 samplecount, ref string date_time)
        {
            Byte[] array = new byte[64];

            bool retVal = false;
            Array.Clear(array, 0, array.Length);
            try
            {
                retVal = HS_GetSDLogFile_Info(hobj, idx, ref filesize, ref samplecount, array);
            }
            catch
            {
            }
            date_time = System.Text.Encoding.ASCII.GetString(array).Trim(new char[] { '\0' });

            return retVal;
        }
    }
}
