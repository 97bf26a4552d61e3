/*
 * Static session logger. init sets the folder and whether lines are buffered; start stamps the
 * session time, names the file from it and enables logging; add prefixes each message with elapsed
 * time and buffers or appends it. entries exists only after init, so in-memory logging needs init
 * before add.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Collections.Generic;

namespace selbeZa.core
{
    public class Log
    {
        public static bool bActive = false;
        public static bool bInMemory = true;
        public static bool[] flags = new bool[] { true };
        public static List<string> entries = null; //entrate nel log
        public static string path = "";
        public static string filename = "";
        public static System.IO.StreamWriter sw = null;
        public static DateTime startSession;

        public static void init(string spath, bool InMemory)
        {
            entries = new List<string>();
            path = spath;
            bInMemory = InMemory;
        }

        public static void clear()
        {
            entries.Clear();
        }

        public static void start()
        {
            startSession = DateTime.Now;
            // path is prefixed without a separator, so it must end with one; the name is year,
            // month, day, '_', hour, minute, e.g. a start at 9:05 ends "_0905.log".
            filename = path + startSession.Year.ToString("00") +
                startSession.Month.ToString("00") +
                startSession.Day.ToString("00") + "_" +
                startSession.Hour.ToString("00") +
                startSession.Minute.ToString("00") + ".log";
            bActive = true;
            if (!bInMemory)
            {
                sw = new System.IO.StreamWriter(filename);
                sw.WriteLine("SYSTEM_LOG");
                sw.Close();
            }
        }

        public static void stop()
        {
            bActive = false;
        }

        public static void add(string msg)
        {
            if (bActive)
            {
                TimeSpan span = DateTime.Now - startSession;
                // Only the Hours component is used, so elapsed whole days are dropped from the
                // prefix.
                string smsg = span.Hours.ToString("00") +
                    ":" + span.Minutes.ToString("00") +
                    ":" + span.Seconds.ToString("00") + "\t" + msg;
                if (bInMemory) entries.Add(smsg);
                else
                    System.IO.File.AppendAllText(filename, smsg + "\n");
            }
        }

        public static void add(string msg, int flag)
        {
            // flag is a 1-based index into flags; with the default array only flag 1 is valid.
            if (bActive && flags[flag - 1]) add(msg);
        }

        public static void save()
        {
            // Overwrites the file with the buffer, and only in memory mode after start() has set a
            // file name.
            if (bInMemory && !filename.Equals("") && entries != null)
                System.IO.File.WriteAllLines(filename, entries.ToArray());
        }
    }
}
