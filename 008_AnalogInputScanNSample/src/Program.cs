/*
 * Runs a console sample that reads a fixed number of analog-input scans from an HSDAQ device at a
 * typed IP address. After a valid IP, the handle from Sys.HS_Device_Create is passed to every
 * later call. The scan parameters are written and read back, per-channel gain and offset are read,
 * and the scan is started. The buffer status is polled every 100 ms until the target count is
 * reached, and the data is then read in one call. The scan is stopped and the handle released.
 */
using System;
using HSDAQNet;
using System.Threading;
using System.Text.RegularExpressions;
namespace Analog_Input_Scan_N_Sample
{
    class Program
    {
        #region - Easy Function -
        /// <summary>
        /// JUDGE IS SOCKET IP
        /// </summary>
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        #endregion
        static void Main(string[] args)
        {
            #region - VALUE -
            bool      IpCheck   = false;
            bool      RuningFunResult      = false;
            bool      Runing = false;
            bool      DownLoop = false;
            IntPtr    HSDevicePtr;
            ushort    ReadGain   = 0;
            short     ReadOffset = 0;
            ushort[]  AIGainCoef = new ushort[8];
		    short[]   AIOffsetCoef = new short[8];
            string    StrIP   = "";
            short     ChSelect = 8;
            short     Gain = 0;
            uint      ScanCount = 0;
		    ushort    Status=0;
		    uint      ReadSum   = 0;
		    short     TriggerMode = 0;
            uint      TScanCount       = 10000;     // total scan count
            int       SampleRate = 1000;      // Sample Rate
            short     Trig_Edge = 0;
            short     TriSource = 0;
            #endregion
            // Repeats until IsIP accepts the typed text; the device is created only after that.
            while (Runing == false) {
                Console.WriteLine("Please Enter IP!!");
                StrIP = Console.ReadLine();
                IpCheck = IsIP(StrIP);
                if (IpCheck == false)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else {
                    Runing = true;
                    Thread.Sleep(100);
                }
            }
            HSDevicePtr = Sys.HS_Device_Create(StrIP);
            // A zero handle means creation failed, and the program ends without touching the
            // device.
            if (HSDevicePtr != System.IntPtr.Zero)
		    {
                Console.WriteLine("HSDAQ SDK Ver= " + Sys.GetSDKVersion());
                Console.WriteLine("ET7H16 Firmware Ver= " + Sys.GetFirmwareVersion(HSDevicePtr));
                // Requests channel setting 8, gain 0, trigger mode 0, 1000 samples per second and
                // 10000 scans in total.
                RuningFunResult = HSIO.HS_SetAIScanParam(HSDevicePtr,ChSelect,Gain,TriggerMode,SampleRate,TScanCount,Trig_Edge,TriSource);
                if (RuningFunResult) {
                    // The ref arguments overwrite the local settings with what the device reports,
                    // so the gain used below and the TScanCount target are the device's values.
                    HSIO.HS_GetAIScanParam(HSDevicePtr, ref ChSelect, ref Gain, ref TriggerMode, ref SampleRate, ref TScanCount, ref Trig_Edge, ref TriSource);
                    Console.WriteLine("Ch="+ChSelect+",Gain="+Gain+",TrigMode="+TriggerMode+",sampleRate="+SampleRate+",targetCnt="+ TScanCount);
                }
                else
                {
                    Console.WriteLine("Error code1 0x" + ErrHandling.GetLastError().ToString("x8"));
                }
                //Read AD Gain Offset
                for (int i=0;i < 8;i++) {
                    // Runs for channels 0 to 7 even when setting the parameters failed; the
                    // coefficients are stored and printed but not used later here.
                    Config.HS_ReadGainOffset(HSDevicePtr, i, Gain, ref ReadGain, ref ReadOffset);
                    AIGainCoef[i]   = ReadGain;
                    AIOffsetCoef[i] = ReadOffset;
                    Console.WriteLine("["+ "ch"+ i + "]Gain = " + ReadGain + " , Offset = " + ReadOffset);
                }
                // A failed parameter write skips the scan and reaches the else branch, which
                // reports the error and releases the handle.
                if (RuningFunResult) {
                    RuningFunResult = HSIO.HS_StartAIScan(HSDevicePtr);
                    if (RuningFunResult == false) {
                        Console.WriteLine("Error code2 0x" + ErrHandling.GetLastError().ToString("x8"));
                    }
                // A failed start skips the polling, and a failed status read ends it.
                while (RuningFunResult && DownLoop == false)
                {
                        Thread.Sleep(100);
                        RuningFunResult = HSIO.HS_GetAIBufferStatus(HSDevicePtr, ref Status, ref ScanCount);  
                        // Sized from the current ScanCount at every poll, 8 × 2 elements per scan,
                        // so 10000 scans give 160000 elements.
                        uint[] AIBufferUint = new uint[ScanCount * 8 * 2];   // 1 ch = 2 byte
                        if (RuningFunResult == false)
                        {
                            Console.WriteLine("Error code3 0x" + ErrHandling.GetLastError().ToString("x8"));
                        }
                        else {
                            // A status above 2 ends the loop unless bit 7 is set: 3 stops it, 0x83
                            // (131) does not, and 0–2 always continue.
                            if ((Status > 2) && (((Status >> 7) & 0x1) != 1))
                            {
                                Console.WriteLine("BufferStatus Error<" + Status + ">," + ScanCount);
                                break;
                            }
                            // The buffer is read only when the reported count equals the target
                            // exactly.
                            if (ScanCount == TScanCount)
                            {
                                Thread.Sleep(100);
                                ReadSum = HSIO.HS_GetAIBufferHex(HSDevicePtr, AIBufferUint, TScanCount);
                                // A full read sets DownLoop; a short read prints the count
                                // instead, and both leave the loop.
                                if (ReadSum == TScanCount)
                                {
                                    DownLoop = true;
                                    break;
                                }
                                else
                                {
                                    Console.WriteLine("readsize = " + ReadSum.ToString() + "\r\nGet AI buffer error");
                                    break;
                                }
                            }
                        }

                    }
                    // Reached after every loop exit, so the scan is stopped and the handle
                    // released on success and error alike.
                    HSIO.HS_StopAIScan(HSDevicePtr);
                    Sys.HS_Device_Release(HSDevicePtr);
                    // ReadSum stays 0 unless the buffer read took place.
                    Console.WriteLine("\r\nAP total read = " + ReadSum + "\r\n");
                }
                else
                {
                    Console.WriteLine("Error code1 0x" + ErrHandling.GetLastError().ToString("x8"));
                    Sys.HS_Device_Release(HSDevicePtr);
                }
                // Keeps the console open until Q is pressed; other keys are read and ignored.
                Console.WriteLine("Press 'Q' to quit program");
                while (Console.ReadKey(true).Key != ConsoleKey.Q){};
            }
        }
    }
}
