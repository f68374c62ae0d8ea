/*
 * Raised by FloorController with the floor tile that the player touched.
 */
public delegate void OnUserTouchedFloorHandler(FloorTile tile);
