/*
 * Per-scene settings: on start it sets the game state and plays this scene's music, if any;
 * OnLevelLoaded applies its camera zoom.
 */
using UnityEngine;

public class Scene : BaseClass
{
	[SerializeField]

	public GameState gamestate;



	[SerializeField]
	public AudioClip music;

	private GameManager GM;

	public float cameraZoom = 1f;

	// Use this for initialization
	void Start ()
	{
		GM = GameManager.Instance;
		GM.GameState = gamestate;

		if (music) {
			Sounds.Instance.PlayBGM (music);
		}
	}

	public override void OnLevelLoaded() {
		Camera.main.GetComponent<MainCameraView> ().zoom = cameraZoom;
	}
}
