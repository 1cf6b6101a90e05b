namespace App
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Pipes;
    using System.Runtime.CompilerServices;
    using System.Threading;

    /// <summary>
    /// Keeps one instance running: a later start hands its command line to the first instance and ends.
    /// </summary>
    internal static class SingleInstance<T> where T : IListValidator
    {
        private static Mutex singleInstanceMutex;

        private static NamedPipeServerStream server;

        /// <summary>
        /// The first instance's receiver when it is not the running WPF application.
        /// </summary>
        internal static T Current;

        /// <summary>
        /// Takes the named mutex; when another instance holds it, hands it this command line and returns false.
        /// </summary>
        internal static bool InitializeAsFirstInstance(string uniqueName)
        {
            bool firstInstance;
            Mutex mutex = new Mutex(true, uniqueName, out firstInstance);
            if (firstInstance)
            {
                singleInstanceMutex = mutex;
                server = new NamedPipeServerStream(uniqueName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                server.BeginWaitForConnection(OnConnection, server);
                return true;
            }
            mutex.Close();
            IList<string> args = Environment.OSVersion.Platform == PlatformID.Win32NT ? NativeShell.SplitCommandLine(Environment.CommandLine) : Environment.GetCommandLineArgs();
            using (NamedPipeClientStream client = new NamedPipeClientStream(".", uniqueName, PipeDirection.Out))
            using (StreamWriter writer = new StreamWriter(client))
            {
                client.Connect(5000);
                writer.Write(string.Join("\0", args));
            }
            return false;
        }

        /// <summary>
        /// Releases the mutex and the pipe the first instance took.
        /// </summary>
        internal static void Cleanup()
        {
            singleInstanceMutex.ReleaseMutex();
            singleInstanceMutex.Close();
            NamedPipeServerStream pipe = server;
            server = null;
            pipe.Close();
        }

        private static void OnConnection(IAsyncResult result)
        {
            NamedPipeServerStream pipe = (NamedPipeServerStream)result.AsyncState;
            if (pipe != server)
            {
                return;
            }
            pipe.EndWaitForConnection(result);
            IList<string> args = new StreamReader(pipe).ReadToEnd().Split('\0');
            pipe.Disconnect();
            pipe.BeginWaitForConnection(OnConnection, pipe);
            if (Current != null)
            {
                Current.Validate(args);
                return;
            }
            ValidateOnApplication(args);
        }

        /// <summary>
        /// Hands the arguments to the running application on its own thread (kept apart so WPF loads only here).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ValidateOnApplication(IList<string> args)
        {
            System.Windows.Application application = System.Windows.Application.Current;
            if (application is T)
            {
                application.Dispatcher.BeginInvoke(new Func<IList<string>, bool>(((IListValidator)application).Validate), args);
            }
        }
    }
}
