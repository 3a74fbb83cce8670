// Stand-in for the log viewer (Reporter) that ReporterGUI draws through, an outside package that is not here.
// Not that package's code: it keeps each line logged through Debug and, in OnGUIDraw, shows them as the
// text it would draw.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    readonly List<string> logs = new List<string>();
    /// <summary>What the last OnGUIDraw drew.</summary>
    public string shown = "";

    void Awake()
    {
        Debug.logged += logs.Add;
    }

    void OnDestroy()
    {
        Debug.logged -= logs.Add;
    }

    public void OnGUIDraw()
    {
        shown = string.Join("\n", logs);
    }
}
