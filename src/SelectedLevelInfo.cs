using UnityEngine;

/// <summary>
/// One level's settings, as the Inspector holds them in GamePlay.LevelsInfo: the spawn point, the time,
/// the help texts, the rescue slots, and the eleven targets with the task rows that show them.
/// </summary>
[System.Serializable]
public class SelectedLevelInfo {

	public Transform position;
	public float Time;
	public bool isSmallEnemy, isbigEnemy;
	public string LevelText, LevelEndText;
	public GameObject LevelAnimation;
	public bool Resc1, Resc2, Resc3, Resc4;

	public int Car, Signboard, Streetels, BusStop, Containers, Benches, MetalFence, Fence, Streetlamps, Trees, Humans;
	public bool cars, signboard, streetels, busStop, containers, benches, metalFence, fence, streetlamps, trees, humans;
}
