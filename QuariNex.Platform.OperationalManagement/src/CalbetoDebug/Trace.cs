namespace QuariNex.Platform.OperationalManagement.CalbetoDebug
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Output/Tracer sender
    /// </summary>
    public static class Trace
    {
        #region Declarations

        // Operation codes Enum
        private enum EOperationCode : uint
        {
            Clear = 0,
            SaveAs = 1,
            Header = 2,
            NewLine = 3,
            RTFMode = 4,
            Pause = 5,
            Output = 6,
            Unicode = 2147483648 // 1000000000000000 0000000000000000
        }

        // IO Buffer structure
        private struct IOBuffer
        {
            public UInt32 ProcessId;
            public EOperationCode OpCode;
            public UInt32 Length;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
            public byte[] Buffer;
        }

        // Mail slot server constant
        private static readonly string MailSlotServer;

        private static readonly string MessageHeader;
        private static IntPtr Handler;
        private static Object Mutex;
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// Default Trace constructor
        /// </summary>
        static Trace()
        {
            MailSlotServer = @"\\.\mailslot\CALBETO Debug Receiver";
            MessageHeader = "[QuariNex] ";
            Trace.Mutex = new Object();

            Handler = External.CreateFile
                (
                MailSlotServer,
                FileAccess.Write,
                FileShare.ReadWrite,
                (UInt32)0,
                FileMode.OpenOrCreate,
                FileAttributes.Normal,
                (IntPtr)0
                );

            if (Handler.ToInt32() > 0)
            {
                Console.WriteLine("Connected to mailslot server: {0}", MailSlotServer);
            }
            else
            {
                Console.WriteLine("Cannot connect to mailslot server: {0}", MailSlotServer);
            }
        }

        #endregion

        #region Private methods and function
        /// <summary>
        /// Send message to the mailslot server
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="opCode">operation</param>
        /// <returns>true/false</returns>
        private static Boolean SendMessage(string message, EOperationCode opCode)
        {
            if (Handler.ToInt32() <= 0)
                return false;

            lock (Mutex)
            {
                // replace newline to '\n' character
                message = message.Replace(Environment.NewLine, "\n");

                // keep the message and its terminator within the 2048-byte buffer
                if (message.Length > 1023)
                    message = message.Substring(0, 1023);

                // Set the message structure to send to the mailslot server
                IOBuffer request = new IOBuffer();
                request.ProcessId = (UInt32)Process.GetCurrentProcess().Id;
                request.OpCode = opCode | EOperationCode.Unicode;
                request.Length = (UInt32)(message.Length + 1);
                request.Buffer = new Byte[2048];

                // Set the message string to buffer
                byte[] messageBytes = Encoding.Unicode.GetBytes(message);
                Array.Copy(messageBytes, request.Buffer, messageBytes.Length);

                // Convert the message structure to byte ptr
                IntPtr requestPtr = Marshal.AllocHGlobal(Marshal.SizeOf(request));
                Marshal.StructureToPtr(request, requestPtr, false);

                // Calling the native function "WriteFile" to send the message to the Mail slot server
                UInt32 dwWritten = 0;
                NativeOverlapped overlapped = new NativeOverlapped();
                Boolean bRes = External.WriteFile
                    (
                    Handler,
                    requestPtr,
                    12 + request.Length * 2,
                    ref dwWritten,
                    ref overlapped
                    );

                if (bRes == false)
                {
                    Console.WriteLine("Cannot send message to mailslot server: {0}", MailSlotServer);
                }

                // Clean up the memory
                Marshal.FreeHGlobal(requestPtr);

                return bRes;
            }
        }

        #endregion

        #region Public methods and function
        /// <summary>
        /// Write the message to stream
        /// </summary>
        /// <param name="message">the message</param>
        public static void Write(String message)
        {
            if (Handler.ToInt32() <= 0)
                return;

            if (!String.IsNullOrEmpty(message))
            {
                if (!String.IsNullOrEmpty(MessageHeader))
                    SendMessage(MessageHeader, EOperationCode.Header);

                SendMessage(message, EOperationCode.Output);
            }
        }

        /// <summary>
        /// Write the message with new line to stream
        /// </summary>
        /// <param name="message">the message</param>
        public static void WriteLine(String message)
        {
            Write(message + Environment.NewLine);
        }
        #endregion
    }
}
