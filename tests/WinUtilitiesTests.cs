/*
 * Runs each WinUtilities step and compares the returned text, or a log file, with the exact
 * command lines expected to be printed.
 */
using System;
using System.IO;
using Installer.InstallTools;
using Xunit;

namespace Installer.Tests
{
    /// <summary>
    /// Checks the commands that the stand-in tools print.
    /// </summary>
    public class WinUtilitiesTests
    {
        private readonly WinUtilities tools = new WinUtilities();

        /// <summary>
        /// Points WINDOWS_TOOL_LOG at a fresh temp file, which started processes inherit through
        /// the environment, runs the step, and returns what was written there; used for steps whose
        /// method returns no text or only a bool.
        /// </summary>
        private static String Logged(Action step)
        {
            String log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("WINDOWS_TOOL_LOG", log);
            step();
            return File.ReadAllText(log);
        }

        [Fact]
        public void CreatesAnAdministrator() => Assert.Equal("net user u pw /add\nnet localgroup Administrators u /add\n",
            Logged(() => Assert.True(tools.CreateWindowsUser("u", "pw", true))));

        [Fact]
        public void GrantsFolderRights() => Assert.Equal("icacls /a b /grant u:(OI)(CI)W\n", tools.SetWritePermissions("u", "/a b"));

        [Fact]
        public void SetsTheApplicationPool() =>
            Assert.Equal("appcmd add apppool /name:w\nappcmd set app Default Web Site/w /applicationPool:w\n", tools.SetApplicationPool("w"));

        [Fact]
        public void RegistersAService() =>
            Assert.Equal("sc create s start= auto binPath= \"/a b\" -q\nsc description s S d\n", tools.RegisterService("s", "/a b", "-q", "S d"));

        [Fact]
        public void CreatesAnEventSource() =>
            Assert.Equal("eventcreate /T INFORMATION /ID 1 /D Installed /SO A b\n", Logged(() => tools.CreateEventSource("A b")));

        [Fact]
        public void AddsAUserRight() => Assert.Equal("ntrights -u u +r p\n", tools.AddLSAPrivileges("u", "p"));

        [Fact]
        public void RunsAProgram()
        {
            // Expects stdout before stderr, matching the order in which Run joins them.
            Assert.Equal("out\nerr\n", tools.RunExecutable("sh", "-c \"echo err >&2; echo out\""));
            // An unstartable program returns the exception message, which is not empty.
            Assert.NotEmpty(tools.RunExecutable("no-such-tool", ""));
        }

        [Fact]
        public void RemovesAShortcut()
        {
            String shortcut = Path.GetTempFileName();
            tools.RemoveWindowsShortcut(shortcut);
            // The second call on an already deleted file must not throw.
            tools.RemoveWindowsShortcut(shortcut);
            Assert.False(File.Exists(shortcut));
        }
    }
}
