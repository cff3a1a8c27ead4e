// Stand-in for UnityEngine (Unity 4 engine API): plain inspector attributes, small enums and the SocialPlatforms namespace. Not the engine.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Field, AllowMultiple = false)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute { }

	public enum ThreadPriority { Normal = 2, High = 4 }
}

namespace UnityEngine.SocialPlatforms
{
	internal class SocialPlatformsPlaceholder { }
}
