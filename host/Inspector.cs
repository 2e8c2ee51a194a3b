using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace HeadlessPlayer
{
    /// <summary>
    /// What Unity's inspector would have stored in a scene or prefab, filled in by type. A serialized field that is still
    /// empty after the host built an object gets: for a game script, the one in the same hierarchy (self and parents
    /// first), if there is one; for anything else, the child object named after the field (made if missing, with the
    /// component asked for); for an asset, a blank placeholder. Serialized arrays, lists and strings are never null, as after Unity's
    /// deserialization. Fields the game assigns itself, where empty means something, are left alone.
    /// </summary>
    public static class Inspector
    {
        /// <summary>Fields the game's code sets at run time; empty is their meaning until then.</summary>
        static readonly HashSet<string> setByCode = new HashSet<string>
        {
            "netManager", "emailCommnentScript", "playerWhoIsControllingMeMasterScript", "stackPIPBottom", "stackPIPTop",
            "seat1_PIPscript", "vehicleJeepScript", "vehicleBiplaneScript", "enterVehicleTriggerScript", "PIMScript",
            "gartetiaScript", "paraCrateScript", "parachuteScript", "itemDropPlaneScript", "faceSkinnedMeshRenderer",
            "ikTargetLeftHand", "ikTargetRightHand", "targetTrans", "camLookAtTrans", "lootAtLerpTarget",
            "playersEndRoundPlatform", "SunDirection", "bilTrans", "levelatest", "skybox", "loadedLevelResource", "PIL_Script",
            "loadedPIL_Script",
        };

        /// <summary>Where new children for a script's fields go, when not under the script's own object.</summary>
        public static readonly Dictionary<MonoBehaviour, Transform> Holders = new Dictionary<MonoBehaviour, Transform>();
        static readonly Dictionary<(MonoBehaviour, string), string> panels = new Dictionary<(MonoBehaviour, string), string>();

        /// <summary>The UI named by these fields sits on the panel that another field of the same script names.</summary>
        public static void Under(MonoBehaviour owner, string panelField, params string[] fields)
        {
            foreach (string f in fields) panels[(owner, f)] = panelField;
        }

        public static void Fill(GameObject root)
        {
            HashSet<MonoBehaviour> done = new HashSet<MonoBehaviour>();
            bool more = true;
            while (more)
            {
                more = false;
                foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    if (!done.Add(mb)) continue;
                    more = true;
                    for (Type t = mb.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (!Serialized(f) || f.GetValue(mb) != null) continue;
                            if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && setByCode.Contains(f.Name)) continue;
                            f.SetValue(mb, Value(mb, f, root));
                        }
                    }
                }
            }
            Holders.Clear();
            panels.Clear();
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        static object Value(MonoBehaviour owner, FieldInfo f, GameObject root)
        {
            Type t = f.FieldType;
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (!typeof(UnityEngine.Object).IsAssignableFrom(t)) return null;
            if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
            {
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
                asset.name = f.Name;
                return asset;
            }
            Transform holder = Holders.TryGetValue(owner, out Transform h) ? h : owner.transform;
            if (panels.TryGetValue((owner, f.Name), out string panelField))
            {
                FieldInfo pf = owner.GetType().GetField(panelField);
                if (pf.GetValue(owner) == null) pf.SetValue(owner, Value(owner, pf, root));
                object panel = pf.GetValue(owner);
                holder = panel is GameObject g ? g.transform : (Transform)panel;
            }
            Transform named = Named(holder, f.Name) ?? Named(owner.transform, f.Name);
            if (typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(MonoBehaviour).Assembly)
            {
                named = named ?? Named(root.transform, f.Name);
                if (named != null && named.GetComponent(t) != null) return named.GetComponent(t);
                return Near(owner.transform, t) ?? root.GetComponentInChildren(t, true);
            }
            else if (named != null && (t == typeof(GameObject) || named.GetComponent(t) != null))
            {
                return t == typeof(GameObject) ? (object)named.gameObject : named.GetComponent(t);
            }
            GameObject child = Child(holder, f.Name);
            if (t == typeof(GameObject)) return child;
            if (t == typeof(Transform)) return child.transform;
            Component made = Add(child, t == typeof(Collider) ? typeof(BoxCollider) : t);
            if (made is Text label) label.text = f.Name;
            return made;
        }

        static Component Near(Transform from, Type t)
        {
            for (Transform p = from; p != null; p = p.parent)
            {
                Component c = p.GetComponent(t);
                if (c != null) return c;
            }
            return null;
        }

        static Transform Named(Transform under, string name)
        {
            foreach (Transform t in under.GetComponentsInChildren<Transform>(true))
            {
                if (t.name == name) return t;
            }
            return null;
        }

        public static GameObject Child(Transform parent, string name)
        {
            GameObject g = new GameObject(name);
            g.transform.SetParent(parent, false);
            return g;
        }

        /// <summary>Adds a component as Unity's menus would: a button, field or toggle with its caption Text child.</summary>
        public static Component Add(GameObject g, Type t)
        {
            Component c = g.AddComponent(t);
            if (c is Button || c is InputField || c is Toggle)
            {
                Text caption = Child(g.transform, "Text").AddComponent<Text>();
                if (c is InputField field) field.textComponent = caption;
            }
            return c;
        }

        internal static Component GetComponentInChildren(this GameObject g, Type t, bool includeInactive)
        {
            foreach (Component c in g.GetComponentsInChildren<Component>(includeInactive))
            {
                if (t.IsInstanceOfType(c)) return c;
            }
            return null;
        }
    }
}
