/*
 * Scrolls the renderer's main texture offset every frame at a fixed speed per axis, giving a
 * moving texture.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollUV : MonoBehaviour
{
    public float scrollSpeed_X = 0.5f;
    public float scrollSpeed_Y = 0.5f;
    
    public void Update()
    {
        var offset_Value_X = Time.time * this.scrollSpeed_X;
        var offset_Value_Y = Time.time * this.scrollSpeed_Y;
        // The offset grows with time and is never wrapped; for example, after 4 s at 0.5 it is 2.
        this.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset_Value_X, offset_Value_Y);
    }
}
