// Stand-in for the part of System.Management (WMI) that Tinterr uses, for systems where WMI is not
// to be had (Mono on Linux, whose System.Management throws NotImplementedException). It answers a
// "SELECT * FROM Win32_Process WHERE Key=value AND ..." query for real from the running processes
// in /proc: ParentProcessId is the parent's id, Name the file name of the program, and for a
// program run by the Mono runtime the file name of the assembly it runs. Only what Tinterr calls is
// here: the searcher taking the query, Get() and the collection's Count and Dispose.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            var wanted = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Match where = Regex.Match(query, @"\bWHERE\b(.*)$", RegexOptions.IgnoreCase);
            foreach (Match m in Regex.Matches(where.Groups[1].Value, "(\\w+)\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|(\\d+))"))
                wanted[m.Groups[1].Value] = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;

            int count = 0;
            if (Regex.IsMatch(query, @"\bFROM\s+Win32_Process\b", RegexOptions.IgnoreCase) && Directory.Exists("/proc"))
            {
                foreach (string dir in Directory.GetDirectories("/proc"))
                {
                    var process = ReadProcess(dir);
                    if (process == null)
                        continue;
                    bool match = true;
                    foreach (var condition in wanted)
                    {
                        string value;
                        if (!process.TryGetValue(condition.Key, out value) || !string.Equals(value, condition.Value, StringComparison.OrdinalIgnoreCase))
                            match = false;
                    }
                    if (match)
                        count++;
                }
            }
            return new ManagementObjectCollection(count);
        }

        // ProcessId, ParentProcessId and Name of one /proc entry, or null when it is not a process
        // or has ended meanwhile.
        private static Dictionary<string, string> ReadProcess(string dir)
        {
            string pid = Path.GetFileName(dir);
            int id;
            if (!int.TryParse(pid, out id))
                return null;
            try
            {
                // The command name in the stat line is in parentheses and may hold spaces, so the
                // fields are counted from the last ')': state, then the parent id.
                string stat = File.ReadAllText(Path.Combine(dir, "stat"));
                string[] fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
                string[] argv = File.ReadAllText(Path.Combine(dir, "cmdline")).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
                string name = argv.Length > 0 ? Path.GetFileName(argv[0]) : stat.Substring(stat.IndexOf('(') + 1, stat.LastIndexOf(')') - stat.IndexOf('(') - 1);
                if (name.StartsWith("mono", StringComparison.Ordinal))
                {
                    foreach (string arg in argv)
                    {
                        if (arg.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                        {
                            name = Path.GetFileName(arg);
                            break;
                        }
                    }
                }
                return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    { "ProcessId", pid },
                    { "ParentProcessId", fields[1] },
                    { "Name", name },
                };
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public class ManagementObjectCollection : IDisposable
    {
        public ManagementObjectCollection(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }

        // The count is read from /proc at once, so there is nothing to release.
        public void Dispose()
        {
        }
    }
}
