/*
 * The spawn controls: one counter button per kind of inventory piece. Invalidate shows each kind's
 * count and disables a button whose kind has run out. The chosen piece stays chosen: choosing it
 * while the spawn marker shows, or touching a floor tile while it is chosen, spawns one from the
 * inventory there and selects it; a piece that the tile cannot take goes back to the inventory.
 * Disable makes the buttons unpressable; Enable restores them.
 */
using UnityEngine;

public class GUISpawnControls : MonoBehaviour
{
	public GUISpawnControlsButton buttonMirrorA;
	public GUISpawnControlsButton buttonMirrorB;
	public GUISpawnControlsButton buttonWarpIn;
	public GUISpawnControlsButton buttonWarpOut;

	private SelectedSpawnItem selected = SelectedSpawnItem.NULL;

	public SelectedSpawnItem selectedSpawnItem
	{
		get { return selected; }
		set
		{
			selected = value;
			buttonMirrorA.Deselect();
			buttonMirrorB.Deselect();
			if (selected == SelectedSpawnItem.MIRROR_A)
			{
				buttonMirrorA.Select();
			}
			if (selected == SelectedSpawnItem.MIRROR_B)
			{
				buttonMirrorB.Select();
			}
			if (selected != SelectedSpawnItem.NULL && FloorController.instance.spawnMarker.IsShowing)
			{
				SpawnSelected();
			}
		}
	}

	void Awake()
	{
		FloorController.instance.OnUserTouchedFloor += HandleOnUserTouchedFloor;
	}

	void OnDestroy()
	{
		FloorController.instance.OnUserTouchedFloor -= HandleOnUserTouchedFloor;
	}

	private void HandleOnUserTouchedFloor(FloorTile tile)
	{
		if (selected != SelectedSpawnItem.NULL)
		{
			SpawnSelected();
		}
	}

	private void SpawnSelected()
	{
		InventoryManager inventory = InventoryManager.instance;
		GameObject entity = null;
		switch (selected)
		{
			case SelectedSpawnItem.MIRROR_A:
				if (inventory.AmountMirrorsA() > 0) entity = inventory.GetRegisteredMirrorA();
				break;
			case SelectedSpawnItem.MIRROR_B:
				if (inventory.AmountMirrorsB() > 0) entity = inventory.GetRegisteredMirrorB();
				break;
		}
		if (entity == null)
		{
			AnimateDisabled();
			return;
		}
		FloorController.instance.Spawn(entity);
		if (!entity.activeSelf)
		{
			// The tile under the marker is taken: the piece goes back to the inventory, which
			// finds its kind only while it is active.
			entity.SetActive(true);
			inventory.Register(entity);
			return;
		}
		EntityInteractive interactive = entity.GetComponentInChildren<EntityInteractive>();
		if (interactive != null)
		{
			EntityInteractiveController.instance.Select(interactive);
		}
	}

	public void Invalidate()
	{
		InventoryManager inventory = InventoryManager.instance;
		SetAmount(buttonMirrorA, inventory.AmountMirrorsA());
		SetAmount(buttonMirrorB, inventory.AmountMirrorsB());
		SetAmount(buttonWarpIn, inventory.AmountWarpInMovable());
		SetAmount(buttonWarpOut, inventory.AmountWarpOutMovable());
	}

	private void SetAmount(GUISpawnControlsButton button, int amount)
	{
		button.Amount = amount;
		button.Interactive(amount > 0);
	}

	public void Enable()
	{
		Invalidate();
	}

	public void Disable()
	{
		foreach (var button in new[] { buttonMirrorA, buttonMirrorB, buttonWarpIn, buttonWarpOut })
		{
			button.GetComponent<UnityEngine.UI.Button>().interactable = false;
		}
	}

	public void Show(bool animate)
	{
		gameObject.SetActive(true);
		if (animate)
		{
			transform.localScale = new Vector3(1, 0, 1);
			LeanTween.scaleY(gameObject, 1, 0.3f).setEase(LeanTweenType.easeOutQuad);
		}
	}

	public void Hide(bool animate)
	{
		LeanTween.cancel(gameObject);
		transform.localScale = Vector3.one;
		gameObject.SetActive(false);
	}

	public void Reset()
	{
		selectedSpawnItem = SelectedSpawnItem.NULL;
	}

	public void AnimateDisabled()
	{
		LeanTween.cancel(gameObject);
		transform.localScale = Vector3.one * 0.9f;
		LeanTween.scale(gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutElastic);
	}
}
