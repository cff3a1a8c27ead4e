/*
 * Logging helpers that report failed conditions, null references and unset inspector fields,
 * naming an object by its path in the scene hierarchy. Methods marked Conditional are dropped,
 * together with their arguments, from builds where the caller defines neither DEBUG nor
 * UNITY_EDITOR.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace Garravel {
	public class DebugUtils {
		
		[Conditional("DEBUG"), Conditional("UNITY_EDITOR") ]
		public static void Assert(bool condition, string message = "") {
			if (!condition) {
				Debug.LogError("Condition fail. " + message);
			}
		}
		
		[Conditional("DEBUG"), Conditional("UNITY_EDITOR") ]
		public static void Warning(bool condition, string message = "") {
			if (!condition) {
				Debug.LogWarning("Condition fail. " + message);
			}
		}
		
		[Conditional("UNITY_EDITOR"),Conditional("DEBUG")]
		public static void AssertNull(object obj, string message = "") {
			if (obj == null) {
				Debug.LogError("Null reference. " + message);
			}
		}
		
		/// <summary>
		/// This method has no Conditional attribute, so it runs in every build.
		/// </summary>
		public static void WarningNull(object obj, string message = "") {
			if (obj == null) {
				Debug.LogWarning("Null reference. " + message);
			}
		} 
		
		[Conditional("DEBUG"), Conditional("UNITY_EDITOR") ]
		public static void AssertInspectorVariableObject(object variable, object obj, string variableName, string message = "") {
			if (variable == null) {
				Debug.LogError("Required variable '" + variableName + "' was not set in object: " + GetNameInHierarchy(obj) + ". " + message);
			}
		}
		
		[Conditional("DEBUG"), Conditional("UNITY_EDITOR") ]
		public static void WarningInspectorVariableObject(object variable, object obj, string variableName, string message = "") {
			if (variable == null) {
				Debug.LogWarning("Required variable '" + variableName + "' was not set in object: " + GetNameInHierarchy(obj) + ". " + message);
			}
		}
		
		/// <summary>
		/// Any other type, null included, yields (null). A component gives its object's path
		/// followed by its type name.
		/// </summary>
		public static string GetNameInHierarchy(object obj) {
			if (obj is Transform) {
				return GetNameFromTransform(obj as Transform);
			}
			
			if (obj is GameObject) {
				return GetNameFromTransform((obj as GameObject).transform);
			}
			
			if (obj is MonoBehaviour) {
				MonoBehaviour monoBehaviour = obj as MonoBehaviour;
				return GetNameInHierarchy(monoBehaviour.transform) + "(component '" + monoBehaviour.GetType().Name + "')";
			}
			
			return "(null)";
		}
		
		private static string GetNameFromTransform(Transform t) {
			string path = string.Empty;
			// Casting to object compares the bare reference, skipping UnityEngine.Object's
			// overloaded ==. A child under Root gives 'Root' > 'Child'.
			while ((object)t != null) {
				path = "'" + t.name + "'" + path;
				t = t.parent;
				if ((object)t != null) {
					path = " > " + path;
				}
			}
			
			return path;
		}
		
	}

}
