/*
 * Appends timestamped blocks of lines to log.txt in the application's startup folder through one
 * lazily created shared instance. Each WriteBlock opens the file for appending, writes a
 * three-line header with the current time, then the given lines and a blank separator line, and
 * closes the file, so no handle stays open between calls.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;


namespace Registration.Utilities
{
	public class LogManager
	{
        #region Singleton

        private static LogManager current = null;
        public static LogManager Current
        {
            get 
            {
                if (current == null)
                {
                    current = new LogManager();
                }
                return current; 
            }
        }

        /// <summary>
        /// Private so that Current is the only way to obtain an instance.
        /// </summary>
        private LogManager()
        {}

        #endregion

        /// <summary>
        /// Method writes text to log file with header.
        /// </summary>
        /// <param name="text">Text to release writed in log file.</param>
        public void WriteBlock(string[] text)
        {
            StreamWriter writer = GetWriter();

            foreach (string line in GetHeader())
                writer.WriteLine(line);
            foreach (string line in text)
                writer.WriteLine(line);
            writer.WriteLine("");

            // Closing flushes the buffered lines to disk and releases the file for the next block.
            writer.Close();
        }

        private string[] GetHeader()
        {
            ArrayList arr = new ArrayList();
            arr.Add("-------------------------------------------------");
            arr.Add(DateTime.Now.ToString());
            arr.Add("-------------------------------------------------");
            return (string[])arr.ToArray(typeof(string));

        }
        private string GetFooter()
        {
            return "-------------------------------------------------";
        }

        /// <summary>
        /// Creates Writer.
        /// </summary>
        /// <returns>Returns StreamWriter which writes to log file in programm directory.</returns>
        private StreamWriter GetWriter()
        {
            // Passing true appends to an existing log.txt or creates it, so earlier blocks are
            // kept.
            return new StreamWriter(Application.StartupPath + "\\log.txt", true);
        }

    }
}
