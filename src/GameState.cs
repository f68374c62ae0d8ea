/*
 * The states that GameManager holds; MAIN_MENU is the default.
 */
public enum GameState
{
	MAIN_MENU,
	LEVEL,
	LEVEL_CLEARED,
	PAUSED
}
