// The example's start: loads the scene and runs the stand-in player on standard input, one
// action a line, until the input ends.
using System;
using UnityEngine;

namespace example
{
	public static class Program
	{
		public static void Main()
		{
			Player.Run(Scene.Load(), Console.In);
		}
	}
}
