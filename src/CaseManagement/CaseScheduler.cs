using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Bootstrap;
using Caseflow.Sessions;
using Cysavik.Controls;
using Cysavik.Kernel;
using Cysavik.Services;

namespace CaseManagement
{
    /// <summary>
    /// Runs the active cases of a case registry over the program's channel on a worker thread and
    /// records their outcomes. While no run is going, it answers incoming frames that an active case
    /// of the open project matches.
    /// </summary>
    class CaseScheduler
    {
        /// <summary>
        /// Unmatched bytes the responder keeps at most; older ones are dropped.
        /// </summary>
        const int ReceiveLimit = 4096;

        private readonly AppData appData;
        private readonly object sync = new object();
        private readonly List<byte> received = new List<byte>();
        private System.Threading.Thread worker;
        private volatile bool running;
        private volatile bool stopping;

        public CaseScheduler(AppData appData)
        {
            this.appData = appData;
            appData.Channel.OnEventChannel += OnEventChannel;
        }

        /// <summary>
        /// Text to bytes in the comm code page of the settings.
        /// </summary>
        private static Encoding CommEncoding => ApplicationOptions.instance().Settings.GeneralSettings.CommEncoding;

        public void StartCaseStimulation(BSCaseRegistry registry)
        {
            StartCaseStimulation(registry, 1);
        }

        /// <summary>
        /// Runs the registry's active cases in tree order, loops times over (0 for ever), until
        /// they are done or Stop is asked. The outcomes of the previous run are cleared.
        /// </summary>
        public void StartCaseStimulation(BSCaseRegistry registry, int loops)
        {
            // A run that was stopped ends before the next one starts.
            worker?.Join();
            registry.Outcomes.Clear();
            stopping = false;
            running = true;
            registry.IsStimulating = true;
            worker = new System.Threading.Thread(() => Run(registry, loops)) { IsBackground = true };
            worker.Start();
        }

        /// <summary>
        /// Ends the run at once: every wait of the run returns, and the run stops before its next send.
        /// </summary>
        public void StopCaseStimulation()
        {
            lock (sync)
            {
                stopping = true;
                Monitor.PulseAll(sync);
            }
        }

        /// <summary>
        /// Switches the selected case on or off.
        /// </summary>
        public void ActiveSwitch(BSCaseRegistry registry)
        {
            if (registry.SelectedItem != null)
                registry.SelectedItem.Active = !registry.SelectedItem.Active;
        }

        /// <summary>
        /// A script's GotoCase moves on from the next case by its offset. A failing channel (closed
        /// port) ends the run.
        /// </summary>
        private void Run(BSCaseRegistry registry, int loops)
        {
            BSCaseContext context = new BSCaseContext(registry) { Power = true };
            try
            {
                for (int pass = 0; !stopping && (loops == BSCase.BSCASE_LOOPS_INFINITE || pass < loops); pass++)
                {
                    List<BSCase> cases = ActiveCases(registry);
                    if (cases.Count == 0)
                        break;
                    for (int i = 0; i < cases.Count && !stopping; )
                        i = Math.Max(0, i + 1 + RunCase(registry, context, cases[i]));
                }
            }
            catch (Exception ex)
            {
                BSLog.WriteLineError("CaseScheduler.Run", ex, true);
            }
            finally
            {
                running = false;
                registry.IsStimulating = false;
            }
        }

        /// <summary>
        /// Sends the case's output Loops times (0 for ever), FrameInterval apart. With a Request and
        /// a Timeout, each send passes when a reply the case matches comes within Timeout and fails
        /// otherwise; without them it passes when sent. Then the script runs on the reply, and
        /// CaseInterval passes. Returns the script's GotoCase offset.
        /// </summary>
        private int RunCase(BSCaseRegistry registry, BSCaseContext context, BSCase c)
        {
            CaseSession session = null;
            for (int n = 0; !stopping && (c.Loops == BSCase.BSCASE_LOOPS_INFINITE || n < c.Loops); n++)
            {
                if (n > 0)
                    Wait(c.FrameInterval, () => false);
                session = new CaseSession(c, CommEncoding);
                lock (sync)
                    received.Clear();
                Stopwatch watch = Stopwatch.StartNew();
                Send(c, session.RespondData[c.RespondIndex]);
                bool pass = String.IsNullOrEmpty(c.Request) || c.Timeout <= 0 || Wait(c.Timeout, () => Matches(session));
                // A wait cut short by Stop is no outcome.
                if (stopping && !pass)
                    break;
                Record(registry, c, pass, watch.ElapsedMilliseconds);
                RunScript(context, session, BSCaseContext.BSSTAGE_PROCESS);
            }
            Wait(c.CaseInterval, () => false);
            return session == null ? 0 : session.GotoOffset;
        }

