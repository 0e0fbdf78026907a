/*
 * A MonoBehaviour whose Start method is empty, so it does nothing.
 */
using cn.sharesdk.unity3d;

namespace cn.sharesdk.unity3d.sdkporter
{
    using UnityEngine;

    public class ManagePlatforms : MonoBehaviour
    {
        void Start()
        {

        }
    }
}
