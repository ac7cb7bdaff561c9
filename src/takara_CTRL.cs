/*
 * Spawns one coin each time outside code sets the public flag to 1, then resets the flag, so each
 * request gives exactly one object at (0, 11, -15) with gravity on.
 */
using UnityEngine;


public class takara_CTRL : MonoBehaviour
{
    public int flag;


    public GameObject gold;
    public GameObject dia;
    private Vector3 pos;
    public GameObject UI_TOP;
    public int p_level;
 
    // Use this for initialization
    void Start()
    {
        
    }

    void Awake()
    {
        pos = new Vector3(0, 11, -15);
        flag = 0;
        p_level = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (flag == 1)
        {
            // Reads the current level from the UI_TOP component, which must be present on the
            // UI_TOP object.
            p_level = this.UI_TOP.GetComponent<UI_TOP>().level_cnt;
            int rand= Random.Range(0, 1000);
            GameObject instance;
            // From level 6, rand in 0..999 above 200 gives gold (799 in 1000) and 0..200 gives dia
            // (201 in 1000). Lower levels always get gold.
            if (p_level>=6)
            {
                if (rand > 200) { 
                    instance = Instantiate(gold);
                }
                else
                {
                    instance = Instantiate(dia);
                }
            }
            else
            {
                instance = Instantiate(gold);
            }
            instance.transform.position = pos;
            
            // Every spawned coin is tagged coin_cover, whatever the prefab's own tag.
            instance.tag = "coin_cover";
            instance.GetComponent<Rigidbody>().useGravity = true;
            flag = 0;
        }

    }

}
