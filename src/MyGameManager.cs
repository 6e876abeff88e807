using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Serializable so Unity's JsonUtility and the inspector can fill its fields.
/// </summary>
[System.Serializable]
public class LevelData
{
    public int Level;
    public string Name;
    public int TotalGame;
    public int LockStart;
}

/// <summary>
/// Colour set for nodes, traced edges, reference edges and animation.
/// </summary>
public class Theme {
    public Color NodeColor;
    public Color EdgeActiveColor;
    public Color EdgeBgColor;               // Color for edge which represents reference graph
    public Color AnimColor;
    public Theme(Color NodeColor, Color EdgeActiveColor, Color EdgeBgColor, Color AnimColor) {
        this.NodeColor = NodeColor;
        this.EdgeActiveColor = EdgeActiveColor;
        this.EdgeBgColor = EdgeBgColor;
        this.AnimColor = AnimColor;
    }
}
