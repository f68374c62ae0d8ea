/*
 * Plain data carried by Trigger's RecievedTrigger message: event type, activator, count so far and
 * entries left.
 */
using UnityEngine;




public class TriggerInfo
{
	public enum Type
	{
		Enter = 0,
		Exit = 1,
		DEATH = 2,
	}

	public Type type;

	public GameObject activator;

	public int triggerCount;

	public int triggersLeft;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
