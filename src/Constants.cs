/*
 * Static integers; ARCADE is 0 and INFINITE keeps default 0.
 */
using UnityEngine;

public class Constants{
	public static readonly int ARCADE=0;
	public static readonly int INFINITE;
}
