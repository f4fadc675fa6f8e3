/*
 * Builds command lines for Windows administration tools, starts each through the Run helper and
 * returns the text the tool printed, concatenating two runs where a step needs two commands.
 * CreateWindowsUser reports exit codes instead, and appcmd calls go through RunExecutableOn64bitOS
 * so that a 32-bit process reaches the 64-bit tool.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Installer.InstallTools
{
    /// <summary>
    /// Runs each setup step through the Windows tool for it and returns what the tool printed.
    /// </summary>
    public class WinUtilities : I_WinUtilities
    {
        public bool CreateWindowsUser(String userName, String userPassword, Boolean adminprivs)
        {
            Run("net", $"user {userName} \"{userPassword}\" /add", out Boolean added);
            // Group membership is attempted only after the account was created; with adminprivs
            // false the result of the net user step is returned.
            if (added && adminprivs)
            {
                Run("net", $"localgroup Administrators {userName} /add", out added);
            }
            return added;
        }

        public String SetVirtualRootVersion(String rootName) => AppCmd($"set apppool {rootName} /managedRuntimeVersion:v4.0");

        /// <summary>
        /// (OI)(CI) makes the grant inherit to files and subfolders; W is write access.
        /// </summary>
        public String SetWritePermissions(String userName, String folderName) => Grant(folderName, $"{userName}:(OI)(CI)W");

        public String assignFullFolderControl(String userName, String folderName) => Grant(folderName, $"{userName}:(OI)(CI)F");

        public String GiveUsersReadWrite(String folderName) => Grant(folderName, "Users:(OI)(CI)M");

        public String RunExecutable(String cmd, String args) => Run(cmd, args, out _);

        public String RunExecutableOn64bitOS(String cmd, String args)
        {
            if (Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess)
            {
                // On 64-bit Windows, a 32-bit process's file access to the system directory is
                // redirected to 32-bit copies; the Sysnative alias reaches the 64-bit ones.
                cmd = cmd.Replace(Environment.SystemDirectory, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Sysnative"), StringComparison.OrdinalIgnoreCase);
            }
            return RunExecutable(cmd, args);
        }

        /// <summary>
        /// Escaped quotes keep a service path with spaces as one token inside binPath.
        /// </summary>
        public String RegisterService(String serviceName, String servicePath, String serviceParams, String serviceDesc) =>
            RunExecutable("sc", $"create {serviceName} start= auto binPath= \"\\\"{servicePath}\\\" {serviceParams}\"")
            + RunExecutable("sc", $"description {serviceName} \"{serviceDesc}\"");

        public String SetApplicationPool(String sIONWeb) =>
            AppCmd($"add apppool /name:{sIONWeb}")
            + AppCmd($"set app \"Default Web Site/{sIONWeb}\" /applicationPool:{sIONWeb}");

        public String SetExecutePermissions(String sIONWeb) => AppCmd($"set config \"Default Web Site/{sIONWeb}\" /section:handlers /accessPolicy:Read,Script,Execute");

        /// <summary>
        /// /inheritance:r removes inherited entries and /grant:r replaces any explicit rights
        /// Administrators already had with full control.
        /// </summary>
        public String SetAdminOnly(String name) => RunExecutable("icacls", $"\"{name}\" /inheritance:r /grant:r Administrators:F");

        public void CreateEventSource(String sourceName) => RunExecutable("eventcreate", $"/T INFORMATION /ID 1 /D Installed /SO \"{sourceName}\"");

        public String AddLSAPrivileges(String userName, String privilege) => RunExecutable("ntrights", $"-u {userName} +r {privilege}");

        /// <summary>
        /// File.Delete does not throw for an absent file.
        /// </summary>
        public void RemoveWindowsShortcut(String shortcutLocation) => File.Delete(shortcutLocation);

        private String Grant(String folderName, String rights) => RunExecutable("icacls", $"\"{folderName}\" /grant {rights}");

        private String AppCmd(String args) => RunExecutableOn64bitOS(Path.Combine(Environment.SystemDirectory, "inetsrv", "appcmd"), args);

        private static String Run(String cmd, String args, out Boolean succeeded)
        {
            succeeded = false;
            try
            {
                using Process process = Process.Start(new ProcessStartInfo(cmd, args) { RedirectStandardOutput = true, RedirectStandardError = true });
                // Standard error drains in the background while standard output is read, so
                // neither pipe fills up and blocks the child.
                var error = process.StandardError.ReadToEndAsync();
                // Output is all of stdout followed by all of stderr, not interleaved.
                String output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                succeeded = process.ExitCode == 0;
                return output;
            }
            catch (Exception e)
            {
                // A tool that fails to start yields the exception message, with succeeded left
                // false.
                return e.Message;
            }
        }
    }
}
