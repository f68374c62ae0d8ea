/*
 * The level's diamond counter, shown as caught/total, for example 1/3.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIDiamonds : MonoBehaviour
{
	public Text textfield;
	private int total;
	private int caught;

	public void Invalidate(int totalDiamonds)
	{
		total = totalDiamonds;
		Refresh();
	}

	public void UpdateGUI(int caughtDiamonds, int combo)
	{
		caught = caughtDiamonds;
		Refresh();
	}

	private void Refresh()
	{
		textfield.text = caught + "/" + total;
	}
}
