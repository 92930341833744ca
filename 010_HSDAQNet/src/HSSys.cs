/*
 * Wraps a native data-acquisition library through P/Invoke. The Sys helper overloads allocate
 * fixed-size byte buffers, let the native call fill them, and convert the bytes to strings. The
 * IntPtr returned by HS_Device_Create is the hobj handle that every per-device call takes,
 * including HS_Device_Release. The enums give names to native numeric codes for errors,
 * configuration kinds and parameters. ErrHandling reads, sets and clears a last-error value and
 * turns a code into message text.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace HSDAQNet
{
    public delegate void CallBackFun(uint Param, uint Param2);


    public class Sys
    {
        [DllImport("HSDAQ.dll", EntryPoint = "HS_GetSDKVersion")]
        public static extern int GetSDKVersion(Byte[] sdk_version);
        [DllImport("HSDAQ.dll", EntryPoint = "HS_Reboot")]
        public static extern void Reboot(IntPtr hobj);
        [DllImport("HSDAQ.dll", EntryPoint = "HS_GetFirmwareVersion")]
        public static extern void GetFirmwareVersion(IntPtr hobj, Byte[] cpu_version);
        [DllImport("HSDAQ.dll", EntryPoint = "HS_GetHWFirmwareVersion")]
        public static extern bool GetHWFirmwareVersion(IntPtr hobj, Byte[] HWver);
        [DllImport("HSDAQ.dll", EntryPoint = "HS_Device_Create")]
        public static extern IntPtr HS_Device_Create(Byte[] ConnectionString);	// Initialize HSDAQ driver
        [DllImport("HSDAQ.dll", EntryPoint = "HS_Device_Release")]
        public static extern Boolean HS_Device_Release(IntPtr hobj);
        [DllImport("HSDAQ.dll", EntryPoint = "HS_GetModelName")]
        public static extern bool HS_GetModelName(IntPtr hobj, Byte[] ModelName);
        [DllImport("HSDAQ.dll", EntryPoint = "HS_Get_Module_Count")]
        public static extern Boolean HS_Get_Module_Count(IntPtr hobj, ref Int16 cnt, Byte[] slot_arr);

        public static string GetHSDAQNetVersion()
        {
            // Reports the version of this managed wrapper assembly, not the native SDK version
            // returned by GetSDKVersion.
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        public static string GetSDKVersion()
        {
            // The native SDK writes its version text into this 32-byte buffer; the firmware
            // getters below use 128 bytes.
            Byte[] sdkver = new Byte[32];
            GetSDKVersion(sdkver);
            // The returned int from the native call is not checked, so this helper converts
            // whatever bytes are in the buffer.
            return MISC.WideString(sdkver);
        }
        public static string GetFirmwareVersion(IntPtr hobj)
        {
            Byte[] cpu_ver = new Byte[128];
            GetFirmwareVersion(hobj, cpu_ver);
            return MISC.WideString(cpu_ver);

        }
        public static string GetHWFirmwareVersion(IntPtr hobj)
        {
            Byte[] hw_ver = new Byte[128];
            // The bool result is not inspected; on a false return the text comes from whatever the
            // buffer holds.
            GetHWFirmwareVersion(hobj, hw_ver);
            return MISC.WideString(hw_ver);
        }

        public const int PAC_PARALLEL = 128;
        public const int PAC_PARALLEL_RW = 129;
        public const int PAC_SCAN = 64;
        public const int PAC_DI32 = 0xE3;
        public const int PAC_32BIT = 32;
        public const int PAC_DO32 = 0xE0;
        public const int PAC_DI16DO16 = 0xE2;
        public const int PAC_DI16 = 0xC3;
        public const int PAC_DO16 = 0xC0;
        public const int PAC_DI8DO8 = 0xC2;
        public const int PAC_8K = 8000;

        public static IntPtr HS_Device_Create(string ConnectionString)
        {
            // Lets callers pass a .NET string; the converted bytes go to the byte-array extern
            // overload of the same name.
            return HS_Device_Create(MISC.AnsiString(ConnectionString));
        }

        public static string HS_GetModelName(IntPtr hobj)
        {
            Byte[] buf = new Byte[128];
            HS_GetModelName(hobj, buf);
            // Unlike the version getters, this removes every embedded NUL and then trims
            // surrounding whitespace, so padding left in the 128-byte buffer does not reach the
            // caller.
            return MISC.WideString(buf).Replace("\0", "").Trim();
        }
    }

    /// <summary>
    /// Values are grouped by their upper hex digits: 0x13xxx general, 0x15xxx watchdog, 0x17xxx
    /// device, 0x18xxx I/O. The UInt32 from GetLastError can be cast to this enum to compare
    /// against these names.
    /// </summary>
    public enum ErrCode
    {
        HS_ERR_SUCCESS = 0,
        HS_ERR_UNKNOWN = 1,
        HS_ERR_UNKNOWN_MODULE = 0x13003,
        HS_ERR_INVALID_MAC = 0x13004,
        HS_ERR_FUNCTION_NOT_SUPPORT = 0x13006,
        HS_ERR_MODULE_UNEXISTS = 0x13007,
        HS_ERR_FUNCTION_REPEAT_CALLED = 0x13009,
        HS_ERR_INVALID_HANDLE_VALUE = 0x1300A,
        HS_ERR_DEVICE_IO_CONTROL = 0x1300B,
        HS_ERR_INVALID_PARAMETER = 0x1300C,
        HS_ERR_SDK_LOADING = 0x1300D,
        HS_ERR_MEMORY_ALLOCATED = 0x1300E,
        HS_ERR_MEMORY_INVALID_SIZE = 0x14008,
        HS_ERR_WDT_INVALID_VALUE = 0x15001,
        HS_ERR_WDT_UNEXIST = 0x15002,
        HS_ERR_WDT_BASE_NOT_SET = 0x15003,
        HS_ERR_WDT_OS_FOR_OS_STARTUP = 0x15004,
        HS_ERR_DEVICE_CHECKSUM = 0x17001,
        HS_ERR_DEVICE_READ_TIMEOUT = 0x17002,
        HS_ERR_DEVICE_RESPONSE = 0x17003,
        HS_ERR_DEVICE_UNDER_INPUT_RANGE = 0x17004,
        HS_ERR_DEVICE_EXCEED_INPUT_RANGE = 0x17005,
        HS_ERR_DEVICE_OPEN_FAILED = 0x17006,
        HS_ERR_DEVICE_INVALID_VALUE = 0x17008,
        HS_ERR_DEVICE_INTERNAL_BUFFER_OVERFLOW = 0x17009,
        HS_ERR_DEVICE_SEND = 0x1700A,
        HS_ERR_DEVICE_DATA_CONNECT = 0x1700B,
        HS_ERR_IO_NOT_SUPPORT = 0x18001,
        HS_ERR_IO_ID = 0x18002,
        HS_ERR_IO_SLOT = 0x18003,
        HS_ERR_IO_CHANNEL = 0x18004,
        HS_ERR_IO_GAIN = 0x18005,
        HS_ERR_IO_INT_MODE = 0x18006,
        HS_ERR_IO_VALUE_OUT_OF_RANGE = 0x18007,
        HS_ERR_IO_CHANNEL_OUT_OF_RANGE = 0x18008,
        HS_ERR_IO_DO_CANNOT_OVERWRITE = 0x1800A,
        HS_ERR_IO_AO_CANNOT_OVERWRITE = 0x1800B,
        HS_ERR_IO_OPERATION_MODE = 0x1800C,
    };
    public enum ConfigCode
    {
        BOARD_CONFIG = 0,
        IO_CONFIG = 1,
        HSDAQ_CONFIG = 2,
        DATALOG_CONFIG = 4,
        DATA_RESPONSE_CONFIG = 5,
        RMS_EXT_DEVICE_GAIN = 6
    };

    public enum HSDAQIOPara
    {
        HSDAQ_CONNECT_TIMEOUT = 1,
        AI_FILTER_AVERAGING = 2,
    };

    public enum DataLogPara
    {
        LOGFOLDERTYPE   = 1,
        LOGFILEMAXSIZE  = 2,
    };

    public enum RMSPara
    {
        RMS_SOURCE_BASE     = 0,
        RMS_TRANSFER_RATE   = 1,
    };


    public class ErrHandling
    {
        [DllImport("HSDAQ.dll", EntryPoint = "HS_GetErrorMessage")]
        public static extern void GetErrorMessage(UInt32 dwMessageID, System.Text.StringBuilder lpBuffer);
        [DllImport("HSDAQ.dll", EntryPoint = "HS_GetLastError")]
        public static extern UInt32 GetLastError();
        [DllImport("HSDAQ.dll", EntryPoint = "HS_SetLastError")]
        public static extern void SetLastError(UInt32 errno);
        [DllImport("HSDAQ.dll", EntryPoint = "HS_ClearLastError")]
        public static extern void ClearLastError();

        public static string GetErrorMessage(uint dwMessageID)
        {
            // A 512-character buffer is passed for the native call to write the message into.
            System.Text.StringBuilder str = new System.Text.StringBuilder(512);
            GetErrorMessage(dwMessageID, str);
            // Keeps only the text before the first NUL. If the buffer starts with a NUL, index 0
            // is an empty string, so the method returns "" rather than throwing.
            return str.ToString().Split('\0')[0];
        }
    }
}
