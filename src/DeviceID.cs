using System.Text;
using System.Runtime.InteropServices;

namespace BallGame
{
    static class DeviceID
    {
        /// <summary>
        /// Device unique ID
        /// </summary>
        private static string s_UniqueDeviceID;

        /// <summary>
        /// This is a DLL Import of GetDeviceUniqueID api from CoreDll.DLL
        /// </summary>
        [System.Runtime.InteropServices.DllImport("coredll.dll", EntryPoint = "GetDeviceUniqueID")]
        private static extern int GetDeviceUniqueID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] byte[] appdata,
            int cbApplictionData,
            int dwDeviceIDVersion,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] byte[] deviceIDOuput,
            ref uint pcbDeviceIDOutput);

        /// <summary>
        /// Get the unique device identifier for the current device.
        /// Microsoft Windows Mobile devices generate a unique identifier.
        /// </summary>
        public static string GetUniqueDeviceID()
        {
            //
            // if it is not set then execute GetDeviceUniqueID, convert 20 byte string to
            // hex string and set the device id.
            //
            if (string.IsNullOrEmpty(s_UniqueDeviceID))
            {
                // Passing the same application data every time yields the same ID on a given
                // device.
                const int handleType = 1; // default is 1
                string appData = "MyAppString";

                byte[] appbytearray = System.Text.Encoding.ASCII.GetBytes(appData);

                int cbInput = appbytearray.Length;
                // This is also the buffer size. The call may lower it, so it is checked before the
                // bytes are used.
                uint dwOutput = 20;   // always returns 20 byte id
                byte[] bOutput = new byte[dwOutput];

                GetDeviceUniqueID(appbytearray, cbInput, handleType, bOutput, ref dwOutput);

                //Check that the output is valid - should be >0
                if (dwOutput > 0)
                {
                    // Build string
                    StringBuilder sb = new StringBuilder();
                    // Each byte becomes two lowercase hex digits, so 20 bytes give a 40-character
                    // string.
                    for (int index = 0; index < bOutput.Length; index++)
                    {
                        sb.Append(string.Format("{0:x2}", bOutput[index]));
                    }
                    s_UniqueDeviceID = sb.ToString();
                }
            }

            // The result is cached after the first successful call. If the output length is 0, it
            // stays null.
            return s_UniqueDeviceID;
        }

        /// <summary>
        /// Reduces the device ID to five digits. Each character adds 3, modulo 10, to the bucket at
        /// its char code mod 5. For example, '0' (code 48) goes to bucket 3, and four '0's leave
        /// that bucket at 2.
        /// </summary>
        public static string GetUniqueDeviceIDHash() {
            string DevID = GetUniqueDeviceID();
            int[] summe = new int[5];
            for (int i = 0; i < DevID.Length; i++)
            {
                summe[DevID[i] % 5] += 3;
                summe[DevID[i] % 5] %= 10;
            }
            return summe[0] + "" + summe[1] + "" + summe[2] + "" + summe[3] + "" + summe[4];
        }
    }
}
