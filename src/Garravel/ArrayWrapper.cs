using System;
using System.Collections.Generic;

namespace Garravel {

	/// <summary>
	/// Some useful functions to work with arrays.
	/// </summary>
	public static class ArrayWrapper {

		/// <summary>
		/// Replaces null elements with new instances. A null array becomes an empty array.
		/// </summary>
		/// <param name="array">The array to fix.</param>
		public static void Fix<T>(ref T[] array) where T : new() {
			// A null array becomes empty, so callers always get back an array that is not null.
			if (array == null) {
				array = new T[0];
			}

			for (int i = 0, size = array.Length; i < size; i++) {
				if (array[i] == null) {
					// For value types default(T) is not null, so those slots stay unchanged. Only
					// null references are replaced with new T().
					T defaultValue = default(T);
					array[i] = defaultValue != null ? defaultValue : new T();
				}
			}
		}

		/// <summary>
		/// Appends an element to the array.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="obj">The element to be appended.</param>
		public static void Add<T>(ref T[] array, T obj) {
			// Every call copies the whole array, so appending n items one by one costs O(n²).
			int size = Length(array);
			Resize(ref array, size + 1);
			array[size] = obj;
		}

		/// <summary>
		/// Inserts an element at a specified position in the array.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="obj">The element to be inserted.</param>
		/// <param name="index">The zero-based index at which the element should be inserted.</param>
		public static void Insert<T>(ref T[] array, T obj, int index) {
			int size = Length(array);
			Resize(ref array, size + 1);
			// An out-of-range index is clamped, so a negative index inserts at the front and one
			// past the end appends.
			if (index < 0) {
				index = 0;
			} else if (index > size) {
				index = size;
			}

			// Shifts elements right from the end so that none is overwritten before it has been
			// moved.
			for (int i = size; index < i; i--) {
				array[i] = array[i - 1];
			}

			array[index] = obj;
		}

		/// <summary>
		/// Shrinks collection removing all nulls.
		/// </summary>
		/// <param name="array">The array.</param>
		public static void RemoveNulls<T>(ref T[] array) where T : class {
			if (array != null) {
				int lenght = array.Length;
				int outerIndex = 0;
				// Compacts the array in place while keeping order. For example, [a, null, b]
				// becomes [a, b].
				for (int innerIndex = 0; innerIndex < lenght; innerIndex++) {
					if (array[innerIndex] != null) {
						if (outerIndex != innerIndex) {
							array[outerIndex] = array[innerIndex];
						}
						outerIndex++;
					}
				}

				// Resizes only when something was removed, so no new array is allocated otherwise.
				if (lenght != outerIndex) {
					Resize(ref array, outerIndex);
				}
			}
		}

		/// <summary>
		/// Removes first occurrence of an element in the array. Replacement is performed to the left (element at the right of the removed element replaces it).
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="obj">The element to be removed.</param>
		public static void Remove<T>(ref T[] array, T obj) {
			// If the element is not found, IndexOf returns -1 and RemoveAt does nothing.
			RemoveAt(ref array, IndexOf(array, obj));
		}

		/// <summary>
		/// Removes an element at the specified position in the array.Replacement is performed to the left (element at the right of the removed element replaces it).
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public static void RemoveAt<T>(ref T[] array, int index) {
			int length = Length(array);
			// An index outside the array, or a null array, is ignored without error.
			if (index >= 0 && index < length) {
				for (int i = index + 1; i < length; i++) {
					array[i - 1] = array[i];
				}

				Resize(ref array, length - 1);
			}
		}

		/// <summary>
		/// Determines whether the specified element is in the array.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="obj">The element to locate.</param>
		/// <returns>Returns true if the array contains the specified element, else return false.</returns>
		public static bool Contains<T>(T[] array, T obj) {
			return IndexOf(array, obj) >= 0;
		}

