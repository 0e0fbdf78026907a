// Stand-in for the UnityEngine inspector/component attributes the game's scripts carry; only RequireComponent acts (AddComponent adds the required components first).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] Types;

		public RequireComponent(Type requiredComponent)
		{
			Types = new[] { requiredComponent };
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2)
		{
			Types = new[] { requiredComponent, requiredComponent2 };
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
