/*
 * Shows a quest panel that lists the object categories of the current level. Start switches on the
 * row of each category flagged in gameplay.LevelInfo. Update then rewrites every label each frame
 * as "current/required", using gameplay's counters and LevelInfo's targets, and caps the current
 * value at the target. QuestionMarkClick hides this panel and shows QuestionMark instead.
 */
using UnityEngine;
using UnityEngine.UI;
public class QuestSolution : MonoBehaviour {

    /// <summary>
    /// Object that QuestionMarkClick activates in place of this panel.
    /// </summary>
    public GameObject QuestionMark;
    public GameObject Car;
    public GameObject Signboard;
    public GameObject Streetels;
    public GameObject BusStop;
    public GameObject Containers;
    public GameObject Benches;
    public GameObject MetalFence;
    public GameObject Fence;
    public GameObject Streetlamps;
    public GameObject Trees;
    public GameObject Humans;

    /// <summary>
    /// Each label pairs with the gameplay counter and LevelInfo target of the same name and is
    /// written by Update.
    /// </summary>
    public Text Cartext;
    public Text Signboardtext;
    public Text Streetelstext;
    public Text BusStoptext;
    public Text Containerstext;
    public Text Benchestext;
    public Text MetalFencetext;
    public Text Fencetext;
    public Text Streetlampstext;
    public Text Treestext;
    public Text Humanstext;


    /// <summary>
    /// Supplies both the LevelInfo flags and targets and the live counters, so it must be assigned
    /// before Start runs, because Start reads it without a null check.
    /// </summary>
    public GamePlay gameplay;


    // Use this for initialization
    void Start () {
        // A flag can only switch a row on; when it is false the row keeps whatever active state it
        // has in the scene.
        if (gameplay.LevelInfo.cars)
            Car.SetActive(true);
        if (gameplay.LevelInfo.signboard)
            Signboard.SetActive(true);
        if (gameplay.LevelInfo.streetels)
            Streetels.SetActive(true);
        if (gameplay.LevelInfo.busStop)
            BusStop.SetActive(true);
        if (gameplay.LevelInfo.containers)
            Containers.SetActive(true);
        if (gameplay.LevelInfo.benches)
            Benches.SetActive(true);
        if (gameplay.LevelInfo.metalFence)
            MetalFence.SetActive(true);
        if (gameplay.LevelInfo.fence)
            Fence.SetActive(true);
        if (gameplay.LevelInfo.streetlamps)
            Streetlamps.SetActive(true);
        if (gameplay.LevelInfo.trees)
            Trees.SetActive(true);
        if (gameplay.LevelInfo.humans)
            Humans.SetActive(true);

    }


    public void QuestionMarkClick()
    {
        // Deactivating this object stops its Update, so the labels freeze until it is shown again.
        // Start does not run a second time on reactivation.
        QuestionMark.SetActive(true);
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update () {
        // When the counter goes past the target, the label shows the target twice. For example, a
        // count of 7 against a target of 5 shows "5/5", and a count of 3 shows "3/5".
        if (gameplay.Car <= gameplay.LevelInfo.Car)
            Cartext.text = gameplay.Car.ToString() + "/" + gameplay.LevelInfo.Car.ToString();
        else
            Cartext.text = gameplay.LevelInfo.Car.ToString() + "/" + gameplay.LevelInfo.Car.ToString();


        if (gameplay.Signboard <= gameplay.LevelInfo.Signboard)
            Signboardtext.text = gameplay.Signboard.ToString() + "/" + gameplay.LevelInfo.Signboard.ToString();
        else
            Signboardtext.text = gameplay.LevelInfo.Signboard.ToString() + "/" + gameplay.LevelInfo.Signboard.ToString();



        if (gameplay.Streetels <= gameplay.LevelInfo.Streetels)
            Streetelstext.text = gameplay.Streetels.ToString() + "/" + gameplay.LevelInfo.Streetels.ToString();
        else
            Streetelstext.text = gameplay.LevelInfo.Streetels.ToString() + "/" + gameplay.LevelInfo.Streetels.ToString();



        if (gameplay.BusStop <= gameplay.LevelInfo.BusStop)
            BusStoptext.text = gameplay.BusStop.ToString() + "/" + gameplay.LevelInfo.BusStop.ToString();
        else
            BusStoptext.text = gameplay.LevelInfo.BusStop.ToString() + "/" + gameplay.LevelInfo.BusStop.ToString();



        if (gameplay.Containers <= gameplay.LevelInfo.Containers)
            Containerstext.text = gameplay.Containers.ToString() + "/" + gameplay.LevelInfo.Containers.ToString();
        else
            Containerstext.text = gameplay.LevelInfo.Containers.ToString() + "/" + gameplay.LevelInfo.Containers.ToString();


        if (gameplay.Benches <= gameplay.LevelInfo.Benches)
            Benchestext.text = gameplay.Benches.ToString() + "/" + gameplay.LevelInfo.Benches.ToString();
        else
            Benchestext.text = gameplay.LevelInfo.Benches.ToString() + "/" + gameplay.LevelInfo.Benches.ToString();



        if (gameplay.MetalFence <= gameplay.LevelInfo.MetalFence)
            MetalFencetext.text = gameplay.MetalFence.ToString() + "/" + gameplay.LevelInfo.MetalFence.ToString();
        else
            MetalFencetext.text = gameplay.LevelInfo.MetalFence.ToString() + "/" + gameplay.LevelInfo.MetalFence.ToString();



        if (gameplay.Fence <= gameplay.LevelInfo.Fence)
            Fencetext.text = gameplay.Fence.ToString() + "/" + gameplay.LevelInfo.Fence.ToString();
        else
            Fencetext.text = gameplay.LevelInfo.Fence.ToString() + "/" + gameplay.LevelInfo.Fence.ToString();



        if (gameplay.Streetlamps <= gameplay.LevelInfo.Streetlamps)
            Streetlampstext.text = gameplay.Streetlamps.ToString() + "/" + gameplay.LevelInfo.Streetlamps.ToString();
        else
            Streetlampstext.text = gameplay.LevelInfo.Streetlamps.ToString() + "/" + gameplay.LevelInfo.Streetlamps.ToString();

        // Like the rows above, this label is rewritten every frame even when Start never activated
        // its row.
        if (gameplay.Trees <= gameplay.LevelInfo.Trees)
            Treestext.text = gameplay.Trees.ToString() + "/" + gameplay.LevelInfo.Trees.ToString();
        else
            Treestext.text = gameplay.LevelInfo.Trees.ToString() + "/" + gameplay.LevelInfo.Trees.ToString();

        if (gameplay.Humans <= gameplay.LevelInfo.Humans)
            Humanstext.text = gameplay.Humans.ToString() + "/" + gameplay.LevelInfo.Humans.ToString();
        else
            Humanstext.text = gameplay.LevelInfo.Humans.ToString() + "/" + gameplay.LevelInfo.Humans.ToString();

    }
}
