// BLSoft replacement: a small working stand-in for the BLSoft library, which no package registry
// serves. It holds only the members that the program calls: the program's data folder, INI
// settings, the error log, and the maker's contact and support pages (which can't be had here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BLSoft
{
    public static class Utilities
    {
        /// <summary>
        /// This program's machine-wide data folder, by company and product, created when missing.
        /// </summary>
        public static string BaseCommonAppPath()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Application.CompanyName, Application.ProductName);
            Directory.CreateDirectory(path);
            return path;
        }

        public static void StartProcessContactUs()
        {
            OpenPage("contact");
        }

        public static void StartProcessSupport()
        {
            OpenPage("support");
        }

        // The maker's pages can't be reached from here: the request is logged and said instead.
        private static void OpenPage(string page)
        {
            string message = string.Format("The {0} page can't be opened here; the request was logged.", page);
            ErrorLog.Log(message);
            MessageBox.Show(message, Application.ProductName);
        }
    }

    /// <summary>
    /// An INI file of [Section] headers and Key=Value lines, read and written in managed code.
    /// </summary>
    public class IniFile
    {
        private readonly string m_path;

        public IniFile(string path)
        {
            m_path = path;
        }

        public string ReadValueSaveIfMissing(string section, string key, string defaultValue)
        {
            List<string> lines = ReadLines();
            int end;
            int index = Locate(lines, section, key, out end);
            if (index < 0)
            {
                WriteValue(section, key, defaultValue);
                return defaultValue;
            }

            return lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        public int ReadValueSaveIfMissing(string section, string key, int defaultValue)
        {
            int value;
            return int.TryParse(ReadValueSaveIfMissing(section, key, defaultValue.ToString()), out value) ? value : defaultValue;
        }

        public void WriteValue(string section, string key, int value)
        {
            WriteValue(section, key, value.ToString());
        }

        public void WriteValue(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int end;
            int index = Locate(lines, section, key, out end);
            string line = key + "=" + value;
            if (index >= 0)
            {
                lines[index] = line;
            }
            else if (end >= 0)
            {
                lines.Insert(end, line);
            }
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(line);
            }

            File.WriteAllLines(m_path, lines.ToArray());
        }

        private List<string> ReadLines()
        {
            return File.Exists(m_path) ? new List<string>(File.ReadAllLines(m_path)) : new List<string>();
        }

        /// <summary>
        /// Returns the line of the key in the section, or -1. end is the line after the section's
        /// last entry, or -1 when the section is missing.
        /// </summary>
        private static int Locate(List<string> lines, string section, string key, out int end)
        {
            end = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (end >= 0)
                        return -1;
                    if (string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                        end = i + 1;
                }
                else if (end >= 0 && line.Length > 0)
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return i;
                    end = i + 1;
                }
            }

            return -1;
        }
    }

    public enum ErrorLogType
    {
        Information,
        Exception
    }

    /// <summary>
    /// Appends time-stamped lines to the current log file in the program's data folder.
    /// </summary>
    public static class ErrorLog
    {
        private static string CurrentLogPath
        {
            get { return Path.Combine(Utilities.BaseCommonAppPath(), "ErrorLog.txt"); }
        }

        public static void Log(string message)
        {
            Log(ErrorLogType.Information, message);
        }

        public static void Log(ErrorLogType type, string message)
        {
            File.AppendAllText(CurrentLogPath, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}{3}", DateTime.Now, type, message, Environment.NewLine));
        }

        public static void ShowCurrentLog()
        {
            string path = CurrentLogPath;
            string text = File.Exists(path) ? File.ReadAllText(path) : string.Empty;
            MessageBox.Show(text.Length > 0 ? text : "The current log is empty.", "Current Log");
        }

        public static void ClearCurrentLog()
        {
            File.WriteAllText(CurrentLogPath, string.Empty);
        }
    }
}
