/*
 * Declares P/Invoke entry points into HSDAQ.dll for reading and writing device settings, chosen by
 * a config type and a parameter index. A setting can be read or written as a 32-bit integer or as
 * a byte string, and a channel's stored gain and offset pair can be read for a given gain. Every
 * call takes the device handle first and returns a one-byte flag marshalled as bool.
 */
using System;
using System.Runtime.InteropServices;

namespace HSDAQNet
{
    public class Config
    {
        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetConfig(IntPtr hobj, Int32 configtype, Int32 param, ref Int32 settingval);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_GetConfigString(IntPtr hobj, Int32 configtype, Int32 param, byte[] settingstr, ref Int32 maxstr);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_SetConfig(IntPtr hobj, Int32 configtype, Int32 param, Int32 settingval);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_SetConfigString(IntPtr hobj, Int32 configtype, Int32 param, byte[] settingstr, ref Int32 maxstr);

        [DllImport("HSDAQ.dll")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HS_ReadGainOffset(IntPtr hobj, Int32 ch, Int32 gain, ref UInt16 gainVal, ref Int16 offsetVal);
    }
}
