/*
 * Holds fixed name strings for scene objects such as the player, water, lava, trees, islands and
 * huts, shared as constants.
 */
using UnityEngine;

public class Constants {
	
	public const string SHADOW = "Shadow";
	public const string PERSON = "Person";
	public const string GOAL = "goal";
	public const string TREE = "Tree";
	public const string WATER = "water";
	public const string PLAYER = "Lavaball";
	public const string ISLAND = "island";
	public const string LAVA = "lava";
	public const string TIME = "time";
	public const string BUILDING = "hutPrefab";
}
