using System;
using UnityEngine;

/// <summary>
/// The debug console: each line typed into it is raised as a GM command (Mmo.Shell listens).
/// </summary>
public class DebugLogView : MonoBehaviour
{
    public static event Action<string> GmCommandReceived;

    /// <summary>
    /// Sends one typed line; blank lines are ignored.
    /// </summary>
    public static void Submit(string line)
    {
        if (!string.IsNullOrWhiteSpace(line) && GmCommandReceived != null)
        {
            GmCommandReceived(line.Trim());
        }
    }
}
