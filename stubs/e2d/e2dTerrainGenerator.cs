// Stand-in for the 2D Terrain Editor asset's preset base class and terrain generator (global
// namespace, as in the asset), reduced to what the game's e2dCurvePerlinPreset uses. No terrain is
// generated: applying a preset to a generator only keeps a copy of it in generator.Perlin.
public abstract class e2dPreset
{
    public abstract void Copy(e2dPreset other);

    public abstract void UpdateValues(e2dTerrainGenerator generator);

    public abstract e2dPreset Clone();
}

public class e2dTerrainGenerator
{
    /// <summary>The generator's Perlin curve settings.</summary>
    public readonly PerlinSettings Perlin = new PerlinSettings();

    public sealed class PerlinSettings
    {
        /// <summary>A copy of the last preset applied with Copy, or null.</summary>
        public e2dPreset Preset { get; private set; }

        public void Copy(e2dPreset preset)
        {
            Preset = preset == null ? null : preset.Clone();
        }
    }
}
