/*
 * String extensions that log a message at one of six levels and return it unchanged, so a call can
 * sit inside an expression. Each level has a tagged overload that forwards to the matching Log
 * method, and an untagged one that derives the tag from the caller and then calls the tagged
 * overload.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

namespace Calsaria.Support.Extensions
{
	/// <summary>
	/// Hidden from IntelliSense listings; the methods can still be called.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class LogExtensions
	{


		public static string LogVerbose(this String message)
		{
			// Frame 1 is the method that called LogVerbose, so the tag is the simple name of that
			// method's declaring type; for example, a call inside a class Foo logs with the tag
			// Foo.
			StackFrame frame = new StackFrame(1);
			MethodBase method = frame.GetMethod();
			Type type = method.DeclaringType;

			LogVerbose(message, type.Name);
			return message;
		}
		public static string LogVerbose(this String message, string tag)
		{
			Log.LogVerbose(tag, message);
			return message;
		}

		public static string LogDebug(this String message)
		{
			StackFrame frame = new StackFrame(1);
			MethodBase method = frame.GetMethod();
			Type type = method.DeclaringType;

			LogDebug(message, type.Name);
			return message;
		}
		public static string LogDebug(this String message, string tag)
		{
			Log.LogDebug(tag, message);
			return message;
		}

		public static string LogInfo(this String message)
		{
			StackFrame frame = new StackFrame(1);
			MethodBase method = frame.GetMethod();
			Type type = method.DeclaringType;

			LogInfo(message, type.Name);
			return message;
		}
		public static string LogInfo(this String message, string tag)
		{
			Log.LogInfo(tag, message);
			return message;
		}

		public static string LogWarning(this String message)
		{
			StackFrame frame = new StackFrame(1);
			MethodBase method = frame.GetMethod();
			Type type = method.DeclaringType;

			LogWarning(message, type.Name);
			return message;
		}
		public static string LogWarning(this String message, string tag)
		{
			// The warning level maps to Log.LogWarn, unlike the other method names.
			Log.LogWarn(tag, message);
			return message;
		}

		public static string LogError(this String message)
		{
			StackFrame frame = new StackFrame(1);
			MethodBase method = frame.GetMethod();
			Type type = method.DeclaringType;

			LogError(message, type.Name);
			return message;
		}
		public static string LogError(this String message, string tag)
		{
			Log.LogError(tag, message);
			return message;
		}

		public static string LogFatal(this String message)
		{
			StackFrame frame = new StackFrame(1);
			MethodBase method = frame.GetMethod();
			Type type = method.DeclaringType;

			LogFatal(message, type.Name);
			return message;
		}
		public static string LogFatal(this String message, string tag)
		{
			Log.LogFatal(tag, message);
			return message;
		}
    }
}
