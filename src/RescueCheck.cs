/*
 * Handles a rescue drop-off trigger. When a "Player"-tagged collider enters, it disables the
 * player through gameplay, reveals TargetPlayer[count] and hides the minimap icon. After 0.7 s,
 * Next increments count and either completes the level or activates the next Players entry and
 * deactivates this trigger. Both arrays are indexed by count.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;


public class RescueCheck : MonoBehaviour {

    public GameObject[] Players;
    public GameObject[] TargetPlayer;



    public bl_MiniMapItem MMIcon;
    public GamePlay gameplay;
    public int count;

    // Use this for initialization
    void Start () {
        MMIcon.ShowItem();
        for (int i = 0; i < TargetPlayer.Length; i++)
        {
            TargetPlayer[i].SetActive(false);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Another entry while Next is pending, as from a second collider of the player, is ignored.
        if (other.gameObject.tag == "Player" && !IsInvoking("Next"))
        {
            // If count has already reached Players.Length, the level completes at once.
            if (count < Players.Length)
            {
                gameplay.DisablePlayer();
                TargetPlayer[count].SetActive(true);
                MMIcon.HideItem();
                Invoke("Next", 0.7f);
            }
            else
            {
                gameplay.LevelComplete();
            }
            
        }
    }

   public void ShowMap()
    {
        MMIcon.ShowItem();
    }

    void Next()
    {
        count++;
       // With 3 Players, the third delivery makes count 3 and completes the level.
       if (count == Players.Length)
        {
            gameplay.LevelComplete();
        }
        else
        {
            Players[count].SetActive(true); 
            gameObject.SetActive(false);
        }
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
