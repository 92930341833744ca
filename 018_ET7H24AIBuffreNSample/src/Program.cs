namespace ET7H24_AI_Buffre_N_Sample;
using System;
using System.Threading;
using static HSDAQNet.Sys;
using static HSDAQNet.ErrHandling;
using static HSDAQNet.HSIO;

//This program demonstrates how to use the HS_Device_Create function to connect
//to the Ethernet data acquisition module and use the buffer mode to
//enable AI function. Simply set N-sample to the target counter.

internal class Program
{
    // A simple function for check vaild IP 
    public static bool IsIP(string ip)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
    }
    private static void Main(string[] args)
    {
        bool done = false;
        bool isIP = false;
        string ipAddr = "";
        nint hDevice = IntPtr.Zero;
        uint totalRead = 0; //for total Read
        Console.WriteLine("!!This program demonstrates how to use the N-Sample AI Buffer mode!!");
        Console.WriteLine("ET-7H24 has 4 AI channel");

        //A loop for wait vaild IP
        while (!done)
        {
            Console.WriteLine("Please Enter IP!!");
            ipAddr = Console.ReadLine();
            isIP = IsIP(ipAddr);

            if (!isIP)
            {
                Console.WriteLine("Please enter the correct IP");
            }
            else
            {
                done = true;
                Thread.Sleep(100);
            }
        }

        done = false;
        // A zero handle means the connection failed; the program exits before any call that needs
        // a device.
        hDevice = HS_Device_Create(ipAddr);
        if (hDevice == IntPtr.Zero)
        {
            Console.WriteLine("Connect Fail");

            Console.WriteLine("\nPress any key to close...");
            Console.ReadKey();
            return;
        }

        //Get module name
        string strModelName = HS_GetModelName(hDevice);

        Console.WriteLine("Module Name      : " + strModelName);   //Module name.
        Console.WriteLine("Firmware Version : " + GetFirmwareVersion(hDevice)); //The firmware version of module.
        Console.WriteLine("HSDAQ Version    : V." + GetSDKVersion());  //The SDK version of HSDAQ.DLL(Hardware Sdk)
        Console.WriteLine("HSDAQNet Version : V." + GetHSDAQNetVersion());  //The SDK version of HSDAQNet.DLL(Hardware Wrapper Sdk)


        //Config AI scan parameters
        short wChannelCount = 4;    //channel count
        short wGain = 0;    //Gain code
        short wSyncMode = 0;    //internal sync mode

        // Total 4 channels, set the counter target to 40
        int dwSamplingRate = 80000; //sampling rate
        uint dwTargetCnt = 40;  //the buffer mode target number
        short wStopMode = 0;    //stop with program
        short wTrigMode = 0;    //internal AI start trigger

        //Configure AI scan parameter
        HS_SetAIScanParam(hDevice, wChannelCount, wGain, wSyncMode, dwSamplingRate, dwTargetCnt, wStopMode, wTrigMode);
        // Reading the parameters back shows the values the module actually holds rather than the
        // ones requested.
        HS_GetAIScanParam(hDevice, ref wChannelCount, ref wGain, ref wSyncMode, ref dwSamplingRate, ref dwTargetCnt, ref wStopMode, ref wTrigMode);

        Console.WriteLine("Channel    : " + wChannelCount);
        Console.WriteLine("Gain       : " + wGain);
        Console.WriteLine("Mode       : " + wSyncMode);
        Console.WriteLine("Samplerate : " + dwSamplingRate);
        Console.WriteLine("targetcnt  : " + dwTargetCnt);
        Console.WriteLine("---------------------------------------------------------");


        Console.WriteLine("Start AI scan!");
        HS_StartAIScan(hDevice);

        // This loop polls with no delay or timeout; it only ends on overrun or once the target
        // count is reached.
        while (!done)
        {
            ushort wScanStatus = 0;
            uint dwRetrievedCnt = 0;    //get number of data conversion has been performed by A/D converter

            HS_GetAIBufferStatus(hDevice, ref wScanStatus, ref dwRetrievedCnt);

            //Overflow checking
            if ((wScanStatus & 32) == 32)
            {
                Console.WriteLine("Error code 0x" + GetLastError().ToString("x8"));
                HS_StopAIScan(hDevice);
                break;
            }
            if (dwRetrievedCnt >= dwTargetCnt)
            {
                // The buffer is sized from the retrieved count, which is at least the target, so
                // the read below has room for every converted sample.
                float[] data = new float[dwRetrievedCnt];
                totalRead = HS_GetAIBuffer(hDevice, data, dwRetrievedCnt);
                // Only the first 40 values are printed, matching the target count set above, even
                // if more were retrieved; data must hold at least 40 entries or indexing throws.
                for (int i = 0; i < 40; i++)
                {
                    // wChannelCount is also the row width here: after index i, a line break is
                    // written when i % 4 == 3, so 40 values print as 10 rows of 4 comma-separated
                    // readings.
                    if ((i % wChannelCount) == (wChannelCount - 1))
                    {
                        Console.Write(data[i].ToString("F4") + "\r\n");
                    }
                    else
                    {
                        Console.Write(data[i].ToString("F4") + ",");
                    }
                }
                break;
            }

        }


        //Must call the release function to release memory
        HS_Device_Release(hDevice);
        Console.WriteLine("\nTotal reads : " + totalRead);

        Console.WriteLine("\nPress any key to close...");
        Console.ReadKey();
    }
}
