/*
 * Each frame copies whether the Score object's Rad is above 2 into the animator's Party flag and
 * the AI's isPartying memory. It spawns one rotated target clone when partying starts and destroys
 * it a second after partying ends.
 */
using UnityEngine;


public class Villager : MonoBehaviour
{
    public GameObject target;
    GameObject clone;
    public GameObject score;
    private bool heartExist = false;
    public RAIN.Core.AIRig m_ThisAIRig;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any value set in the inspector with the object named Score, which must carry a
        // Scoring component.
        score = GameObject.Find("Score");
        m_ThisAIRig = GetComponentInChildren<RAIN.Core.AIRig>();
    }

    // Update is called once per frame
    void Update()
    {
        Animator anim = GetComponent<Animator>();

        if (score.GetComponent<Scoring>().Rad > 2)
        {
            anim.SetBool("Party", true);
            m_ThisAIRig.AI.WorkingMemory.SetItem<bool>("isPartying", true);
        }
        else
        {
            anim.SetBool("Party", false);
            m_ThisAIRig.AI.WorkingMemory.SetItem<bool>("isPartying", false);
        }

        // heartExist limits this to one clone for each stretch of partying.
        if (anim.GetBool("Party") && heartExist == false)
        {
            clone = Instantiate(target, gameObject.transform.position, Quaternion.identity);
            clone.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
            heartExist = true;
        }
        if (anim.GetBool("Party") == false)
        {
            Destroy(clone, 1f);
            heartExist = false;
        }
    }
}
