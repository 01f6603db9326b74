// Stand-in for Unity's player loop: Awake, Start and Update found by reflection, coroutines and
// tweens on the player's clock, Destroy at the end of the frame, and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<GameObject> destroyQueue = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int frame;
        // True while a prefab is built, so Awake waits for the whole tree.
        internal static bool building;
        internal static AsyncOperation loading;

        /// <summary>
        /// Prints an exception of a script as Unity's console does, and goes on.
        /// </summary>
        internal static void Safe(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + (e is TargetInvocationException ? e.InnerException : e));
            }
        }

        /// <summary>
        /// Only Awake, Start and Update are ever looked up; OnEnable, OnDisable, LateUpdate and
        /// OnDestroy, which Unity also calls, never run here.
        /// </summary>
        private static void Invoke(MonoBehaviour behaviour, string name)
        {
            (Type, string) key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            if (method != null)
            {
                Safe(() => method.Invoke(behaviour, null));
            }
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Invoke(behaviour, "Awake");
            }
        }

        internal static void AwakeTree(Transform t)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in t.gameObject.components.ToArray())
            {
                Awake(component);
            }
            foreach (Transform child in t.children.ToArray())
            {
                AwakeTree(child);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Runs to the next yield: null waits a frame, WaitForSeconds its time.
        /// </summary>
        private static void Step(Coroutine coroutine)
        {
            bool more = false;
            Safe(() => more = coroutine.routine.MoveNext());
            if (!more)
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.resumeFrame = frame + 1;
            // Any yielded value but WaitForSeconds, a Coroutine included, waits a single frame
            // here; Unity waits for a yielded Coroutine to finish.
            coroutine.resumeAt = Time.time + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            coroutines.RemoveAll(match);
        }

        internal static void StopInactiveCoroutines()
        {
            coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        internal static void Destroy(Object obj)
        {
            destroyQueue.Add(obj as GameObject ?? ((Component)obj).gameObject);
        }

        private static void DestroyNow(GameObject gameObject)
        {
            Transform t = gameObject.transform;
            (t.parent == null ? roots : t.parent.children).Remove(t);
            MarkDestroyed(t);
        }

        private static void MarkDestroyed(Transform t)
        {
            t.gameObject.destroyed = true;
            foreach (Component component in t.gameObject.components)
            {
                component.destroyed = true;
            }
            behaviours.RemoveAll(b => b.gameObject == t.gameObject);
            coroutines.RemoveAll(c => c.owner.gameObject == t.gameObject);
            foreach (Transform child in t.children)
            {
                MarkDestroyed(child);
            }
        }

        private static bool Running(MonoBehaviour behaviour)
        {
            return behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// One frame: Start, Update, coroutines, tweens; then Destroy, layout and the scene load.
        /// </summary>
        internal static void Frame()
        {
            frame++;
            // The clock moves by a fixed Time.deltaTime each frame, unlike Unity, whose frame time
            // varies.
            Time.time = frame * Time.deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.started && Running(behaviour))
                {
                    behaviour.started = true;
                    Invoke(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && Running(behaviour))
                {
                    Invoke(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && frame >= coroutine.resumeFrame && Time.time >= coroutine.resumeAt - 0.0001f)
                {
                    Step(coroutine);
                }
            }
            DG.Tweening.DOTween.Update(Time.deltaTime);
            destroyQueue.ForEach(DestroyNow);
            destroyQueue.Clear();
            if (loading != null)
            {
                if (loading.progress >= 1)
                {
                    foreach (Transform root in roots.ToArray())
                    {
                        if (!root.gameObject.keptOnLoad)
                        {
                            DestroyNow(root.gameObject);
                        }
                    }
                    string sceneName = loading.sceneName;
                    loading = null;
                    SceneManager.LoadScene(sceneName);
                }
                else
                {
                    // Progress rises a fixed 0.05 a frame, so a load ends about twenty frames
                    // after it starts, unlike Unity, where progress follows the real load.
                    loading.progress = Math.Min(1f, loading.progress + 0.05f);
                }
            }
            foreach (Transform root in roots.ToArray())
            {
                Layout(root);
            }
        }

        private static void Layout(Transform t)
        {
            t.GetComponent<VerticalLayoutGroup>()?.Layout();
            foreach (Transform child in t.children)
            {
                Layout(child);
            }
        }
    }
}
