/*
 * Runs scripts through a native engine in Cysavik.ScriptC.dll. The constructor opens an engine
 * context from the work path and plugin names, Run closes it and opens a new one, and Dispose
 * closes it. Evaluate picks the call by the case context's stage. The execute stage passes the
 * script file and a handle to the case context. The request, process and respond stages copy the
 * case's frames, serial settings, power flag and message into a fixed-size ScriptRequest, call the
 * matching native step, and copy the response, message and power back.
 */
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
        /// <summary>
        /// Engine handle from BSScriptCInit. IntPtr.Zero means no open context, and Dispose checks
        /// it so a context is never exited twice.
        /// </summary>
        private nint context = IntPtr.Zero;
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
        
        /// <summary>
        /// The base stores the language and the path as Script. The plugin array must not be null,
        /// since InitializeContext walks it.
        /// </summary>
        public NativeScriptRunner(string path,string[] ppp):base(Cysavik.Kernel.BSScriptLanguage.CScript, path, ppp)
        {
            this.InitializeContext(path, ppp);
        }


        private void InitializeContext(string workPath, string[] plugins)
        {
            // Each name is followed by a '|', so {"a","b"} gives "a|b|" and an empty list gives an
            // empty string. The 256 is only the starting capacity, and the builder grows past it.
            StringBuilder sb = new StringBuilder(256);
            foreach (string plugin in plugins)
            {
                sb.Append(plugin + "|");
            }
            this.context = BSScriptCInit(workPath,sb);
        }

        /// <summary>
        /// Replaces the engine context with one for the new work path and plugins.
        /// </summary>
        public override void Run(string workPath, string[] plugins)
        {
            // Exits the current context and zeroes the handle before a new context is opened, so
            // the old native context is not left open.
            this.Dispose(true);
            this.InitializeContext(workPath, plugins);
        }

        /// <summary>
        /// The context's stage picks the native call: the request, process or respond step with the
        /// request struct, or the whole script file with a handle to the case context.
        /// </summary>
        public override int Evaluate(string fileName, Cysavik.Kernel.BSCaseContext context)
        {
            int stage = context.ReadStage();
            if (stage == Cysavik.Kernel.BSCaseContext.BSSTAGE_EXECUTE)
            {
                // The native code gets the case context as an opaque IntPtr. Freeing the handle in
                // finally releases it even when the native call throws.
                GCHandle handle = GCHandle.Alloc(context);
                try
                {
                    return BSScriptCExecute(this.context, fileName, GCHandle.ToIntPtr(handle));
                }
                finally
                {
                    handle.Free();
                }
            }
            // Starts with null arrays and strings. FillRequest gives it the buffers the marshaler
            // needs.
            ScriptRequest executeData = new ScriptRequest();
            this.FillRequest(context, ref executeData);
            // Any stage other than execute, request or process runs the respond step.
            int result = stage == Cysavik.Kernel.BSCaseContext.BSSTAGE_REQUEST ? BSScriptCExecuteRequest(this.context, ref executeData)
                : stage == Cysavik.Kernel.BSCaseContext.BSSTAGE_PROCESS ? BSScriptCExecuteProcess(this.context, ref executeData)
                : BSScriptCExecuteRespond(this.context, ref executeData);
            // Runs after the call, because the native step writes its results into the struct
            // passed by ref.
            this.ReadResponse(context, ref executeData);
            return result;
        }
        
        protected override void Dispose(bool disposing)
        {
            if (this.context != IntPtr.Zero)
            {
                BSScriptCExit(this.context);
                this.context = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Frames longer than the 512-byte buffers are cut to fit.
        /// </summary>
        private void FillRequest(Cysavik.Kernel.BSCaseContext caseContext, ref ScriptRequest executeData)
        {
            // Both arrays are exactly 512 bytes, matching the SizeConst of the ByValArray fields
            // they are marshaled into.
            executeData.Request = new byte[512];
            executeData.Response = new byte[512];
            // A null frame counts as empty and leaves its buffer all zeros. Of a 600-byte request,
            // only the first 512 bytes are copied.
            byte[] request = caseContext.GetRequestData() ?? new byte[0];
            byte[] response = caseContext.GetRespondData(caseContext.ExpectedRespond) ?? new byte[0];
            Array.Copy(request, executeData.Request, Math.Min(request.Length, 512));
            Array.Copy(response, executeData.Response, Math.Min(response.Length, 512));
            // When CommParameters is not an AppSettingsComm, Settings keeps its defaults: a null
            // port and zero for every number and flag.
            Cysavik.Models.AppSettingsComm comm = caseContext.CommParameters as Cysavik.Models.AppSettingsComm;
            if (comm != null)
                executeData.Settings = new SerialPortSettings { Port = comm.Port, BaudRate = comm.BaudRate, Parity = (int)comm.Parity, DtrEnable = comm.DtrEnable, RtsEnable = comm.RtsEnable };
            // The power flag crosses as an int, 1 for on and 0 for off.
            executeData.Power = caseContext.Power ? 1 : 0;
            executeData.Message = caseContext.Msg;
        }

        /// <summary>
        /// The buffer carries no length, so the response ends at its last non-zero byte.
        /// </summary>
        private void ReadResponse(Cysavik.Kernel.BSCaseContext caseContext, ref ScriptRequest executeData)
        {
            // FindLastIndex returns -1 for an all-zero buffer, which gives an empty array. If the
            // last non-zero byte is at index 9, the response is 10 bytes.
            byte[] response = new byte[Array.FindLastIndex(executeData.Response, b => b != 0) + 1];
            Array.Copy(executeData.Response, response, response.Length);
            // Stored under ExpectedRespond, the same key FillRequest read the outgoing response
            // from.
            caseContext.ReadState().RespondData[caseContext.ExpectedRespond] = response;
            caseContext.Msg = executeData.Message;
            caseContext.Power = executeData.Power != 0;
        }

        /// <summary>
        /// Fields are laid out in declared order. Port is an inline 8-character field, and each
        /// bool crosses as a 4-byte value by default.
        /// </summary>
        private struct SerialPortSettings
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string Port;
            public int BaudRate;
            public int Parity;
            public bool DtrEnable;
            public bool RtsEnable;
        }
        /// <summary>
        /// Passed by ref, so the native step writes back into the same struct: two inline 512-byte
        /// buffers, the serial settings, power as an int and an inline 512-character message.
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
