/// <summary>
/// The outfit being worn. The starting outfit (0) is none of them.
/// </summary>
public enum OutfitType
{
    Dress = 1,
    PantsAndShirt,
    SkirtAndShirt
}
