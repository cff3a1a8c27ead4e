/*
 * Marker inspector attribute; it carries no fields.
 */
using UnityEngine;

namespace Garravel {
	public class NotEmptyStringAttribute : PropertyAttribute {
		public NotEmptyStringAttribute() { }

	}
}
