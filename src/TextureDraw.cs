/*
 * On Start, builds a 48 by 48 texture holding twenty random lines in random bright colours and
 * assigns it to the Card renderer's material. DrawLine is an integer line rasteriser of the
 * Bresenham kind that writes with SetPixel. The single Apply afterwards uploads all of those pixel
 * writes at once.
 */
using System;
using UnityEngine;

public class TextureDraw : MonoBehaviour
{
    public GameObject Card;

    private void Start()
    {
        testDraw();
    }

    public void testDraw()
    {
        int TextureSize = 48;
        int LineCount = 20;

        Texture2D mTexture = new Texture2D(TextureSize, TextureSize);

        for (int i = 0; i < LineCount; i++)
        {
            DrawLine(mTexture,
                    UnityEngine.Random.Range(0, TextureSize),
                    UnityEngine.Random.Range(0, TextureSize),
                    UnityEngine.Random.Range(0, TextureSize),
                    UnityEngine.Random.Range(0, TextureSize),
                    new Color(
                        UnityEngine.Random.Range(0.25f, 1),
                        UnityEngine.Random.Range(0.25f, 1),
                        UnityEngine.Random.Range(0.25f, 1)
                    )
               );
        }

        mTexture.Apply();

        Card.GetComponent<Renderer>().material.mainTexture = mTexture;
    }
    void DrawLine(Texture2D tex, int x0, int y0, int x1, int y1, Color col)
    {
        int dy = y1 - y0;
        int dx = x1 - x0;
        int stepx, stepy;

        if (dy < 0) { dy = -dy; stepy = -1; }
        else { stepy = 1; }
        if (dx < 0) { dx = -dx; stepx = -1; }
        else { stepx = 1; }
        // Doubling both deltas keeps the error term whole when half of the major delta is
        // subtracted.
        dy <<= 1;
        dx <<= 1;

        float fraction = 0;

        tex.SetPixel(x0, y0, col);
        // Shallow lines step along x. Steep lines and exact diagonals step along y.
        if (dx > dy)
        {
            // Trace from (0,0) to (4,2): dx is 8, dy is 4 and fraction starts at 0. The loop sets
            // (1,1), (2,1), (3,2) and (4,2), then stops once x reaches x1.
            fraction = dy - (dx >> 1);
            while (Mathf.Abs(x0 - x1) > 0)
            {
                if (fraction >= 0)
                {
                    y0 += stepy;
                    fraction -= dx;
                }
                x0 += stepx;
                fraction += dy;
                tex.SetPixel(x0, y0, col);
            }
        }
        else
        {
            fraction = dx - (dy >> 1);
            while (Mathf.Abs(y0 - y1) > 0)
            {
                if (fraction >= 0)
                {
                    x0 += stepx;
                    fraction -= dy;
                }
                y0 += stepy;
                fraction += dx;
                tex.SetPixel(x0, y0, col);
            }
        }
    }
}
