/*
 * Marker inspector attribute with an empty constructor and no fields.
 */
using UnityEngine;

namespace Garravel {
	public class ShowInEditorAttribute : PropertyAttribute { public ShowInEditorAttribute() { } }
}
