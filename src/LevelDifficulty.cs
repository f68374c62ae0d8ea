/*
 * Colours the first value child images Icon1, Icon2 and so on after first setting Icon1 to Icon5
 * to black; a value of 0 leaves all five black.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDifficulty : MonoBehaviour {
	public void SetAmount(int value) {
        Reset();

		if (value == 0) {
			return;
		}
		
		Color iconColor = new Color(255, 255, 255);
		
		for (int i = 1; i <= value; i++) {
			this.transform.FindChild("Icon"+i).GetComponent<Image>().color = iconColor;
		}
	}
	
	private void Reset() {
		Color iconColor = new Color(0, 0, 0);
		
		for (int i = 1; i <= 5; i++) {
			this.transform.FindChild("Icon"+i).GetComponent<Image>().color = iconColor;
		}
	}
}
