/*
 * Logs each argument on its own frame, then switches logging on and logs a warning and a critical.
 */
#:project ../src/MLog.csproj
using GodLib;
using UnityEngine;

MLog._cbWriteCriticalLog = (log, stackTrace) => Console.Write("Critical: " + log + "\n" + stackTrace);
foreach (string arg in args) {
	Time.frameCount++;
	MLog.Log(arg);
}
MLog.LogEnable = true;
MLog.LogWarning("warning");
MLog.LogCritical("critical");
