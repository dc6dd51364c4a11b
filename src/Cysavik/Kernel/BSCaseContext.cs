using System;
using System.Collections;
using System.Windows;
using log4net;
using System.Runtime.CompilerServices;
using Caseflow.Sessions;

namespace Cysavik.Kernel;

/// <summary>
/// Per-case context that scripts use to read and change request and response units, read match
/// data, keep case variables, and set timing, timeouts and loop counts.
/// </summary>
public class BSCaseContext
{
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

	public object CommParameters
	{
		get => null;
		set { }
	}

	public bool Power
	{
		get => true;
		set { }
	}

	public string Msg
	{
		get => null;
		set { }
	}

	public int MatchResult => 0;

	public int ExpectedRespond
	{
		get => 0;
		set { }
	}

	public string CaseProjectName => null;

	public string WorkingDirectory => null;

	public string CaseName => null;

	public int ByteInterval
	{
		get => 0;
		set { }
	}

	public int FrameInterval
	{
		get => 0;
		set { }
	}

	public int CaseInterval
	{
		get => 0;
		set { }
	}

	public double Timeout
	{
		get => 0;
		set { }
	}

	public int Loops
	{
		get => 0;
		set { }
	}

	public Hashtable Variants => null;

	/// <summary>
	/// Owner of the windows that scripts open: the application's main window, if there is one.
	/// </summary>
	public Window ParentWindow => Application.Current?.MainWindow;

	public ILog Logger => BSLog.Logger;

	public BSCaseContext(BSCaseRegistry registry)
	{
	}

	/// <summary>
	/// NoInlining keeps each of these methods as its own call frame, so the JIT never folds its
	/// body into the caller.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal CaseSession ReadState()
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal void WriteState(CaseSession value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal int ReadStage()
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal void WriteStage(int value)
	{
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
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public object GetVariant(object key)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetVariant(object key, object val)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetRequestValue(int unitIndex)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int SetRequestValue(int unitIndex, string unitValue)
	{
		return 0;
	}

	/// <summary>
	/// respondIndex selects one response and unitIndex selects a unit inside it, so both must refer
	/// to the same response.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetRespondValue(int respondIndex, int unitIndex)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int SetRespondValue(int respondIndex, int unitIndex, string unitValue)
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public byte[] GetRequestData()
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public byte[] GetRespondData(int respondIndex)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public byte[] GetMatchData()
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public byte[] GetMatchData(int unitIndex)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetMatchValue(int unitIndex)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetCaseVariable(string name)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool SetCaseVariable(string name, string value)
	{
		return true;
	}

	/// <summary>
	/// This overload takes an extra valueMask string that the two-argument form lacks.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool SetCaseVariable(string name, string value, string valueMask)
	{
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void GotoCase(int offset)
	{
	}

	/// <summary>
	/// index and count select the slice of data to decode, so index + count must not run past the
	/// array's end.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public string DecodeString(byte[] data, int index, int count)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public byte[] EncodeString(string data)
	{
		return null;
	}
}
