/*
 * Builds a Width by Width grid of child blocks that share one mesh and one material, then reshapes
 * it each frame as a wave surface. The camera follows Disturbance, the grid follows the camera and
 * snaps to whole units, and each block's height is a moving sine wave plus a ring from every
 * active RadialWave. New waves go to the front of RadialWaves, and CheckWaves drops the oldest
 * one, at the back, once its radius passes its falloff.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaveGrid : MonoBehaviour
{
    void Awake()
    {
        RadialWaves = new LinkedList<RadialWave>();
        Blocks = new Transform[Width, Width];
        for (int i = 0; i < Width; i++)
        {
            for (int j = 0; j < Width; j++)
            {
                GameObject Block = new GameObject();
                MeshRenderer Renderer = Block.AddComponent<MeshRenderer>();
                MeshFilter Filter = Block.AddComponent<MeshFilter>();
                // Every block holds a reference to the same Material and Mesh, so both must be
                // assigned before Awake runs.
                Renderer.sharedMaterial = Material;
                Filter.sharedMesh = Mesh;
                Block.transform.parent = transform;
                Block.transform.localPosition = new Vector3(i, 0, j);
                Blocks[i, j] = Block.transform;
            }
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Runs before the heights are computed, so an expired wave adds nothing to this frame.
        CheckWaves();
        Camera.transform.position = Disturbance.position + GridOffset;
        transform.position = Camera.transform.position - CameraOffset;

        // Fractional part of the grid position, subtracted from each block so the blocks stay on
        // whole-unit world positions as the grid follows the camera; e.g. x = 12.3 gives 0.3.
        Vector3 GridClamp = new Vector3(transform.position.x % 1, transform.position.y % 1, transform.position.z % 1);

        if (Toggle == true)
        {
             SpawnRadialWave(4, 50);
             Toggle = false;
        }
        for (int i = 0; i < Width; i++)
        {
            for (int j = 0; j < Width; j++)
            {
                Blocks[i, j].localPosition = new Vector3(i * transform.localScale.x, 0, j * transform.localScale.z) - GridClamp;
                Vector3 pos = Blocks[i, j].position;
                // The phase is measured along the world direction (cos Direction, sin Direction),
                // so crests stay fixed in world space while the grid moves under them.
                float height = Height * Mathf.Sin(Speed * Time.time + Phase * Mathf.PI * (pos.x * Mathf.Cos(Direction) + pos.z * Mathf.Sin(Direction)));
                foreach (RadialWave Wave in RadialWaves)
                {
                    // Converts the wave centre into the grid's local units so it can be compared
                    // with block local positions.
                    Vector3 RadialPosition = (Wave.transform.position - transform.position) / transform.lossyScale.x;
                    height += GaussianDistribution(Blocks[i, j].localPosition.x, RadialPosition.x, Blocks[i, j].localPosition.z, RadialPosition.z, Wave.Radius, Wave.Height);
                    // Subtracting a narrower Gaussian of the same amplitude cancels the bump at
                    // the centre, where both give Wave.Height, and leaves a raised ring.
                    height -= GaussianDistribution(Blocks[i, j].localPosition.x, RadialPosition.x, Blocks[i, j].localPosition.z, RadialPosition.z, Wave.Radius / 2, Wave.Height);
                }
                Blocks[i, j].position = new Vector3(pos.x, height, pos.z);
            }
        }
    }

    /// <summary>
    /// Wave.Radius is passed as sigmaSquared, so the variance equals the radius; for example dx 2,
    /// dz 0, sigmaSquared 2 and amplitude 4 give 4 * exp(-1), about 1.47.
    /// </summary>
    float GaussianDistribution(float x, float x_0, float z, float z_0, float sigmaSquared, float amplitude)
    {
        return amplitude * Mathf.Exp(-(Mathf.Pow(x - x_0, 2) / (2 * sigmaSquared) + Mathf.Pow(z - z_0, 2) / (2 * sigmaSquared)));
    }

    void CheckWaves()
    {
        LinkedListNode<RadialWave> Last = RadialWaves.Last;
        // Only the last node is checked, so at most one wave is removed per frame.
        if (Last == null) { return; }
        RadialWave Wave = Last.Value;
        if (Wave != null && Wave.Radius > Wave.Falloff)
        {
            RadialWaves.RemoveLast();
            Destroy(Wave.gameObject);
        }
    }

    public void SpawnRadialWave(float startHeight, float speed)
    {
        GameObject go = Instantiate(RadialWave);
        go.transform.position = Disturbance.position;
        RadialWave rw = go.GetComponent<RadialWave>();
        rw.StartHeight = startHeight;
        rw.Speed = speed;
        RadialWaves.AddFirst(rw);

    }

    public Transform[,] Blocks;
    public LinkedList<RadialWave> RadialWaves;
    public GameObject RadialWave;
    public Transform Disturbance;
    public Material Material;
    public Mesh Mesh;
    public Camera Camera;
    public int Width = 25;

    [Range(0f, 10f)]
    public float Speed = 1.6f;
    [Range(0f, 1f)]
    public float Height = 0.2f;
    [Range(0f, 1f)]
    public float Phase = 0.45f;
    [Range(0f, 2.29f)]
    public float Direction = 0.46f;
    public Vector3 CameraOffset = new Vector3(5, 10, 5);
    public Vector3 GridOffset = new Vector3(0, 0, 0);

    /// <summary>
    /// Setting this spawns one wave of height 4 and speed 50 on the next Update, which then clears
    /// it.
    /// </summary>
    public bool Toggle = false;
}
