/*
 * Starts a built console program under script so that it sees a terminal, and collects everything
 * it prints into one shared buffer on a reader thread. Tests use it to type keys, wait for text
 * and wait for the program to exit. Repo finds the solution root and the build configuration, and
 * hands out fresh temporary folders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ConsoleTests
{
    /// <summary>
    /// Runs one of the built console programs in a pseudo-terminal (through `script`), in a
    /// folder of its own, with the simulated unit's inputs set, and lets a test type at it.
    /// </summary>
    sealed class Pty : IDisposable
    {
        readonly Process process;
        /// <summary>
        /// The reader thread fills this and callers read it, and every access locks it.
        /// </summary>
        readonly StringBuilder output = new StringBuilder();
        public readonly string Folder;

        public Pty(string program, string folder = null, params string[] env)
        {
            Folder = folder ?? Repo.TempFolder();
            // A built program lives under its own folder's bin, configuration and net10.0 folders,
            // named after that folder.
            string exe = Path.Combine(Repo.Root, program, "bin", Repo.Configuration, "net10.0", Path.GetFileName(program));
            if (!File.Exists(exe)) throw new FileNotFoundException("build the solution first", exe);
            // script -q -f -e -c runs the program on a pseudo-terminal, flushing output as it
            // comes and passing on the child's exit status; the typescript goes to /dev/null.
            var info = new ProcessStartInfo("script", $"-qfec \"'{exe}'\" /dev/null")
            {
                WorkingDirectory = Folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            // Inherited HSDAQ_ variables are dropped so that only the pairs given here set the
            // unit's inputs; the keys are copied first because the collection changes inside the
            // loop.
            foreach (string key in new List<string>(info.Environment.Keys))
                if (key.StartsWith("HSDAQ_")) info.Environment.Remove(key);
            info.Environment["TERM"] = "xterm";
            // env holds name and value pairs; an odd last name has no value and is skipped.
            for (int i = 0; i + 1 < env.Length; i += 2) info.Environment[env[i]] = env[i + 1];
            process = Process.Start(info);
            // The reader drains the pipe continuously so the program never blocks on a full
            // buffer, and as a background thread it cannot keep the test host alive.
            var reader = new Thread(() =>
            {
                var buffer = new char[4096];
                int n;
                while ((n = process.StandardOutput.Read(buffer, 0, buffer.Length)) > 0)
                    lock (output) output.Append(buffer, 0, n);
            }) { IsBackground = true };
            reader.Start();
        }

        /// <summary>Starts a program and answers its IP prompt with the simulated unit's address.</summary>
        public static Pty Connect(string program, params string[] env)
        {
            var pty = new Pty(program, null, env);
            pty.WaitFor("Please Enter IP!!");
            pty.Send("127.0.0.1\n");
            return pty;
        }

        /// <summary>The printed rows of `width` comma-separated values (optionally after "[n],").</summary>
        public static double[][] Rows(string text, int width) =>
            Regex.Matches(text.Replace("\r", "\n"), @"^(\[\d+\],)?(-?\d+\.\d{4},){" + (width - 1) + @"}-?\d+\.\d{4}$", RegexOptions.Multiline).Cast<Match>()
                .Select(m => Regex.Replace(m.Value, @"^\[\d+\],", "").Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray())
                .ToArray();

        public string Output
        {
            get { lock (output) return output.ToString(); }
        }

        public void Send(string keys)
        {
            process.StandardInput.Write(keys);
            // Flushing sends the keys at once, since the program may be waiting for them.
            process.StandardInput.Flush();
        }

        /// <summary>Waits until the output holds text (after skipping the first `after` characters).</summary>
        public string WaitFor(string text, int seconds = 30, int after = 0)
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds)
            {
                string all = Output;
                // after is clamped to the output's length; the whole output is returned, so a
                // caller can pass its length as the next after.
                if (all.IndexOf(text, Math.Min(after, all.Length), StringComparison.Ordinal) >= 0) return all;
                Thread.Sleep(50);
            }
            throw new TimeoutException($"no \"{text}\" in:\n{Output}");
        }

        /// <summary>Waits for the program to end.</summary>
        public string WaitExit(int seconds = 30)
        {
            if (!process.WaitForExit(seconds * 1000)) throw new TimeoutException("still running:\n" + Output);
            process.WaitForExit();
            return Output;
        }

        public void Dispose()
        {
            // Kill(true) ends script together with the program it started;
            // InvalidOperationException is ignored when the process is already gone.
            try { if (!process.HasExited) process.Kill(true); } catch (InvalidOperationException) { }
            process.Dispose();
        }
    }

    static class Repo
    {
        public static readonly string Root = FindRoot();
        /// <summary>
        /// Tests run from a Release build start the programs' Release builds, and otherwise their
        /// Debug builds.
        /// </summary>
        public static readonly string Configuration =
            AppContext.BaseDirectory.Contains("/bin/Release/") ? "Release" : "Debug";

        static string FindRoot()
        {
            // Walks up from the test binaries to the folder holding HSDAQ.slnx.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "HSDAQ.slnx"))) dir = dir.Parent;
            return dir.FullName;
        }

        public static string TempFolder()
        {
            // Each call makes a new GUID-named folder, so runs never see each other's files.
            string path = Path.Combine(Path.GetTempPath(), "hsdaq-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
