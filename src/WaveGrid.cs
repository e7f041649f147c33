/*
 * Builds a Width by Width grid of child blocks that share one mesh and material. Each frame it
 * moves the camera to follow Disturbance and places the grid relative to the camera. Each block's
 * height comes from a sine wave travelling in a set direction, plus a ring-shaped bump for each
 * active RadialWave. Radial waves spawn at Disturbance and are added to the front of the list.
 * CheckWaves removes at most one wave per frame, from the back, once its Radius passes its
 * Falloff.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaveGrid : MonoBehaviour
{
    // Basic map generation playing with some sine waves
    public Transform[,] Blocks;

    public int Width = 25;
    [Range(0, 10)]  public float Speed  = 1.6f;
    [Range(0, 1)]   public float Height = 0.2f;
    [Range(0, 1)]   public float Phase = 0.45f;
    [Range(0, 2.29f)]  public float Direction = 0.46f;

    public LinkedList<RadialWave> RadialWaves;
    public GameObject RadialWave;

    public Transform Disturbance;
    public Vector3 CameraOffset = new Vector3(5, 10, 5);
    public Vector3 GridOffset   = new Vector3(0, 0, 0);

    public Material Material;
    public Mesh Mesh;

    public Camera Camera;
    public bool Toggle = false;

    void Awake()
    {
        RadialWaves = new LinkedList<RadialWave>();

        Blocks = new Transform[Width, Width];
        for (int x = 0; x < Width; x++)
        {
            for(int z = 0; z < Width; z++)
            {
                GameObject block = new GameObject();
                MeshRenderer mesh = block.AddComponent<MeshRenderer>();
                MeshFilter   filter = block.AddComponent<MeshFilter>();

                mesh.sharedMaterial = Material;
                filter.sharedMesh = Mesh;

                block.transform.parent = transform;
                block.transform.localPosition = new Vector3(x, 0, z);

                Blocks[x, z] = block.transform;
            }
        }   
    }

    void Update()
    {
        CheckWaves();
        Camera.transform.position = Disturbance.position + GridOffset;
        transform.position        = Camera.transform.position - CameraOffset;

        // Offset between Camera Grid and World Grid
        Vector3 offset = new Vector3(transform.position.x % 1, transform.position.y % 1, transform.position.z % 1);

        if(Toggle)
        {
            // Toggle works as a one-shot trigger from the Inspector: it spawns a wave with start
            // height 4 and speed 50, then clears itself.
            SpawnRadialWave(4, 50);
            Toggle = false;
        }

        // Every Frame, displace our blocks based on some wave function to generate
        // An over all nice looking wave
        for (int x = 0; x < Width; x++)
        {
            for(int z = 0; z < Width; z++)
            {
                Blocks[x, z].localPosition = new Vector3(x * transform.localScale.x, 0, z * transform.localScale.z) + offset;
                Vector3 pos = Blocks[x, z].position;

                // The phase term projects the block's world x,z onto the unit vector (cos
                // Direction, sin Direction), so wave crests run perpendicular to that direction.
                float y = Height * Mathf.Sin(Speed * Time.time + Phase * Mathf.PI * (pos.x * Mathf.Cos(Direction) + pos.z * Mathf.Sin(Direction)));
                foreach (RadialWave wave in RadialWaves)
                {
                    // The wave centre is put in grid-local units by dividing by the x scale, so it
                    // matches the blocks' localPosition.
                    Vector3 dist = (wave.transform.position - transform.position) / transform.lossyScale.x;

                    y += GaussianDistribution(Blocks[x, z].localPosition.x, dist.x, Blocks[x, z].localPosition.z, dist.z, wave.Radius, wave.Height);
                    // Two Gaussians of equal amplitude, with widths Radius and Radius/2, are
                    // subtracted. At the centre both equal the amplitude and cancel, which leaves
                    // a raised ring around it.
                    y -= GaussianDistribution(Blocks[x, z].localPosition.x, dist.x, Blocks[x, z].localPosition.z, dist.z, wave.Radius / 2, wave.Height);
                }
                // Only the world y is replaced, and x and z keep their grid placement.
                Blocks[x, z].position = new Vector3(pos.x, y, pos.z);
            }
        }
    }

    // https://en.wikipedia.org/wiki/Gaussian_function#Two-dimensional_Gaussian_function
    float GaussianDistribution(float x, float x_0, float z, float z_0, float sigmaSquared, float amplitude)
    {
        // The width argument is used directly as sigma squared. For dx = 2, dz = 0 and width 2,
        // the result is amplitude times e^-1, about 0.37 times the amplitude.
        return amplitude * Mathf.Exp(-(Mathf.Pow(x - x_0, 2) / (2 * sigmaSquared) + Mathf.Pow(z - z_0, 2) / (2 * sigmaSquared)));
    }

    void CheckWaves()
    {
        LinkedListNode<RadialWave> waveNode = RadialWaves.Last;
        if(waveNode == null) return;

        RadialWave wave = waveNode.Value;
        if(wave != null)
        {
            // Waves are added at the front, so the last node is the oldest. Only that one is
            // checked each frame.
            if(wave.Radius > wave.Falloff)
            {
                RadialWaves.RemoveLast();
                Destroy(wave.gameObject);
            }
        }
    }

    public void SpawnRadialWave(float startHeight, float speed)
    {
        GameObject radialGO = Instantiate(RadialWave);
        radialGO.transform.position = Disturbance.position;
        RadialWave wave = radialGO.GetComponent<RadialWave>();
        wave.StartHeight = startHeight;
        wave.Speed = speed;

        RadialWaves.AddFirst(wave);
    }
}
