using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests that use port 1368 run one after another.
    /// </summary>
    [CollectionDefinition("port 1368", DisableParallelization = true)]
    public class Port1368
    {
    }

    /// <summary>
    /// A built program run as a user runs it (dotnet NAME.dll), with its output gathered; ended by
    /// its process id when disposed.
    /// </summary>
    public sealed class RunningProgram : IDisposable
    {
        private readonly Process process;
        private readonly StringBuilder output = new StringBuilder();

        public RunningProgram(string name)
        {
            var info = new ProcessStartInfo("dotnet", name + ".dll")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            process = Process.Start(info);
            process.OutputDataReceived += (sender, e) =>
            {
                if (e.Data != null)
                    lock (output) output.Append(e.Data).Append('\n');
            };
            process.BeginOutputReadLine();
        }

        public StreamWriter Input => process.StandardInput;

        public string Output
        {
            get { lock (output) return output.ToString(); }
        }

        /// <summary>
        /// Waits until the output holds count matches of pattern, and returns them.
        /// </summary>
        public MatchCollection WaitFor(string pattern, int count = 1)
        {
            DateTime deadline = DateTime.UtcNow.AddSeconds(20);
            while (true)
            {
                MatchCollection matches = Regex.Matches(Output, pattern, RegexOptions.Multiline);
                if (matches.Count >= count)
                    return matches;
                Assert.True(DateTime.UtcNow < deadline, "no '" + pattern + "' in:\n" + Output);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits for the program to end by itself and returns all it printed.
        /// </summary>
        public string WaitForExit()
        {
            Assert.True(process.WaitForExit(20000), "still running; printed:\n" + Output);
            process.WaitForExit();
            return Output;
        }

        public void Dispose()
        {
            try
            {
                Process.GetProcessById(process.Id).Kill(true);
            }
            catch (ArgumentException)
            {
                // Already ended.
            }
            process.WaitForExit();
            process.Dispose();
        }
    }
}
