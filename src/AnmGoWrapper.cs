using FairyGUI;
using UnityEngine;

/// <summary>
/// Wraps an animated NPC prefab (one with an Animator) for display in a GGraph.
/// </summary>
public class AnmGoWrapper : GoWrapper
{
    public AnmGoWrapper(GameObject go) : base(go)
    {
    }
}
