namespace EduUtils.Common
{
	public static class ArrayUtils
	{
		// Shuffles the array in place.
		public static void randomize<T>(ref T[] array)
		{
			for (int i = array.Length - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				(array[i], array[j]) = (array[j], array[i]);
			}
		}
	}
}
