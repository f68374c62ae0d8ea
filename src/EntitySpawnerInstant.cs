using UnityEngine;

public class EntitySpawnerInstant : EntitySpawner
{

    /// <summary>
    /// Skips the queue: reparents the entity next to the spawner and calls Recycle at once.
    /// </summary>
    public void RegisterEntity(GameObject value, bool activateAfterRegister = false)
    {
        value.transform.SetParent(transform.parent);
        this.Recycle(); 
	}
}
