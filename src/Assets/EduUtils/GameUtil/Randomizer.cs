/*
 * Draws random integers from an inclusive range, blocking each one drawn; with autoReset the block
 * is cleared once every number has been drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EduUtils.GameUtil
{
	// Draws the numbers min to max, both included, without repeats until its rule is reset.
	public class Randomizer
	{
		public RandomRule randomRule;
		private readonly bool autoReset;

		public Randomizer(int min, int max, bool autoReset)
		{
			randomRule = new RandomRule(min, max);
			this.autoReset = autoReset;
		}

		// The indices of the array.
		public Randomizer(Array items, bool autoReset) : this(0, items.Length - 1, autoReset)
		{
		}

		public int getRandom(bool allowBlocked)
		{
			if (autoReset && !randomRule.hasNumbersLeft())
			{
				randomRule.Reset();
			}
			List<int> numbers = randomRule.Numbers(allowBlocked);
			// With ints, UnityEngine.Random.Range leaves out its max, so any index of numbers can
			// come; if every number is blocked, allowBlocked is false and autoReset is off, the
			// list is empty and indexing it throws.
			int number = numbers[UnityEngine.Random.Range(0, numbers.Count)];
			// The number is blocked even when drawn from the full list, so it can be added twice.
			randomRule.addBlock(number);
			return number;
		}
	}

	public class RandomRule
	{
		private readonly int min, max;
		private readonly List<int> blocked = new List<int>();

		public RandomRule(int min, int max)
		{
			this.min = min;
			this.max = max;
		}

		public void Reset()
		{
			blocked.Clear();
		}

		public bool hasNumbersLeft()
		{
			return Numbers(false).Count > 0;
		}

		public void addBlock(int number)
		{
			blocked.Add(number);
		}

		public int getLastBlock()
		{
			return blocked[blocked.Count - 1];
		}

		internal List<int> Numbers(bool withBlocked)
		{
			// min 2 and max 5 give Range(2, 4), which is 2, 3, 4 and 5.
			return Enumerable.Range(min, max - min + 1).Where(n => withBlocked || !blocked.Contains(n)).ToList();
		}
	}
}
