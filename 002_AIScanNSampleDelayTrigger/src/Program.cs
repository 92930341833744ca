/*
 * Connects to an ET-7H16 unit at an IP address typed by the user and reads the gain and offset of
 * its eight channels. It then asks for scan settings, sends them with delay-trigger settings, and
 * reads them back. It starts the analog-input scan and polls the buffer status every 10 ms until
 * the buffer is full, an error bit appears or a status read fails. The scan is then stopped, the
 * handle released, and the samples printed as a table with one column per channel. Once the handle
 * exists, the configuration failure paths release it before returning.
 */
using System;
using HSDAQNet;
using System.Text.RegularExpressions;

namespace AI_Scan_N_Sample_DelayTrigger
{
    class Program
    {
        public static bool IsIP(string ip)
        { 
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        static void Main(string[] args)
        {
            //-----------------------------------------
            // Local Parameters
            //-----------------------------------------
            string IPAdr = "";
            bool status = false;
            IntPtr deviceHandle;
            //-----------------------------------------
            int chNum = 0;
            UInt16 gainValue = 0;
            Int16 offsetValue = 0;
            // Eight slots, indexed by the channel numbers 0 to 7 used in the read loop below.
            UInt16[] gainArray = new UInt16[8];
            Int16[] offsetArray = new Int16[8];
            //-----------------------------------------
            // Local Parameters
            //-----------------------------------------
            short chEnableCount = 0;
            short AIGain = 0;
            short TrigMode = 5;   //  set the trigger mode
            Int32 SampleRate = 0;
            UInt32 TargetCount = 0;
            UInt32 DlyTrigTime = 0;
            // DlyTrigCount, DlyTrigEnable and DlyTrigMode keep these initial values when sent,
            // since no input changes them.
            UInt32 DlyTrigCount = 0;
            Int16 DlyTrigEnable = 0;
            Int16 DlyTrigMode = 0;
            //------------------------------------------
            float[] userBuffer;
            //------------------------------------------
            UInt16 AIStatus = 0;
            UInt32 AICount = 0;
            string tempData = "";
            uint i;
            //------------------------------------------


            
            Console.WriteLine("Please input IP (xxx.xxx.xxx.xxx) !!");
            IPAdr = Console.ReadLine();
            
            // Device Init Create
            deviceHandle = Sys.HS_Device_Create(IPAdr);
            // A zero handle means no unit answered at that address, so nothing below can run.
            if (deviceHandle == IntPtr.Zero)
            {
                Console.WriteLine("Connect Fail");
                return;
            }
            System.Threading.Thread.Sleep(100);
            
            
            Console.WriteLine("ET-7H16 AI Scan Delay-trigger demo");
            Console.WriteLine("HSDAQ SDK Version = " + Sys.GetSDKVersion());
            Console.WriteLine("ET7H16 Firmware Versoin = " +
                                Sys.GetFirmwareVersion(deviceHandle));
            // Read Gain and Read Offset Value
            for (chNum = 0; chNum < 8; chNum++)
			{
                // AIGain is still 0 here, because the range is only chosen later, so these are the
                // values for range code 0.
                Config.HS_ReadGainOffset(deviceHandle, chNum, AIGain,
                                  ref gainValue, ref offsetValue);
                Console.WriteLine("ch : " + chNum  + " Gain Value : "+ gainValue 
                    +" Offset Valus : " + offsetValue);
				
				gainArray[chNum] = gainValue;
				offsetArray[chNum] = offsetValue;
			}

            

            
            Console.WriteLine("Please input number of channels for sample data(1 ~ 8)");
            // None of these inputs is range-checked here; the device calls below decide whether
            // the values are accepted.
            chEnableCount = Int16.Parse(Console.ReadLine());
            
            Console.WriteLine("Please Select AI range");
            Console.WriteLine("0 : +/-  5V");
            Console.WriteLine("1 : +/- 10V");
            AIGain = Int16.Parse(Console.ReadLine());

            Console.WriteLine("Please input sample rate(1 Hz ~ 200 KHz)");
            SampleRate = Int32.Parse(Console.ReadLine());

            Console.WriteLine("Please input Target Count(1 ~ 30000000)");
            TargetCount = UInt32.Parse(Console.ReadLine());

            Console.WriteLine("Please input Delay time(5us ~ 10000000us)");
            DlyTrigTime = UInt32.Parse(Console.ReadLine());

            // Set AI Scan Parameter
            status = HSIO.HS_SetAIScanParam(deviceHandle, chEnableCount, AIGain, TrigMode, SampleRate, TargetCount,
                                DlyTrigEnable, DlyTrigMode);
            if (!status)
            {
                // The error code is printed as eight hex digits. The handle is released before
                // returning because creation succeeded.
                Console.WriteLine("HS_SetAIScanParam failed Error code1 0x"
                                   + ErrHandling.GetLastError().ToString("x8"));
                Sys.HS_Device_Release(deviceHandle);
                return;
            }

            // Set AI Delay Trigger Parameter
            status = HSIO.HS_SetAIDelayTriggerParam(deviceHandle, DlyTrigTime, DlyTrigCount);
            if (!status)
            {
                Console.WriteLine("HS_SetAIDelayTriggerParam failed Error code1 0x"
                                   + ErrHandling.GetLastError().ToString("x8"));
                Sys.HS_Device_Release(deviceHandle);
                return;
            }

            // check if the parameter has been correctly configured - Option use
            HSIO.HS_GetAIScanParam(deviceHandle, ref chEnableCount, ref AIGain,
                        ref TrigMode, ref SampleRate, ref TargetCount,
                        ref DlyTrigEnable, ref DlyTrigMode);
            // These reads overwrite the local variables, so the printed settings and the
            // TargetCount used to size userBuffer are the ones the device reports.
            HSIO.HS_GetAIDelayTriggerParam(deviceHandle, ref DlyTrigTime, ref DlyTrigCount);
            
            Console.WriteLine("Set AI Scan : Ch = " + chEnableCount +
                                " Gain = " + AIGain +
                                " TrigMode = " + TrigMode +
                                " sampleRate = " + SampleRate +
                                " targetCnt = " + TargetCount +
                                "Delay Time " + DlyTrigTime  );
            
            // time to define the user buffer 
            userBuffer = new float[TargetCount];

            // Start AI Scan 
            status = HSIO.HS_StartAIScan(deviceHandle);
            // A failed start is reported and skips the polling; a failed status read ends it.
            if (!status)
            {
                Console.WriteLine("Error code2 0x" + ErrHandling.GetLastError().ToString("x8"));
            }

            // The scan is now armed, and sampling begins only after the pulse arrives on the
            // trigger pins.
            Console.WriteLine("The AI Scan is ready now, please input a 5v-pulse signal into the pins of Trig+ and Trig-");

            // Read buffer data
            while (status)
            {
                // get buffer status
                status = HSIO.HS_GetAIBufferStatus(deviceHandle, ref AIStatus, ref AICount);
                if (!status)
                {
                    // Status is now false, so the while loop ends after this pass.
                    Console.WriteLine("Error code3 0x" + ErrHandling.GetLastError().ToString("x8"));
                }
                else
                {
                    // if buffer full then read data
                    if ((AIStatus & 0x80) == 0x80)
                    {
                        // Both the full bit 0x80 and a count equal to TargetCount are needed to
                        // read the data. If the bit is set but the counts differ, the error bits
                        // below are still checked and polling continues.
                        if (AICount == TargetCount)
                        {
                            // read buffer data
                            HSIO.HS_GetAIBuffer(deviceHandle, userBuffer, TargetCount);
                            break;
                        }
                    }
                    // A timeout or overflow bit ends polling without reading the buffer, so
                    // userBuffer keeps its zeros.
                    if ((AIStatus & 0x04) == 0x04)
                    {
                        Console.WriteLine("[error] AD_DATA_SAMPLING_TIMEOUT \n");
                        break;
                    }
                    if ((AIStatus & 0x02) == 0x02)
                    {
                        Console.WriteLine("[error] AD_BUF_OVERFLOW \n");
                        break;
                    }

                    // display status and AICount
                    if ((AIStatus & 0x01) == 0x01)
                    {
                        // Bit 0x01 picks the "Received" label over "Sampling". The trailing "\r"
                        // returns the cursor, so each poll overwrites the same console line.
                        tempData = string.Format("Received Count : " + AICount + "Status : " + AIStatus + "\r");
                        Console.Write(tempData);
                    }
                    else
                    {
                        tempData = string.Format("Sampling Count : " + AICount + " Status : " + AIStatus + "\r");
                        Console.Write(tempData);
                    }
                }
                // The 10 ms pause sets the polling rate for the status reads.
                System.Threading.Thread.Sleep(10);
            }



            // Stop AI Scan 
            HSIO.HS_StopAIScan(deviceHandle);

            // Release Device
            Sys.HS_Device_Release(deviceHandle);

            // The header has one "|CHn" column for each enabled channel.
            Console.Write("\nIndex");
            for (i = 0; (i < (uint)chEnableCount); i++)
            {
                Console.Write("|CH{0}      ", i);
            }
            // Samples are printed in channel order, chEnableCount per row. For example, with 3
            // channels and a TargetCount of 6, i=0 opens row "0", i=2 ends it, and i=3 opens row
            // "3". The index shown is the flat sample index of the row's first value.
            for (i = 0; i < TargetCount; i++)
            {
                if ((i % (uint)chEnableCount) == 0)
                {
                    Console.Write("\n{0,5}", i);
                }
                Console.Write("|{0,9}", userBuffer[i]);
                if ((i % (uint)chEnableCount) == (chEnableCount - 1))
                {
                    Console.Write("\n");
                }
            }
            // AICount is the last value reported by the status poll, not a count of printed
            // samples.
            Console.WriteLine("\r\nAP total read = " + AICount + "\r\n");
            Console.Write("\n");
            Console.WriteLine("Press any key to quit program");
            Console.ReadLine();
        }
    }
}
