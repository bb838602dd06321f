// Stand-in for the Unity engine, written for this project's scripts: not Unity's code.
// Textures hold real pixels; the other assets and renderers are plain stand-ins that keep what
// was set or played, so it can be read back. Missing art is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32 = 5
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }

        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        public Color[] GetPixels(int miplevel = 0)
        {
            return (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length)
            {
                throw new ArgumentException("SetPixels needs " + pixels.Length + " colours, got " + colors.Length);
            }
            pixels = (Color[])colors.Clone();
        }

        public void Apply()
        {
        }
    }

    public static class Graphics
    {
        public static void CopyTexture(Texture src, Texture dst)
        {
            ((Texture2D)dst).SetPixels(((Texture2D)src).GetPixels(0));
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Mesh : Object
    {
    }

    public class SkinnedMeshRenderer : MonoBehaviour
    {
        public Material material;

        /// <summary>The stand-in has no geometry; the mesh is named after the pose it took.</summary>
        public void BakeMesh(Mesh mesh)
        {
            mesh.name = name + " (baked)";
        }
    }

    public class MeshCollider : MonoBehaviour
    {
        public Mesh sharedMesh;
    }

    public class Collider2D : MonoBehaviour
    {
    }

    public class ParticleSystem : MonoBehaviour
    {
        public int timesPlayed;

        public void Play()
        {
            timesPlayed++;
        }
    }

    public class Animator : MonoBehaviour
    {
        public string lastTrigger;
        public string lastState;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }

        public void Play(string stateName)
        {
            lastState = stateName;
        }

        /// <summary>Back to the default pose: nothing playing.</summary>
        public void Rebind()
        {
            lastState = null;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : MonoBehaviour
    {
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }
}
