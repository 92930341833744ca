/*
 * Binds HSDAQ.dll functions for buffered analog-input scanning, sync-in scanning across mixed
 * channel types, analog and delay triggers, and event callbacks. The scan parameter, start and
 * stop, status and buffer-read calls all act on the device handle passed as their first argument.
 * Results come back through ref arguments or caller-supplied arrays. A GetBit helper tests single
 * bits of status words. The MISC class converts between .NET strings and single-byte ASCII buffers
 * and finds the folder of the application or executable.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace HSDAQNet
{

    public class HSIO
    {
        /// <summary>
        /// Two-state flag in which SYNC_ENABE is the value 1.
        /// </summary>
        public enum SYNC_STATUS
        {
            SYNC_DISABLE = 0,
            SYNC_ENABE = 1
        }
        /// <summary>
        /// Contiguous codes 0 to 11 with uint as the underlying type, so each member becomes an
        /// integer argument only through an explicit cast.
        /// </summary>
        public enum SYNC_IN_TYPE : uint
        {
            SYNC_IN_AI = 0,
            SYNC_IN_AI_HEX = 1,
            SYNC_IN_WORD_DI_CNT = 2,
            SYNC_IN_WORD_CNT = 3,
            SYNC_IN_DWORD_DI_CNT = 4,
            SYNC_IN_DWORD_CNT = 5,
            SYNC_IN_DI = 6,
            SYNC_IN_DO = 7,
            SYNC_IN_UD_BYTE = 8,
            SYNC_IN_UD_WORD = 9,
            SYNC_IN_UD_DWORD = 10,
            SYNC_IN_UD_FLOAT = 11
        }


        /// <summary>
        /// Set AI Scan Parameters
        /// </summary>

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_SetAIScanParam(IntPtr hobj, Int16 pacerChCnt, Int16 pacerGain, Int16 triggerMode, Int32 sampleRate, UInt32 targetCnt, Int16 DataTransMethod, Int16 AutoRun);


        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetAIScanParam(IntPtr hobj,ref Int16 pacerChCnt, ref Int16 pacerGain, ref Int16 triggerMode, ref Int32 sampleRate, ref UInt32 targetCnt,ref Int16 DataTransMethod, ref Int16 AutoRun);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetAIBufferStatus(IntPtr hobj, ref UInt16 wBufferStatus, ref UInt32 dwDataCountOnBuffer);

        /// <summary>
        /// Raw and float reads of the same scan buffer. Only a pointer to the array's first element
        /// reaches native code, so the array needs at least dwBufferSize elements.
        /// </summary>
        [DllImport("HSDAQ.dll")]
        public static extern UInt32 HS_GetAIBufferHex(IntPtr hobj, UInt32[] wBuffer, UInt32 dwBufferSize);

        [DllImport("HSDAQ.dll")]
        public static extern UInt32 HS_GetAIBuffer(IntPtr hobj, float[] fBuffer, UInt32 dwBufferSize);

        /// <summary>
        /// Exposed as HS_ClearAIBuff but bound through EntryPoint to the native export
        /// HS_ClearAIBuffer.
        /// </summary>
        [DllImport("HSDAQ.dll", EntryPoint = "HS_ClearAIBuffer")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_ClearAIBuff(IntPtr hobj);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_StartAIScan(IntPtr hobj);


        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_StopAIScan(IntPtr hobj);


        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetTotalSamplingStatus(IntPtr hobj, ref UInt32 totalReadCnt, ref UInt32 triggerStatus);


        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_TransmitDataCmd(IntPtr hobj);


        /// <summary>
        /// CallbackFunction is marshalled as a function pointer that does not keep the delegate
        /// alive. Keep a managed reference to it until HS_RemoveEventCallback is called for the
        /// same wEventType, or the garbage collector may free it while native code can still call
        /// it.
        /// </summary>
        [DllImport("HSDAQ.dll")]
        public static extern UInt16 HS_SetEventCallback(IntPtr hobj, UInt16 wEventType, UInt16 EventParam, CallBackFun CallbackFunction, IntPtr pdwCallBackParameter);


        [DllImport("HSDAQ.dll")]
        public static extern UInt16 HS_RemoveEventCallback(IntPtr hobj, UInt16 wEventType);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_SetSyncInScanParam(IntPtr hobj, UInt32 SyncInheader, UInt16[] InChNumArray, UInt16[] InChTypeArray, UInt16 Arraycount, UInt32 Options, UInt32 Reserved);

        /// <summary>
        /// Both arrays are passed as pointers to their first element, so each needs at least
        /// Arraycount elements. The scalar results come back through ref.
        /// </summary>
        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetSyncInScanParam(IntPtr hobj, ref UInt32 SyncInheader, UInt16[] InChNumArray, UInt16[] InChTypeArray, UInt16 Arraycount,
                                                    ref UInt16 ActualArrayAmout, ref UInt32 Options, ref UInt32 Reserved);

        /// <summary>
        /// Each IntPtr[] is marshalled as a native array of pointers, so the caller allocates every
        /// unmanaged buffer those pointers refer to and keeps it valid during the call.
        /// packetheader, bDIBuffer and bDOBuffer are single raw pointers. The CharSet and
        /// character-mapping settings have no effect because no string is passed.
        /// </summary>
        [DllImport("HSDAQ.dll", CallingConvention = CallingConvention.StdCall,
             CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern UInt32 HS_GetSyncInBuffer(IntPtr hobj, IntPtr packetheader, [MarshalAs(UnmanagedType.LPArray)]IntPtr[] wfAIBuffer, IntPtr bDIBuffer,
                                                                    IntPtr bDOBuffer, [MarshalAs(UnmanagedType.LPArray)]IntPtr[] pDICNTbuffer, [MarshalAs(UnmanagedType.LPArray)]IntPtr[] pCNTbuffer,
                                                                    [MarshalAs(UnmanagedType.LPArray)]IntPtr[] pUDbuffer1, [MarshalAs(UnmanagedType.LPArray)]IntPtr[] pUDbuffer2, UInt32 dwFrameDataNumber);



        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_SetAIAnalogTriggerParam(IntPtr hobj, int analogmode, Byte[] En_Channel, float[] hightriglevel, float[] lowtriglevel, Int32 totalSetchannel, UInt32 leftsidecnt, UInt32 rightsidecnt, UInt32 RESERVED);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetAIAnalogTriggerParam(IntPtr hobj, ref int analogmode, Byte[] En_Channel, float[] hightriglevel, float[] lowtriglevel, Int32 totalSetchannel, ref UInt32 leftsidecnt, ref UInt32 rightsidecnt, ref UInt32 RESERVED);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_SetAIDelayTriggerParam(IntPtr hobj, UInt32 delaytime, UInt32 RESERVED);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetAIDelayTriggerParam(IntPtr hobj, ref UInt32 delaytime, ref UInt32 RESERVED);


        /// <summary>
        /// Bound to the HS_GetSyncInBufferLV export: plain managed arrays take the place of the
        /// pointer tables, so no unmanaged memory is needed, but each array must be large enough
        /// for the data written for dwFrameDataNumber frames.
        /// </summary>
        [DllImport("HSDAQ.dll", EntryPoint = "HS_GetSyncInBufferLV")]
         public static extern UInt32 HS_GetSyncInBuffer1D(IntPtr hobj, UInt32[] packetheader, UInt32[] wfAIBuffer, UInt16[] bDIBuffer,
                                                                    UInt16[] bDOBuffer, UInt32[] pDICNTbuffer, UInt32[] pCNTbuffer,
                                                                    UInt32[] pUDbuffer1, UInt32[] pUDbuffer2, UInt32 dwFrameDataNumber);


        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetSyncInBufferStatus(IntPtr hobj, ref UInt16 wBufferStatus, ref UInt32 dwFrameCountOnBuffer);


        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_ClearSyncInBuffer(IntPtr hobj);


        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetSyncInTotalSamplingStatus(IntPtr hobj, ref UInt32 totalReadCnt, ref UInt32 SamplingStatus);


        /// <summary>
        /// Tests one bit by masking value with 1 shifted left by index. For 254 and index 1 the
        /// mask is 2, and 254 &amp; 2 = 2, so the result is true. C# uses only the low five bits of
        /// an int shift count, so index 32 tests bit 0 and index 31 tests the sign bit.
        /// </summary>
        public static bool GetBit(int value, int index)
        {
            //Given 11111110 = 254 and index = 0 
            //Result should be zero
            //Given 11110111 = 247 and index = 3, Result should be zero

            int bit = value & (1 << index);

            if (bit == 0)
            {
                return false;
                
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// String conversion and path helpers. GetCurrentDirectory imports from coredll.dll, the
    /// Windows CE core library, so it throws where that library cannot be loaded.
    /// </summary>
    public class MISC
    {
        [DllImport("coredll.dll")]
        private static extern UInt32 GetModuleFileName(IntPtr hModule, StringBuilder lpFileName, int nSize);

        /// <summary>
        /// Re-encodes str as ASCII, so any character outside ASCII becomes '?', and adds one
        /// trailing zero byte as a terminator: "AB" gives {0x41, 0x42, 0x00}. A null str throws in
        /// GetBytes.
        /// </summary>
        public static byte[] AnsiString([In] string str)
        {
            Encoding ascii = Encoding.ASCII;
            Encoding unicode = Encoding.Unicode;
            byte[] unicodeBytes = unicode.GetBytes(str);
            byte[] asciiBytes = Encoding.Convert(unicode, ascii, unicodeBytes);

            byte[] buffer = new byte[asciiBytes.Length + 1];
            asciiBytes.CopyTo(buffer, 0);
            return buffer;
        }

        /// <summary>
        /// Decodes every byte of CharStr, not only those up to the first zero, so a NUL-padded
        /// buffer yields trailing '\0' characters that callers must trim. Bytes above 0x7F become
        /// '?'.
        /// </summary>
        public static string WideString(byte[] CharStr)
        {   //Convert ansi string to unicode string
            Encoding ascii = Encoding.ASCII;
            char[] asciiChars = new char[ascii.GetCharCount(CharStr, 0, CharStr.Length)];
            ascii.GetChars(CharStr, 0, CharStr.Length, asciiChars, 0);
            return new string(asciiChars);
        }

        public static String GetAppPath()   //不含有'\'
        {
            // CodeBase holds the assembly location in URI form, and GetDirectoryName drops the
            // file name from it.
            string strCodeBase = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
            return System.IO.Path.GetDirectoryName(strCodeBase);  //for assembly

        }

        /// <summary>
        /// Despite its name, this returns the folder of the running executable: GetModuleFileName
        /// with a zero module handle reports the executable's path.
        /// </summary>
        public static String GetCurrentDirectory()   //不含有'\'
        {
            string sDLL = "";
            StringBuilder moduleName = new StringBuilder(256);
            // The path is read into a 256-character buffer, and a zero return counts as failure,
            // giving an empty string.
            if (GetModuleFileName(IntPtr.Zero, moduleName, moduleName.Capacity) > 0)
            {
                sDLL = moduleName.ToString();
            }
            else
            {
                return ""; 
            }
            return System.IO.Path.GetDirectoryName(sDLL); // for assembly
        }

    }

}
