/*
 * Supplies random numbers. Rand lazily creates one tick-seeded Random and hands out that shared
 * instance. Next and NextDouble draw from a separate static Random, locked so that concurrent
 * callers never use it at the same moment.
 */
using System;

namespace ScoutLib
{
	///<summary>
	///Miscellaneous Utility.
	///</summary>
	public class Utility
	{
		static private Random rand = null;
		private static Random random = new Random();

		
		public static Random Rand() { 
			if(rand == null) { rand = new Random((int)DateTime.Now.Ticks); }
			return(rand);
		}

		public static double NextDouble()
		{
			double d = 0;

			lock(random) { d = random.NextDouble(); }
			return(d);
		}
		
		public static int Next(int val)
		{
			int i = 0;

			lock(random) { i = random.Next(val); }
			return(i);
		}
		
		public static int Next(int min, int max)
		{
			int i = 0;

			lock(random) { i = random.Next(min, max); }
			return(i);
		}
	}
}
