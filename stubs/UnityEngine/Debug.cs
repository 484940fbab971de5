// Stand-in for Unity's Debug: the console log, written to standard error (or a writer the host sets).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Where the log goes; null keeps it quiet.</summary>
        public static TextWriter Output = Console.Error;

        static void Write(string kind, object message)
        {
            if (Output != null)
            {
                Output.WriteLine("[" + kind + "] " + message);
            }
        }

        public static void Log(object message)
        {
            Write("log", message);
        }

        /// <summary>
        /// The context is ignored here; Unity uses it to highlight that object in the editor.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Write("log", message);
        }

        public static void LogWarning(object message)
        {
            Write("warning", message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write("warning", message);
        }

        public static void LogError(object message)
        {
            Write("error", message);
        }

        public static void LogError(object message, Object context)
        {
            Write("error", message);
        }

        public static void LogException(Exception exception)
        {
            // Unity's LogException keeps no such list.
            Engine.Errors.Add(exception);
            Write("exception", exception);
        }
    }
}
