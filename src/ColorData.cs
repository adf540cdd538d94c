using UnityEngine;

/// <summary>
/// Level colours; the level list takes one centre colour for every five levels.
/// </summary>
public class ColorData : MonoBehaviour
{
    public Color[] CenterColor = new Color[]
    {
        new Color(0x1f / 255f, 0x8e / 255f, 0xc1 / 255f),
        new Color(0x2e / 255f, 0xb8 / 255f, 0x72 / 255f),
        new Color(0xf2 / 255f, 0xa6 / 255f, 0x2b / 255f),
        new Color(0xe0 / 255f, 0x4f / 255f, 0x5f / 255f),
    };
}
