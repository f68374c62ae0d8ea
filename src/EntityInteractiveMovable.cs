/*
 * Lets the player drag a selected entity from floor tile to floor tile. isDraging is true while a
 * drag is under way.
 */
using UnityEngine;

public class EntityInteractiveMovable : MonoBehaviour
{
	public bool isDraging;

	public void MoveTo(Vector3 position)
	{
		if (transform.position == position)
		{
			return;
		}
		transform.position = position;
		Sounds.Instance.Play(Sounds.Instance.SFXEntityMove);
	}
}
