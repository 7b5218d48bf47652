// Stands in for the Unity engine's inspector and component attributes (they carry no behaviour here
// but SerializeField, which the scene-data defaults read, and RequireComponent, which AddComponent reads).
using System;

namespace UnityEngine
{
	public class PropertyAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;
		public HeaderAttribute (string header) { this.header = header; }
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : PropertyAttribute
	{
		public readonly float height;
		/// <summary>
		/// Unity also has a parameterless form with a default height of 8; here the height must be
		/// given.
		/// </summary>
		public SpaceAttribute (float height) { this.height = height; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent (Type requiredComponent, Type requiredComponent2) : this (requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent (Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this (requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public readonly string componentMenu;
		public AddComponentMenu (string menuName) { componentMenu = menuName; }
	}
}
