using System;
using System.IO;

namespace BrineBex.RenveTia.Logs
{
    /// <summary>
    /// Writes the open model's log file (BrineBex.log in the model folder), one line per entry.
    /// Entries written while no model folder is set are dropped.
    /// </summary>
    public static class LogWriter
    {
        public const string FileName = "BrineBex.log";

        private static StreamWriter writer;

        public static void SetFilePath(string folder)
        {
            Close();
            writer = new StreamWriter(Path.Combine(folder, FileName), true);
            writer.AutoFlush = true;
        }

        public static void WriteToLog(string message, LogType type)
        {
            lock (typeof(LogWriter))
            {
                if (writer != null)
                    writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + type + "\t" + message);
            }
        }

        public static void Close()
        {
            if (writer != null)
                writer.Dispose();
            writer = null;
        }
    }
}
