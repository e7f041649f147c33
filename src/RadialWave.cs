using UnityEngine;

public class RadialWave : MonoBehaviour
{
    // A ring wave spreading out from where it was spawned, flattening as it nears its Falloff
    public float Radius = 1;
    public float Falloff = 100;
    public float Height;
    public float StartHeight;
    public float Speed;

    void Update()
    {
        Radius += Speed * Time.deltaTime;
        // With StartHeight 4 and Falloff 100, Radius 50 gives 2; past Falloff it turns negative.
        Height = StartHeight * (1 - Radius / Falloff);
    }
}
