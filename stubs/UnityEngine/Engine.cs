// Stand-in for the Unity engine's player loop and scene loading (UnityEngine): the start and the tests
// call Engine to begin a scene, press a key and let frames of game time pass. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly RenderTexture source = new RenderTexture(), destination = new RenderTexture();

        public static bool QuitRequested { get; internal set; }

        /// <summary>As when the engine loads a scene: every object goes but those kept with DontDestroyOnLoad,
        /// then build makes the new scene's objects, which wake once all of them are set.</summary>
        public static void NewScene(Action build)
        {
            foreach (GameObject go in objects.Where(o => !o.transform.parent && !o.keepOnLoad).ToList())
                Object.Destroy(go);
            QuitRequested = false;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToList()) Sync(go);
        }

        internal static void Sync(GameObject root)
        {
            if (loading) return;
            foreach (GameObject go in root.Subtree())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) b.Sync();
        }

        static List<MonoBehaviour> Running()
        {
            return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.isOn).ToList();
        }

        /// <summary>The scripts of type t whose objects show, in the order they were made.</summary>
        public static List<MonoBehaviour> Showing(Type t)
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .Where(t.IsInstanceOfType).Cast<MonoBehaviour>().ToList();
        }

        /// <summary>The key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.down.Add(key); }

        /// <summary>One frame of the given real length; game time moves by it times Time.timeScale.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Running()) b.StartOnce();
            Triggers();
            foreach (MonoBehaviour b in Running()) if (b.isOn) b.Send("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (Time.time + 1e-4 >= c.resumeAt && !c.Step()) coroutines.Remove(c);
            }
            foreach (MonoBehaviour b in Running()) if (b.isOn) b.Send("LateUpdate");
            foreach (GameObject go in objects.Where(o => o.activeInHierarchy && o.GetComponent<Camera>() is Camera cam && cam.enabled).ToList())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.isOn).ToList())
                    b.Send("OnRenderImage", source, destination);
            Input.down.Clear();
        }

        // The first frame in which a collider overlaps a trigger's box: OnTriggerEnter on the trigger's scripts.
        static void Triggers()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
                foreach (Collider other in colliders.Where(c => c.gameObject != trigger.gameObject && trigger.Overlaps(c)))
                {
                    now.Add((trigger, other));
                    if (touching.Contains((trigger, other))) continue;
                    foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().Where(b => b.isOn).ToList())
                        b.Send("OnTriggerEnter", other);
                }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
