// Stand-in for the DragonBones runtime's Armature, Slot, Animation, AnimationState, EventObject and WorldClock: animations keep time, send start/loopComplete/complete events and run their end-of-animation gotoAndPlay actions; nothing is posed or drawn.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
	public class EventObject
	{
		internal const string START = "start";
		internal const string LOOP_COMPLETE = "loopComplete";
		internal const string COMPLETE = "complete";

		public AnimationState animationState;
	}

	public class AnimationState
	{
		public string name;
		internal float totalTime;
		internal int playTimes;
		internal float currentTime;
		internal int currentPlayTimes;
		internal bool started;
		internal bool completed;
		internal List<string> endActions;
	}

	public class Animation
	{
		readonly Armature armature;
		readonly ArmatureData data;
		AnimationState state;

		internal Animation(Armature armature, ArmatureData data)
		{
			this.armature = armature;
			this.data = data;
		}

		public string lastAnimationName { get { return state == null ? null : state.name; } }

		public AnimationState Play(string animationName, int playTimes = -1)
		{
			AnimationData animation;
			if (!data.animations.TryGetValue(animationName, out animation))
			{
				Debug.LogWarning("DragonBones: no animation " + animationName + " in " + data.name);
				return null;
			}
			state = new AnimationState();
			state.name = animation.name;
			state.totalTime = animation.duration;
			state.playTimes = playTimes < 0 ? animation.playTimes : playTimes;
			state.endActions = animation.endActions;
			return state;
		}

		/// <summary>
		/// fadeInTime is ignored here, so the named animation replaces the current one at once with
		/// no blend, where the DragonBones runtime fades it in over that time.
		/// </summary>
		public AnimationState FadeIn(string animationName, float fadeInTime = -1f, int playTimes = -1)
		{
			return Play(animationName, playTimes);
		}

		internal void AdvanceTime(float passedTime)
		{
			AnimationState current = state;
			if (current == null || current.completed)
			{
				return;
			}
			if (!current.started)
			{
				current.started = true;
				Dispatch(EventObject.START, current);
			}
			if (current.totalTime <= 0f)
			{
				if (current.playTimes > 0 && state == current)
				{
					current.completed = true;
					Dispatch(EventObject.COMPLETE, current);
					RunEndActions(current);
				}
				return;
			}
			current.currentTime += passedTime;
			while (current.currentTime >= current.totalTime && state == current)
			{
				current.currentTime -= current.totalTime;
				current.currentPlayTimes++;
				if (current.playTimes > 0 && current.currentPlayTimes >= current.playTimes)
				{
					current.currentTime = current.totalTime;
					current.completed = true;
					Dispatch(EventObject.LOOP_COMPLETE, current);
					Dispatch(EventObject.COMPLETE, current);
					RunEndActions(current);
					return;
				}
				Dispatch(EventObject.LOOP_COMPLETE, current);
			}
		}

		// The runtime runs an action frame's gotoAndPlay when play reaches it; these sit at the end of the last play.
		void RunEndActions(AnimationState completed)
		{
			foreach (string animationName in completed.endActions)
			{
				if (state == completed)
				{
					Play(animationName);
				}
			}
		}

		void Dispatch(string type, AnimationState animationState)
		{
			if (armature.proxy != null)
			{
				EventObject eventObject = new EventObject();
				eventObject.animationState = animationState;
				armature.proxy.DispatchEvent(type, eventObject);
			}
		}
	}

	public class Armature
	{
		internal readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();
		internal UnityArmatureComponent proxy;

		internal Armature(ArmatureData data, UnityArmatureComponent proxy)
		{
			this.proxy = proxy;
			animation = new Animation(this, data);
		}

		/// <summary>
		/// flipX only stores the value in this stub; unlike the runtime, setting it mirrors
		/// nothing.
		/// </summary>
		public bool flipX { get; set; }

		public Animation animation { get; private set; }

		public Transform UnityTransform { get { return proxy == null ? null : proxy.transform; } }

		public Slot GetSlot(string name)
		{
			Slot slot;
			return slots.TryGetValue(name, out slot) ? slot : null;
		}
	}

	public class Slot
	{
		readonly Armature owner;
		Armature child;

		internal Slot(string name, Armature owner, Transform display, Armature childArmature)
		{
			this.name = name;
			this.owner = owner;
			UnityTransform = display;
			child = childArmature;
		}

		public string name { get; private set; }

		public Transform UnityTransform { get; set; }

		public Armature childArmature
		{
			get { return child; }
			set
			{
				if (value == child)
				{
					return;
				}
				// The new armature (its holder, if it was built in one) becomes this slot's display in place of the old one.
				int index = -1;
				if (UnityTransform != null)
				{
					index = UnityTransform.GetSiblingIndex();
					UnityTransform.SetParent(null, false);
					Object.Destroy(UnityTransform.gameObject);
					UnityTransform = null;
				}
				child = value;
				if (child != null)
				{
					Transform display = child.UnityTransform.parent != null ? child.UnityTransform.parent : child.UnityTransform;
					display.SetParent(owner.UnityTransform, false);
					if (index >= 0)
					{
						display.SetSiblingIndex(index);
					}
					UnityTransform = display;
				}
			}
		}
	}

	public class WorldClock
	{
		internal static readonly WorldClock clock = new WorldClock();

		readonly List<Armature> armatures = new List<Armature>();

		internal void Add(Armature armature)
		{
			armatures.Add(armature);
		}

		internal void AdvanceTime(float passedTime)
		{
			armatures.RemoveAll(armature => armature.proxy == null);
			foreach (Armature armature in armatures.ToArray())
			{
				armature.animation.AdvanceTime(passedTime);
			}
		}
	}
}
