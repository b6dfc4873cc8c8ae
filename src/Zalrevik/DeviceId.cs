/*
 * Declares DeviceId, a class with no fields or methods of its own.
 */
using UnityEngine;

namespace Zalrevik
{
    public class DeviceId
    {
    }
}
