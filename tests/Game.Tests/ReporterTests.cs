/*
 * Loads a scene holding Reporter and ReporterGUI, logs a message and a warning, and runs a frame;
 * the shown text must list both lines, tagged by log type and in logging order.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 32: the debug log viewer draws what was logged.</summary>
public class ReporterTests : HostTest
{
    [Fact]
    public void ReporterGUIShowsTheLoggedLines()
    {
        Reporter reporter = null;
        Host.AddScene("debug", () =>
        {
            GameObject viewer = new GameObject("Reporter");
            reporter = viewer.AddComponent<Reporter>();
            viewer.AddComponent<ReporterGUI>();
        });
        Host.LoadLevel("debug");
        Debug.Log("level started");
        Debug.LogWarning("slow frame");
        Host.Frame();
        Assert.Equal("[log] level started\n[warning] slow frame", reporter.shown);
    }
}
