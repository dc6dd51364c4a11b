using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cysavik.Kernel;
using Cysavik.Services;
using Cysavik.Tools;

namespace SignalProcessing
{
    /// <summary>
    /// Sends the signals of a signal project to the device.
    /// </summary>
    internal class SignalProcessor
    {
        private readonly Channel channel;
        private CancellationTokenSource stop;
        private Task run = Task.CompletedTask;

        public SignalProcessor(Channel channel)
        {
            this.channel = channel;
        }

        public bool IsRunning => !run.IsCompleted;

        /// <summary>
        /// A run needs the channel open and no other run going.
        /// </summary>
        public bool CanStart => channel.IsOpen && !IsRunning;

        /// <summary>
        /// Sends each active signal's data in list order, on a worker thread, waiting the signal's
        /// Latency (ms) after it; a loop starts again after the last one until Stop. The list is
        /// taken as it is now; a signal's Active and data are read when its turn comes. The run ends
        /// at the first signal that cannot be sent (bad hex data, channel closed); that is logged.
        /// </summary>
        public Task Start(IEnumerable<BSSignal> signals, bool loop)
        {
            List<BSSignal> list = signals.ToList();
            stop = new CancellationTokenSource();
            CancellationToken token = stop.Token;
            run = Task.Run(() =>
            {
                try
                {
                    do
                    {
                        foreach (BSSignal signal in list.Where(s => s.Active))
                        {
                            if (token.IsCancellationRequested)
                                return;
                            channel.Send(ToBytes(signal));
                            token.WaitHandle.WaitOne(signal.Latency);
                        }
                    } while (loop && !token.IsCancellationRequested && list.Any(s => s.Active));
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(ErrorLevel.Error, "failed: SignalProcessor.Start()::" + ex.Message);
                }
            });
            return run;
        }

        public void Stop()
        {
            stop?.Cancel();
        }

        /// <summary>
        /// Hex data as hex pairs, text in the comm code page of the settings.
        /// </summary>
        private static byte[] ToBytes(BSSignal signal)
        {
            if (signal.DataFormat == BSSignalFormat.Hex)
                return HexText.Parse(signal.Data);
            return ApplicationOptions.instance().Settings.GeneralSettings.CommEncoding.GetBytes(signal.Data ?? "");
        }
    }
}
