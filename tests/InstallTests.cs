/*
 * Runs the installer assembly through Mono's installutil against a seeded machine PATH in Mono's
 * registry and checks the PATH it leaves. Install writes PATH, starts installutil in the test's
 * base directory, asserts exit code 0, then reads PATH back for each fact to compare.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace JXDSPRuntimeCustomAction.Tests
{
    public class InstallTests
    {
        private const string Key = @"SYSTEM\CurrentControlSet\Control\Session Manager\Environment";

        // Writes the machine PATH, installs the assembly through Mono's installutil, reads PATH back.
        private static string Install(string path)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                key.SetValue("PATH", path);
            }
            // installutil.exe is looked up in the directory holding the core library assembly.
            string installUtil = Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "installutil.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + installUtil + "\" JXDSPRuntimeCustomAction.dll");
            start.UseShellExecute = false;
            start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // With SystemRoot set, the installer's folders become C:\Windows\system32 and
            // C:\Windows\SysWOW64.
            start.EnvironmentVariables["SystemRoot"] = @"C:\Windows";
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Key))
            {
                return (string)key.GetValue("PATH");
            }
        }

        [Fact]
        public void InstallAppendsBothFolders()
        {
            Assert.Equal(@"C:\Tools;C:\Windows\system32\JXInstDSP;C:\Windows\SysWOW64\JXInstDSP", Install(@"C:\Tools"));
        }

        [Fact]
        public void InstallAppendsOnlyFoldersNotListed()
        {
            // Both folders are already listed, differing only in case and order, so PATH is
            // expected unchanged.
            string listed = @"c:\windows\SYSTEM32\jxinstdsp;C:\Tools;C:\WINDOWS\syswow64\JXINSTDSP";
            Assert.Equal(listed, Install(listed));
            // Only the missing SysWOW64 folder is expected to be appended.
            Assert.Equal(@"C:\Windows\system32\JXInstDSP;C:\Windows\SysWOW64\JXInstDSP", Install(@"C:\Windows\system32\JXInstDSP"));
        }
    }
}
