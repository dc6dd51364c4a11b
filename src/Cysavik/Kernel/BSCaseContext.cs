using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows;
using log4net;
using System.Runtime.CompilerServices;
using Caseflow.Sessions;
using Cysavik.Services;

namespace Cysavik.Kernel;

/// <summary>
/// Per-case context that scripts use to read and change request and response units, read match
/// data, keep case variables, and set timing, timeouts and loop counts.
/// </summary>
public class BSCaseContext
{
	/// <summary>
	/// Stages a run writes with WriteStage: the whole script, or the request, process and respond
	/// steps of the native engine.
	/// </summary>
	public const int BSSTAGE_EXECUTE = 0;

	public const int BSSTAGE_REQUEST = 1;

	public const int BSSTAGE_PROCESS = 2;

	public const int BSSTAGE_RESPOND = 3;

	private BSCaseRegistry registry;

	private string name;

	/// <summary>
	/// Hashtable is non-generic, so keys and values are plain objects and callers must cast what
	/// they read back.
	/// </summary>
	private Hashtable variants;

	private CaseSession session;

	private int stage;

	private object parameters;

	private bool power;

	/// <summary>
	/// The program's AppSettingsComm unless the run sets others.
	/// </summary>
	public object CommParameters
	{
		get => parameters;
		set => parameters = value;
	}

	public bool Power
	{
		get => power;
		set => power = value;
	}

	public string Msg
	{
		get => session.Message;
		set => session.Message = value;
	}

	public int MatchResult => (int)session.MatchResult;

	/// <summary>
	/// The case's RespondIndex: the respond channel that is sent.
	/// </summary>
	public int ExpectedRespond
	{
		get => session.Case.RespondIndex;
		set => session.Case.RespondIndex = value;
	}

	public string CaseProjectName => registry.Name;

	public string WorkingDirectory => ApplicationOptions.instance().Settings.GeneralSettings.OpWorkingDirectory;

	public string CaseName => session.Case.Name;

	public int ByteInterval
	{
		get => session.Case.ByteInterval;
		set => session.Case.ByteInterval = value;
	}

	public int FrameInterval
	{
		get => session.Case.FrameInterval;
		set => session.Case.FrameInterval = value;
	}

	public int CaseInterval
	{
		get => session.Case.CaseInterval;
		set => session.Case.CaseInterval = value;
	}

	/// <summary>
	/// The case keeps whole units, so a fraction is dropped.
	/// </summary>
	public double Timeout
	{
		get => session.Case.Timeout;
		set => session.Case.Timeout = (int)value;
	}

	public int Loops
	{
		get => session.Case.Loops;
		set => session.Case.Loops = value;
	}

	public Hashtable Variants => variants;

	/// <summary>
	/// Text to and from frames uses the comm code page of the settings.
	/// </summary>
	private Encoding CommEncoding => ApplicationOptions.instance().Settings.GeneralSettings.CommEncoding;

	/// <summary>
	/// Owner of the windows that scripts open: the application's main window, if there is one.
	/// </summary>
	public Window ParentWindow => Application.Current?.MainWindow;

	public ILog Logger => BSLog.Logger;

	public BSCaseContext(BSCaseRegistry registry)
	{
		this.registry = registry;
		this.variants = new Hashtable();
		this.parameters = ApplicationOptions.instance().Settings.CommSettings;
	}

	/// <summary>
	/// NoInlining keeps each of these methods as its own call frame, so the JIT never folds its
	/// body into the caller.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal CaseSession ReadState()
	{
		return session;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal void WriteState(CaseSession value)
	{
		session = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal int ReadStage()
	{
		return stage;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal void WriteStage(int value)
	{
		stage = value;
	}

	/// <summary>
	/// Runs the delegate on the UI thread and returns its result; without a WPF application it
	/// runs on the calling thread.
	/// </summary>
	public T UIInvoke<T>(Func<T> func)
	{
		var dispatcher = Application.Current?.Dispatcher;
		return dispatcher == null ? func() : dispatcher.Invoke(func);
	}

	public void UIInvoke(Action action)
	{
		var dispatcher = Application.Current?.Dispatcher;
		if (dispatcher == null)
			action();
		else
			dispatcher.Invoke(action);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AppendMsg(string msg)
	{
		session.Message += msg;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public object GetVariant(object key)
	{
		return variants[key];
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetVariant(object key, object val)
	{
		variants[key] = val;
	}

	/// <summary>
	/// The unit methods read and write the session's frames by its unit format and length, as
	/// BSCase.Parse, GetUnitData and SetUnitData do.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetRequestValue(int unitIndex)
	{
		return session.Case.Parse(session.RequestData, session.UnitLength, session.UnitFormat, unitIndex);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int SetRequestValue(int unitIndex, string unitValue)
	{
		return session.Case.SetUnitData(session.RequestData, session.UnitLength, session.UnitFormat, unitIndex, unitValue);
	}

	/// <summary>
	/// respondIndex selects one response and unitIndex selects a unit inside it, so both must refer
	/// to the same response.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetRespondValue(int respondIndex, int unitIndex)
	{
		return session.Case.Parse(session.RespondData[respondIndex], session.UnitLength, session.UnitFormat, unitIndex);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int SetRespondValue(int respondIndex, int unitIndex, string unitValue)
	{
		return session.Case.SetUnitData(session.RespondData[respondIndex], session.UnitLength, session.UnitFormat, unitIndex, unitValue);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public byte[] GetRequestData()
	{
		return session.RequestData;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public byte[] GetRespondData(int respondIndex)
	{
		return session.RespondData[respondIndex];
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public byte[] GetMatchData()
	{
		return session.MatchData;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public byte[] GetMatchData(int unitIndex)
	{
		return session.Case.GetUnitData(session.MatchData, session.UnitLength, session.UnitFormat, unitIndex);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetMatchValue(int unitIndex)
	{
		return session.Case.Parse(session.MatchData, session.UnitLength, session.UnitFormat, unitIndex);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetCaseVariable(string name)
	{
		return registry.CaseVariables.FirstOrDefault(v => v.Name == name)?.Value;
	}

	/// <summary>
	/// False when the registry has no variable of that name.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool SetCaseVariable(string name, string value)
	{
		BSCaseVariable variable = registry.CaseVariables.FirstOrDefault(v => v.Name == name);
		if (variable != null)
			variable.Value = value;
		return variable != null;
	}

	/// <summary>
	/// This overload takes an extra valueMask string that the two-argument form lacks.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool SetCaseVariable(string name, string value, string valueMask)
	{
		BSCaseVariable variable = registry.CaseVariables.FirstOrDefault(v => v.Name == name);
		if (variable != null)
		{
			variable.Value = value;
			variable.ValueMask = valueMask;
		}
		return variable != null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void GotoCase(int offset)
	{
		session.GotoOffset = offset;
	}

	/// <summary>
	/// index and count select the slice of data to decode, so index + count must not run past the
	/// array's end.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public string DecodeString(byte[] data, int index, int count)
	{
		return CommEncoding.GetString(data, index, count);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public byte[] EncodeString(string data)
	{
		return CommEncoding.GetBytes(data);
	}
}
