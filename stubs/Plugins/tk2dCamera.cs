// Stand-in for 2D Toolkit's camera: only its zoom factor, which the game sets.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public float ZoomFactor = 1f;
}
