/*
 * Shifts the colour of every pixel of a texture by fixed red, green and blue offsets, clamping
 * each channel to 0..1 and leaving alpha as it was.
 */
using UnityEngine;

public class ColorFilter : Filter
{
    private Color c;
    float r;
    float g;
    float b;

    public ColorFilter(float r,float g,float b)
    {
        this.r = r;
        this.g = g;
        this.b = b;
    }

    /// <summary>
    /// Writes into inTex itself and returns the same texture, calling Apply once after all pixels;
    /// GetPixel needs a readable texture. An offset of 0.2 on a red of 0.9 gives 1.1, clamped to 1.
    /// </summary>
    public Texture2D Execute(Texture2D inTex,float r, float g, float b)
    {
        for (int u = 0; u < inTex.width; u++)
        {
            for (int k = 0; k < inTex.height; k++)
            {
                c = inTex.GetPixel(u, k);

                c.r += r;
                c.g += g;
                c.b += b;

                if (c.r > 1)
                {
                    c.r = 1;
                }
                if (c.r < 0)
                {
                    c.r = 0;
                }

                if (c.b > 1)
                {
                    c.b = 1;
                }
                if (c.b < 0)
                {
                    c.b = 0;
                }

                if (c.g > 1)
                {
                    c.g = 1;
                }
                if (c.g < 0)
                {
                    c.g = 0;
                }

                inTex.SetPixel(u, k, c);
            }
        }

        inTex.Apply();
        return inTex;
    }

    /// <summary>
    /// Uses the offsets given to the constructor.
    /// </summary>
    public Texture2D Execute(Texture2D inTex)
    {
        return Execute(inTex, r , g , b);
    }


}
