using UnityEngine;

public class GameBounds : MonoBehaviour {
	/// <summary>
	/// Gamebound colliders are tagged GameBounds; this value tells which edge of the play area a
	/// collider guards.
	/// </summary>
	public enum Direction {NORTH, SOUTH, EAST, WEST};
	
	//Designates the direction of this gamebound:
	//designates where player dying
	public Direction direction;
}
