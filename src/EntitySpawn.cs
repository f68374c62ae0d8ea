/*
 * Editor-placed placeholder that runs in edit mode but acts only in play mode. At Start it moves
 * its created object up to its own parent, hands the object over according to
 * spawnTypeChoiceIndex, and destroys itself. Index 0 gives it to the inventory, 1 gives it to a
 * new pooled spawner at this position, and 2 gives it to the assigned spawner if one is set.
 */
using System.Xml.XPath;
using UnityEngine;

[ExecuteInEditMode]
[System.Serializable]
public class EntitySpawn : MonoBehaviour
{
	[SerializeField]
    public EntitySpawner spawner;
	[HideInInspector]
	[SerializeField] private int choiceIndex = 0;
    [SerializeField] private int spawnTypeChoiceIndex = 0;    
    [SerializeField] public GameObject prefabToSpawn;
    [SerializeField] private GameObject createdPrefab;
	// Use this for initialization
	private void Awake ()
	{
	}

    private void Start()
    {
        if (Application.isPlaying)
        {
            // Reparenting first lets the object outlive this placeholder if it was a child.
            createdPrefab.transform.SetParent(transform.parent);
            switch (spawnTypeChoiceIndex)
            {
                    case 0:
                    InventoryManager.instance.Register (createdPrefab.gameObject);
                        break;
                    case 1:
                        // Takes a copy from ObjectPool, using the assigned spawner as the prefab.
                        var entitySpawner = ObjectPool.Spawn<EntitySpawner>(spawner, gameObject.transform.position);
                        entitySpawner.RegisterEntity(createdPrefab.gameObject, true);
                        break;
                    case 2:
                        // If no spawner is assigned, the object is left as it is.
                        if (spawner != null)
                        {
                            spawner.RegisterEntity(createdPrefab.gameObject, true);
                        }
                        break;
            }
            Destroy(gameObject);                     
        }
    }
        
	
	// Update is called once per frame
	private void Update ()
	{
	}

	public EntitySpawner Spawner {
		get {			
			return spawner;
		}
		
		set { spawner = value; }
	}

	public int ChoiceIndex {
		get { return choiceIndex; }
		set { choiceIndex = value; }
	}

	public int SpawnTypeChoiceIndex {
		get { return spawnTypeChoiceIndex; }
		set { spawnTypeChoiceIndex = value; }
	}
}
