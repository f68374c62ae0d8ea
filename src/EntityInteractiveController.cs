/*
 * Singleton holding the entity that the player has selected. Selecting shows the entity's marker
 * and the rotation controls; deselecting hides them.
 */
using UnityEngine;

/// <summary>
/// Singleton that keeps the one selected interactive entity and keeps its marker and the mirror
/// controls in step with that selection.
/// </summary>
public class EntityInteractiveController : MonoBehaviour
{
	private static EntityInteractiveController _instance;
	private EntityInteractive selected;

	/// <summary>
	/// Finds a controller already in the scene on first use, or creates an object carrying one, and
	/// caches it.
	/// </summary>
	public static EntityInteractiveController instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(EntityInteractiveController)) as EntityInteractiveController;
				if (_instance == null)
				{
					var go = new GameObject("_entityinteractivecontroller");
					_instance = go.AddComponent<EntityInteractiveController>();
				}
			}
			return _instance;
		}
	}

	public EntityInteractive Selected
	{
		get { return selected; }
	}

	public void Select(EntityInteractive value)
	{
		// Reselecting the current entity returns early, so the sound doesn't replay and the
		// controls aren't reset.
		if (selected == value)
		{
			return;
		}
		// Clearing first hides the old entity's marker and the mirror controls.
		DeselectAllEntities();
		selected = value;
		selected.Select();
		Sounds.Instance.Play(Sounds.Instance.SFXEntitySelect);

		// The mirror controls come back only for an entity with an enabled
		// EntityInteractiveRotatable.
		var rotatable = selected.GetComponent<EntityInteractiveRotatable>();
		if (rotatable != null && rotatable.enabled)
		{
			GameControlsGUI.instance.MirrorSelected();
		}
	}

	public void DeselectAllEntities()
	{
		if (selected != null)
		{
			selected.Deselect();
		}
		selected = null;
		GameControlsGUI.instance.AllMirrorsDeselected();
	}
}
