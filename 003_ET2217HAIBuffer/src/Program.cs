/*
 * Reads an IPv4 address from the console until it matches the pattern, opens the device at that
 * address, and sets and reads back the sample-mask and sample-type settings for each of 8
 * channels. It then starts an AI scan and polls the buffer status, pulling buffered samples into a
 * fresh array and adding each returned count to a running total. Polling stops when that total
 * reaches 8000, when status bit 0x02, 0x04 or 0x08 is set, or when Q is pressed. The scan is then
 * stopped and the device handle released before the final total is printed.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using HSDAQNet;

namespace ET_2217H_AI_Buffer
{
    class Program
    {
        //判斷是不是IP位置     
        public static bool IsIP(string ip)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        static void Main(string[] args)
        {
            string IPAdd="";
            bool Check=false,Isfind=false,Quit=false;
            IntPtr ModulePtr;
            short channel = 8;
            int enable = 1;
            int type = 4;
            ushort Status=0;
            uint sum=0,SamplePerChannel=0;
            string pDir = Directory.GetCurrentDirectory();            

            Console.WriteLine("This example program is only applicable to the ET-2217H !!");
            // Loops until a valid address is entered, so nothing reaches the device with a
            // malformed address.
            while (Isfind == false)
            {
                Console.WriteLine("Please Enter IP!!");
                IPAdd = Console.ReadLine(); //輸入IP
                Check = IsIP(IPAdd);
                if (Check == false)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    Isfind = true;
                    System.Threading.Thread.Sleep(100);
                }
            }

            // A zero handle means creation failed, and the program returns at once with no message
            // and without the final key wait.
            ModulePtr = Sys.HS_Device_Create(IPAdd);
            if (ModulePtr == IntPtr.Zero)
            {
                return;
            }

            // enable and type are passed by ref to HS_GetConfig, so whatever the read-back stores
            // there is the value written to the next channel and the value printed.
            for (int i = 0; i < channel; i++)
            {
                Config.HS_SetConfig(ModulePtr, (short)CMDType.HSCfg_SampleChanMsk, i, enable);
                System.Threading.Thread.Sleep(100);
                Config.HS_GetConfig(ModulePtr, (short)CMDType.HSCfg_SampleChanMsk, i, ref enable);
                System.Threading.Thread.Sleep(100);
                Config.HS_SetConfig(ModulePtr, (short)CMDType.HSCfg_SampleChanType, i, type);
                System.Threading.Thread.Sleep(100);
                Config.HS_GetConfig(ModulePtr, (short)CMDType.HSCfg_SampleChanType, i, ref type);
                System.Threading.Thread.Sleep(100);
                Console.WriteLine("[ch{0}] Enable = {1} , Type = {2}", i, enable, type);
            }

            Check= true;
            if (Check == false)
            {
                uint ErrorCode = ErrHandling.GetLastError();  //INIT Fail;
                Console.WriteLine("Error code1 0x" + ErrorCode.ToString("x8")); //DEBUG 使用
            }
            else
            {
                Console.WriteLine(DateTime.Now);
                Check = HSIO.HS_StartAIScan(ModulePtr);
                if (Check == false)
                {
                    uint ErrorCode = ErrHandling.GetLastError();  //INIT Fail;
                    Console.WriteLine("Error code2 0x" + ErrorCode.ToString("x8")); //DEBUG 使用
                }

                Console.WriteLine("Press 'Q' to stop capturing data");
                while (!Quit)
                {
                    Check = HSIO.HS_GetAIBufferStatus(ModulePtr, ref Status, ref SamplePerChannel);
                    if (Check == false)
                    {
                        uint ErrorCode = ErrHandling.GetLastError();
                        Console.WriteLine("Error code3 0x" + ErrorCode.ToString("x8")); //DEBUG 使用
                    }
                    else
                    {
                        // Any one of these three status bits ends polling through break, which
                        // still leads to the stop and release calls below.
                        if ((Status & 0x02) == 0x02 || (Status & 0x04) == 0x04 || (Status & 0x08) == 0x08)
                        {
                            Console.WriteLine("BufferStatus Error<" + Status + ">," + SamplePerChannel);
                            break;
                        }
                        else
                        {
                            // The buffer holds every channel's samples: for example, 100 samples
                            // per channel × 8 channels gives 800 values. A new array is allocated
                            // on each pass.
                            UInt32[] data = new UInt32[SamplePerChannel * channel];
                            sum += HSIO.HS_GetAIBufferHex(ModulePtr, data, SamplePerChannel);
                            Console.Write(sum + "\r");
                        }
                    }

                    // The total grows by the value HS_GetAIBufferHex returns, and capture ends
                    // once it reaches 8000.
                    if (sum >= 8000)
                        Quit = true;
                    // A key is read on every pass, so Q also stops a scan that delivers nothing.
                    if (Console.KeyAvailable)
                    {
                        //讀取按下的鍵
                        ConsoleKeyInfo key = Console.ReadKey(true);
                        //檢查是否按下等於Q鍵退出程式
                        if (key.Key == ConsoleKey.Q)
                        {
                            Quit = true;
                        }
                    }
                }
                // Every way out of the polling loop arrives here, so the scan is stopped before
                // the handle it uses is released.
                HSIO.HS_StopAIScan(ModulePtr);
                Sys.HS_Device_Release(ModulePtr);
                Console.WriteLine("\r\nAP total read = " + sum + "\r\n");
            }

            Console.WriteLine("Press 'Q' to quit program");
            //讀取按下的鍵
            ConsoleKeyInfo KEY;
            // Blocks on keys without echoing them and ignores everything except Q.
            do
            {
                KEY = Console.ReadKey(true);
            }
            //檢查是否按下等於Q鍵退出程式
            while (KEY.Key != ConsoleKey.Q);
        }
    }
}
