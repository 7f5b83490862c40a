using System;

// Session log: one line on standard output.
public static class Session
{
	public static void Log(string format, params object[] args)
	{
		string text = (args == null || args.Length == 0) ? format : string.Format(format, args);
		Console.WriteLine("Session: " + text);
	}
}
