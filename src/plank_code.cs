using UnityEngine;

/// <summary>
/// The plank that 板 spawns: it fades away by itself and burns as a tree does (tree_code).
/// </summary>
public class plank_code : tree_code
{
}
