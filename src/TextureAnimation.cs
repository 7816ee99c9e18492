/*
 * Plays a sprite-sheet animation by stepping the material's main texture offset through a grid of
 * uvAnimationTileX × uvAnimationTileY frames at framesPerSecond, driven by elapsed time so it
 * loops.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureAnimation : MonoBehaviour
{
    public int uvAnimationTileX;
    public int uvAnimationTileY;
    public float framesPerSecond;

    public TextureAnimation()
    {
        uvAnimationTileX = 24;
        uvAnimationTileY = 1;
        framesPerSecond = 10f;
    }

    public virtual void Update()
    {
        int index = (int)(Time.time * framesPerSecond);
        index %= uvAnimationTileX * uvAnimationTileY;
        Vector2 size = new Vector2(1f / uvAnimationTileX,1f / uvAnimationTileY);
        int xv = index % uvAnimationTileX;
        int yv = index / uvAnimationTileX;
        // The y axis is flipped so frame row 0 sits at the texture's top; with the defaults at 1.5
        // s, index 15 gives offset (15/24, 0).
        Vector2 offset = new Vector2(xv * size.x, 1 - size.y - yv * size.y);
        renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", size);
    }

    public virtual void Main()
    {

    }
}
