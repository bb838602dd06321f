/// <summary>
/// Ad types. AndroidTool sends the number to the phone and gets it back in AdSuccessCallBack.
/// </summary>
public enum AndroidToolEnum
{
    None,
    VideoClick
}
