using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Extensions.Collections.Generic
{                    
	/// <summary>
	/// Per-enum facts worked out once: value range, count of negatives, and values ordered with
	/// negatives first.
	/// </summary>
	public class EnumValues <_enum> where _enum : IComparable, IFormattable, IConvertible
	{
		private static readonly int mAX_INT;
		private static readonly int mIN_INT;
		private static readonly int cOUT_OF_NEGATIVES;
		private static readonly List <_enum> lIST;

		static EnumValues ()
		{
			mAX_INT = int.MinValue;
			mIN_INT = int.MaxValue;
			Array aray = Enum.GetValues (typeof(_enum));
			LinkedList <_enum> ints = new LinkedList<_enum> ();
			LinkedListNode<_enum> beforeNode = null;
			_enum current;
			int currentValue;
			int maxValue = int.MinValue;
			int minValue = int.MaxValue;
			int counr = 0;
			for (int i = 0; i < aray.Length; i++) {
				current = (_enum) aray.GetValue (i);
				// Unboxing to int needs an int-based enum.
				currentValue = (int) aray.GetValue (i);
				maxValue = Mathf.Max (maxValue, currentValue);
				minValue = Mathf.Min (minValue, currentValue);					
				if (currentValue >= 0) {
					ints.AddLast (current);
				}
				else {
					// Negatives go before the first node at the time of the first negative,
					// keeping their original order ahead of the non-negatives; with no
					// non-negative yet, ints.First is null and AddBefore throws.
					if(beforeNode == null){
						counr++;
						beforeNode = ints.First;
						ints.AddBefore(beforeNode, current);
					}
					else{
						counr++;
						ints.AddBefore(beforeNode, current);
					}
				}
			}
			// With an empty enum these stay int.MinValue and int.MaxValue.
			EnumValues<_enum>.mAX_INT = maxValue;
			EnumValues<_enum>.mIN_INT = minValue;
			EnumValues<_enum>.cOUT_OF_NEGATIVES = counr;
			EnumValues<_enum>.lIST = ints.ToList ();
		}

		public EnumValues (){}

		public static int MAX_INT
		{
			get
			{
				return mAX_INT;
			}
		}

		public static int MIN_INT
		{
			get
			{
				return mIN_INT;
			}
		}

		public static List<_enum> LIST
		{
			get
			{
				return lIST;
			}
		}

		public static int COUNT_OF_NEGATIVES
		{
			get
			{
				return cOUT_OF_NEGATIVES;
			}
		}
	}
}
