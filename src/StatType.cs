/*
 * Names the four player stats: health, energy, hunger and water.
 */
using UnityEngine;

public enum StatType {
    health,
    energy, 
    hunger, 
    water
}
