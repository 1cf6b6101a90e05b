/*
 * Reads embedded resource streams that start with a 4-byte header whose first byte, bitwise
 * inverted, selects optional DES decryption and then Deflate decompression; the payload goes
 * through two shared static buffers under a lock. It also holds a WPF view whose constructor loads
 * its markup, and a single shared navigation-state object that raises a change notification when
 * its source URI changes. Finally, an ICommand wraps either a parameterless or a one-argument
 * action, lets Executing handlers cancel a run, and raises Executed afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    internal sealed class ResourceStreamReader
    {
        /// <summary>
        /// Takes the token text from the assembly's full name and returns its 8 bytes in text
        /// order. For example, on a little-endian machine "0123456789abcdef" becomes 01 23 45 67 89
        /// AB CD EF. It returns null for an unsigned assembly or on any parse failure.
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string fullName = assembly.FullName;
                int index = fullName.IndexOf("PublicKeyToken=");
                if (index < 0)
                {
                    index = fullName.IndexOf("publickeytoken=");
                }
                if (index < 0)
                {
                    return null;
                }
                // Moves past the 15 characters of the "PublicKeyToken=" marker so that index
                // points at the token value.
                index += 15;
                // An unsigned assembly shows the token as "null", so no bytes exist.
                if (fullName[index] == 'n' || fullName[index] == 'N')
                {
                    return null;
                }
                string tokenText = fullName.Substring(index, 16);
                long token = long.Parse(tokenText, NumberStyles.HexNumber);
                byte[] tokenBytes = BitConverter.GetBytes(token);
                // BitConverter gives the low byte first on little-endian hardware, and reversing
                // restores the order of the hex text.
                Array.Reverse(tokenBytes);
                return tokenBytes;
            }
            catch
            {
            }
            return null;
        }

        internal static byte[] ReadResourceBytes(Stream stream)
        {
            byte[] result;
            // Both work buffers are shared static MemoryStreams, so concurrent decodes through
            // this path are serialized.
            lock (ResourceStreamReader.syncRoot)
            {
                result = ResourceStreamReader.DecodeResourceStream(97L, stream);
            }
            return result;
        }

        internal static byte[] ReadResourceBytesSafe(long flags, Stream stream)
        {
            try
            {
                return ResourceStreamReader.ReadResourceBytes(stream);
            }
            catch (HostProtectionException)
            {
            }
            return ResourceStreamReader.DecodeResourceStream(97L, stream);
        }

        /// <summary>
        /// The header's first byte is inverted, then checked for bit 2 (decrypt) and bit 8
        /// (inflate). For example, a raw 0xF5 inverts to 0x0A, so both steps run. A raw 0xFF
        /// inverts to 0, and the bytes after the header come back unchanged.
        /// </summary>
        internal static byte[] DecodeResourceStream(long flags, Stream input)
        {
            Stream stream = input;
            MemoryStream memoryStream = null;
            ushort header = (ushort)input.ReadByte();
            header = (ushort)(~header);
            // Skips the other three header bytes, which are read but not used.
            for (int i = 1; i < 4; i++)
            {
                input.ReadByte();
            }
            if ((header & 2) != 0)
            {
                DESCryptoServiceProvider desCryptoServiceProvider = new DESCryptoServiceProvider();
                byte[] key = new byte[8];
                // After the header, the stream holds an 8-byte DES key and then an 8-byte IV,
                // followed by the ciphertext.
                input.Read(key, 0, 8);
                desCryptoServiceProvider.Key = key;
                byte[] iv = new byte[8];
                input.Read(iv, 0, 8);
                bool allZero = true;
                foreach (byte value in iv)
                {
                    if (value != 0)
                    {
                        allZero = false;
                        break;
                    }
                }
                // An all-zero IV in the stream is replaced by the executing assembly's public key
                // token.
                if (allZero)
                {
                    iv = ResourceStreamReader.GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }
                desCryptoServiceProvider.IV = iv;
                ResourceStreamReader.decryptBuffer.Position = 0L;
                ResourceStreamReader.decryptBuffer.SetLength(0L);
                ICryptoTransform transform = desCryptoServiceProvider.CreateDecryptor();
                {
                    int inputBlockSize = transform.InputBlockSize;
                    byte[] outputBlock = new byte[transform.OutputBlockSize];
                    byte[] inputBlock = new byte[transform.InputBlockSize];
                    int position = (int)input.Position;
                    // Full blocks are transformed while more than one block's worth remains. The
                    // tail is left for TransformFinalBlock, which handles the final block and
                    // removes padding.
                    while (position + inputBlockSize < input.Length)
                    {
                        input.Read(inputBlock, 0, inputBlockSize);
                        int written = transform.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
                        ResourceStreamReader.decryptBuffer.Write(outputBlock, 0, written);
                        position += inputBlockSize;
                    }
                    input.Read(inputBlock, 0, (int)(input.Length - position));
                    byte[] finalBlock = transform.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
                    ResourceStreamReader.decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
                    // Points the decompression step, if any, at the plaintext, rewound to its
                    // start.
                    stream = ResourceStreamReader.decryptBuffer;
                    stream.Position = 0L;
                    memoryStream = ResourceStreamReader.decryptBuffer;
                }
            }
            if ((header & 8) != 0)
            {
                ResourceStreamReader.inflateBuffer.Position = 0L;
                ResourceStreamReader.inflateBuffer.SetLength(0L);
                // Reads either the decrypted buffer or, without encryption, the raw input just
                // past the header.
                DeflateStream deflateStream = new DeflateStream(stream, CompressionMode.Decompress);
                int bufferSize = 1000;
                byte[] buffer = new byte[bufferSize];
                int read;
                do
                {
                    read = deflateStream.Read(buffer, 0, bufferSize);
                    if (read > 0)
                    {
                        ResourceStreamReader.inflateBuffer.Write(buffer, 0, read);
                    }
                }
                while (read >= bufferSize);
                memoryStream = ResourceStreamReader.inflateBuffer;
            }
            if (memoryStream != null)
            {
                // ToArray copies the data out, so the returned array stays valid after the shared
                // buffer is reset for the next call.
                return memoryStream.ToArray();
            }
            // With neither flag set, the rest of the input after the header is returned as it is.
            byte[] data = new byte[(int)input.Length - (int)input.Position];
            input.Read(data, 0, data.Length);
            return data;
        }

        private static readonly object syncRoot = new object();

        private static readonly MemoryStream decryptBuffer = new MemoryStream(0);

        private static readonly MemoryStream inflateBuffer = new MemoryStream(0);
    }

    public sealed partial class MainView : UserControl
    {
        public MainView()
        {
            this.InitializeComponent();
        }
    }

    public sealed class NavigationState : ObservableObject
    {
        private NavigationState()
        {
        }

        /// <summary>
        /// The source is static, so it persists for the whole process and is shared with the single
        /// instance.
        /// </summary>
        private static Uri source = new Uri(StringConstants.Get(3597), (UriKind)CodeMapper.GetValue(744));

        private static NavigationState instance = null;

        public Uri SelectedSource
        {
            get
            {
                return NavigationState.source;
            }
            set
            {
                // Uri defines an equality operator, so an equal URI assigned again raises no
                // notification.
                if (NavigationState.source != value)
                {
                    NavigationState.source = value;
                    this.RaisePropertyChanged(StringConstants.Get(3568));
                }
            }
        }

        /// <summary>
        /// Creates the instance lazily on first call and returns that same object afterwards.
        /// </summary>
        public static NavigationState GetInstance()
        {
            if (NavigationState.instance == null)
            {
                NavigationState.instance = new NavigationState();
            }
            return NavigationState.instance;
        }
    }

    public sealed class RelayCommand : ICommand
    {
        public RelayCommand(Action action, bool canExecute = true)
        {
            this.ExecuteAction = action;
            this.canExecute = canExecute;
        }

        public RelayCommand(Action<object> action, bool canExecute = true)
        {
            this.ExecuteParamAction = action;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Raises Executing first, and any handler may set Cancel to stop the run. If none cancels,
        /// the action runs and then Executed is raised with the same parameter.
        /// </summary>
        public void ExecuteWithEvents(object parameter)
        {
            CancelCommandEventArgs cancelArgs = new CancelCommandEventArgs();
            cancelArgs.Parameter = parameter;
            cancelArgs.Cancel = false;
            CancelCommandEventArgs eventArgs = cancelArgs;
            this.OnExecuting(eventArgs);
            if (eventArgs.Cancel)
            {
                return;
            }
            this.InvokeExecute(parameter);
            CommandEventArgs executedArgs = new CommandEventArgs();
            executedArgs.Parameter = parameter;
            this.OnExecuted(executedArgs);
        }

        protected void InvokeExecute(object parameter)
        {
            // When a parameterless action is set it wins, and the parameter is ignored. Otherwise
            // the one-argument action receives it, and with neither set nothing runs.
            Action action = this.ExecuteAction;
            Action<object> action2 = this.ExecuteParamAction;
            if (action != null)
            {
                action();
                return;
            }
            if (action2 != null)
            {
                action2(parameter);
            }
        }

        protected void OnExecuted(CommandEventArgs args)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation.
            ChangeHandler handler = this.Executed;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        protected void OnExecuting(CancelCommandEventArgs args)
        {
            ChangedHandler handler = this.Executing;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        public bool CanExecute
        {
            get
            {
                return this.canExecute;
            }
            set
            {
                // CanExecuteChanged fires only on an actual change, so command sources re-query
                // only when needed.
                if (this.canExecute != value)
                {
                    this.canExecute = value;
                    EventHandler eventHandler = this.CanExecuteChanged;
                    if (eventHandler != null)
                    {
                        eventHandler(this, EventArgs.Empty);
                    }
                }
            }
        }

        bool ICommand.CanExecute(object parameter)
        {
            // The command parameter plays no part in the answer, which is only the stored flag.
            return this.canExecute;
        }

        void ICommand.Execute(object parameter)
        {
            this.ExecuteWithEvents(parameter);
        }

        public event EventHandler CanExecuteChanged;

        public event ChangedHandler Executing;

        public event ChangeHandler Executed;

        public event StateChangedHandler StateChanged;

        public object State
        {
            get
            {
                return this.state;
            }
            set
            {
                // Unlike CanExecute, every assignment raises StateChanged, even when the same
                // value is set again.
                this.state = value;
                StateChangedHandler handler = this.StateChanged;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }
        }

        protected Action ExecuteAction;

        protected Action<object> ExecuteParamAction;

        private bool canExecute;

        private object state;
    }
}
