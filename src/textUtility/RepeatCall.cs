/*
 * Schedules an Action on coroutines hosted by one persistent RepeatCall GameObject. RepeatCallData
 * sets an initial delay in frames or seconds, a repeat interval in frames or seconds, and an
 * invoke count. Call refills the working counters, starts repeatCall and stores the data under the
 * returned Coroutine handle. Pause stops the handle's latest coroutine, and Resume starts a fresh
 * one from the same data, so the first handle stays the key across pauses. Outside play mode, Call
 * and the delta-time reader throw. DelayCall wraps a one-shot invoke after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace textUtility
{
    public class RepeatCallData
    {
        /// <summary>
        /// Frame delay before the first invoke. It counts down in place and takes precedence over
        /// DelayTimer when positive.
        /// </summary>
        public int DelayFramer = 0;
        /// <summary>
        /// Seconds before the first invoke, used only when DelayFramer is not positive; it is also
        /// consumed in place.
        /// </summary>
        public float DelayTimer = 0;
        /// <summary>
        /// -1 turns frame repeating off; any value of 0 or more takes precedence over RepeatTime.
        /// </summary>
        public int RepeatFrame = -1;
        public float RepeatTime = -1;
        public int RepeatFramer = 0;
        public float RepeatTimer = 0;
        /// <summary>
        /// Infinity repeats forever, since subtracting 1 from it leaves it unchanged.
        /// </summary>
        public float InvokeCount = float.PositiveInfinity;
        public float InvokeCounter = float.PositiveInfinity;
        public Action Action;
    }

    public class RepeatCall : MonoBehaviour
    {
        static RepeatCall instance;

        /// <summary>
        /// Creates the host object on first use and keeps it across scene loads, so scheduled
        /// coroutines survive a scene change.
        /// </summary>
        public static RepeatCall Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("RepeatCall");
                    instance = go.AddComponent<RepeatCall>();
                    DontDestroyOnLoad(go);
                }

                return instance;
            }
            set => instance = value;
        }

        private static float DeltaTime
        {
            get
            {
                if (Application.isPlaying)
                {
                    return Time.deltaTime;
                }
                else
                {
                    throw new Exception();
                }
            }
        }

        private static Dictionary<Coroutine, RepeatCallData> RepeatCallDataDictionary =
            new Dictionary<Coroutine, RepeatCallData>();

        /// <summary>
        /// Maps each handle returned by Call to the coroutine started by its latest resume.
        /// </summary>
        private static Dictionary<Coroutine, Coroutine> RunningCoroutineDictionary =
            new Dictionary<Coroutine, Coroutine>();

        static double LastTimeSinceStartup = 0;

        public static object Call(RepeatCallData repeatCallData)
        {
            // The repeat countdowns and the invoke counter are refilled from their settings, but
            // the delay fields are not. A resumed call therefore waits only for the unspent part
            // of its delay, and its invoke count starts over.
            repeatCallData.RepeatFramer = repeatCallData.RepeatFrame;
            repeatCallData.RepeatTimer = repeatCallData.RepeatTime;
            repeatCallData.InvokeCounter = repeatCallData.InvokeCount;
            if (Application.isPlaying)
            {
                var coroutine = Instance.StartCoroutine(repeatCall(repeatCallData));
                // The returned Coroutine is the handle the caller keeps for pausing and resuming.
                RepeatCallDataDictionary.Add(coroutine, repeatCallData);
                return coroutine;
            }
            else
            {
                throw new Exception();
            }
        }

        public static void PauseRepeatCall(object obj)
        {
            if (Application.isPlaying)
            {
                Coroutine current;
                // A handle that was never resumed has no entry here, and is itself the running
                // coroutine.
                if (!RunningCoroutineDictionary.TryGetValue((Coroutine)obj, out current))
                {
                    current = (Coroutine)obj;
                }
                Instance.StopCoroutine(current);
            }
            else
            {
            }
        }

        public static void ResumeRepeatCall(object obj)
        {
            if (Application.isPlaying)
            {
                var repeatCallData = RepeatCallDataDictionary[(Coroutine)obj];
                // Call also adds the new coroutine to RepeatCallDataDictionary, while later pauses
                // find it through the original handle.
                RunningCoroutineDictionary[(Coroutine)obj] = (Coroutine)Call(repeatCallData);
            }
            else
            {
            }
        }


        static void UpdateEnumerators(IEnumerator enumerator)
        {
            enumerator.MoveNext();
        }

        /// <summary>
        /// The action runs after the frame or time delay, or at once with none, then repeats,
        /// waiting one repeat interval before each further invoke until InvokeCount is spent.
        /// </summary>
        static IEnumerator repeatCall(RepeatCallData repeatCallData)
        {
            if (repeatCallData.DelayFramer > 0)
            {
                while (repeatCallData.DelayFramer > 0)
                {
                    repeatCallData.DelayFramer--;
                    yield return null;
                }

                if (InvokeRepeatCall(repeatCallData))
                {
                    yield break;
                }
            }
            else if (repeatCallData.DelayTimer > 0)
            {
                // Skips the frame Call ran in, so that frame's deltaTime is not taken off the
                // delay. For example, DelayTimer 0.05 at 0.02 s per frame invokes after three
                // subtractions, once it reaches -0.01.
                yield return null;
                while (repeatCallData.DelayTimer > 0)
                {
                    repeatCallData.DelayTimer -= DeltaTime;
                    yield return null;
                }

                if (InvokeRepeatCall(repeatCallData))
                {
                    yield break;
                }
            }
            else
            {
                if (InvokeRepeatCall(repeatCallData))
                {
                    yield break;
                }
            }

            while (true)
            {
                // Each cycle yields first, so RepeatFrame n invokes every n+1 frames. With 2, this
                // yield plus two more give three frames between invokes, and with 0 the action
                // runs every frame.
                yield return null;
                if (repeatCallData.RepeatFramer > -1)
                {
                    while (repeatCallData.RepeatFramer > 0)
                    {
                        repeatCallData.RepeatFramer--;
                        yield return null;
                    }

                    repeatCallData.RepeatFramer = repeatCallData.RepeatFrame;
                    if (InvokeRepeatCall(repeatCallData))
                    {
                        yield break;
                    }
                }
                else if (repeatCallData.RepeatTimer > -1)
                {
                    while (repeatCallData.RepeatTimer > 0)
                    {
                        repeatCallData.RepeatTimer -= DeltaTime;
                        yield return null;
                    }

                    // The timer is refilled to RepeatTime and any overshoot below zero is dropped,
                    // so each interval is measured from the frame where the previous wait ended.
                    repeatCallData.RepeatTimer = repeatCallData.RepeatTime;
                    if (InvokeRepeatCall(repeatCallData))
                    {
                        yield break;
                    }
                }
                else
                {
                    // With neither repeat mode set, reaching the repeat step throws.
                    // A lone call with an InvokeCount of 1 ends earlier and never gets here.
                    throw new Exception();
                }
            }
        }

        private static bool InvokeRepeatCall(RepeatCallData repeatCallData)
        {
            // The action runs before the count is checked, so an InvokeCount of 0 or less still
            // invokes once. With 1, the counter hits 0 and the coroutine ends.
            repeatCallData.Action();
            if ((repeatCallData.InvokeCounter -= 1) <= 0)
            {
                return true;
            }

            return false;
        }
    }

    public class DelayCall
    {
        /// <summary>
        /// An int argument picks this frame overload and a float argument picks the seconds
        /// overload below; both invoke once.
        /// </summary>
        public static object Call(int delayFrame, Action action)
        {
            return RepeatCall.Call(new RepeatCallData() { DelayFramer = delayFrame, InvokeCount = 1, Action = action });
        }

        public static object Call(float delayTime, Action action)
        {
            return RepeatCall.Call(new RepeatCallData() { DelayTimer = delayTime, InvokeCount = 1, Action = action });
        }
    }
}
