/*
 * Keeps the level's hints, which register themselves. ShowHints reveals them all and marks the
 * level as helped; ShowHint reveals only the hint of one mirror. As a Manager it forgets the hints
 * on Reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintManager : Manager
{
	private static HintManager _instance;
	private List<Hint> hints = new List<Hint>();
	private bool hintShown;

	public static HintManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(HintManager)) as HintManager;
				if (_instance == null)
				{
					var go = new GameObject("_hintmanager");
					_instance = go.AddComponent<HintManager>();
				}
			}
			return _instance;
		}
	}

	public bool HintShown
	{
		get { return hintShown; }
	}

	public override void Reset()
	{
		hints.Clear();
		hintShown = false;
	}

	public void RegisterHint(Hint value)
	{
		hints.Add(value);
	}

	public void ShowHints()
	{
		hintShown = true;
		Sounds.Instance.Play(Sounds.Instance.SFXHintReveal);
		foreach (Hint hint in hints)
		{
			hint.Show();
		}
	}

	public void ShowHint(Mirror mirror)
	{
		Sounds.Instance.Play(Sounds.Instance.SFXHintReveal);
		mirror.hintPrefab.Show();
	}
}
