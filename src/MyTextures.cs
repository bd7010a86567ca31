/*
 * Named values for a play texture and three share textures.
 */
using UnityEngine;

public enum MyTextures {
    play,
    t_share,
    f_share,
    b_share,
}
