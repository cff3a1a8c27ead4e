/*
 * Inspector attribute that stores the name of a property to check and whether to negate that
 * check.
 */
using UnityEngine;

namespace Garravel {

	public class EditableIfAttribute : PropertyAttribute {
		public readonly string propertyToCheck;
		public readonly bool negate;
		
		public EditableIfAttribute(string propertyToCheck, bool negate = false) {
			this.propertyToCheck = propertyToCheck;
			this.negate = negate;
		}
	}
}
