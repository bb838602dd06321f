/// <summary>
/// Dress up sets Dress, PantsAndShirt and SkirtAndShirt; the salon reads the same two outfits as
/// Shirt_And_Pants and Shirt_And_Skirt. The starting outfit (0) is none of them.
/// </summary>
public enum OutfitType
{
    Dress = 1,
    PantsAndShirt,
    SkirtAndShirt,
    Shirt_And_Pants = PantsAndShirt,
    Shirt_And_Skirt = SkirtAndShirt
}
