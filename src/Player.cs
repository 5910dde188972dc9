/*
 * Plain data holder, not a component, for a car's speed and material.
 */
using UnityEngine;

/// <summary>
/// Class store car's basic property
/// </summary>
public class Player {
    public float Speed { get; set; }

    //Material of the player's car
    public Material PlayerMaterial { get; set; }
}
