using UnityEngine;

/// <summary>
/// One ring spreading from where it was spawned: Radius grows at Speed units a second and Height
/// fades from StartHeight to nothing as Radius nears Falloff, after which WaveGrid removes it.
/// </summary>
public class RadialWave : MonoBehaviour
{
    void Update()
    {
        Radius += Speed * Time.deltaTime;
        Height = StartHeight * Mathf.Max(0, 1 - Radius / Falloff);
    }

    public float StartHeight;
    public float Speed;
    public float Falloff = 100;
    // Above zero from the start, since WaveGrid divides by it.
    public float Radius = 1;
    public float Height;
}
