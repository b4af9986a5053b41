using UnityEngine;

/// <summary>
/// An ore the player crushes; it unlocks once requiredTons tons have been crushed.
/// </summary>
public class Ore : ScriptableObject
{
    public int requiredTons;
}
