/*
 * Keeps a stock of four kinds of placeable pieces as deactivated GameObjects, with one list per
 * kind, sorted by which component the object or its children carry. Register files a piece and
 * hides it. The Get methods remove and return the most recently stored piece of a kind, last in,
 * first out, and the Amount methods report counts. Every change calls Invalidate on the spawn
 * controls, and as a Manager the lists are emptied on Reset when the game returns to the main
 * menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class InventoryManager : Manager
{
	private List<GameObject> registeredMirrorsA = new List<GameObject>();
    private List<GameObject> registeredMirrorsB = new List<GameObject>();
	private List<GameObject> registeredWarpInMovable = new List<GameObject>();
	private List<GameObject> registeredWarpOutMovable = new List<GameObject>();	
	
    /// <summary>
    /// Told through Invalidate after every stock change, so it must be assigned before Register or
    /// any Get method runs.
    /// </summary>
    public GUISpawnControls guiSpawnControls;
	private static InventoryManager _instance;

	public static bool isActive 
	{ 
		get { return _instance != null; } 
	}
	
	public static InventoryManager instance 
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(InventoryManager)) as InventoryManager;
				if (_instance == null)
				{
					var go = new GameObject("_inventorymanager");
					_instance = go.AddComponent<InventoryManager>();
				}
			}

			return _instance;
		}
	}

	public override void Reset()
	{
		registeredMirrorsA.Clear();
        registeredMirrorsB.Clear();
		registeredWarpInMovable.Clear();
		registeredWarpOutMovable.Clear();		
	}

	/// <summary>
	/// Checks run in the order MirrorA, MirrorB, WarpInMovable, WarpOutMovable, so an object
	/// carrying more than one goes only into the first matching list. An object matching none is
	/// neither stored nor deactivated.
	/// </summary>
	public void Register(GameObject value)
	{
		if(value.transform.gameObject.GetComponentInChildren<MirrorA>())
        {
            registeredMirrorsA.Add(value);
			guiSpawnControls.Invalidate();
			value.SetActive(false);
            return;
        }
        
		if(value.transform.gameObject.GetComponentInChildren<MirrorB>())
        {
            registeredMirrorsB.Add(value);
			guiSpawnControls.Invalidate();
			value.SetActive(false);
            return;
        }
        
		if(value.transform.gameObject.GetComponentInChildren<WarpInMovable>())
        {
            registeredWarpInMovable.Add(value);
			guiSpawnControls.Invalidate();
			value.SetActive(false);
            return;
        }
        
		if(value.transform.gameObject.GetComponentInChildren<WarpOutMovable>())
        {
            registeredWarpOutMovable.Add(value);
			guiSpawnControls.Invalidate();
			value.SetActive(false);
            return;
        }
	}

    public int AmountMirrorsA()
    {
        return registeredMirrorsA.Count();
    }

    public int AmountMirrorsB()
    {
        return registeredMirrorsB.Count();
    }
    
    public int AmountWarpInMovable()
    {
        return registeredWarpInMovable.Count();
    }

    public int AmountWarpOutMovable()
    {
        return registeredWarpOutMovable.Count();
    }
	
	public int AmountTotal()
    {
        return AmountMirrorsA() + AmountMirrorsB() + AmountWarpInMovable() + AmountWarpOutMovable(); 
    }    

    /// <summary>
    /// Takes from the end of the list. Last throws on an empty list, so AmountMirrorsA must be
    /// above zero before calling; the other Get methods follow the same rule.
    /// </summary>
    public GameObject GetRegisteredMirrorA()
    {
        GameObject go = registeredMirrorsA.Last();
        registeredMirrorsA.RemoveAt(registeredMirrorsA.Count - 1);
        guiSpawnControls.Invalidate();
        return go;
    }

    public GameObject GetRegisteredMirrorB()
    {
        GameObject go = registeredMirrorsB.Last();
        registeredMirrorsB.RemoveAt(registeredMirrorsB.Count - 1);
        guiSpawnControls.Invalidate();
        return go;
    }
    
    public GameObject GetRegisteredWarpInMovable()
    {
        GameObject go = registeredWarpInMovable.Last();
        registeredWarpInMovable.RemoveAt(registeredWarpInMovable.Count - 1);
        guiSpawnControls.Invalidate();
        return go;
    }
    
    public GameObject GetRegisteredWarpOutMovable()
    {
        GameObject go = registeredWarpOutMovable.Last();
        registeredWarpOutMovable.RemoveAt(registeredWarpOutMovable.Count - 1);
        guiSpawnControls.Invalidate();
        return go;
    }    
}
