/*
 * A scrolling list whose items are the children of its content, stacked from the top.
 */
using UnityEngine;

public class ScrollableList : MonoBehaviour
{
	public RectTransform content;
	public float itemHeight = 120;

	public void AddItem(GameObject item)
	{
		item.transform.SetParent(content, false);
		item.transform.localPosition = new Vector3(0, -itemHeight * (content.childCount - 1), 0);
	}

	public void RemoveAllItems()
	{
		foreach (Transform child in content)
		{
			Destroy(child.gameObject);
		}
	}
}
