/// <summary>
/// How a make-up palette entry is unlocked.
/// </summary>
public enum LockType
{
    Ad,
    Coins
}
