/*
 * Holds every Manager that registers itself and, when ResetAllManagers runs, calls Reset on each
 * one in registration order. The instance is found in the scene or created on first access.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour 
{
	private List<Manager> registered = new List<Manager>();
	private static LevelManager _instance;

	public static bool isActive 
	{ 
		get { return _instance != null; } 
	}
	
	public static LevelManager instance 
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(LevelManager)) as LevelManager;
				if (_instance == null)
				{
					var go = new GameObject("_levelmanager");
					_instance = go.AddComponent<LevelManager>();
				}
			}

			return _instance;
		}
	}

	public void RegisterManager(Manager value)
	{
		// Duplicates aren't checked, so a manager registered twice is reset twice.
		registered.Add(value);
	}

	public void ResetAllManagers()
	{
		foreach(Manager manager in registered)
		{
			manager.Reset();
		}
	}

	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
