/*
 * The piece chosen in the spawn controls; NULL when none is chosen.
 */
public enum SelectedSpawnItem
{
	NULL,
	MIRROR_A,
	MIRROR_B
}
