using UnityEngine;

namespace HeadlessPlayer
{
    /// <summary>Small helpers for building scenes and prefabs in code, as an editor would place them.</summary>
    static class Build
    {
        /// <summary>The level's floors are on a layer of their own (LayerGround), part of the world with the default layer: the
        /// one a fast body's catcher looks for, which a ragdoll's parts (put on the default layer by the game) are not on.</summary>
        public const int LayerDefault = 0, LayerIgnoreRaycast = 2, LayerPlayer = 8, LayerGround = 9, LayerRemoteHitbox = 10, LayerLocalHitbox = 11;

        public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            GameObject g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = new Vector3(x, y, z);
            return g;
        }

        public static BoxCollider Box(GameObject g, float sx, float sy, float sz, bool trigger = false)
        {
            BoxCollider box = g.AddComponent<BoxCollider>();
            box.size = new Vector3(sx, sy, sz);
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>An invisible trigger volume (bounds, pads, teleporters and the like) on Unity's Ignore Raycast layer, which no
        /// mask of the game's casts holds: shots, rockets and the camera's wall ray pass through it, and its triggers fire.</summary>
        public static BoxCollider Volume(GameObject g, float sx, float sy, float sz)
        {
            g.layer = LayerIgnoreRaycast;
            return Box(g, sx, sy, sz, true);
        }

        /// <summary>A static floor block whose top face is at height top, on the ground layer.</summary>
        public static GameObject Ground(string name, Transform parent, float x, float top, float z, float sx, float sz)
        {
            GameObject g = Obj(name, parent, x, top - 0.5f, z);
            g.layer = LayerGround;
            Box(g, sx, 1f, sz);
            return g;
        }

        public static T Find<T>(GameObject root, string name) where T : Component
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
            {
                if (t.name == name) return t.GetComponent<T>();
            }
            return null;
        }
    }
}
