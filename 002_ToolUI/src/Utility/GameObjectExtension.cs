/*
 * Lets a GameObject be given a new parent directly by passing the call on to its transform's
 * SetParent.
 */
using UnityEngine;

namespace Tool.Utility
{
    public static class GameObjectExtension
    {
        public static void SetParent(this GameObject gameObject, Transform parent, bool worldPositionStays)
        {
            gameObject.transform.SetParent(parent, worldPositionStays);
        }
    }
}
