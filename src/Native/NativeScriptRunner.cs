using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.CodeDom;
using System.Resources;
using System.Windows;
using log4net;
using System.CodeDom.Compiler;
using Scripting;
namespace Native
{
    internal class NativeScriptRunner:ScriptRunner
    {
        private nint context = IntPtr.Zero;
        /// <summary>
        /// Cdecl must match the native exports, or the stack is left unbalanced after each call.
        /// </summary>
        [DllImport("Cysavik.ScriptC.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr BSScriptCInit(string workPath, StringBuilder plugins);
        [DllImport("Cysavik.ScriptC.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void BSScriptCExit(IntPtr context);
        [DllImport("Cysavik.ScriptC.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int BSScriptCExecute(IntPtr context, string fileName, IntPtr caseContext);
        [DllImport("Cysavik.ScriptC.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int BSScriptCExecuteRequest(IntPtr context, ref ScriptRequest executeData);
        [DllImport("Cysavik.ScriptC.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int BSScriptCExecuteProcess(IntPtr context, ref ScriptRequest executeData);
        [DllImport("Cysavik.ScriptC.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int BSScriptCExecuteRespond(IntPtr context, ref ScriptRequest executeData);
        
        public NativeScriptRunner(string path,string[] ppp):base()
        {
            // The 256 is only the starting capacity, and the builder grows past it as needed.
            StringBuilder sb = new StringBuilder(256);
            // Each name is followed by a pipe, so ["a","b"] becomes "a|b|". A null array throws
            // here before any native call is made.
            foreach (string plugin in ppp)
            {
                sb.Append(plugin + "|");
            }
            // The returned handle is kept and passed as the first argument to the other native
            // calls.
            this.context = BSScriptCInit(path,sb);
        }


        private void InitializeContext(string workPath, string[] plugins)
        {
        }

        public override void Run(string workPath, string[] plugins)
        {
        }

        public override int Evaluate(string fileName, Cysavik.Kernel.BSCaseContext context)
        {
            return 0;
        }
        
        protected override void Dispose(bool disposing)
        {
        }

        private void FillRequest(Cysavik.Kernel.BSCaseContext caseContext, ref ScriptRequest executeData)
        {
        }

        private void ReadResponse(Cysavik.Kernel.BSCaseContext caseContext, ref ScriptRequest executeData)
        {
        }

        /// <summary>
        /// Struct fields are laid out in sequence, so their order and types must match the native
        /// struct. Port is an inline 8-character buffer, and longer text is cut to fit together
        /// with its terminator.
        /// </summary>
        private struct SerialPortSettings
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string Port;
            public int BaudRate;
            public int Parity;
            /// <summary>
            /// A bool marshals as a 4-byte value by default, not as 1 byte.
            /// </summary>
            public bool DtrEnable;
            public bool RtsEnable;
        }
        /// <summary>
        /// Request and Response are inline 512-byte buffers, and the managed arrays must hold at
        /// least 512 elements or marshaling fails. Message holds at most 511 characters plus its
        /// terminator.
        /// </summary>
        private struct ScriptRequest
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
            public byte[] Request;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
            public byte[] Response;
            public SerialPortSettings Settings;
            public int Power;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string Message;
        }
    }
}
