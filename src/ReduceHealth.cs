using UnityEngine;
/// <summary>
/// Shrinks an enemy's health bar each frame and reports the death to gameplay once.
/// </summary>
public class ReduceHealth : MonoBehaviour {

    public Transform Scale;
    Emerald_Animal_AI ai;
    public bl_MiniMapItem item;
    public GamePlay reduceonce;
    public bool check;
	// Use this for initialization
	void Start () {
        ai = GetComponent<Emerald_Animal_AI>();
        check = true;
    }
	
	// Update is called once per frame
	void Update () {

        // Width is the health fraction, e.g. 30 of 120 gives 0.25; the cast avoids integer
        // division, which would give 0 until full health.
        float size = (float)ai.currentHealth / ai.startingHealth;
        Scale.localScale = new Vector3(size, Scale.localScale.y, Scale.localScale.z);
        if (ai.currentHealth <= 0)
        {
            item.DestroyItem(true);
            // The flag keeps EnemyCheck from running twice before the object is disabled.
            if (check)
            {
                check = false;
                reduceonce.EnemyCheck();
                gameObject.SetActive(false);
            }
               
        }
    }
}
