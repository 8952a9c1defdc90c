// Stand-in for Unity's engine API (script attributes and plain enums), not Unity.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is ignored here; Unity stores it for its componentMenu property.
		/// </summary>
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	public enum QueueMode
	{
		CompleteOthers = 0
	}

	public enum RigidbodyConstraints
	{
		None = 0
	}

	public enum TextAlignment
	{
		Left = 0,
		Right = 2
	}

	public enum TextAnchor
	{
		MiddleLeft = 3,
		MiddleRight = 5
	}
}
