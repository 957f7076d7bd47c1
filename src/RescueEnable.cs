/*
 * Pickup trigger. On entry by a "Player"-tagged collider it re-enables the player, hides Model,
 * reveals Destination (hidden in Start) and destroys itself, so it fires once.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class RescueEnable : MonoBehaviour {

    public GamePlay gameplay;

    public GameObject Destination;
    public GameObject Model;


    // Use this for initialization
    void Start () {   
        Destination.SetActive(false);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {

            gameplay.EnablePlayer();
            Model.SetActive(false);
            Destination.SetActive(true);
            Destroy(gameObject);
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
}
