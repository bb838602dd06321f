/*
 * Contract for one image step that takes a texture and returns one.
 */
using UnityEngine;

public interface Filter
{
    Texture2D Execute(Texture2D inTex);
}
