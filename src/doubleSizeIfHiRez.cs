/*
 * On screens wider than 500 pixels, Main doubles the position and size of this object's GUITexture
 * pixel inset.
 */
using UnityEngine;

using System;

[Serializable]
public class DoubleSizeIfHiRez : UnityEngine.MonoBehaviour
{
    public DoubleSizeIfHiRez()
    {
    }

    public virtual void Main()
    {
        if (UnityEngine.Screen.width > 500 && guiTexture != null)
        {
            // Rect is a struct and pixelInset returns a copy, so each field is changed on a copy
            // and written back. For example, an inset of (10, 20, 64, 32) becomes (20, 40, 128,
            // 64).
            float newX = guiTexture.pixelInset.x * 2;
            UnityEngine.Rect inset = guiTexture.pixelInset;
            inset.x = newX;
            guiTexture.pixelInset = inset;
            float newY = guiTexture.pixelInset.y * 2;
            inset = guiTexture.pixelInset;
            inset.y = newY;
            guiTexture.pixelInset = inset;
            float newWidth = guiTexture.pixelInset.width * 2;
            inset = guiTexture.pixelInset;
            inset.width = newWidth;
            guiTexture.pixelInset = inset;
            float newHeight = guiTexture.pixelInset.height * 2;
            inset = guiTexture.pixelInset;
            inset.height = newHeight;
            guiTexture.pixelInset = inset;
        }
    }
}
