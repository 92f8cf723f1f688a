/*
 * Each Cli gives one test its own temporary folder holding a state file and a registry folder,
 * then runs ICPSCMD.exe under mono against them. The constructor reads sample-state.xml, applies
 * the test's change, writes the result as state.xml and can also write a ProductMode value. Run
 * passes both paths to the child process through environment variables and returns its exit code
 * and both output streams. Value adds a success check on top of Run, and State rereads the file so
 * a test sees what the command saved. Dispose deletes the whole folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using UIUtils;

namespace ICPSCMD.Tests
{
    /// <summary>
    /// Runs ICPSCMD.exe as a user does, against a state file and a registry folder of the test's own.
    /// </summary>
    public sealed class Cli : IDisposable
    {
        /// <summary>
        /// A single serializer serves every instance, because the same type is read and written
        /// each time.
        /// </summary>
        static readonly XmlSerializer serializer = new XmlSerializer(typeof(StandInState));
        /// <summary>
        /// A Guid in "N" form is 32 hex digits, so each instance gets its own folder and tests that
        /// run in parallel never share state.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "icpscmd-" + Guid.NewGuid().ToString("N"));
        string StatePath => Path.Combine(dir, "state.xml");
        public string RegistryPath => Path.Combine(dir, "registry");

        /// <summary>
        /// The change edits the sample before it is saved, so each test differs from the sample
        /// only by its own edits. With a null productMode no registry value is written.
        /// </summary>
        public Cli(Action<StandInState> change = null, int? productMode = null)
        {
            Directory.CreateDirectory(dir);
            StandInState state;
            using (var stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-state.xml")))
                state = (StandInState)serializer.Deserialize(stream);
            change?.Invoke(state);
            using (var stream = File.Create(StatePath))
                serializer.Serialize(stream, state);
            // The value is written with the int type, and ToString gives its digits, so 1 becomes
            // "1".
            if (productMode != null) SetProductMode("int", productMode.ToString());
        }

        public void SetProductMode(string type, string value)
        {
            string key = Path.Combine(RegistryPath, "LocalMachine", "software", "intel", "connectivity");
            Directory.CreateDirectory(key);
            // The whole file is overwritten, so a later call replaces the earlier value.
            File.WriteAllText(Path.Combine(key, "values.xml"), $"<values><value name=\"ProductMode\" type=\"{type}\">{value}</value></values>");
        }

        public StandInState State
        {
            // The file is read again on each access, so a test always sees what the last command
            // wrote.
            get { using (var stream = File.OpenRead(StatePath)) return (StandInState)serializer.Deserialize(stream); }
        }

        public void RemoveState() => File.Delete(StatePath);

        public Outcome Run(string commandLine)
        {
            // The exe path is quoted, but commandLine is appended as it is, so the caller's
            // spacing decides how the arguments split.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ICPSCMD.exe") + "\" " + commandLine)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            info.EnvironmentVariables[StandInState.PathVariable] = StatePath;
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = RegistryPath;
            using (Process process = Process.Start(info))
            {
                // Stderr is read asynchronously while stdout is read to its end, so the child
                // cannot block on a full stderr pipe while the parent waits on stdout.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Carriage returns are removed from stdout so that expected texts can use "\n"
                // alone. Stderr is left as it is.
                return new Outcome { Code = process.ExitCode, Out = output.Replace("\r", ""), Err = error.Result };
            }
        }

        /// <summary>
        /// Runs a command that must succeed and gives its output without the heading.
        /// </summary>
        public string Value(string commandLine)
        {
            Outcome outcome = Run(commandLine);
            Xunit.Assert.True(outcome.Code == 0, outcome.Err);
            // Removes the heading and any trailing newlines, so "Result:\noff\n" becomes "off".
            return outcome.Out.Replace("Result:\n", "").TrimEnd('\n');
        }

        public void Dispose() => Directory.Delete(dir, true);
    }

    /// <summary>
    /// Code holds the exit code, Out holds stdout without carriage returns, and Err holds stderr.
    /// </summary>
    public class Outcome
    {
        public int Code;
        public string Out;
        public string Err;
    }
}
