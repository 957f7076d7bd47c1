// Stand-in for the Emerald AI asset: the AI's health, and the player's attack flag.
using UnityEngine;

public class Emerald_Animal_AI : MonoBehaviour {
	public int startingHealth, currentHealth;
}

public class PlayerWeapon3rdPerson : MonoBehaviour {
	public bool Attack;
}
