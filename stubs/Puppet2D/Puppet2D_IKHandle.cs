// Stand-in for Puppet2D_IKHandle (Puppet2D plugin, 2D skeletal animation we do not have): the target that a limb reaches for; here a plain MonoBehaviour.
using UnityEngine;

public class Puppet2D_IKHandle : MonoBehaviour
{
}
