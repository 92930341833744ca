/*
 * Binds HSDAQ.dll functions for single-point I/O on a device handle. These cover digital output
 * writes, combined digital input and output reads, and analog input and output as float or raw
 * integer. They also set up, read and clear counters, DI counters and encoders, and pass raw
 * readings through HS_Calibrate_Data_HEX and HS_Calibrate_Data_Float. The first group maps short
 * C# names onto HS_-prefixed exports through EntryPoint, while the rest keep the native names.
 * Every import returns a one-byte flag marshalled as bool.
 */
using System;
using System.Runtime.InteropServices;

namespace HSDAQNet
{
    public class IO
    {

        /// <summary>
        /// Three values 0, 1 and 2 with int as the underlying type, so they become the UInt32
        /// arguments below only through an explicit cast.
        /// </summary>
        public enum CNTCong
        {
            CNT_DISABLE = 0,
            CNT_ENABLE = 1,
            CNT_SYNC = 2
        }

        /// <summary>
        /// All outputs go in one UInt64 write, while WriteDOBit below changes a single channel.
        /// </summary>
        [DllImport("HSDAQ.dll", EntryPoint = "HS_WriteDO")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool WriteDO(IntPtr hobj, UInt64 val);

        /// <summary>
        /// The bool argument has no MarshalAs, so it crosses as a 4-byte Win32 BOOL, unlike the
        /// one-byte bool results.
        /// </summary>
        [DllImport("HSDAQ.dll", EntryPoint = "HS_WriteDOBit")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool WriteDOBit(IntPtr hobj, Int32 ChannelIndex, bool val);


        [DllImport("HSDAQ.dll", EntryPoint = "HS_ReadAI")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ReadAI(IntPtr hobj, int ChannelIndex, int gain, ref float ai);


        /// <summary>
        /// Raw form of ReadAI: the same channel and gain arguments, with the reading returned
        /// through a 64-bit integer instead of a float.
        /// </summary>
        [DllImport("HSDAQ.dll", EntryPoint = "HS_ReadAIHEX")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ReadAIHEX(IntPtr hobj, int ChannelIndex, int gain, ref Int64 ai);


        /// <summary>
        /// Returns the input and output states together in one call, each as a 64-bit value.
        /// </summary>
        [DllImport("HSDAQ.dll", EntryPoint = "HS_ReadDIO")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ReadDIO(IntPtr hobj, ref UInt64 diVal, ref UInt64 doVal);

        [DllImport("HSDAQ.dll", EntryPoint = "HS_WriteAO")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool WriteAO(IntPtr hobj, int ch, int gain, float aoval);


        [DllImport("HSDAQ.dll", EntryPoint = "HS_WriteAOHEX")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool WriteAOHEX(IntPtr hobj, int ch, int gain, Int64 aoval);


        /// <summary>
        /// fValue is passed as a pointer to its first element, so it needs at least totalchannel
        /// elements.
        /// </summary>
        [DllImport("HSDAQ.dll", EntryPoint = "HS_ReadAIALL")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ReadAIALL(IntPtr hobj, Int32 gain, float[] fValue, Int32 totalchannel);

        /// <summary>
        /// DICNT and Counter functions come in parallel pairs with the same signatures: configure,
        /// read the settings back, read one channel, read all channels, clear one and clear all.
        /// </summary>
        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_SetDICNTConfig(IntPtr hobj, UInt32 wChannel, UInt32 wMode, UInt32 dwValue, UInt32 reserved);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_SetCounterConfig(IntPtr hobj, UInt32 wChannel, UInt32 wMode, UInt32 dwValue, UInt32 reserved);
        

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetDICNTConfig(IntPtr hobj, UInt32 wChannel, ref UInt32 wMode, ref  UInt32 dwValue, ref  UInt32 reserved);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetCounterConfig(IntPtr hobj, UInt32 wChannel, ref UInt32 wMode, ref  UInt32 dwValue, ref  UInt32 reserved);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetCounter(IntPtr hobj, UInt32 wChannel, ref UInt32 dwValue);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetDICNT(IntPtr hobj, UInt32 wChannel, ref UInt32 dwValue);

        /// <summary>
        /// dwValue needs at least totalchannel entries, for the same reason as in ReadAIALL.
        /// </summary>
        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetCounterAll(IntPtr hobj, UInt32[] dwValue, UInt32 totalchannel);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetDICNTAll(IntPtr hobj, UInt32[] dwValue, UInt32 totalchannel);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_ClearCounter(IntPtr hobj, UInt32 wChannel);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_ClearDICNT(IntPtr hobj, UInt32 wChannel);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_ClearCounterALL(IntPtr hobj);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_ClearDICNTALL(IntPtr hobj);

        /// <summary>
        /// Returns mode, lpf and Xor through ref in the same order that HS_SetEncoderMode takes
        /// them.
        /// </summary>
        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetEncoderMode(IntPtr hobj, Int32 ch, ref Int32 mode, ref Int32 lpf, ref Int32 Xor);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_SetEncoderMode(IntPtr hobj, Int32 ch, Int32 mode, Int32 lpf, Int32 Xor);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_ReadEncoder(IntPtr hobj, Int32 ch, ref  UInt32 val);


        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_ClearEncoder(IntPtr hobj, Int32 ch);

        /// <summary>
        /// Both take a raw reading for a channel and gain. One writes the result as an int, the
        /// other as a float.
        /// </summary>
        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_Calibrate_Data_HEX(IntPtr hobj, Int32 ch, Int32 gain, Int32 raw, ref int val);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_Calibrate_Data_Float(IntPtr hobj, Int32 ch, Int32 gain, Int32 raw, ref float val);

        /// <summary>
        /// Same bit test as HSIO.GetBit. For 5 (binary 101) and index 2 the mask is 4, and 5 &amp;
        /// 4 = 4, so the result is true. With index 1, 5 &amp; 2 = 0, so it is false.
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
}
