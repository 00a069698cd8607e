/*
 * Each frame moves the Controller to this object's x and y while it keeps its own z depth.
 */
using UnityEngine;


namespace RallaLia
{
    //temp controller ontroller
    public class PuppetControllerDriver : MonoBehaviour
    {
        public Puppet2D_IKHandle Controller;

        public void Update()
        {
            var pos = transform.position;
            pos.z = Controller.transform.position.z;

            Controller.transform.position = pos;
        }
    }
}
