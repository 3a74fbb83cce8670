using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one host per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh host for each test: no objects or scenes, its own PlayerPrefs file, a fixed random seed.
/// A script's exception fails the test, as it would show in Unity's console.
/// </summary>
public abstract class HostTest : IDisposable
{
    protected readonly string prefsFile = Path.GetTempFileName();

    protected HostTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        File.Delete(prefsFile);
        Host.printActions = false;
        Host.Reset();
        UnityEngine.Random.seed = 1;
    }

    public void Dispose()
    {
        Exception[] errors = Host.errors.ToArray();
        Host.Reset();
        File.Delete(prefsFile);
        Assert.Empty(errors);
    }
}
