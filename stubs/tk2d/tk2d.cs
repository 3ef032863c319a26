// Stand-in for 2D Toolkit: sprite, camera and scrollable area that keep the values they are given
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public int spriteId;

    public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
}

public class tk2dCamera : MonoBehaviour
{
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float Value;
    public float ContentLength;
}
