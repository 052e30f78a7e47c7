using System;
using System.Diagnostics;

/// <summary>
/// Stopwatch diagnostics of the two line passes, written to the error stream so they do not mix
/// with the converted text: how long each line took and how long each file took. Both passes
/// report only while the setting "show_stop_watches" is true (default false).
/// </summary>
public static class StopwatchDiagnostics
{
	private const string ShowStopWatchesKey = "show_stop_watches";

	private static readonly Stopwatch _lineWatch = new Stopwatch();
	private static string _pendingLine;
	private static string _pendingLabel = "";
	private static string _pendingFile = "";
	private static bool _pendingNested;

	/// <summary>
	/// True when the passes report their timings.
	/// </summary>
	public static bool ShowStopWatches
	{
		get
		{
			return OptionStore.GetBool(ShowStopWatchesKey, false);
		}
	}

	/// <summary>
	/// Called before a line is converted: reports the time the previous reported line took (the
	/// time since the previous call), then starts timing this line. label names the pass
	/// ("MainPass.Execute", "FinalPass.Execute"), file the file or top-level class, and nested
	/// marks a nested conversion (a lambda body or snippet converted inside another line).
	/// </summary>
	public static void StartLineTimer(string line, string label, string file, bool nested)
	{
		ReportPendingLine();
		_pendingLine = line;
		_pendingLabel = label;
		_pendingFile = file ?? "";
		_pendingNested = nested;
		_lineWatch.Restart();
	}

	/// <summary>
	/// Called at the end of a pass over a file: reports the last line still timed, then the
	/// milliseconds the whole pass took; pass is "MP" (main pass) or "FP" (final pass).
	/// </summary>
	public static void ElvaLin_g1106(string file, int milliseconds, string pass)
	{
		ReportPendingLine();
		Console.Error.WriteLine(pass + " " + (file ?? "") + ": " + milliseconds + " ms");
	}

	private static void ReportPendingLine()
	{
		if (_pendingLine == null)
		{
			return;
		}
		_lineWatch.Stop();
		Console.Error.WriteLine(_pendingLabel + (_pendingNested ? " (nested)" : "") + " " + _pendingFile + ": " + _lineWatch.ElapsedMilliseconds + " ms: " + _pendingLine.Trim());
		_pendingLine = null;
	}
}

/// <summary>
/// Stopwatch diagnostics of the main pass (StringHelper): forwards to StopwatchDiagnostics.
/// </summary>
public static class WatchHelper
{
	public static bool ShowStopWatches => StopwatchDiagnostics.ShowStopWatches;
	public static void ReportWatchTime(string line, string label, string file, bool nested) => StopwatchDiagnostics.StartLineTimer(line, label, file, nested);
	public static void ReportElapsedTime(string file, int milliseconds, string pass) => StopwatchDiagnostics.ElvaLin_g1106(file, milliseconds, pass);
}
