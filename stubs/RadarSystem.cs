// Stand-in for the radar asset's script: it draws nothing; the scripts switch it and its Show flag.
using UnityEngine;

public class RadarSystem : MonoBehaviour
{
    public bool Show = true;
}
