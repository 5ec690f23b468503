/*
 * Starts the agent executable under mono as a separate process and waits until it answers a ping.
 * The tests then drive it through EngineController: ping and version checks, opening and reading a
 * file by offset, activation writes and reads, and shutdown. RunningAgent owns that process and,
 * when disposed, kills it if it is still running, so no agent is left behind when a using block
 * ends. The SqlServerName test needs no process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using SelsaRen.Activation;
using SelsaRen.Engine;
using SelsaRen.Engine.Communication;
using Xunit;

namespace SelsaRen.Tests
{
    /// <summary>The engine agent as its exe starts it, called through its client side in SelsaRen.Engine.Communication.</summary>
    public class EngineAgentTests
    {
        /// <summary>
        /// Wraps one agent process for the length of a using block. The constructor returns only
        /// after the wait below, so calls made inside the block reach a listener that is already
        /// up.
        /// </summary>
        private sealed class RunningAgent : IDisposable
        {
            public readonly Process Process;

            public RunningAgent()
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelsaRen.Engine.Agent.exe");
                // The path is quoted so that a base directory with spaces still reaches mono as
                // one argument.
                Process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false });
                var controller = new EngineController("(local)");
                // Polls up to 100 times, 200 ms apart, so about 20 seconds. The loop ends quietly
                // if no ping ever succeeds, and a failed start then shows up as a failed assertion
                // in the test itself.
                for (int i = 0; i < 100 && !controller.Ping(false); i++)
                    Thread.Sleep(200);
                // Under Mono, the net.tcp listener of an agent that has only just answered may leave the next
                // connection unread, and that call then waits out its 60 s timeout: give it a second to settle.
                Thread.Sleep(1000);
            }

            public void Dispose()
            {
                if (!Process.HasExited)
                    Process.Kill();
                // Waiting after Kill makes sure the process is gone before the next test starts
                // its own agent.
                Process.WaitForExit();
            }
        }

        [Fact]
        public void AnswersPingAndItsVersion()
        {
            using (new RunningAgent())
            {
                var controller = new EngineController("(local)");
                Assert.True(controller.Ping(true));
                // The local and service versions are equal here, so UpdateNeeded must report
                // false.
                Assert.Equal(controller.LocalVersion(), controller.ServiceVersion());
                Assert.False(controller.UpdateNeeded());
            }
        }

        [Fact]
        public void ServesTheBytesOfAFile()
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 });
            using (new RunningAgent())
            {
                // Uses the machine name rather than "(local)", so the file calls also go through
                // that form of the server name.
                var controller = new EngineController(Environment.MachineName);
                Assert.True(controller.OpenFile(1, 5, 2, path));
                // Reading from offset 3 with a count of 4 over the bytes 1..9 gives the bytes at
                // indexes 3 to 6, which are 4, 5, 6 and 7.
                Assert.True(controller.ReadFile(1, 5, 2, path, 3, 4, out byte[] buffer, out uint read));
                Assert.Equal(4u, read);
                Assert.Equal(new byte[] { 4, 5, 6, 7 }, buffer);
                // From offset 7 only two of the nine bytes are left, so the count of 100 is cut to
                // 2 and the buffer holds exactly 8 and 9, with no padding.
                Assert.True(controller.ReadFile(1, 5, 2, path, 7, 100, out buffer, out read));
                Assert.Equal(new byte[] { 8, 9 }, buffer);
            }
            File.Delete(path);
        }

        [Fact]
        public void ActivationIsReadAndAnyCodeIsRefused()
        {
            using (new RunningAgent())
            {
                var controller = new EngineController("(local)");
                Assert.False(controller.ActivationWrite(SelsaRenProducts.SelsaRenLog, "(local)", "AAAA-BBBB-CCCC-DDDD"));
                // ActivationRead returns a BinaryFormatter image of an ActivationInfo, and the
                // refused code above leaves it under evaluation.
                var info = (ActivationInfo)new BinaryFormatter().Deserialize(
                    new MemoryStream(controller.ActivationRead(SelsaRenProducts.SelsaRenLog, "(local)")));
                Assert.Equal(ActivationState.UnderEvaluation, info.State);

                // the log program's remote activation goes through the agent for a server that is not local
                var remote = new SqlServerName(Environment.MachineName, "SQL2", false, Environment.MachineName);
                var manager = EngineActivationManager.CreateLogActivationManager(remote);
                manager.WriteActivationInformation("AAAA-BBBB-CCCC-DDDD");
                Assert.Equal(ActivationState.UnderEvaluation, manager.State);
                Assert.False(manager.ActivationCodeIsValid);
            }
        }

        [Fact]
        public void ExitEngineEndsTheProcess()
        {
            using (var agent = new RunningAgent())
            {
                new EngineController("(local)").ExitEngine();
                // Waits up to 20 s for the agent to exit. Dispose then finds HasExited true and
                // skips Kill.
                Assert.True(agent.Process.WaitForExit(20000));
            }
        }

        [Fact]
        public void SqlServerNameSplitsMachineAndInstance()
        {
            // A backslash splits the machine from the instance, and the full name joins them again
            // unchanged.
            var named = new SqlServerName(@"dbhost\SALES", null);
            Assert.Equal("dbhost", named.MachineAddress);
            Assert.Equal("SALES", named.InstanceName);
            Assert.Equal(@"dbhost\SALES", named.FullServerName);

            // "(local)" and "." both resolve to this machine's name. "(local)" is kept as the
            // instance name.
            var local = new SqlServerName("(local)", null);
            Assert.Equal(Environment.MachineName, local.MachineAddress);
            Assert.Equal("(local)", local.InstanceName);
            Assert.True(local.IsLocalServer);
            Assert.Equal(Environment.MachineName, new SqlServerName(".", null).MachineAddress);
        }
    }
}
