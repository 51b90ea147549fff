using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Calsaria.Support
{
    /// <summary>
    /// Class to handle application logging
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// All state is static, so one set of writers serves the whole process.
        /// </summary>
        private static string _logFileName;
        private static StreamWriter _fileWriter;
        private static TextWriter _consoleWriter;
        private static StreamWriter _logWindowWriter;
        static Log()
        {
        }

        public static void SetLogFile(string logFileFolder, string applicationName)
        {
            // Construct a log file name
            DateTime now = DateTime.Now;
            // Takes the parent of the given path. "C:\logs\" yields "C:\logs", but "C:\logs"
            // yields "C:\". Pass a path ending in a separator, or a file path inside the folder.
            logFileFolder = Path.GetDirectoryName(logFileFolder);
            // "hh" is a 12-hour clock without AM/PM, so morning and evening runs produce the same
            // base name.
            string logFileName = logFileFolder + @"\" + now.ToString("yy-MM-dd hh-mm ") + applicationName + ".log";

            int i = 1;
            if (!Directory.Exists(logFileFolder)) Directory.CreateDirectory(logFileFolder);
            // Tries " 1", " 2" and so on until the name is free. All candidates share the single
            // timestamp taken above.
            while (File.Exists(logFileName))
            {
                logFileName = logFileFolder + @"\" + now.ToString("yy-MM-dd hh-mm ") + applicationName + $" {i++}.log";
            }
            // Logged before switching, so this line goes to the previous file, if any, and to the
            // other channels.
            LogInfo("Log", $"Changing log file location to {logFileName}");

            // Set the new streamwriter
            if (_fileWriter != null)
            {
                _fileWriter.Close();
                _fileWriter = null;
            }

            // Overwrite mode, although the loop above already picked a name that does not exist.
            _fileWriter = new StreamWriter(logFileName, false, Encoding.UTF8);
            _logFileName = logFileName;
            LogInfo("Log", "Log file set");
        }

        public static string GetLogFileName()
        {
            try
            {
                // Before SetLogFile the name is null, GetFullPath throws, and an empty string is
                // returned.
                return Path.GetFullPath(_logFileName);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Sets a console for writing log messages
        /// </summary>
        /// <param name="consoleWriter"></param>
        public static void SetConsole(TextWriter consoleWriter)
        {
            _consoleWriter = consoleWriter;
            LogInfo("Log", "Console set");
        }

        /// <summary>
        /// Sets a stream for writing log messages
        /// </summary>
        /// <param name="logWindowStream"></param>
        public static void SetLogWindow(Stream logWindowStream)
        {
            // Flushed per line like the file writer, so the window gets every line as it is logged.
            _logWindowWriter = new StreamWriter(logWindowStream);
            LogInfo("Log", "Log window set");
        }

        /// <summary>
        /// Writes a verbose log message.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void LogVerbose(string tag, string message, params object[] args)
        {
            WriteLogMessage(LogLevel.Verbose, tag, message, args);
        }

        /// <summary>
        /// Writes a debugging log message.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void LogDebug(string tag, string message, params object[] args)
        {
            WriteLogMessage(LogLevel.Debug, tag, message, args);
        }

        /// <summary>
        /// Writes an info log message.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void LogInfo(string tag, string message, params object[] args)
        {
            WriteLogMessage(LogLevel.Info, tag, message, args);
        }

        /// <summary>
        /// Writes a warning log message.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void LogWarn(string tag, string message, params object[] args)
        {
            WriteLogMessage(LogLevel.Warn, tag, message, args);
        }

        /// <summary>
        /// Writes an error log message.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void LogError(string tag, string message, params object[] args)
        {
            WriteLogMessage(LogLevel.Error, tag, message, args);
        }

        /// <summary>
        /// Writes the message of an exception as an error log message.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="ex"></param>
        public static void LogException(string tag, Exception ex)
        {
            // No arguments are passed, so braces in the exception text are written as they are.
            WriteLogMessage(LogLevel.Error, tag, ex.Message);
        }

        /// <summary>
        /// Writes a fatal log message.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void LogFatal(string tag, string message, params object[] args)
        {
            WriteLogMessage(LogLevel.Fatal, tag, message, args);
        }

        /// <summary>
        /// Writes a log message to all set log channels. This log is made for human reading. Another log is made for software reading.
        /// </summary>
        /// <param name="logLevel"></param>
        /// <param name="tag"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        private static void WriteLogMessage(LogLevel logLevel, string tag, string message, params object[] args)
        {
            // Only a message with arguments is passed to string.Format; there write literal
            // braces as {{ and }}.
            if (args.Length > 0)
            {
                try
                {
                    message = string.Format(message, args);
                }
                catch (Exception ex)
                {
                    // These calls use formats that need no escaping and pass values only as
                    // arguments. After them, the unformatted message is still written below.
                    LogFatal("Calsaria.Support.Log", "Exception caught while formatting message");
                    LogFatal("Calsaria.Support.Log", ex.Message);
                    LogFatal("Calsaria.Support.Log", "Number of arguments: {0}", args.Length);
                    for (int i = 0; i < args.Length; i++)
                    {
                        object arg = args[i];
                        if (arg != null)
                        {
                            LogFatal("Calsaria.Support.Log", "[{0}] Type: {1} , as string: {2}", i, arg.GetType().ToString(), arg.ToString());
                        }
                        else
                        {
                            LogFatal("Calsaria.Support.Log", "[{0}] arg is null", i);
                        }
                    }
                }
            }

            // ';' separates fields in the file format, so it is replaced to keep LogMessage's
            // split at four fields.
            message = message.Replace(';', '|');
            // Environment.NewLine is replaced before the single characters, so CRLF becomes one
            // marker instead of two. This keeps each entry on one line for LoadLogMessages.
            message = message.Replace(Environment.NewLine, "↵");
            message = message.Replace('\r', '↵');
            message = message.Replace('\n', '↵');

            // Only the message is escaped. A tag containing ';' or a line break will shift or
            // split fields when the file is read back.
            string fileMessage = $"{GetLogLevelCharacter(logLevel)};{DateTime.Now.Ticks};{tag};{message}";
            // The console line uses local short date and time instead of ticks and is not meant to
            // be parsed.
            string consoleMessage = $"{GetLogLevelCharacter(logLevel)}\t{DateTime.Now.ToShortDateString()} {DateTime.Now.ToShortTimeString()}\t{tag}\t{message}";

            if (_fileWriter != null)
            {
                _fileWriter.WriteLine(fileMessage);
                // Flushed per line so the file holds every entry written before an abrupt exit.
                _fileWriter.Flush();
            }
            if (_logWindowWriter != null)
            {
                _logWindowWriter.WriteLine(fileMessage);
                _logWindowWriter.Flush();
            }
            if (_consoleWriter != null)
            {
                _consoleWriter.WriteLine(consoleMessage);
            }
        }

        /// <summary>
        /// Gets the log level character for a specific log level. Used in the Log.WriteLogMessage method. I know that this should be an extension method, but it is a very small method and it should not be public.
        /// </summary>
        /// <param name="logLevel"></param>
        /// <returns></returns>
        private static char GetLogLevelCharacter(LogLevel logLevel)
        {
            // Must stay in step with GetLogLevelFromCharacter. 'X' and any unknown character read
            // back as Fatal.
            switch (logLevel)
            {
                case LogLevel.Verbose:
                    return 'V';
                case LogLevel.Debug:
                    return 'D';
                case LogLevel.Info:
                    return 'I';
                case LogLevel.Warn:
                    return 'W';
                case LogLevel.Error:
                    return 'E';
                case LogLevel.Fatal:
                    return 'F';
                default:
                    return 'X';
            }
        }

        /// <summary>
        /// Gets the log level corresponding to a log message decoded character. Used in the Log.LogMessage constructor. I know that this should be an extension method, but it is a very small method and it should not be public.
        /// </summary>
        /// <param name="character"></param>
        /// <returns></returns>
        private static LogLevel GetLogLevelFromCharacter(char character)
        {
            switch (character)
            {
                case 'V':
                    return LogLevel.Verbose;
                case 'D':
                    return LogLevel.Debug;
                case 'I':
                    return LogLevel.Info;
                case 'W':
                    return LogLevel.Warn;
                case 'E':
                    return LogLevel.Error;
                case 'F':
                default:
                    return LogLevel.Fatal;
            }
        }

        /// <summary>
        /// Loads all log messages from the file to a linked list of log messages.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static IEnumerable<LogMessage> LoadLogMessages(string filePath)
        {
            // The active log file is held open by the file writer, so writing is shared.
            var fileReader = new StreamReader(new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.UTF8);
            var logMessages = new LinkedList<LogMessage>();

            // Splits only on Environment.NewLine, which matches how WriteLine ends lines on this
            // platform.
            string[] lines = fileReader.ReadToEnd().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                if (line.Length > 0)
                {
                    logMessages.AddLast(new LogMessage(line));
                }
            }

            fileReader.Close();
            return logMessages;
        }

        public enum LogLevel
        {
            Verbose = 0,
            Debug = 1,
            Info = 2,
            Warn = 3,
            Error = 4,
            Fatal = 5
        }

        /// <summary>
        /// Internal class to handle the host side log system.
        /// </summary>
        public class LogMessage
        {
            /// <summary>
            /// Log level from the log message.
            /// </summary>
            public LogLevel LogLevel { get; set; }

            /// <summary>
            /// Time stamp from the log message.
            /// </summary>
            public DateTime TimeStamp { get; set; }

            /// <summary>
            /// Log tag from the log message.
            /// </summary>
            public string Tag { get; set; }

            /// <summary>
            /// Log message from the log message.
            /// </summary>
            public string Message { get; set; }

            /// <summary>
            /// Log message parsed from a log file line. Log format: "{LogLevel};{TimeStamp ticks};{tag};{message}"
            /// </summary>
            /// <param name="logMessage"></param>
            public LogMessage(string logMessage)
            {
                try
                {
                    string[] fields = logMessage.Split(';');

                    // Lines with more than four fields still parse, and the extra fields are
                    // dropped.
                    if (fields.Length >= 4)
                    {
                        // An empty first field throws here and is handled by the fallback below.
                        LogLevel = GetLogLevelFromCharacter(fields[0][0]);
                        TimeStamp = new DateTime(long.Parse(fields[1]));
                        Tag = fields[2];
                        Message = fields[3];
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
                catch
                {
                    // A bad line becomes a Fatal placeholder stamped with the current time.
                    // Loading never fails on a bad line, and the entry count matches the line
                    // count.
                    LogLevel = LogLevel.Fatal;
                    TimeStamp = DateTime.Now;
                    Tag = "LogMessage";
                    Message = "Cannot parse log message line";
                }

            }

            /// <summary>
            /// Compare tag to an array of tags
            /// </summary>
            /// <param name="tags"></param>
            /// <returns></returns>
            public bool CompareTag(string[] tags)
            {
                foreach (string compareTag in tags)
                {
                    // Ordinal, case-sensitive comparison. Null tags throws.
                    if (Tag.Equals(compareTag)) return true;
                }
                return false;
            }
        }
    }
}
