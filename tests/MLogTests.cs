/*
 * Checks MLog with console output captured in a StringWriter. Nothing prints while logging is off,
 * and each level gets a frame-and-time stamp. In play mode the last 40 messages are kept and
 * replayed when logging is switched on. Critical messages go to a handler when one is set.
 */
using System;
using System.IO;
using GodLib;
using UnityEngine;
using Xunit;

public class MLogTests {
	/// <summary>
	/// Prefix on every message, e.g. "[7:1.234] ": frame count, a colon, then a number with three
	/// decimals.
	/// </summary>
	const string Stamp = @"\[\d+:\d*\.\d{3}\] ";
	StringWriter _out = new StringWriter();

	/// <summary>
	/// xUnit builds one instance per test, so MLog's static state is reset before each test.
	/// </summary>
	public MLogTests() {
		MLog.LogEnable = false;
		MLog._QueueLog.Clear();
		MLog._cbWriteCriticalLog = null;
		Application.isPlaying = true;
		Console.SetOut(_out);
	}

	string[] Lines() {
		// RemoveEmptyEntries drops the empty piece after the final newline.
		return _out.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	void LogAll() {
		MLog.Log("a");
		MLog.LogWarning("b");
		MLog.LogWarning("c", new UnityEngine.Object());
		MLog.LogError("d");
	}

	[Fact]
	public void LogsAtEachLevelOnlyWhileEnabled() {
		LogAll();
		Assert.Empty(Lines());
		MLog.LogEnable = true;
		Time.frameCount = 7;
		_out.GetStringBuilder().Clear();
		LogAll();
		string[] lines = Lines();
		Assert.Equal(4, lines.Length);
		Assert.Matches(@"^\[7:\d*\.\d{3}\] a$", lines[0]);
		Assert.Matches("^Warning: " + Stamp + "b$", lines[1]);
		Assert.Matches("^Warning: " + Stamp + @"c \(UnityEngine.Object\)$", lines[2]);
		Assert.Matches("^Error: " + Stamp + "d$", lines[3]);
	}

	[Fact]
	public void KeepsLast40OnlyInPlayMode() {
		// Forty-one messages: the oldest one, m0, is dropped.
		for (int i = 0; i <= 40; i++)
			MLog.Log("m" + i);
		Assert.Equal(40, MLog._QueueLog.Count);
		Assert.Matches("^" + Stamp + "m1$", MLog._QueueLog.Peek());
		// Outside play mode nothing is queued.
		Application.isPlaying = false;
		MLog.Log("x");
		Assert.Equal(40, MLog._QueueLog.Count);
		Assert.EndsWith("] m40", MLog._QueueLog.ToArray()[39]);
	}

	[Fact]
	public void ReplaysKeptMessagesWhenSwitchedOn() {
		MLog.Log("a");
		MLog.Log("b");
		MLog.LogEnable = true;
		// The second switch-on prints nothing more: the replay happens once.
		MLog.LogEnable = true;
		string[] lines = Lines();
		Assert.Equal(2, lines.Length);
		Assert.Matches("^" + Stamp + "a$", lines[0]);
		Assert.EndsWith("] b", lines[1]);
		Assert.Equal(lines, MLog._QueueLog);
	}

	[Fact]
	public void CriticalGoesToHandlerWithoutFirstStackLine() {
		string got = null, trace = null;
		MLog._cbWriteCriticalLog = (log, stackTrace) => { got = log; trace = stackTrace; };
		MLog.LogCritical("c");
		Assert.Matches("^" + Stamp + "c$", got);
		// The stack trace's own first frame is cut off.
		Assert.StartsWith("   at GodLib.MLog.LogCritical", trace);
		Assert.Empty(Lines());
		MLog._cbWriteCriticalLog = null;
		MLog.LogEnable = true;
		// With no handler, a critical message is printed as an error.
		MLog.LogCritical("d");
		Assert.Matches("^Error: " + Stamp + "d$", Lines()[^1]);
	}
}
