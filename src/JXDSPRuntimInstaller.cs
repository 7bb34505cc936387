/*
 * Adds a "JXInstDSP" subfolder of the system directory to the machine-wide PATH when installation
 * commits. The handler wired to Committing builds one candidate from the System folder and, on
 * 64-bit Windows, a second from SystemX86. It keeps only the candidates PATH lacks and writes PATH
 * back only if one remains.
 */
using System;
using System.Linq;
using System.Configuration.Install;
using System.ComponentModel;

namespace JXDSPRuntimeCustomAction
{
    [RunInstaller(true)]
    public class JXDSPRuntimInstaller : Installer
    {
        /// <summary>
        /// Folder name appended to each system directory to form a candidate PATH entry.
        /// </summary>
        private const string SystemSubPath = "JXInstDSP";

        public JXDSPRuntimInstaller()
        {
            this.Committing += new InstallEventHandler(JXDSPRuntimeCommitting);
        }

        public void JXDSPRuntimeCommitting(object sender, InstallEventArgs e)
        {
            // A missing PATH becomes empty, so the written result then starts with ";".
            string envrionmentPath32 = Environment.GetEnvironmentVariable("PATH", EnvironmentVariableTarget.Machine) ?? string.Empty;
            string system32PathFor32OS = Environment.GetFolderPath(Environment.SpecialFolder.System);
            string system32PathFor64OS = string.Empty;
            
            //Append the 32cpu dsp dll path
            system32PathFor32OS += @"\" + JXDSPRuntimInstaller.SystemSubPath;
            // Case-insensitive substring test: any entry containing the candidate, even a longer
            // path, counts as present.
            if (envrionmentPath32.ToLower().Contains(system32PathFor32OS.ToLower()))
            {
                system32PathFor32OS = string.Empty;
            }
            else
            {
                system32PathFor32OS = ";" + system32PathFor32OS;
            }

            //Check the OS whether is 64 bit, if yes, append the 64 cpu dll path
            if (Environment.Is64BitOperatingSystem)
            {
                system32PathFor64OS = Environment.GetFolderPath(Environment.SpecialFolder.SystemX86);
                system32PathFor64OS += @"\" + JXDSPRuntimInstaller.SystemSubPath;
                if (envrionmentPath32.ToLower().Contains(system32PathFor64OS.ToLower()))
                {
                    system32PathFor64OS = string.Empty;
                }
                else
                {
                    system32PathFor64OS = ";" + system32PathFor64OS;
                }
            }

            // Skips the write when nothing is new, leaving PATH untouched.
            if (system32PathFor32OS.Equals(string.Empty) && system32PathFor64OS.Equals(string.Empty))
            {
                return;
            }


            // Candidates already carry their leading ";", so "A;B" becomes
            // "A;B;<System>\JXInstDSP;<SystemX86>\JXInstDSP".
            envrionmentPath32 = envrionmentPath32 + system32PathFor32OS + system32PathFor64OS;
            //Insert into PATH Environment Variables
            Environment.SetEnvironmentVariable("PATH", envrionmentPath32, EnvironmentVariableTarget.Machine);
        }
    }
}
