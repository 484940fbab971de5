/*
 * Holds the Perlin settings for a terrain curve: Copy takes all three values from another preset,
 * Clone builds a new preset through Copy, and UpdateValues pushes the values into the generator's
 * Perlin settings.
 */
using UnityEngine;

[System.Serializable]
public class e2dCurvePerlinPreset : e2dPreset
{
    public int octaves;
    public float frequencyPerUnit;
    public float persistence;

    public override void Copy(e2dPreset other)
    {
        // The cast throws InvalidCastException if another preset type is passed in.
        e2dCurvePerlinPreset preset = (e2dCurvePerlinPreset)other;
        octaves = preset.octaves;
        frequencyPerUnit = preset.frequencyPerUnit;
        persistence = preset.persistence;
    }

    public override void UpdateValues(e2dTerrainGenerator generator)
    {
        generator.Perlin.Copy(this);
    }

    public override e2dPreset Clone()
    {
        e2dCurvePerlinPreset preset = new e2dCurvePerlinPreset();
        preset.Copy(this);
        return preset;
    }
}
