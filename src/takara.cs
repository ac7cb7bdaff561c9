/*
 * Runs a one-shot animation on a treasure piece once it is hit. It freezes its physics, glides to
 * a fixed point while turning, spins, swells, shrinks to nothing, then spawns the boom prefab
 * carrying its coin amount and destroys itself. The public flag is the stage, from 0 (idle) to 5
 * (spawn). Update checks the stages in order, so a stage that ends hands over to the next within
 * the same frame. The time field is the clock for every stage and is reset between them.
 */
using UnityEngine;
public class takara :MonoBehaviour
{
    private Vector3 d_rot;
    private Vector3 s_rot;
    private Vector3 d_pos;
    private Vector3 s_pos;
    private Vector3 tmp;
    /// <summary>
    /// ID 1 replaces this in Start, and every other ID keeps it.
    /// </summary>
    private Vector3 target_rot = new Vector3(270, 0, 0);
    private Vector3 target_pos = new Vector3(0, 12, 3);
    public int flag = 0;
    private float time;
    private float time_end;
    public GameObject boom;
    public ulong coin_vol;
    public int ID;
    void Start ()
    {
        if(ID==0)
        {
            target_rot = new Vector3(270, 0, 0);
        }
        if(ID==1)
        {
            target_rot = new Vector3(-90, 90, 0);
        }
    }
 
    void Awake ()
    {
        flag = 0;
        
        time = 0.0f;
        // Glide length in seconds, which sets the rates computed in OnTriggerEnter.
        time_end = 2.0f;
    }


    void Update()
    {
        // Any piece that falls below y = -8 is removed, whatever its stage.
        if (this.transform.position.y < -8)
        {
            Destroy(gameObject);
        }

        if (flag == 1)
        {
            // Linear glide in position and in Euler angles that reaches both targets when time
            // equals time_end.
            this.transform.position = s_pos +time*d_pos;
            tmp = s_rot + time * d_rot;
            this.transform.rotation = Quaternion.Euler(tmp.x, tmp.y, tmp.z);
            time = time + Time.deltaTime;
            if (time > time_end)
            {
                flag = 2;
                time = 0.0f;
            }
        } 
        if (flag==2)
        {
            tmp = target_rot;
            // Spins at 100 degrees per second from the target yaw. ID 0 (yaw 0) passes -270 after
            // about 2.7 s, and ID 1 (yaw 90) after about 3.6 s.
            tmp.y = tmp.y - time * 100.0f;
            this.transform.rotation = Quaternion.Euler(tmp.x, tmp.y, tmp.z);
            time = time + Time.deltaTime;
            if (tmp.y < -270.0f)
            {
                tmp = target_rot;
                this.transform.rotation = Quaternion.Euler(tmp.x, tmp.y, tmp.z);
                flag = 3;
                time = 0.0f;
                tmp = this.transform.localScale;
            }
        }

        if (flag == 3)
        {
            // Grows to about 1.3 times the captured scale over 0.3 s, and that scale becomes the
            // base for shrinking.
            this.transform.localScale = tmp*(1.0f + time);
            time = time + Time.deltaTime;
            if (time > 0.3f)
            {
                time = 0.0f;
                flag = 4;
                tmp = this.transform.localScale;
            }
        }
        if (flag == 4)
        {
            if (1.0f-time>0.0f)
            {
                // Shrinks linearly to zero over one second. When time reaches 1, stage 5 runs in
                // the same Update.
                this.transform.localScale = tmp*(1.0f - time);
                time = time + Time.deltaTime;
            }
            else
            {
                flag = 5;
            }
        }
        if (flag == 5)
        {
            GameObject get=Instantiate(boom);
            
            get.transform.position = this.gameObject.transform.position;
            // The boom prefab must carry a takara_get component, which receives state 1 and this
            // piece's coin amount.
            get.GetComponent<takara_get>().state = 1;
            get.GetComponent<takara_get>().coin_pulse = coin_vol;
            
            Destroy(this.gameObject);
        }

    }


    void OnTriggerEnter(Collider other) 
    {
        if(other.tag== "coin_break" || other.name== "po")
        {
            // Only an idle piece reacts, so hits during the animation are ignored.
            if (flag == 0)
            {
                flag = 1;
                s_rot = this.transform.eulerAngles;
                // Per-second rates that land on the target after time_end. For example, a move
                // from y 5 to 12 gives 3.5 units per second.
                d_rot = (target_rot - s_rot) /time_end;
                d_pos = (target_pos - this.transform.position) /time_end;
                s_pos = this.transform.position;
                // Physics stops and the collider becomes a trigger, so gravity and contacts no
                // longer move the piece while it is scripted.
                gameObject.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
                gameObject.GetComponent<Rigidbody>().angularVelocity = new Vector3(0,0,0);
                gameObject.GetComponent<Rigidbody>().useGravity = false;
                gameObject.GetComponent<Collider>().isTrigger = true;
                gameObject.tag = "Untagged";
                gameObject.layer = LayerMask.NameToLayer("Default");
            }
        }
        
    }


}
