// Stand-in for the Windows machine environment, compiled off Windows only: Mono keeps
// machine-wide variables only on Windows. In this namespace the installer's calls to
// Environment resolve here, and the machine variables live in Mono's registry, as on Windows.
using Microsoft.Win32;

namespace JXDSPRuntimeCustomAction
{
    internal static class Environment
    {
        private const string Key = @"SYSTEM\CurrentControlSet\Control\Session Manager\Environment";

        public enum SpecialFolder
        {
            System,
            SystemX86
        }

        public static bool Is64BitOperatingSystem
        {
            get { return System.Environment.Is64BitOperatingSystem; }
        }

        public static string GetFolderPath(SpecialFolder folder)
        {
            return System.Environment.GetEnvironmentVariable("SystemRoot")
                + (folder == SpecialFolder.System ? @"\system32" : @"\SysWOW64");
        }

        public static string GetEnvironmentVariable(string variable, System.EnvironmentVariableTarget target)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Key))
            {
                return key == null ? null : (string)key.GetValue(variable);
            }
        }

        public static void SetEnvironmentVariable(string variable, string value, System.EnvironmentVariableTarget target)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                key.SetValue(variable, value);
            }
        }
    }
}
