/*
 * Singleton that routes floor touches. Touching a tile shows the spawn marker on it and raises
 * OnUserTouchedFloor, and touching anything else hides the marker. Spawn hands an entity to a
 * pooled instant spawner at the marker's position. Level lifecycle overrides reset interactivity
 * when a level loads and hide the marker when a level is cleared or exited.
 */
using UnityEngine;

public class FloorController : BaseClass
{
    public event OnUserTouchedFloorHandler OnUserTouchedFloor;
    
    public EntitySpawnerInstant ES;
    public EntitySpawnMarker spawnMarker;

    private static FloorController _instance;

    public bool interactive = true;

    public static bool isActive
    {
        get { return _instance != null; }
    }

	public static FloorController instance
	{
		get
		{
			if(_instance == null)
			{				
				// Searches the scene first and creates a new object only if none is found.
				_instance = FindObjectOfType(typeof(FloorController)) as FloorController;				
				if (_instance == null)
				{					
                    var FloorControllerObject = new GameObject("_floorcontroller_ohdarn");                  
                    _instance = FloorControllerObject.AddComponent<FloorController>();					
				}
			}		
		   
			return _instance;
		}
	}

	public override void OnLevelLoaded()
	{
        interactive = true;
        
	}


    public override void OnLevelCleared()
	{
        spawnMarker.Hide();

    }

    public override void OnLevelExited()
    {
        // This path checks the marker for null before hiding it. OnLevelCleared does not.
        if (spawnMarker)
        {
            spawnMarker.Hide();
        }

        
    }


    public void UserTouchedFloorTile ( FloorTile tile )
    {
        spawnMarker.Show();
        spawnMarker.SetPos(tile.transform.position);
        if (OnUserTouchedFloor != null)
        {
            OnUserTouchedFloor(tile);
        }
    }

    public void UserTouchedOther()
    {
        spawnMarker.Hide();

    }

    public void Hint()
    {

    }

    public GameObject Spawn( GameObject value )
    {

        Sounds.Instance.Play(Sounds.Instance.SFXEntitySpawnManual);


        // Hide only deactivates the marker, so its position is still valid on the next line.
        spawnMarker.Hide();
        EntitySpawner spawner = ObjectPool.Spawn<EntitySpawnerInstant>(ES, spawnMarker.transform.position);

        spawner.RegisterEntity(value, true);
        // Returns the same object it was given.
        return value;
    }
}
