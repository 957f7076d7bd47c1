/*
 * Pickup trigger for rescue number count. Start sets the matching Resc1–Resc4 flag, and any other
 * count sets none. On player entry it enables the player, removes its minimap icon, activates
 * destiny, shows destiny's minimap icon and deactivates itself.
 */
using UnityEngine;

public class RescueLoader : MonoBehaviour {

    public int count;
    public GameObject destiny;

    public GamePlay gameplay;

    public bl_MiniMapItem MMIcon;
    // Use this for initialization
    void Start () {
        if (count == 0) {
            gameplay.LevelInfo.Resc1 = true;
        } else if (count == 1)
        {
            gameplay.LevelInfo.Resc2 = true;
        } else if (count == 2)
        {
            gameplay.LevelInfo.Resc3 = true;
        }
        else if (count == 3)
        {
            gameplay.LevelInfo.Resc4 = true;
        }

    }


    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            gameplay.EnablePlayer();
            MMIcon.DestroyItem(true);
            destiny.SetActive(true);
            // destiny must carry a RescueCheck, or GetComponent returns null and this call throws.
            destiny.GetComponent<RescueCheck>().ShowMap();

            gameObject.SetActive(false);
        }
    }

    public void Wait()
    {
       
    }

    // Update is called once per frame
    void Update () {
		
	}
}
