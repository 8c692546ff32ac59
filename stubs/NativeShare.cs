// Stand-in for the NativeShare plug-in: sharing is the phone's own service, so the stand-in only
// logs the file it would share.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
	private readonly List<string> files = new List<string>();

	public NativeShare AddFile(string filePath)
	{
		files.Add(filePath);
		return this;
	}

	public void Share()
	{
		foreach (string file in files)
		{
			Debug.Log("NativeShare::Share " + file);
		}
	}
}
