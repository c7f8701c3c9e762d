/*
 * Caches facts about an enum once per enum type in the static constructor: the largest and
 * smallest numeric values, the count of negative values, and a list of the values. The list puts
 * negatives first, in the order they were met, ahead of the non-negatives, which keep their order.
 * EnumContainer uses MAX_INT to size its array and LIST as its enumeration order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Extensions.Collections.Generic
{                    
	public class EnumValues <_enum> where _enum : IComparable, IFormattable, IConvertible
	{
		private static readonly int maxInt;
		private static readonly int minInt;
		private static readonly int countOfNegatives;
		private static readonly List <_enum> list;

		static EnumValues ()
		{
			maxInt = int.MinValue;
			minInt = int.MaxValue;
			Array values = Enum.GetValues (typeof(_enum));
			LinkedList <_enum> ints = new LinkedList<_enum> ();
			LinkedListNode<_enum> beforeNode = null;
			_enum current;
			int currentValue;
			int maxValue = int.MinValue;
			int minValue = int.MaxValue;
			int negatives = 0;
			for (int i = 0; i < values.Length; i++) {
				current = (_enum) values.GetValue (i);
				// Unboxes to int, so the enum's underlying type must be int.
				currentValue = (int) values.GetValue (i);
				maxValue = Mathf.Max (maxValue, currentValue);
				minValue = Mathf.Min (minValue, currentValue);					
				if (currentValue >= 0) {
					ints.AddLast (current);
				}
				else {
					if(beforeNode == null){
						negatives++;
						// The first negative is inserted before the current head, and later
						// negatives before that same node. With values [0, 2, -3, -1] the result
						// is [-3, -1, 0, 2].
						beforeNode = ints.First;
						ints.AddBefore(beforeNode, current);
					}
					else{
						negatives++;
						ints.AddBefore(beforeNode, current);
					}
				}
			}
			// Locals are copied into the readonly statics only after the loop ends.
			EnumValues<_enum>.maxInt = maxValue;
			EnumValues<_enum>.minInt = minValue;
			EnumValues<_enum>.countOfNegatives = negatives;
			EnumValues<_enum>.list = ints.ToList ();
		}

		public EnumValues (){}

		public static int MAX_INT
		{
			get
			{
				return maxInt;
			}
		}

		public static int MIN_INT
		{
			get
			{
				return minInt;
			}
		}

		public static List<_enum> LIST
		{
			get
			{
				return list;
			}
		}

		public static int COUNT_OF_NEGATIVES
		{
			get
			{
				return countOfNegatives;
			}
		}
	}
}
