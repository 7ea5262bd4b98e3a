/*
 * Tracks a combo and a Rad level and shows both each frame on the UI Text of this object. Every
 * third hit in a row spawns effect prefabs at Playaa's position, picked by the current Rad, and
 * then raises Rad. A miss resets the combo and lowers Rad. Both methods clamp Rad to 1 through 5.
 */
using UnityEngine;
using UnityEngine.UI;


public class Scoring : MonoBehaviour
{
    int Combo;
    /// <summary>
    /// Villager reads this each frame, and any value above 2 switches villagers to partying.
    /// </summary>
    public int Rad;
    public GameObject Playaa;
    public GameObject stars;
    public GameObject cherry;
    public GameObject rainbow;
    public GameObject boat;

    // Start is called before the first frame update
    void Start()
    {
        Combo = 0;
        Rad = 1;
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<Text>().text = "Rad: " + Rad + "  Combo: " + Combo;
    }

    public void Miss()
    {
        Combo = 0;
        Rad = Mathf.Clamp(Rad - 1, 1, 5);
    }

    public void Score()
    {
        // The pre-increment counts this hit before the test, so going from Combo 2 to 3 triggers
        // it; hits 3, 6 and 9 of a streak fire.
        if (++Combo % 3 == 0)
        {
            if (Rad == 1)
            {
                Instantiate(stars, Playaa.transform.position, Quaternion.identity);
            }
            if (Rad == 2)
            {

                Instantiate(cherry, Playaa.transform.position, Quaternion.Euler(new Vector3(-90, 0, 0)));
            }
            if (Rad == 3)
            {
                Instantiate(rainbow, Playaa.transform.position, Quaternion.identity);
            }
            if (Rad >= 4)
            {
                Instantiate(stars, Playaa.transform.position, Quaternion.identity);
                Instantiate(rainbow, Playaa.transform.position, Quaternion.identity);
                Instantiate(cherry, Playaa.transform.position, Quaternion.Euler(new Vector3(-90, 0, 0)));
                int roll = Random.Range(0, 10);
                // roll is 0 to 9, so values 7 to 9 spawn a boat, about 3 times in 10.
                if (roll > 6)
                {
                    // The float overload gives any angle in radians, and the unit direction puts
                    // the boat on a circle of radius 10 around Playaa in the XZ plane.
                    float angle = Random.Range(0, 2 * Mathf.PI);
                    Vector3 direction = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
                    Instantiate(boat, Playaa.transform.position + direction * 10, Quaternion.identity);
                }
            }
            Rad = Mathf.Clamp(Rad + 1, 1, 5);
        }
    }

}
