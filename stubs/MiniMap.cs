// Stand-in for the minimap asset: bl_MiniMapItem keeps only whether its icon shows.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour {
}

public class bl_MiniMapItem : MonoBehaviour {
	public bool iconShown = true;

	public void ShowItem () {
		iconShown = true;
	}

	public void HideItem () {
		iconShown = false;
	}

	public void DestroyItem (bool immediate) {
		iconShown = false;
	}
}
