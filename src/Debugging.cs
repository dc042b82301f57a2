using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELSALIX
{
    internal sealed class Debugging
    {
        internal string ResultOfApiCall(string functionName)
        {
            string resultString;

            // Buffer of 129 NUL chars; FormatMessage is told it holds only 128, leaving one spare
            // slot. Messages longer than that are cut short.
            resultString = new string((Char)0, 129);
            // Get the error code that DLL function SetupDiGetInterfaceDeviceInterfaceList,
            // GetDevicePath, SetupDiGetDeviceInterfaceDetail, CreateFile,
            // or SetupDiEnumDeviceInfo may saved to be retrieved by GetLastError.
            int lastErrorCode = Marshal.GetLastWin32Error();
            // Passed by ref only to fill the lpSource slot; with FROM_SYSTEM the source argument
            // is not used.
            long optionalArgs = 0;

            // Get the Win32 formatted message for the error code.
            int ret = NativeMethods.FormatMessage(
                NativeMethods.FormatMessageFromSystem, ref optionalArgs,
                lastErrorCode, 0, resultString, 128, 0);
            // Remove the CrLf pair at the end of the error message.
            if (ret > 2) { resultString = resultString.Remove(ret - 2, 2); }

            resultString = Environment.NewLine + functionName + Environment.NewLine + "Result = " + resultString + Environment.NewLine;
            return resultString;
        }



        internal static class NativeMethods
        {
            // from winnt.h, returns system error code message
            internal const short FormatMessageFromSystem = 0x1000;

            /// <summary>
            /// SetLastError lets Marshal.GetLastWin32Error report this call's own failure.
            /// </summary>
            [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            internal static extern int FormatMessage(int dwFlags, ref long lpSource,
                int dwMessageId, int dwLanguageId,
                string lpBuffer, int nSize, int arguments);
        }
    }
}
