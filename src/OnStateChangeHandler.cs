/*
 * Raised by GameManager after every GameState change.
 */
public delegate void OnStateChangeHandler();
