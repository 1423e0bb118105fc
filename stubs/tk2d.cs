// Stand-in for 2D Toolkit's camera and sprite: they only hold the values that src/ sets.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public float ZoomFactor = 1;
}

public class tk2dSprite : MonoBehaviour
{
    public Color32 color;
}
