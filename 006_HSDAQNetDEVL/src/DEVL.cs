using System.Text;
using System.Runtime.InteropServices; 

namespace HSDAQNet_DEVL
{
    public class DEVL
    {
        // Fonction pour envoyer commande au driver pour passer commande au materiel
        [DllImport("HSDAQ.dll", EntryPoint = "HS_SendRecv")]
        public extern static bool HS_SendRecv(System.IntPtr hobj, byte[] cmd, byte[] rec, int timeout);

        public static bool HS_SendRecv(System.IntPtr hobj, string cmd, ref string rec, int timeout)
        {
            int i = 0;            
            byte[] bcmd = Encoding.UTF8.GetBytes(cmd);
            // The driver writes its reply into this fixed 256-byte buffer, and any bytes it leaves
            // unused stay zero.
            byte[] brec = new byte[256];
            bool val = false;

            try
            {
                // Any exception from the native call is swallowed, so a missing DLL or failed call
                // leaves val false.
                val = HS_SendRecv(hobj, bcmd, brec, timeout);
            }
            catch
            {
            }

            // Every one of the 256 bytes is printed, including zeros after the reply.
            for (i = 0; i < brec.Length; i++)
            {
                System.Console.WriteLine(".NET Dll " +brec[i].ToString("X"));
            }

            // The reply goes back to the caller without the zeros the driver left unused.
            rec = System.Text.Encoding.ASCII.GetString(brec, 0, brec.Length).TrimEnd('\0');

            return val;
        }
    }
}
