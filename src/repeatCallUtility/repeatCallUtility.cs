/*
 * Runs actions later on coroutines hosted by hidden objects that are created on first use and
 * survive scene loads. RepeatCall runs an action after a frame or time delay and then repeats it
 * every RepeatFrame frames or RepeatTime seconds until InvokeCount runs out. The Coroutine it
 * returns, typed as object, is the handle for pausing (stopping the running coroutine) and
 * resuming (starting a new coroutine from the same data). DelayCall wraps a single delayed call;
 * WhileCall waits until a condition holds; EndOfFrameCall waits for the end of the frame.
 * RepeatCall works only in play mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace repeatCallUtility
{
    /// <summary>
    /// 循环调用数据
    /// </summary>
    public class RepeatCallData
    {
        /// <summary>
        /// 延迟帧数
        /// </summary>
        public int DelayFramer = 0;

        /// <summary>
        /// 延迟时间
        /// </summary>
        public float DelayTimer = 0f;

        /// <summary>
        /// 重复帧数
        /// </summary>
        public int RepeatFramer = 0;

        /// <summary>
        /// 重复时间
        /// </summary>
        public float RepeatTimer = 0f;

        /// <summary>
        /// 循环帧数
        /// </summary>
        public int RepeatFrame = -1;

        /// <summary>
        /// 循环时间
        /// </summary>
        public float RepeatTime = -1;

        /// <summary>
        /// 调用次数
        /// </summary>
        public float InvokeCount = Mathf.Infinity;

        /// <summary>
        /// 调用计数器
        /// </summary>
        public float InvokeCounter = Mathf.Infinity;

        /// <summary>
        /// 调用代码块
        /// </summary>
        public Action Action;
    }

    public class RepeatCall : MonoBehaviour
    {
        /// <summary>
        /// Each coroutine started by Call, resumes included, gets an entry holding its shared
        /// RepeatCallData; no method removes entries.
        /// </summary>
        private static Dictionary<Coroutine, RepeatCallData> RepeatCallDataDictionary = new Dictionary<Coroutine, RepeatCallData>();

        /// <summary>
        /// Maps each handle returned by Call to the coroutine started by its latest resume.
        /// </summary>
        private static Dictionary<Coroutine, Coroutine> RunningCoroutineDictionary = new Dictionary<Coroutine, Coroutine>();

        private static RepeatCall instance;
        /// <summary>
        /// The host object is made on first access and kept across scene loads; the setter replaces
        /// the reference without destroying the old object.
        /// </summary>
        public static RepeatCall Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject instanceGO = new GameObject("RepeatCall");
                    instance = instanceGO.AddComponent<RepeatCall>();
                    DontDestroyOnLoad(instanceGO);
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        static double LastTimeSinceStartup = 0;
        private static float DeltaTime
        {
            get
            {
                if (Application.isPlaying)
                {
                    // Outside play mode it throws, so the timed waits can only run while playing.
                    return Time.deltaTime;
                }

                throw new Exception();
            }
        }

        public static object Call(RepeatCallData repeatCallData)
        {
            // Counters are reset from their configured values on every start, so a resume after
            // three of five runs allows five more.
            repeatCallData.RepeatFramer = repeatCallData.RepeatFrame;
            repeatCallData.RepeatTimer = repeatCallData.RepeatTime;
            repeatCallData.InvokeCounter = repeatCallData.InvokeCount;
            // The reset happens before this check, so the data is changed even when the call
            // throws.
            if (!Application.isPlaying)
            {
                throw new Exception();
            }
            Coroutine result = Instance.StartCoroutine(repeatCall(repeatCallData));
            if (result != null)
            {
                // The data is registered under the new coroutine, and ResumeRepeatCall looks it up
                // by that handle.
                RepeatCallDataDictionary.Add(result, repeatCallData);
            }
            return result;
        }

        public static void PauseRepeatCall(object obj)
        {
            if (!Application.isPlaying)
            {
                return;
            }
            Coroutine current;
            // A handle that was never resumed is itself the running coroutine.
            if (!RunningCoroutineDictionary.TryGetValue((Coroutine)obj, out current))
            {
                current = (Coroutine)obj;
            }
            Instance.StopCoroutine(current);
        }

        public static void ResumeRepeatCall(object obj)
        {
            if (!Application.isPlaying)
            {
                return;
            }
            // An unknown handle throws KeyNotFoundException here.
            RepeatCallData data = RepeatCallDataDictionary[(Coroutine)obj];
            // The delay fields were already counted down by the earlier run, so a resume usually
            // skips the delay unless it was paused during the delay.
            Coroutine resumed = (Coroutine)Call(data);
            if (resumed != null)
            {
                RunningCoroutineDictionary[(Coroutine)obj] = resumed;
            }
        }

        private static void UpdateEnumerators(IEnumerator enumerator)
        {
            enumerator.MoveNext();
        }

        /// <summary>
        /// A frame delay takes priority over a time delay. The action runs after the delay, or at
        /// once with none, then again after each further frame plus RepeatFrame frames or
        /// RepeatTime seconds until InvokeCount is spent. If
        /// InvokeCount is above 1, RepeatFrame or RepeatTime must then be 0 or more, or it throws.
        /// </summary>
        private static IEnumerator repeatCall(RepeatCallData repeatCallData)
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
                // One frame is yielded before the first subtraction, so the calling frame's
                // deltaTime does not count toward the delay.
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
                // This yield plus the countdown below means RepeatFrame 2 runs the action every
                // third frame.
                yield return null;
                // RepeatFrame 0 passes this check, so each further run happens on the next frame.
                if (repeatCallData.RepeatFramer > -1)
                {
                    while (repeatCallData.RepeatFramer > 0)
                    {
                        repeatCallData.RepeatFramer--;
                        yield return null;
                    }
                    // Resetting before the invoke gives each cycle the same wait.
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
                    repeatCallData.RepeatTimer = repeatCallData.RepeatTime;
                    if (InvokeRepeatCall(repeatCallData))
                    {
                        yield break;
                    }
                }
                else
                {
                    throw new Exception();
                }
            }
        }

        private static bool InvokeRepeatCall(RepeatCallData repeatCallData)
        {
            // A null Action throws NullReferenceException here.
            repeatCallData.Action();
            // InvokeCounter defaults to infinity, so the action repeats without end; with a count
            // of 1, 0 or less it stops after the first run.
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
        /// With delayFrame 0 the first step runs inside StartCoroutine, so the action runs before
        /// Call returns.
        /// </summary>
        public static object Call(int delayFrame, Action action)
        {
            return RepeatCall.Call(new RepeatCallData()
            {
                DelayFramer = delayFrame,
                InvokeCount = 1,
                Action = action
            });
        }

        /// <summary>
        /// An int literal such as 5 selects the frame overload, so a time delay needs a float such
        /// as 5f.
        /// </summary>
        public static object Call(float delayTime, Action action)
        {
            return RepeatCall.Call(new RepeatCallData()
            {
                DelayTimer = delayTime,
                InvokeCount = 1,
                Action = action
            });
        }
    }

    public class WhileCall : MonoBehaviour
    {
        private static WhileCall instance;

        public WhileCall() { }

        public static WhileCall Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject instanceGO = new GameObject("WhileCall");
                    instance = instanceGO.AddComponent<WhileCall>();
                    DontDestroyOnLoad(instanceGO);
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }
        //action 回调的函数 func 循环的函数，为 true 时触发 action
        public static void Call(Action action, Func<bool> func)
        {
            // No handle is returned, so a waiting call cannot be stopped through this class.
            Instance.StartCoroutine(whileCall(action, func));
        }

        static IEnumerator whileCall(Action action, Func<bool> func)
        {
            // The condition is checked in the calling frame first; if it is already true, the
            // action runs before Call returns.
            while (!func.Invoke())
            {
                yield return null;
            }
            action.Invoke();
        }
    }

    public class EndOfFrameCall : MonoBehaviour
    {
        private static EndOfFrameCall instance;

        public EndOfFrameCall() { }

        public static EndOfFrameCall Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject instanceGO = new GameObject("EndOfFrameCall");
                    instance = instanceGO.AddComponent<EndOfFrameCall>();
                    DontDestroyOnLoad(instanceGO);
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        public static void Call(Action action)
        {
            Instance.StartCoroutine(call(action));
        }

        static IEnumerator call(Action action)
        {
            // WaitForEndOfFrame resumes after the frame's cameras and GUI have rendered, so the
            // action sees the finished frame.
            yield return new WaitForEndOfFrame();
            action.Invoke();
        }
    }
}
