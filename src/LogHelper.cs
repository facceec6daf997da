/*
 * Appends one timestamped line per call to Logs/debug.log under the application's base directory,
 * creating the folder when needed.
 */
using System;
using System.IO;

namespace IwbZero.ToolCommon.LogHelpers
{
    public static class LogHelper
    {
        private static readonly object FileLock = new object();

        /// <summary>Appends a debug line to Logs/debug.log under the site.</summary>
        public static void LogDebug(object source, string message)
        {
            var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            // The lock covers both the folder creation and the append, so concurrent calls in this
            // process write whole lines one after another.
            lock (FileLock)
            {
                Directory.CreateDirectory(directory);
                File.AppendAllText(Path.Combine(directory, "debug.log"),
                    $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} DEBUG {source?.GetType().FullName} - {message}{Environment.NewLine}");
            }
        }
    }
}
