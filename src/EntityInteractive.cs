/*
 * Makes an entity selectable by the player. Selecting shows its marker, deselecting hides it.
 */
using UnityEngine;

public class EntityInteractive : MonoBehaviour
{
	public GameObject markerUserSelected;

	void Awake()
	{
		markerUserSelected.SetActive(false);
	}

	public void Select()
	{
		markerUserSelected.SetActive(true);
	}

	public void Deselect()
	{
		markerUserSelected.SetActive(false);
	}
}
