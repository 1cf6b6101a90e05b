namespace App
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Contains functionality to marshal the programs command line to an argument array much like the command prompt
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class NativeShell
    {
        /// <summary>
        /// The signature of WndProc that is needed to send window messages
        /// </summary>
        /// <param name="uMsg">The message</param>
        /// <param name="wParam">Additional message info</param>
        /// <param name="lParam">Additional message info</param>
        /// <param name="handled">If the message was handled</param>
        /// <returns>The result of the message processing</returns>
        public delegate IntPtr WindowMessageHandler(CodeKind uMsg, IntPtr wParam, IntPtr lParam, out bool handled);
        
        /// <summary>
        /// Parses a command line into an array of arguments much how as it would come in c, c++, or c# applications from executables
        /// </summary>
        /// <param name="cmdLine">The system command line to convert</param>
        /// <returns>The argument array just as it would be parsed for c based languages</returns>
        public static string[] SplitCommandLine(string cmdLine)
        {
            // Starts at zero so the finally block passes a null handle to LocalFree, which ignores
            // it, if the call throws before returning.
            IntPtr result = IntPtr.Zero;
            try
            {
                int argCount;
                result = CommandLineToArgvW(cmdLine, out argCount);
                if (result == IntPtr.Zero)
                {
                    // A null result means parsing failed. The exception has no message, and the
                    // finally block still runs with the handle still zero.
                    throw new InvalidOperationException();
                }

                string[] args = new string[argCount];
                for (var i = 0; i < argCount; i += 1)
                {
                    // Each slot in the returned array is one pointer wide, so the offset scales
                    // with the process bitness. For example, index 2 reads at byte 16 in a 64-bit
                    // process and at byte 8 in a 32-bit one.
                    var ptr = Marshal.ReadIntPtr(result, i * Marshal.SizeOf(typeof(IntPtr)));
                    // This copies the text into a managed string, so the returned array stays
                    // usable after the native block is freed.
                    args[i] = Marshal.PtrToStringUni(ptr);
                }

                return args;
            }
            finally
            {
                // The pointer array and its strings come back as one block, so a single LocalFree
                // releases them all. It must run only after every string has been copied out.
                LocalFree(result);
            }
        }
        
        /// <param name="lpCmdLine">Null terminated Unicode string that contains the full command line. If the string begins with a quotation mark character, the program name is between the first and second quotation mark characters. If the string does not begin with a quotation mark character, the program name is everything up to the first space or tab character. The remainder of the command-line is passed to the new process as is. Note   The shell does not expand Windows environment variables, or standard shell environment variables, such as %PATH% or $PATH. To expand environment variables, use the  function. To just obtain the value of an environment variable, use the  function. </param>
        /// <param name="pNumArgs">Pointer to an int variable that receives the number of array elements returned, similar to argc.</param>
        /// <returns>If the function succeeds, the return value is a pointer to an array of , similar to argv. If the function fails, the return value is NULL.</returns>
        /// <remarks>Minimum DLL version: Shell32.dll version 4.72 or later. To determine which version of Shell32.dll a program uses, see .</remarks>
        /// <summary>Parses a Unicode command line string and returns an array of pointers to the command line arguments, along with a count of such arguments, in a way that is similar to the standard C runtime argv and argc convention.</summary>
        [DllImport("shell32.dll", EntryPoint = "CommandLineToArgvW", CharSet = CharSet.Unicode)]
        private static extern IntPtr CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string lpCmdLine, out int pNumArgs);

        /// <param name="hMem">A handle to the local memory object. If this parameter is <code>NULL</code>, <code>LocalFree</code> ignores the parameter.</param>
        /// <returns>If the function succeeds, the return value is <code>NULL</code>. If the function fails, the return value is equal to a handle to the local memory object.</returns>
        /// <remarks>The error codes that can be returned by a call to <c>LocalFree</c> are divided into two types: errors specific to memory management and those that are common to most of the Windows operating system. To translate a Win32 error code into an HRESULT value, use the <c>HRESULT_FROM_WIN32</c> macro.<para>Minimum supported client:  Windows XP [desktop apps only]</para><para>Minimum supported server:  Windows Server 2003 [desktop apps only]</para><para>Header: <i>WinBase.h</i> (include <i>Windows.h</i>)</para><para>Library: Use <i>Kernel32.lib</i>.</para><para>DLL: Requires <i>Kernel32.dll</i>.</para></remarks>
        /// <summary>Frees the specified local memory object and invalidates its handle.</summary>
        [DllImport("kernel32.dll", EntryPoint = "LocalFree", SetLastError = true)]
        private static extern IntPtr LocalFree(IntPtr hMem);
    }
}
