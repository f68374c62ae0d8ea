/*
 * Marker component for the completed badge; its OnEnable does nothing.
 */
using UnityEngine;

public class LevelSelectItemPanelCompleted : MonoBehaviour {


    void OnEnable()
    {
    }

}