        /// <summary>
        /// Sends the frame whole, or byte by byte ByteInterval apart.
        /// </summary>
        private void Send(BSCase c, byte[] frame)
        {
            if (c.ByteInterval <= 0)
                appData.Channel.Send(frame);
            else
                for (int i = 0; i < frame.Length && !stopping; i++)
                {
                    if (i > 0)
                        Wait(c.ByteInterval, () => false);
                    appData.Channel.Send(new byte[] { frame[i] });
                }
        }

        /// <summary>
        /// Waits until done holds, Stop is asked or ms milliseconds have passed; received bytes wake
        /// it to look again. Returns whether done holds.
        /// </summary>
        private bool Wait(int ms, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            lock (sync)
            {
                bool result;
                while (!(result = done()) && !stopping && watch.ElapsedMilliseconds < ms)
                    Monitor.Wait(sync, (int)(ms - watch.ElapsedMilliseconds));
                return result;
            }
        }

        /// <summary>
        /// Matches the bytes received since the send against the case; the session keeps them and the result.
        /// </summary>
        private bool Matches(CaseSession session)
        {
            int index, length;
            session.MatchData = received.ToArray();
            session.MatchResult = session.Case.Match(session.MatchData, 0, session.MatchData.Length, out index, out length);
            session.MatchIndex = index;
            session.MatchLength = length;
            return session.MatchResult == BSCaseMatchResult.Matched;
        }

        private void Record(BSCaseRegistry registry, BSCase c, bool pass, long ms)
        {
            GraphParam outcome;
            if (!registry.Outcomes.TryGetValue(c.Id, out outcome))
                registry.Outcomes[c.Id] = outcome = new GraphParam(null, c.Id, c.Name) { Start = DateTime.Now.AddMilliseconds(-ms) };
            outcome.Times++;
            outcome.Time += (int)ms;
            if (!pass)
                outcome.Failures++;
        }

        /// <summary>
        /// Runs the case's script, when it has one, on the session at the given stage. The runner
        /// is made once and kept in the case until the script changes. The managed runners' result
        /// codes are hidden constants, so the result is not read.
        /// </summary>
        private void RunScript(BSCaseContext context, CaseSession session, int stage)
        {
            BSCase c = session.Case;
            if (c.ScriptHost != null && c.ScriptHost.Script != c.Script)
            {
                c.ScriptHost.Dispose();
                c.ScriptHost = null;
            }
            if (String.IsNullOrEmpty(c.Script) || (c.ScriptHost = c.ScriptHost ?? ScriptRunnerFactory.Create(c.ScriptLanguage, c.Script)) == null)
                return;
            context.WriteState(session);
            context.WriteStage(stage);
            c.ScriptHost.Evaluate(c.Name, context);
        }

        /// <summary>
        /// The registry's active cases in tree order; suites are passed and their cases walked.
        /// </summary>
        private static List<BSCase> ActiveCases(BSCaseRegistry registry)
        {
            List<BSCase> cases = new List<BSCase>();
            registry.GetSlaveCases(cases);
            cases.RemoveAll(c => !c.Active || c.Type != BSCaseType.BS_BSCASE);
            return cases;
        }

        /// <summary>
        /// Received bytes wake a run. Without a run, each frame in them that an active case of the
        /// open project matches is answered with the case's output, after its script.
        /// </summary>
        private void OnEventChannel(object sender, LogEventArgs e)
        {
            if (e.Type != LogEventType.Received)
                return;
            lock (sync)
            {
                received.AddRange(e.Data);
                Monitor.PulseAll(sync);
            }
            CaseSession session;
            try
            {
                while (!running && (session = TakeMatch(appData.Case)) != null)
                {
                    RunScript(new BSCaseContext(appData.Case) { Power = appData.Channel.IsOpen }, session, BSCaseContext.BSSTAGE_RESPOND);
                    appData.Channel.Send(session.RespondData[session.Case.RespondIndex]);
                }
            }
            catch (Exception ex)
            {
                // A port closed meanwhile or a failing script loses this answer only.
                BSLog.WriteLineError("CaseScheduler.OnEventChannel", ex, true);
            }
        }

        /// <summary>
        /// The first active case, in tree order, that the received bytes match, with the bytes up to
        /// the end of the match taken off; null when none matches, and then only the newest
        /// ReceiveLimit bytes are kept.
        /// </summary>
        private CaseSession TakeMatch(BSCaseRegistry registry)
        {
            lock (sync)
            {
                foreach (BSCase c in ActiveCases(registry))
                {
                    CaseSession session = new CaseSession(c, CommEncoding);
                    if (Matches(session))
                    {
                        received.RemoveRange(0, session.MatchIndex + session.MatchLength);
                        return session;
                    }
                }
                received.RemoveRange(0, Math.Max(0, received.Count - ReceiveLimit));
                return null;
            }
        }
    }
}
