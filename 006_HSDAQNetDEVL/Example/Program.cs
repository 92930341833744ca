using System;
using HSDAQNet;
using HSDAQNet_DEVL;

namespace DEVL_Example
{
    /// <summary>
    /// Connects to a unit and sends it one raw command through DEVL.HS_SendRecv, which prints
    /// the bytes of the unit's reply and hands the reply back.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Please Enter IP!!");
            IntPtr hDevice = Sys.HS_Device_Create(Console.ReadLine());
            if (hDevice == IntPtr.Zero)
            {
                Console.WriteLine("Connect Fail");
                return;
            }

            Console.WriteLine("Please Enter Command!!");
            string reply = "";
            bool sent = DEVL.HS_SendRecv(hDevice, Console.ReadLine(), ref reply, 1000);
            Console.WriteLine("HS_SendRecv = " + sent);
            Console.WriteLine("Reply = " + reply);

            Sys.HS_Device_Release(hDevice);
        }
    }
}
