// Stand-in for the helicopter asset's rotor script: the scripts only hold it in fields.
using UnityEngine;

public class HeliRotorController : MonoBehaviour
{
}
