/*
 * Marker inspector attribute with no data of its own.
 */
using UnityEngine;

namespace Garravel {
	public class NotEmptyReferenceAttribute : PropertyAttribute {
		public NotEmptyReferenceAttribute() { }
	}
}
