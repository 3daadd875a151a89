using UnityEngine;

namespace Utiltiy
{
    /// <summary>
    /// Follows the target, keeping the offset that it had from it at Start.
    /// </summary>
    public class VehicleCamera : MonoBehaviour
    {
        public Transform target;

        Vector3 offset;

        void Start()
        {
            offset = transform.position - target.position;
        }

        void LateUpdate()
        {
            transform.position = target.position + offset;
        }
    }
}
