/*
 * Static counters for objects broken and a record bonus.
 */
using UnityEngine;

public static class GameValues
{
	public static int objectsBroken;
	public static int recordBonus;
}
