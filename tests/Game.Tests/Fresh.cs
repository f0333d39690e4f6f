using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine with an empty save file and quiet logs, for each test.</summary>
static class Fresh
{
    public static void Engine()
    {
        EngineHost.Reset();
        EngineHost.PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json");
        EngineHost.Log = _ => { };
    }

    /// <summary>Billing as the Init scene sets it up: the charge points, then the SDK.</summary>
    public static void Sdk(SDKCallback callback, List<PayItem> chargePoints)
    {
        var go = new GameObject("U3DPayConfig");
        go.SetActive(false);
        go.AddComponent<U3DPayConfig>().GPPayItems = chargePoints;
        go.SetActive(true);
        JALDELIX.Init(callback);
    }

    /// <summary>Runs as on a device whose culture is <paramref name="name"/>, e.g. de-DE with its comma decimals.</summary>
    public static void Culture(string name, Action run)
    {
        CultureInfo old = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo(name);
        try { run(); }
        finally { CultureInfo.CurrentCulture = old; }
    }

    /// <summary>The game as the Player starts it: scenes and prefabs registered, Init loaded, home screen up.</summary>
    public static void Game(bool useHP = false)
    {
        Engine();
        Player.Start(useHP);
    }
}
