using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hint panel; clicking it swaps to the task panel, so only one of the pair is shown.
/// </summary>
public class QuestionMarkScript : MonoBehaviour {



    public GameObject Quest;

    // Use this for initialization
    void Start () {
		
	}


    public void QuestionClick () {
        Quest.SetActive(true);
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update () {
		
	}
}
