/*
 * Rebuilds the handheld's data folders from a SQL script before each test and gives the tests
 * shared helpers: device-style paths mapped to local ones, sqlite3 runs against files in the data
 * folder, an opened download database, settings writes and fixed record ids. Reset must run before
 * any setting is written, because it deletes the data folder that holds the settings file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PeldaLor.Tests
{
    /// <summary>
    /// Lays the handheld's folders anew for a test: \Backup\BLData with the sample download
    /// (stubs/LanveTra_Download.sql, as the README's command lays it) and an empty \Backup\BrataNia.
    /// </summary>
    public static class Device
    {
        /// <summary>
        /// Device-style path with a trailing backslash, so file names are appended straight on, as
        /// in Local(DataPath) + FileName.
        /// </summary>
        public const string DataPath = @"\Backup\BLData\";
        public const string UserPath = @"\Backup\BrataNia\";

        public static string Local(string DevicePath)
        {
            // Only the separators change: where the separator is '/', \Backup\BLData\ becomes
            // /Backup/BLData/, a path from the root.
            return DevicePath.Replace('\\', Path.DirectorySeparatorChar);
        }

        public static void Reset()
        {
            // A form that a failed test left open would take the next test's scans.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                Application.OpenForms[i].Close();
            foreach (string Folder in new[] { DataPath, UserPath })
            {
                if (Directory.Exists(Local(Folder)))
                    Directory.Delete(Local(Folder), true);
                Directory.CreateDirectory(Local(Folder));
            }
            Sql("LanveTra_Download.sdf", File.ReadAllText(Path.Combine(FindRepo(), "stubs", "LanveTra_Download.sql")));
        }

        /// <summary>
        /// Runs SQL on a database file in \Backup\BLData with the sqlite3 command.
        /// </summary>
        public static void Sql(string FileName, string Statements)
        {
            Process Sqlite = Process.Start(new ProcessStartInfo("sqlite3", Local(DataPath) + FileName)
            {
                RedirectStandardInput = true,
                UseShellExecute = false
            });
            // Closing stdin ends sqlite3's input so it exits. WaitForExit must come before
            // ExitCode is read, and a nonzero code fails the test.
            Sqlite.StandardInput.Write(Statements);
            Sqlite.StandardInput.Close();
            Sqlite.WaitForExit();
            Assert.Equal(0, Sqlite.ExitCode);
        }

        static string FindRepo()
        {
            string Dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up one folder at a time from the test binaries' folder until one holds
            // stubs/LanveTra_Download.sql.
            while (!File.Exists(Path.Combine(Dir, "stubs", "LanveTra_Download.sql")))
                Dir = Path.GetDirectoryName(Dir.TrimEnd(Path.DirectorySeparatorChar));
            return Dir;
        }

        public static LanveTraDownloadCEDB OpenDownload()
        {
            LanveTraDownloadCEDB Download = new LanveTraDownloadCEDB(DataPath, "LanveTra_Download.sdf", "barcode");
            Assert.True(Download.Open());
            return Download;
        }

        public static void Setting(string Key, object Value)
        {
            // Value.ToString() is what gets stored, so a bool is written as True or False and an
            // enum as its member name.
            new BLXMLIniFile(DataPath, "PeldaLor").SaveSetting("General", Key, Value.ToString());
        }

        public static readonly Guid Widget = new Guid("b0000000-0000-0000-0000-000000000001");
        public static readonly Guid Gadget = new Guid("b0000000-0000-0000-0000-000000000002");
        public static readonly Guid Gst = new Guid("a0000000-0000-0000-0000-000000000001");
        public static readonly Guid John = new Guid("f0000000-0000-0000-0000-000000000001");
        public static readonly Guid Mary = new Guid("d0000000-0000-0000-0000-000000000001");
    }
}
