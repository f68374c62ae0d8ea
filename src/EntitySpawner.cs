/*
 * Holds entities waiting to appear. Registering an entity hides it, and Activate places the most
 * recently registered one at the spawner's position, but only when a downward ray finds a floor
 * tile or direction block underneath. AfterSpawn recycles the spawner once its list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[SelectionBase]
public class EntitySpawner : MonoBehaviour
{
	public float respawnDelay = 2f;
	public float spawnDelay;
	public string id = string.Empty;
	
	[SerializeField] 
    protected List<GameObject> objectsToSpawn = new List<GameObject> ();
		
	private float spawnTimer;
	private float respawnTimer;
	private bool activated;
	protected GameObject spawningEntity;

	// Use this for initialization
	private void Start ()
	{
		Activate ();
	}	
	
	// Update is called once per frame
	private void Update ()
	{
	}

    public void RegisterEntity(GameObject value, bool activateAfterRegister = false)
    {
        objectsToSpawn.Add(value);
		// Entities stay inactive until they are spawned.
		value.SetActive(false);
        if (activateAfterRegister)
        {
            Activate();
        }
	}

    public void Activate()
    {
		activated = true;
		Spawn ();
	}

    protected void Spawn()
    {
        if (objectsToSpawn.Count == 0)
        {
            return;
        }
        if (SurfaceIsClear())
        {
			// Last in, first out: the most recently registered entity spawns first.
			spawningEntity = objectsToSpawn.Last();         
			objectsToSpawn.Remove(spawningEntity);
			BeforeSpawn();
		}
	}
    
    protected void BeforeSpawn()
    {
        spawningEntity.transform.position = transform.position;

        // Detaching lets the spawner's later moves or recycling leave the placed entity where it
        // is.
        transform.SetParent(null);
		spawningEntity.SetActive(true);
	}

    protected void AfterSpawn()
    {
        if (objectsToSpawn.Count == 0)
        {
            this.Recycle();
        }
    }

    private bool SurfaceIsClear()
    {
        Vector3 pos = transform.position;
		// Casting from 2.5 units above finds the surface under the spawn point. Only the first
		// collider hit is checked, and a miss counts as not clear.
		pos.y += 2.5f;
        RaycastHit hit;
        if (Physics.Raycast(pos, Vector3.down, out hit))
        {
            if (hit.collider.tag == "FloorTile" || hit.collider.tag == "BlockDirection")
                return true;            
        }
        return false;
    }
}
