/*
 * Three independent helpers with no shared state: finding the parent process, opening a file's
 * properties, and building a machine code. The first two try the Windows route first, through
 * native calls into ntdll and shell32. Where that route is not available they use what a Unix-like
 * system offers instead: the /proc file system, or a plain message box built from FileInfo. The
 * machine code is an MD5 of a few system facts, formatted as four groups of eight hex digits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace ParentProcess
{
    public static class ParentProcessUtilities
    {
        /// <summary>
        /// The process that started this one: from the process table on Windows, from /proc
        /// elsewhere.
        /// </summary>
        public static Process GetParentProcess()
        {
            int pid = Process.GetCurrentProcess().Id;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                ProcessBasicInformation pbi = new ProcessBasicInformation();
                int returnLength;
                // Information class 0 asks for the basic information block, whose last field is
                // the parent's id.
                NtQueryInformationProcess(Process.GetCurrentProcess().Handle, 0, ref pbi, Marshal.SizeOf(pbi), out returnLength);
                // GetProcessById throws ArgumentException if the parent has already exited.
                return Process.GetProcessById(pbi.InheritedFromUniqueProcessId.ToInt32());
            }
            // /proc/<pid>/stat: "pid (name) state ppid ..."; the name may hold spaces.
            string stat = File.ReadAllText(string.Format("/proc/{0}/stat", pid));
            // Cutting after the last ')' keeps a name with spaces or parentheses from shifting the
            // fields: for "123 (my app) S 45 ..." the rest is "S 45 ...", so fields[1] is the
            // parent id 45.
            string[] fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
            return Process.GetProcessById(int.Parse(fields[1]));
        }

        /// <summary>
        /// Must match the native layout of six pointer-sized fields in this order; only
        /// InheritedFromUniqueProcessId is read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct ProcessBasicInformation
        {
            public IntPtr Reserved1;
            public IntPtr PebBaseAddress;
            public IntPtr Reserved2_0;
            public IntPtr Reserved2_1;
            public IntPtr UniqueProcessId;
            public IntPtr InheritedFromUniqueProcessId;
        }

        [DllImport("ntdll.dll")]
        private static extern int NtQueryInformationProcess(IntPtr processHandle, int processInformationClass, ref ProcessBasicInformation processInformation, int processInformationLength, out int returnLength);
    }
}

namespace RalroVo
{
    public static class ShellRelated
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHELLEXECUTEINFO
        {
            public int cbSize;
            public uint fMask;
            public IntPtr hwnd;
            public string lpVerb;
            public string lpFile;
            public string lpParameters;
            public string lpDirectory;
            public int nShow;
            public IntPtr hInstApp;
            public IntPtr lpIDList;
            public string lpClass;
            public IntPtr hkeyClass;
            public uint dwHotKey;
            public IntPtr hIcon;
            public IntPtr hProcess;
        }

        private const uint SEE_MASK_INVOKEIDLIST = 12;

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

        /// <summary>
        /// The shell's properties dialog of the file; where there is no Windows shell, a message
        /// with the file's size and dates.
        /// </summary>
        public static void ShowFileProperties(string filename)
        {
            try
            {
                SHELLEXECUTEINFO info = new SHELLEXECUTEINFO();
                // The shell checks cbSize against the struct's size, so it must be set before the
                // call.
                info.cbSize = Marshal.SizeOf(info);
                info.lpVerb = "properties";
                info.lpFile = filename;
                // 5 is SW_SHOW.
                info.nShow = 5;
                info.fMask = SEE_MASK_INVOKEIDLIST;
                ShellExecuteEx(ref info);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // Only a missing shell32 or a missing entry point leads here, as on Mono outside
                // Windows; other exceptions still propagate.
                FileInfo fi = new FileInfo(filename);
                MessageBox.Show(string.Format("{0}\n\nSize: {1}\nCreated: {2}\nModified: {3}", fi.FullName, ApplicationObject.FileSizeToString(fi.Length), fi.CreationTime, fi.LastWriteTime),
                    "Properties", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }

    public static class FingerPrint
    {
        /// <summary>
        /// A code that identifies this machine: a hash of its name, processors, system and, where
        /// there is one, its machine id.
        /// </summary>
        public static string Value()
        {
            // Without /etc/machine-id, as on Windows, this part is empty and the other three facts
            // alone decide the code.
            string machineId = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
            string source = string.Join("|", Environment.MachineName, Environment.ProcessorCount, Environment.OSVersion.VersionString, machineId);
            using (MD5 md5 = MD5.Create())
            {
                string hex = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(source))).Replace("-", "");
                // The 16-byte hash gives 32 upper-case hex digits, split into four groups of eight
                // joined by '-'. A new machine name, processor count or OS version string gives a
                // new code.
                return string.Join("-", hex.Substring(0, 8), hex.Substring(8, 8), hex.Substring(16, 8), hex.Substring(24, 8));
            }
        }
    }
}
