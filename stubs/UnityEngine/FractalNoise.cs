// Stand-in for outside script code (not the game's own): a small fractal noise, written from the
// calls in src/SmoothRandom.cs. Hybrid multifractal over smooth 2D value noise.
using UnityEngine;

/// <summary>
/// Noise comes from a fixed integer hash of the lattice corners, with no seed or noise object to
/// pass in, so the same x, y and offset always give the same result.
/// </summary>
public class FractalNoise
{
    readonly float[] pesos;
    readonly float lacunaridad;
    readonly float octavas;

    public FractalNoise(float h, float lacunarity, float octaves)
    {
        lacunaridad = lacunarity;
        octavas = octaves;
        pesos = new float[(int)octaves + 1];
        float frecuencia = 1f;
        for (int i = 0; i < pesos.Length; i++)
        {
            pesos[i] = Mathf.Pow(frecuencia, -h);
            frecuencia *= lacunarity;
        }
    }

    public float HybridMultifractal(float x, float y, float offset)
    {
        float resultado = (Ruido(x, y) + offset) * pesos[0];
        float peso = resultado;
        x *= lacunaridad; y *= lacunaridad;
        int i = 1;
        for (; i < (int)octavas; i++)
        {
            if (peso > 1f) peso = 1f;
            float senal = (Ruido(x, y) + offset) * pesos[i];
            resultado += peso * senal;
            peso *= senal;
            x *= lacunaridad; y *= lacunaridad;
        }
        float resto = octavas - (int)octavas;
        resultado += resto * Ruido(x, y) * pesos[i];
        return resultado;
    }

    // Smooth value noise in -1..1 from a hash of the lattice corners.
    static float Ruido(float x, float y)
    {
        int xi = (int)Mathf.Floor(x), yi = (int)Mathf.Floor(y);
        float fx = x - xi, fy = y - yi;
        fx = fx * fx * (3f - 2f * fx); fy = fy * fy * (3f - 2f * fy);
        float a = Mathf.Lerp(Hash(xi, yi), Hash(xi + 1, yi), fx);
        float b = Mathf.Lerp(Hash(xi, yi + 1), Hash(xi + 1, yi + 1), fx);
        return Mathf.Lerp(a, b, fy);
    }

    static float Hash(int x, int y)
    {
        unchecked
        {
            uint n = (uint)(x * 374761393 + y * 668265263);
            n = (n ^ (n >> 13)) * 1274126177u;
            n ^= n >> 16;
            return (n & 0xFFFF) / 32767.5f - 1f;
        }
    }
}
