/*
 * Tracks a hit combo and a "Rad" level kept between 1 and 5, and shows both each frame on this
 * object's UI Text. Miss resets the combo and drops Rad by one. Score counts a hit, and on every
 * third hit spawns effects at the Player's position chosen by the current Rad, then raises Rad.
 * Villager reads the public Rad to decide whether to party.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scoring : MonoBehaviour {

    int Combo;

    public int Rad;
    public GameObject Player;

    public GameObject stars;
    public GameObject cherry;
    public GameObject rainbow;

    public GameObject boat;
	// Use this for initialization
	void Start () {
		Combo = 0;
        Rad = 1;
	}
	
	// Update is called once per frame
	void Update () {

        GetComponent<Text>().text = ("Rad: " + Rad + "  Combo: " +Combo);
		
	}

    public void Miss()
    {
        Combo = 0;
        Rad -= 1;
        Rad = Mathf.Clamp(Rad, 1, 5);
    }

    public void Score()
    {
        Combo++;

        // Every third hit triggers the effects: with a combo of 3 and Rad 2, a cherry spawns and
        // Rad becomes 3.
        if(Combo % 3 == 0 )
        {
            if(Rad == 1) {
                Instantiate(stars, Player.transform.position,Quaternion.identity);         
            }
            if (Rad == 2){
                Instantiate(cherry, Player.transform.position, Quaternion.Euler(new Vector3(-90,0,0)));
            }
            if (Rad == 3){
                Instantiate(rainbow, Player.transform.position, Quaternion.identity);
            }
            if (Rad >= 4) {
                Instantiate(stars, Player.transform.position, Quaternion.identity);
                Instantiate(rainbow, Player.transform.position, Quaternion.identity);
                Instantiate(cherry, Player.transform.position, Quaternion.Euler(new Vector3(-90, 0, 0)));

                // The integer overload returns 0 to 9, so only 7, 8 and 9 pass, a 3 in 10 chance
                // of a boat.
                if (Random.Range(0, 10) > 6.5f)
                {
                    float randomRad = Random.Range(0, 2 * Mathf.PI);
                    // Places the boat 10 units from the player in a random horizontal direction.
                    Instantiate(boat, Player.transform.position + new Vector3(Mathf.Cos(randomRad),0, Mathf.Sin(randomRad)) * 10, Quaternion.identity);
                }
            }
            Rad += 1;
            // Once Rad reaches 5, further triggers keep it at 5.
            Rad = Mathf.Clamp(Rad, 1, 5);
        }

    }
}
