/*
 * Swaps the camera-switch button's two icons under the Canvas: each method shows one of Icon and
 * Icon2 and hides the other, looking both up by path on every call.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour
{
    public void SelfieCamera()
    {
        GameObject.Find("Canvas").transform.Find("AnimationHolder/BottomUI/ChangeCamera/Icon2").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.Find("AnimationHolder/BottomUI/ChangeCamera/Icon").gameObject.SetActive(false);
    }

    public void RearCamera()
    {
        GameObject.Find("Canvas").transform.Find("AnimationHolder/BottomUI/ChangeCamera/Icon2").gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.Find("AnimationHolder/BottomUI/ChangeCamera/Icon").gameObject.SetActive(true);
    }
}
