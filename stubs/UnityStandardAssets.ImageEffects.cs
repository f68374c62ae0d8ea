/*
 * Stand-in for the Standard Assets image effect BlurOptimized (namespace
 * UnityStandardAssets.ImageEffects): a camera component that can be switched on and off; nothing
 * is rendered.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
        public float blurSize = 3;
    }
}