		/// <summary>
		/// Searches for the specified element and returns the index of the first occurrence.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="obj">The element to locate.</param>
		/// <returns>The index of the first occurrence of the specified element.</returns>
		public static int IndexOf<T>(this T[] array, T obj) {
			// Compares with the default equality comparer, so Equals overrides apply and a null
			// element can be found.
			EqualityComparer<T> comparer = EqualityComparer<T>.Default;
			for (int i = 0, length = Length(array); i < length; i++) {
				if (comparer.Equals(array[i], obj)) {
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Searches for the specified element and returns the index of the last occurrence.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="obj">The element to locate.</param>
		/// <returns>The index of the last occurrence of the specified element.</returns>
		public static int LastIndexOf<T>(this T[] array, T obj) {
			EqualityComparer<T> comparer = EqualityComparer<T>.Default;
			for (int i = Length(array) - 1; 0 <= i; i--) {
				if (comparer.Equals(array[i], obj)) {
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Checks if array is null and if not return the array length. Not exists in .NET, but could be replaced to null != array ? array.Length : 0.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <returns>The array length.</returns>
		public static int Length<T>(T[] array) {
			// A null array counts as length 0.
			return array != null ? array.Length : 0;
		}

		/// <summary>
		/// Resizes the specified array.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="size">The new size of the array.</param>
		public static void Resize<T>(ref T[] array, int size) {
			if (size < 0) {
				throw new ArgumentException("Size can't be negative.");
			}

			// Reallocates only when the size differs. The new array keeps the first min(old, new)
			// elements, and any extra slots hold default values.
			if (array == null || array.Length != size) {
				T[] newArray = new T[size];
				if (array != null) {
					for (int i = size < array.Length ? size : array.Length, j = 0; j < i; j++) {
						newArray[j] = array[j];
					}
				}

				array = newArray;
			}
		}

		/// <summary>
		/// Ensures that teh array has at least size or increase its size.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="size">The size to ensure.</param>
		public static void Preserve<T>(ref T[] array, int size) {
			// This only grows the array and never shrinks it.
			if (Length(array) < size) {
				Resize(ref array, size);
			}
		}

		/// <summary>
		/// Sets all elements of the array to null.
		/// </summary>
		/// <param name="array">The array.</param>
		public static void Clean<T>(ref T[] array) where T : class {
			// Clears the elements but keeps the length.
			for (int i = 0, length = Length(array); i < length; i++) {
				array[i] = null;
			}
		}

		/// <summary>
		/// Copy elements from source array to destination.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="destination">The destination.</param>
		public static void SafeCopy<T>(this T[] source, ref T[] destination) {
			if (source != null && destination != null) {
				// Copies up to the shorter of the two lengths. The destination is not resized.
				for (int i = 0, length = source.Length < destination.Length ? source.Length : destination.Length; i < length; i++) {
					destination[i] = source[i];
				}
			}
		}

		/// <summary>
		/// Same as SafeCopy, but doesn't check nulls!
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="destination">The destination.</param>
		public static void Copy<T>(this T[] source, ref T[] destination) {
			for (int i = 0, length = source.Length < destination.Length ? source.Length : destination.Length; i < length; i++) {
				destination[i] = source[i];
			}
		}

		/// <summary>
		/// Same as SafeCopy, but doesn't check nulls!
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="destination">The destination.</param>
		/// <param name="length">Length of source array to copy.</param>
		public static void Copy<T>(this T[] source, ref T[] destination, int length) {
			// The caller must make sure length fits both arrays, or the index will go out of
			// range.
			for (int i = 0; i < length; i++) {
				destination[i] = source[i];
			}
		}

		/// <summary>
		/// Same as SafeCopy, but doesn't check nulls!
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="destination">The destination.</param>
		/// <param name="sourceOffset">Start index of the source array.</param>
		/// <param name="destinationOffset">Start index of the destination array.</param>
		/// <param name="length">Length of source array to copy.</param>
		public static void Copy<T>(this T[] source, ref T[] destination, int sourceOffset, int destinationOffset, int length) {
			// Both offsets move forward together, so the slices must not run past either array's
			// bounds.
			for (int i = 0; i < length; i++) {
				destination[destinationOffset++] = source[sourceOffset++];
			}
		}

	}
}
