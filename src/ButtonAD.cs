/*
 * Resets the saved isAdVideo flag to 0 on start and sets it to 10 once a video ad requested by
 * AdClick reports success.
 */
using UnityEngine;

public class ButtonAD : MonoBehaviour
{

    private void Start()
    {
        PlayerPrefs.SetInt("isAdVideo", 0);
    }
    /// <summary>
    /// 按钮广告观看事件，可用于刷新自动移动功能的广告
    /// </summary>
    public void AdClick()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.None, () =>
        {
            PlayerPrefs.SetInt("isAdVideo", 10);
        });
    }
}
