using UnityEngine;

public class Loadingbar : MonoBehaviour {
	public Loadingbar() {
	}
        // Use this for initialization
        void Start () {
	}

    // Update is called once per frame
    void Update() {

    }
}
