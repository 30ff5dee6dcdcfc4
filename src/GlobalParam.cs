/*
 * Lazily builds and caches the resource directory with a trailing slash: the data folder in the
 * editor, persistent data elsewhere.
 */
using UnityEngine;

public class GlobalParam 
{
	private static string s_resdir = null;
	
	public static string ResDir
	{
		get
		{
			if (s_resdir == null)
			{
				if (Application.isEditor)
				{
					s_resdir = Application.dataPath + "/";
				}
				else
				{
					s_resdir = Application.persistentDataPath + "/";
				}
			}

			return s_resdir;
		}
	}
}
