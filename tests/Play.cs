using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, and drives it with the start's commands. A test fails when a
/// script printed an exception.
/// </summary>
public abstract class Play : IDisposable
{
    protected Play()
    {
        MobileAds.Fill = false;
        UnityPurchasing.Paid = false;
        Commands.Start();
    }

    public void Dispose()
    {
        Assert.Equal(0, EngineHost.Errors);
    }

    protected static MyGameManager Game { get { return MyGameManager.instance; } }

    protected static string Output { get { return EngineHost.Output.ToString(); } }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    // The object at a path from a root, active or not.
    protected static Transform At(string path)
    {
        var parts = path.Split('/', 2);
        var root = EngineHost.Roots.First(r => r.name == parts[0]).transform;
        return parts.Length == 1 ? root : root.Find(parts[1]);
    }

    protected static bool Shown(string path)
    {
        var found = At(path);
        return found != null && found.gameObject.activeInHierarchy;
    }

    protected static string TextAt(string path)
    {
        return At(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    protected static void Open(int level, int game)
    {
        Game.currentLevel = level;
        Game.currentGame = game;
        Do("scene GameScene");
    }

    protected static void Drag(params int[] nodes)
    {
        Do("press Node_" + nodes[0]);
        foreach (var node in nodes.Skip(1)) Do("enter Node_" + node);
        Do("release");
    }

    // The segments traced on a board, without the line that follows the pointer.
    protected static string[] Traced(string board = "Board")
    {
        return At(board).Cast<Transform>().Select(t => t.name)
            .Where(n => n.StartsWith("Edge_") && n.Split('_')[1] != n.Split('_')[2]).ToArray();
    }

    protected static bool Lit(int node, string board = "Board")
    {
        return At(board + "/Node_" + node).GetComponentInChildren<NodeAnimation>() != null;
    }
}
