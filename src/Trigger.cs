/*
 * Relays physics trigger events to a list of receiver objects by sending each a RecievedTrigger
 * message carrying a TriggerInfo. Entries are counted. A TriggerLimit above zero caps how many
 * entries are relayed, while zero means no cap. Exits are relayed under the same limit check but
 * do not change the count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[ExecuteInEditMode]



public class Trigger : MonoBehaviour
{
	public List<GameObject> activators = new List<GameObject> ();

	// Things the the activator is going to activate
	public List<GameObject> receivers = new List<GameObject> ();
	public int TriggerLimit;
	private int triggerCount;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	void Awake ()
	{
		
	}


	void OnTriggerEnter (Collider collider)
	{

		// Example with TriggerLimit 2: the first entry sends count 1, left 1; the second sends
		// count 2, left 0; later entries send nothing. With limit 0, triggersLeft goes negative.
		if (triggerCount < TriggerLimit || TriggerLimit == 0) {
			triggerCount++;

			foreach (GameObject go in receivers) {
				// Each receiver gets its own TriggerInfo instance.
				TriggerInfo triggerInfo = new TriggerInfo ();

				triggerInfo.type = TriggerInfo.Type.Enter;
				triggerInfo.activator = collider.gameObject;
				triggerInfo.triggerCount = triggerCount;
				triggerInfo.triggersLeft = TriggerLimit - triggerCount;

				go.SendMessage ("RecievedTrigger", triggerInfo);
			}
		}
	}


	void OnTriggerExit ()
	{
		// Once the count has reached the limit, exits are no longer relayed, including the exit
		// after the last counted entry.
		if (triggerCount < TriggerLimit || TriggerLimit == 0) {
			foreach (GameObject go in receivers) {
				var triggerInfo = new TriggerInfo ();

				triggerInfo.type = TriggerInfo.Type.Exit;
				// The activator here is this trigger's own object, not the one leaving.
				triggerInfo.activator = GetComponent<Collider> ().gameObject;
				triggerInfo.triggerCount = triggerCount;
				triggerInfo.triggersLeft = TriggerLimit - triggerCount;

				go.SendMessage ("RecievedTrigger", triggerInfo);
			}
		}
	}

	/// <summary>
	/// Returns a fresh random GUID string on each call.
	/// </summary>
	public static string GetUniqueIdentifier ()
	{
		return Guid.NewGuid ().ToString ();
	}
}
