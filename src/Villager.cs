/*
 * Each frame sets the Animator's "Party" flag and the RAIN working-memory item "isPartying" to
 * whether the Scoring Rad on the object named "Score" is above 2. When partying starts, it spawns
 * one copy of target, rotated -90 degrees about x. The heartExist flag stops a second copy while
 * the party lasts. When partying stops, it destroys that copy after one second.
 */
using UnityEngine;
using RAIN.Core;

public class Villager : MonoBehaviour
{
    public GameObject target;
    GameObject clone;
    public GameObject score;

    bool heartExist = false;

    public AIRig m_ThisAIRig = null;
    // Use this for initialization
    void Start () {
        score = GameObject.Find("Score");

        //Getting the reference to the RAIN AI component
        m_ThisAIRig = this.GetComponentInChildren<AIRig>();
    }
	
    // Update is called once per frame
    void Update () {
        Animator thisAnim = GetComponent<Animator>();
        // Rad runs 1 to 5, so the party is on at Rad 3, 4 or 5.
        if(score.GetComponent<Scoring>().Rad > 2) {
            thisAnim.SetBool("Party", true);
            m_ThisAIRig.AI.WorkingMemory.SetItem<bool>("isPartying", true);
        } else {
            thisAnim.SetBool("Party", false);
            m_ThisAIRig.AI.WorkingMemory.SetItem<bool>("isPartying", false);
        }

        if(thisAnim.GetBool("Party") && heartExist == false){
            clone = Instantiate(target, this.transform.position, Quaternion.identity);
            clone.transform.rotation = Quaternion.Euler(-90,0,0);
            heartExist = true;
        }
        if(!thisAnim.GetBool("Party")){
            Destroy(clone, 1);
            heartExist = false;
        }
	}
}
