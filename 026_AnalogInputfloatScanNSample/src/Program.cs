using System;
using HSDAQNet;
using System.Text.RegularExpressions;
using System.Threading;


namespace Analog_Input_float_Scan_N_Sample
{
    class Program
    {
        public static bool IsIP(string ip)
        {
            // Each octet must be 0 to 255 and may carry leading zeros, such as "010"; anchored so
            // no extra text is accepted.
            return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
        }
        static void Main(string[] args)
        {
            string ip = "";
            bool ret, ip_checked = false, Exit = false, readDone = false;
            IntPtr LOC;//location of ET7HXX
            ushort BufferStatus = 0;
            ushort gainValue = 0;
            short offset = 0;
            int targetCh;
            ushort[] gain = new ushort[8];
            short[] offsetArr = new short[8];
            short channelCnt = 8;
            short gainCode = 0;
            UInt32 AIbuffCount = 0, targetReadCount = 0;
            short trigMode = 0;

            int sampleRate = 35000;
            UInt32 writeAPcount = 10000;//batch Write Data
            // Sized for twice eight channels per configured sample: 10000 * 8 * 2 = 160000 floats.
            // The count passed to HS_GetAIBuffer is writeAPcount, well inside this.
            float[] APbuffer = new float[writeAPcount * 8 * 2];//batch Read Data
            short autoZeroMode = 0, blockLen = 0;

            // Keeps asking until the input passes IsIP; there is no way to leave without a valid
            // address.
            while (Exit == false)
            {
                Console.WriteLine("Please Enter IP!!");
                ip = Console.ReadLine();
                ip_checked = IsIP(ip);
                if (ip_checked == false)
                {
                    Console.WriteLine("Please enter the correct IP");
                }
                else
                {
                    Exit = true;
                    Thread.Sleep(100);
                }
            }
            /* 1.Obtain ET7HXX feedback location */
            LOC = Sys.HS_Device_Create(ip);

            // A zero handle means the device could not be created; then nothing else runs and the
            // program ends without waiting for Q.
            if (LOC != IntPtr.Zero)//1.If feedback is not 0, then continue , the feedback must not be 0
            {
                Console.WriteLine("HSDAQ SDK Ver= " + Sys.GetSDKVersion());
                Console.WriteLine("ET7H16 Firmware Ver= " + Sys.GetFirmwareVersion(LOC));
                /* 2.Set the parameters of AI scan,which call the api "HS_SetAIScanParam",
                the parameter of bool represent the function completion:true is Execution succeeded; */

                //Default mode
                ret = HSIO.HS_SetAIScanParam(LOC, channelCnt, gainCode, trigMode, sampleRate, writeAPcount, autoZeroMode, blockLen);

                if (ret == false)
                {
                    Console.WriteLine("Error code1 0x" + ErrHandling.GetLastError().ToString("x8"));
                }
                else
                {
                    // Reads back the settings the device accepted, which may overwrite channelCnt,
                    // gainCode, sampleRate and writeAPcount used afterwards.
                    HSIO.HS_GetAIScanParam(LOC, ref channelCnt, ref gainCode, ref trigMode, ref sampleRate, ref writeAPcount, ref autoZeroMode, ref blockLen);
                    Console.WriteLine("Ch=" + channelCnt + ",Gain=" + gainCode + ",TrigMode=" + trigMode + ",sampleRate=" + sampleRate + ",targetCnt=" + writeAPcount);
                }
                for (targetCh = 0; targetCh < 8; targetCh++)
                {
                    // Calibration is read for the gain code that came back from the device, and
                    // runs even when setting the scan parameters failed.
                    Config.HS_ReadGainOffset(LOC, targetCh, gainCode, ref gainValue, ref offset);
                    gain[targetCh] = gainValue;
                    offsetArr[targetCh] = offset;
                    Console.WriteLine("[ch" + targetCh + "]Gain = " + gainValue + " , Offset = " + offset);
                }
                /* 4.Call the api "HS_StartAIScan" to AI scan start */
                if (ret == false)
                {
                    Console.WriteLine("Error code1 0x" + ErrHandling.GetLastError().ToString("x8"));
                    Sys.HS_Device_Release(LOC);
                }
                else
                {
                    // Start AI background scan
                    ret = HSIO.HS_StartAIScan(LOC);
                    // A failed start skips the polling loop below.
                    if (ret == false)
                    {
                        Console.WriteLine("Error code2 0x" + ErrHandling.GetLastError().ToString("x8"));
                    }

                    while (ret && readDone == false)
                    {

                        /* Call api "HS_GetAIBufferStatus",the BufferStatus is Error Status,
                        AIbuffCount is the count already exist in buffer.If there is no data in the
                        buffer(AIbuffCount = 0); continous to loop until the data in the buffer */
                        ret = HSIO.HS_GetAIBufferStatus(LOC, ref BufferStatus, ref AIbuffCount);

                        // A failed status call prints the error, and ret ends the loop.
                        if (ret == false)
                        {
                            Console.WriteLine("Error code3 0x" + ErrHandling.GetLastError().ToString("x8"));
                        }
                        else
                        {
                            // Status values 0 to 2 are let through, as is any value with bit 7
                            // set; any other status ends the polling loop without a read.
                            if (BufferStatus > 2 && ((((BufferStatus >> 7) & 0x1) != 1)))
                            {
                                Console.WriteLine("BufferStatus Error<" + BufferStatus + ">," + AIbuffCount);
                                break;
                            }

                            // Reads only when the buffered count equals the configured count
                            // exactly, so a buffer that has already passed it never matches and
                            // the loop keeps polling.
                            if (AIbuffCount == writeAPcount)
                            {
                                //Call api "HS_GetAIBuffer" to Obtain AI buffer
                                targetReadCount = HSIO.HS_GetAIBuffer(LOC, APbuffer, writeAPcount);

                                //Set "readDone=true" when the expected count was read
                                if (targetReadCount == writeAPcount)
                                {
                                    readDone = true;
                                    break;
                                }
                                else
                                {
                                    Console.WriteLine("readsize = " + targetReadCount + "\r\nGet AI buffer error");
                                    break;
                                }
                            }
                        }
                    }
                    // Stop and release run after every way out of the loop, including the error
                    // breaks.
                    HSIO.HS_StopAIScan(LOC);
                    // Release handle
                    Sys.HS_Device_Release(LOC);
                    // Shows 0 when no read was made, since targetReadCount starts at zero.
                    Console.WriteLine("\r\nAP total read = " + targetReadCount + "\r\n");
                }
                Console.WriteLine("Press 'Q' to quit program");
                while (Console.ReadKey(true).Key != ConsoleKey.Q) ;
            }
        }
    }
}
