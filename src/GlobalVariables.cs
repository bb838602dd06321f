using UnityEngine;

/// <summary>
/// What one scene hands on to the next.
/// </summary>
public class GlobalVariables
{
    public static Outfit currentOutfit = new Outfit();
    public static int itemsUsed;
    public static Sprite shootingLocation;
    public static Texture girlTex;
    public static Texture2D eyesTexture;
}
