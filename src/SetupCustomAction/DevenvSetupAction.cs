/*
 * Runs as an installer custom action: after the base install, it reads the EnvironmentPath value
 * from the Visual Studio 8.0 setup key under HKLM, starts that program with /setup and waits for
 * it to exit, reporting a failure in a message box rather than failing the install.
 */
using System;
using System.Diagnostics;
using System.Configuration.Install;
using Microsoft.Win32;
using System.Windows.Forms;

namespace SetupCustomAction
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling discover and run this class.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class DevenvSetupAction : Installer
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        public DevenvSetupAction()
        {
            InitializeComponent();
        }

            public override void Install(
        System.Collections.IDictionary savedState)
                    {
                        // Base steps run first, before Visual Studio is launched.
                        base.Install(savedState);

                        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(
                            "SOFTWARE\\Microsoft\\VisualStudio\\8.0\\Setup\\VS"))
                        {
                            // A missing key, or a null or empty value, ends the install silently
                            // without launching anything.
                            if (key != null)
                            {
                                string devenvpath =
                                    Convert.ToString(key.GetValue("EnvironmentPath"));

                                if (!string.IsNullOrEmpty(devenvpath))
                                {
                                    try
                                    {
                                        // This blocks until the process exits, and the exit code
                                        // is not checked.
                                        Process.Start(devenvpath, "/setup").WaitForExit();
                                    }
                                    catch
                                    {
                                        // The exception is swallowed here, so the install still
                                        // succeeds.
                                        MessageBox.Show(
                                                "An error occured while registering the package with visual studio,\nyou must run devenv.exe /setup for the package to work properly",
                                                "Gaza Advanced Portable Bookmarks Setup");
                                    }
                                }
                            }
                        }
                    }
}
}
