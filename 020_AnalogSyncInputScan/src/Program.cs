using System;
using HSDAQNet;
using System.Text.RegularExpressions;
namespace Analog_Sync_Input_Scan
{
    class Program
    {
        /// <summary> 判断是否合理的ip地址 </summary>
        public static bool IsIP(string ip)
        {
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        static void Main(string[] args)
        {
            string ipAdress = "";
            bool isTrue = false;
            bool stopped = false;

            IntPtr hDevice = IntPtr.Zero;

            //******************analog input setting parameters******************			
            short ch_no = 8; //Aanlog channel number   
            uint AonceRead = 0;//Read analog once cnt
            short gain = 0;//Gain value
            uint readTotalCnt = 0;//total cnt already read
            UInt16 uAP_Status = 0;//AP status
            uint readAI_bufferCnt = 0;
            short trigmode = 0;
            uint targetCnt = 80000;
            int sampleRate = 1000;
            short syncDataMode = 0;//syncDataMode 0: The data read from the buffer includes sync information. 1: The data read from the buffer does not include sync information
            short caliMode = 0;//Calibration mode 0: Use EEPROM calibration value 1: Use hardware calibration value 

            //***********************syn setting parameters*************************************         
            uint counter_mode = 0;//Counter input mode   0:DI   1:High level counter   2:low level counter   3:Recpilate edge counter   4:Positive edge counter   5:Counter AB phase   6:Counter clock+direction   7:Counter circle   8: CW/CCW
            uint counter_init_val = 0;//Counter initial value
            uint counter_status = 0;//counter status
            uint HeaderType = 2;//Header type. 0:No SyncIn header. 1: SyncIn 32 bit header. 2: SyncIn 64 bit header
            uint options = 1;//Operation options, Bit0: DI mode, Image scan, using 1 to indicate that 16-bit indicates that only the rising edge of the DI signal is scanned, and using 0 to indicate that 16-bit indicates that each edge of the DI signal is scanned.
            UInt16 syncInActualArryAcount = 0;//The number of groups that can be scanned based on the specified number of scan groups

            UInt32[] headerBuf = null;//Header buffer 
            UInt32[] AI_BufArry = null;//Analog input buffer
            UInt32[] DICNT_BufArry = null;
            UInt32[] counterBufArry = null;//Counter input Buffer
            //************************initialize variable****************************		
            Int32 indexI = 0, h;
            UInt32 bufsize;
            UInt32 currentTick = 0;
            UInt32 currentCnt = 0;
            UInt32 processIndex;

            //***********************************************************************************    
            #region 参数输入
            while (!isTrue)
            {
                // Keeps asking until the input passes IsIP, since the device is created from this
                // address.
                Console.WriteLine("Please Enter IP!!");
                ipAdress = Console.ReadLine();
                //判断是否是合理的网址
                isTrue = IsIP(ipAdress);
                if (!isTrue)//如果是非法的IP则重新输入
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else//如果是合法的IP则跳出循环
                {
                    isTrue = true;
                    //停顿以查看输入的IP是否正确
                    System.Threading.Thread.Sleep(100);
                }
            }//End of while	          
            #endregion
            hDevice = HSDAQNet.Sys.HS_Device_Create(ipAdress);

            #region 设备信息
            Console.WriteLine("HSDAQ SDK Ver= " + HSDAQNet.Sys.GetSDKVersion());
            Console.WriteLine("ET7H16 Firmware Ver= " + HSDAQNet.Sys.GetFirmwareVersion(hDevice));
            #endregion

            #region 模拟量输入
            // A failed setup is only reported and the program carries on, so later calls may
            // report errors of their own.
            if (HSDAQNet.HSIO.HS_SetAIScanParam(hDevice, ch_no, gain, trigmode, sampleRate, targetCnt, syncDataMode, caliMode) == false)
            {
                Console.WriteLine("HS_SetAIScanParam Error code1 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
            }

            // Reading the parameters back shows the values the device accepted, which can differ
            // from the ones requested.
            HSDAQNet.HSIO.HS_GetAIScanParam(hDevice, ref ch_no, ref gain, ref trigmode, ref sampleRate, ref targetCnt, ref syncDataMode, ref caliMode);
            Console.WriteLine("Ch=" + ch_no + ",Gain=" + gain + ",TrigMode=" + trigmode + ",sampleRate=" + sampleRate + ",targetCnt=" + targetCnt);

            counter_mode = 0;//mode 0: External signal 1: High level 2:Low level 3:Rising/Falling Edge 4:Rising 5:AB phase 6:Clock+Direction 7:Ring pulse 8:CW/CCW

            if (HSDAQNet.IO.HS_SetCounterConfig(hDevice, 0, counter_mode, 0, 0) == false)
            {
                Console.WriteLine("HS_SetCounterConfig Error code1 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
            }
            // Short pause after configuring the counter, before its settings are read back.
            System.Threading.Thread.Sleep(10);
            Console.WriteLine("HS_SetCounterConfig");
            counter_status = 0;
            HSDAQNet.IO.HS_GetCounterConfig(hDevice, 0, ref counter_mode, ref counter_init_val, ref counter_status);
            Console.WriteLine("Counter parameters: Channel:0, mode" + counter_mode + " Init value " + counter_init_val);
            // The 32-bit header is chosen here, replacing the initial value of 2, because the read
            // loop only allocates and checks a header buffer for type 1.
            HeaderType = 1;
            syncInActualArryAcount = 0;
            options = 1;

            // Entry 0 scans the analog inputs (type 1) across ch_no channels and entry 1 scans one
            // counter channel (type 5); both arrays must keep the same order and length 2.
            UInt16[] type_array = new UInt16[2] { 1, 5 };
            // ch_no is read back from the device above, so this channel count matches what the AI
            // scan actually uses.
            UInt16[] ch_array = new UInt16[2] { (UInt16)ch_no, 1 };

            if (HSDAQNet.HSIO.HS_SetSyncInScanParam(hDevice, HeaderType, ch_array, type_array, 2, options, 0) == false)
            {
                Console.WriteLine("HS_SetSyncInScanParam Error code 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
            }

            // The same arrays are filled in by the device, and syncInActualArryAcount limits how
            // many entries the loop below prints.
            HSDAQNet.HSIO.HS_GetSyncInScanParam(hDevice, ref HeaderType, ch_array, type_array, 2, ref syncInActualArryAcount, ref options, ref counter_status);
            Console.WriteLine("Synchronous parameters header type:" + HeaderType + " AcutalArryAcount:" + syncInActualArryAcount + " options:" + options);
            for (h = 0; h < syncInActualArryAcount; h++)
            {
                Console.WriteLine(h + " Input channel number:" + ch_array[h] + " type:" + type_array[h]);
            }

            // Short pause after the sync-in setup, before the scan starts.
            System.Threading.Thread.Sleep(10);

            if (HSDAQNet.HSIO.HS_StartAIScan(hDevice) == false)
            {
                Console.WriteLine("Error code2 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
            }

            Console.WriteLine("Start capturing data by pressing any key other than 'Q', then press 'Q' to stop capturing data");
            while (!stopped)
            {
                #region 读取数据
                AonceRead = 0;
                if (HSDAQNet.HSIO.HS_GetSyncInBufferStatus(hDevice, ref uAP_Status, ref readAI_bufferCnt) == false)
                {
                    Console.WriteLine("Error code3 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
                }
                else
                {
                    // Status values of 2 and above are treated as fatal and end the scan loop; 0
                    // and 1 keep reading.
                    if (uAP_Status >= 2)
                    {
                        Console.WriteLine("BufferStatus Error<" + uAP_Status + ">," + readAI_bufferCnt);
                        break;
                    }

                    // When no groups are buffered AonceRead stays 0, so the total below is
                    // unchanged and the loop simply polls again.
                    if (readAI_bufferCnt > 0)
                    {
                        #region 读取数据
                        bufsize = 0;
                        // Buffers left null are not requested from the device.
                        headerBuf = null;//Image information buffer, no need to initialize if not used
                        AI_BufArry = null;//Analog input buffer, no need to initialize if not used
                        DICNT_BufArry = null;
                        counterBufArry = null;

                        switch (HeaderType)//Dynamically create different types of arrays based on the type of SyncIn image information
                        {
                            case 1://32 bit of Sync-In header 
                                headerBuf = new UInt32[readAI_bufferCnt];
                                break;
                            case 0://No Sync-In Header
                                break;
                        }//End of Headertype
                        // Each input type gets its own array sized for this read, and types
                        // without a buffer stay null so the read call skips them.
                        for (h = 0; h < type_array.Length; h++)
                        {
                            switch (type_array[h])//Dynamically create different type of data buffer based on input type
                            {
                                case 0:  //Dynamically create analog input buffer
                                case 1:
                                    // Buffer length is groups times channels for that input type;
                                    // with 8 analog channels and 500 groups the buffer holds 4000
                                    // values.
                                    bufsize = readAI_bufferCnt * ch_array[h];
                                    AI_BufArry = new UInt32[bufsize];
                                    break;
                                case 4:
                                    bufsize = readAI_bufferCnt * ch_array[h];
                                    DICNT_BufArry = new UInt32[bufsize];
                                    break;
                                case 5:
                                    bufsize = readAI_bufferCnt * ch_array[h];
                                    counterBufArry = new UInt32[bufsize];
                                    break;
                            }//End of type_array
                        }//End of h						
                        // The arrays are rebuilt for every read so they always match
                        // readAI_bufferCnt, which is also passed as the group count here.
                        AonceRead = HSDAQNet.HSIO.HS_GetSyncInBuffer1D(hDevice, headerBuf, AI_BufArry, null, null, DICNT_BufArry, counterBufArry, null, null, readAI_bufferCnt);
                        if (AonceRead > 0)
                        {
                            #region 读取数据分析
                            indexI = 0;
                            currentTick = 0;
                            currentCnt = 0;
                            // The tick, count and error index restart for every read, so
                            // continuity is checked only inside one buffer read and the error
                            // numbering starts over each time.
                            processIndex = 0;
                            for (indexI = 0; indexI < (int)readAI_bufferCnt; indexI++)
                            {
                                switch (HeaderType) //Print DI and HIGH values
                                {
                                    case 1:  //32-bit Sync-In Header
                                        // A header value of 0 is taken as "no previous header
                                        // yet", so the first entry of each read only seeds the
                                        // reference and is never checked against the last entry of
                                        // the previous read.
                                        if (currentTick == 0)
                                        {
                                            currentTick = headerBuf[indexI];
                                        }
                                        else
                                        {
                                            // Unsigned subtraction: a step of exactly 1 between
                                            // consecutive headers is continuous; a gap such as 100
                                            // to 103 gives 3 and is reported. A header lower than
                                            // the previous one wraps to a large value and is also
                                            // reported, while a repeated header gives 0 and
                                            // passes.
                                            if ((headerBuf[indexI] - currentTick) > 1)
                                            {
                                                processIndex++;
                                                Console.WriteLine("header index error " + processIndex + " [" + currentTick + "," + headerBuf[indexI] + "]");
                                            }
                                            currentTick = headerBuf[indexI];
                                        }
                                        break;
                                    case 0:

                                        break;
                                }//End of HeaderType

                                int arryChannel;
                                for (h = 0; h < type_array.Length; h++)
                                {
                                    switch (type_array[h]) //Print DIO and HIGH values
                                    {
                                        case 0: //DIO
                                            continue;
                                        case 1: //AI
                                            continue;
                                        case 2: //AI Cal
                                            continue;
                                        case 3: //None
                                            continue;
                                        case 4: //Counter

                                            continue;
                                        case 5:
                                            // Counter data is laid out flat with ch_array[h]
                                            // values per scan group; with 1 counter channel, group
                                            // 5 sits at index 5.
                                            arryChannel = indexI * ch_array[h];
                                            // The first counter value of each read is only stored
                                            // and not printed, so each read prints one value fewer
                                            // than it returns.
                                            if (currentCnt == 0)
                                            {
                                                currentCnt = counterBufArry[arryChannel];

                                            }
                                            else
                                            {
                                                Console.WriteLine("CNT:" + counterBufArry[arryChannel].ToString("x8"));
                                                currentCnt = counterBufArry[arryChannel];
                                            }
                                            break;
                                    }
                                }//End of type_array

                            }//End of for loop of asyncDataBuffSize
                            #endregion
                        }
                        else
                        {
                            Console.WriteLine("Error code2 0x" + HSDAQNet.ErrHandling.GetLastError().ToString("x8"));
                        }


                    }//End of if(readAI_bufferCnt>0)
                    #endregion
                }
                #endregion

                #endregion


                #region 监控缓存区
                // The total counts scan groups returned by the read call, not values across all
                // channels.
                readTotalCnt += AonceRead;

                // A targetCnt of 0 disables the count limit, leaving Q as the only way to stop.
                if (targetCnt > 0 && readTotalCnt >= targetCnt)
                {
                    break;
                }

                // KeyAvailable is checked before ReadKey so the loop never blocks waiting for
                // input while the scan runs.
                if (Console.KeyAvailable)
                {
                    ConsoleKeyInfo _consoleKeyInfo = Console.ReadKey(true);
                    if (_consoleKeyInfo.Key == ConsoleKey.Q)
                    {
                        break;
                    }
                }//End of if(Console.KeyAvailable)
                #endregion
            }

            //Stop scan
            HSDAQNet.HSIO.HS_StopAIScan(hDevice);

            //Release AP
            HSDAQNet.Sys.HS_Device_Release(hDevice);
            Console.WriteLine("\r\nAP total read = " + readTotalCnt + "\r\n");

            Console.WriteLine("Press 'Q' to quit program");
            ConsoleKeyInfo consoleKeyInfo;
            // Keeps the console open until Q is pressed so the final total stays visible.
            do
            {
                consoleKeyInfo = Console.ReadKey(true);
            } while (consoleKeyInfo.Key != ConsoleKey.Q);


        }//End of main                     

    }//End of class program
}
