/*
 * Static access point for starting and stopping coroutines from code that has no MonoBehaviour of
 * its own, plus shared Entrance and shutdown flags. StaticStartCoroutine picks EntranceRoot,
 * filling it on first use with any active MonoBehaviour found in the scene, and runs the routine
 * there. The stop methods use EntranceRoot directly, so they rely on it having been set.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex
{
    public static class ContextEntranceUtils
    {
        public static Entrance Entrance { get; set; }
        public static MonoBehaviour EntranceRoot { get; set; }
        public static bool CanShellDestory { get; set; }
        public static Coroutine StaticStartCoroutine(IEnumerator routine)
        {
            // Outside play mode nothing starts and null is returned.
            if (!Application.isPlaying)
            {
                LogManager.LogError("还没运行");
                return null;
            }

            // The object found is stored in EntranceRoot and reused for later calls.
            EntranceRoot = EntranceRoot ?? GameObject.FindObjectOfType<MonoBehaviour>();

            // When the scene has no MonoBehaviour, the error is logged and null is returned.
            if (null == EntranceRoot)
            {
                LogManager.LogError("EntranceRoot == null");
                return null;
            }

            if (null != EntranceRoot)
            {
                return EntranceRoot.StartCoroutine(routine);
            }
            else
            {
                return GameObject.FindObjectOfType<MonoBehaviour>().StartCoroutine(routine);
            }

        }

        public static void StaticStopCoroutine(IEnumerator routine)
        {
            EntranceRoot.StopCoroutine(routine);
        }

        public static void StaticStopCoroutine(Coroutine coroutine)
        {
            EntranceRoot.StopCoroutine(coroutine);
        }

        public static void StaticStopCoroutine(string methodName)
        {
            EntranceRoot.StopCoroutine(methodName);
        }

        public static void StaticStopAllCoroutines()
        {
            EntranceRoot.StopAllCoroutines();
        }

        public static bool IsApplicationQuited
        {
            // Reads the quit flag kept by GameRoot.
            get { return GameRoot.IsApplicationQuited; }
        }
    }

}
