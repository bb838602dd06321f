/*
 * The clothes picked for each slot, plus which outfit kind is worn.
 */
using System;

[Serializable]
public class Outfit
{
    public DressUpItem dress;
    public DressUpItem pants;
    public DressUpItem skirt;
    public DressUpItem shirt;
    public DressUpItem shoes;
    public OutfitType type;
}
