// Stand-in for Unity's player, and a class that exists only in this stand-in (Unity has no
// such public class): the engine's main loop, which a host drives one frame at a time.
//
//   PlayerLoop.SceneLoader = name => { /* create that scene's entry objects */ };
//   PlayerLoop.RunFrame(1f / 30f);   // one frame
//
// A frame: advance Time; Start for behaviours that have not started; Update; due Invokes;
// coroutines; animations advance; LateUpdate; the cameras render (nothing is drawn: a camera's
// enabled behaviours get OnRenderImage with blank render textures); OnGUI; end-of-frame
// coroutines; the destroys that are due; a level load that Application.LoadLevel asked for; then
// the key edges of Input (down/up) end with the frame. A behaviour whose object (or itself) a
// behaviour before it destroyed in this frame gets no Update, LateUpdate or OnGUI after that.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // Called by a level load with the level's name, after the objects not kept are destroyed;
        // it creates the entry objects of that scene (scenes are not files here).
        public static Action<string> SceneLoader;

        static string s_pendingLevel;
        static int s_pendingIndex = -1;
        static bool s_pendingAdditive;
        static AsyncOperation s_pendingOperation;

        public static void RunFrame(float deltaTime)
        {
            LoadPendingLevel();
            float unscaled = Math.Max(0f, deltaTime);
            Time.realtimeSinceStartup += unscaled;
            float dt = Math.Min(unscaled, Time.maximumDeltaTime) * Time.timeScale;
            Time.frameCount++;
            Time.time += dt;
            Time.deltaTime = dt;

            foreach (MonoBehaviour mb in Registry.Behaviours.ToArray())
            {
                if (mb.m_live && !mb.m_started && !mb.m_destroyed)
                {
                    mb.m_started = true;
                    Messages.CallLifecycle(mb, "Start");
                }
            }
            CallAll("Update");
            Scheduler.RunInvokes();
            Scheduler.RunCoroutines(false);
            Animation.Tick(Time.deltaTime);
            Animator.Tick(Time.deltaTime);
            CallAll("LateUpdate");
            RenderImages();
            CallAll("OnGUI");
            Scheduler.RunCoroutines(true);
            Registry.ProcessDestroys();
            LoadPendingLevel();
            Input.EndFrame();
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in Registry.Behaviours.ToArray())
                if (mb.m_live && mb.m_started && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy && !Registry.DestroyDue(mb))
                    Messages.CallLifecycle(mb, message);
        }

        static void RenderImages()
        {
            foreach (MonoBehaviour mb in Registry.Behaviours.ToArray())
            {
                if (!mb.m_live || !mb.m_started || mb.m_destroyed || !mb.m_gameObject.activeInHierarchy) continue;
                Camera camera = mb.m_gameObject.GetComponent(typeof(Camera)) as Camera;
                MethodInfo m = mb.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(RenderTexture), typeof(RenderTexture) }, null);
                if (camera == null || !camera.enabled || m == null) continue;
                try { m.Invoke(mb, new object[] { new RenderTexture(Screen.width, Screen.height, 24), new RenderTexture(Screen.width, Screen.height, 24) }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }

        // Sends OnApplicationPause(paused) to every live behaviour, as the OS pausing the app would.
        public static void SendApplicationPause(bool paused) => Broadcast("OnApplicationPause", paused);

        internal static void Broadcast(string message, object value)
        {
            foreach (MonoBehaviour mb in Registry.Behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
                    Messages.Send(mb, message, value, value != null);
        }

        internal static AsyncOperation RequestLevel(string name, int index, bool additive)
        {
            s_pendingLevel = name;
            s_pendingIndex = index;
            s_pendingAdditive = additive;
            s_pendingOperation = new AsyncOperation(false);
            return s_pendingOperation;
        }

        static void LoadPendingLevel()
        {
            if (s_pendingLevel == null) return;
            string name = s_pendingLevel;
            int index = s_pendingIndex;
            bool additive = s_pendingAdditive;
            AsyncOperation op = s_pendingOperation;
            s_pendingLevel = null;
            if (!additive)
            {
                Registry.DestroyScene();
                Application.s_loadedLevelName = name;
                Application.s_loadedLevel = index;
            }
            SceneLoader?.Invoke(name);
            op.m_done = true;
            Broadcast("OnLevelWasLoaded", index);
        }
    }
}
