/*
 * Checks that the setup action runs devenv /setup when the VS registry key names an environment
 * path, and nothing otherwise, by reading the log file named in DEVENV_LOG.
 */
using System;
using System.Collections;
using System.IO;
using Microsoft.Win32;
using SetupCustomAction;
using Xunit;

public class DevenvSetupActionTests
{
    const string VsKey = "SOFTWARE\\Microsoft\\VisualStudio\\8.0\\Setup\\VS";
    readonly string log = Path.GetTempFileName();

    public DevenvSetupActionTests()
    {
        Environment.SetEnvironmentVariable("DEVENV_LOG", log);
        // xUnit builds a new instance per test, so each test starts with an empty log and no key;
        // false tolerates a missing key.
        Registry.LocalMachine.DeleteSubKeyTree(VsKey, false);
    }

    [Fact]
    public void InstallRunsDevenvSetup()
    {
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(VsKey))
            key.SetValue("EnvironmentPath", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/devenv")));
        new DevenvSetupAction().Install(new Hashtable());
        Assert.Equal("devenv /setup\n", File.ReadAllText(log));
    }

    [Fact]
    public void InstallWithoutKeyStartsNothing()
    {
        new DevenvSetupAction().Install(new Hashtable());
        Assert.Empty(File.ReadAllText(log));
    }
}
