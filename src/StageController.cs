/*
 * Routes the player's one-finger touches in a level while interactive. A touch that begins on a
 * mirror selects it, and moving the finger drags a movable mirror onto the interactive floor tile
 * under it, with a guide line from where the drag began. A touch on an interactive floor tile
 * deselects and goes to FloorController.UserTouchedFloorTile when the floor is interactive; a touch
 * anywhere else deselects and goes to UserTouchedOther. It also switches camera panning, rotates
 * the selected entity and spawns warps from the inventory at the spawn marker.
 */
using UnityEngine;

public class StageController : MonoBehaviour
{
	public MainCameraView cameraController;
	public MainCameraPan cameraPan;
	public FloorController floorController;

	public bool interactive = true;

	private bool cameraPanEnabled;
	private EntityInteractive touchedEntity;
	private Vector3 dragStartPosition;

	public void CameraPanEnable()
	{
		cameraPanEnabled = true;
		cameraPan.PanEnable();
	}

	public void CameraPanDisable()
	{
		cameraPanEnabled = false;
		cameraPan.PanDisable();
	}

	void Update()
	{
		if (!interactive || cameraPanEnabled || Input.touchCount != 1)
		{
			return;
		}

		Touch touch = Input.GetTouch(0);
		switch (touch.phase)
		{
			case TouchPhase.Began:
				TouchBegan(touch);
				break;
			case TouchPhase.Moved:
				TouchMoved(touch);
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				TouchEnded();
				break;
		}
	}

	private void TouchBegan(Touch touch)
	{
		touchedEntity = null;
		RaycastHit hit;
		if (!Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit))
		{
			UserTouchedOther();
			return;
		}

		EntityInteractive entity = hit.collider.GetComponentInParent<EntityInteractive>();
		if (entity != null && entity.enabled)
		{
			touchedEntity = entity;
			dragStartPosition = entity.transform.position;
			EntityInteractiveController.instance.Select(entity);
			return;
		}

		FloorTile tile = hit.collider.GetComponentInParent<FloorTile>();
		if (tile != null)
		{
			if (tile.interactive && floorController.interactive)
			{
				EntityInteractiveController.instance.DeselectAllEntities();
				floorController.UserTouchedFloorTile(tile);
			}
			return;
		}

		UserTouchedOther();
	}

	private void UserTouchedOther()
	{
		EntityInteractiveController.instance.DeselectAllEntities();
		floorController.UserTouchedOther();
	}

	private void TouchMoved(Touch touch)
	{
		if (touchedEntity == null)
		{
			return;
		}
		EntityInteractiveMovable movable = touchedEntity.GetComponent<EntityInteractiveMovable>();
		if (movable == null || !movable.enabled)
		{
			return;
		}
		movable.isDraging = true;

		foreach (RaycastHit hit in Physics.RaycastAll(Camera.main.ScreenPointToRay(touch.position)))
		{
			FloorTile tile = hit.collider.GetComponent<FloorTile>();
			if (tile != null)
			{
				if (tile.interactive && floorController.interactive)
				{
					movable.MoveTo(tile.transform.position);
					DistanceLine.Instance.SetPosition(dragStartPosition, movable.transform.position);
				}
				return;
			}
		}
	}

	private void TouchEnded()
	{
		if (touchedEntity != null && touchedEntity.GetComponent<EntityInteractiveMovable>() != null)
		{
			touchedEntity.GetComponent<EntityInteractiveMovable>().isDraging = false;
			DistanceLine.Instance.Clear();
		}
		touchedEntity = null;
	}

	public void EntityInteractiveRotateLeft()
	{
		EntityInteractiveRotatable rotatable = SelectedRotatable();
		if (rotatable != null)
		{
			rotatable.RotateLeft();
		}
	}

	public void EntityInteractiveRotateRight()
	{
		EntityInteractiveRotatable rotatable = SelectedRotatable();
		if (rotatable != null)
		{
			rotatable.RotateRight();
		}
	}

	private EntityInteractiveRotatable SelectedRotatable()
	{
		EntityInteractive selected = EntityInteractiveController.instance.Selected;
		if (selected == null)
		{
			return null;
		}
		EntityInteractiveRotatable rotatable = selected.GetComponent<EntityInteractiveRotatable>();
		return rotatable != null && rotatable.enabled ? rotatable : null;
	}

	public void SpawnWarpInMovable()
	{
		if (InventoryManager.instance.AmountWarpInMovable() > 0)
		{
			floorController.Spawn(InventoryManager.instance.GetRegisteredWarpInMovable());
		}
	}

	public void SpawnWarpOutMovable()
	{
		if (InventoryManager.instance.AmountWarpOutMovable() > 0)
		{
			floorController.Spawn(InventoryManager.instance.GetRegisteredWarpOutMovable());
		}
	}
}
