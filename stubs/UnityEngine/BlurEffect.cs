// Plain stand-in for the blur image effect of Unity's standard assets: on the main camera, switched
// on and off; nothing is drawn.
public class BlurEffect : UnityEngine.MonoBehaviour
{
}
