/*
 * Inspector attribute holding int bounds, defaulting to the full int range.
 */
using UnityEngine;

namespace Garravel {
	public class IntConstraintsAttribute : PropertyAttribute {
		public int min = int.MinValue;
		public int max = int.MaxValue;
		
		public IntConstraintsAttribute() {
		}
	}
}
