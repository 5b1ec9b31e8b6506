/*
 * Controls one spawned zombie as a state machine. It stays idle until activated, then walks
 * forward, and it turns or pauses when it bumps other zombies or barriers. On death it switches
 * from animation to a ragdoll of child rigidbodies, and it removes itself once it is off camera.
 * Death comes from touching the player or a brick, from particle hits that drain health, or from
 * ArmorCollide. The spawner calls SetTextura and Activate, and Update does nothing unless
 * GameController reports the play state.
 */
using UnityEngine;

public class ZombieBihaviour : MonoBehaviour
{
    Animator anim;
    public SkinnedMeshRenderer render;
    Rigidbody[] rigsDoll;
    Collider[] collsDoll;
    /// <summary>
    /// States: 0 idle, 1 dying for 0.7 s, 2 dead and waiting for removal, 3 choosing a turn, 4
    /// standing, 5 starting a walk, 6 walking.
    /// </summary>
    int state = 0;
    float pause = 0f;
    float pauseTurn = 0f;
    float health = 10f;
    VisibleDetector camDetector;
    float speed = 0.0f;
    public bool flagDeath = false;
    /// <summary>
    /// Shared by all zombies, so each one gets a different number appended to its name.
    /// </summary>
    static int nameCounter;
    bool moneyAdded = false;
	// Use this for initialization
	void Start () {
        name += nameCounter.ToString();
        nameCounter++;
        anim = GetComponentInChildren<Animator>();
        anim.speed = Random.Range(0.3f, 1.3f);
        rigsDoll = GetComponentsInChildren<Rigidbody>();
        collsDoll = GetComponentsInChildren<Collider>();
        camDetector = GetComponentInChildren<VisibleDetector>();
        // Starts in animated mode, with the limb physics switched off.
        OnOff(false);
	}

    // Update is called once per frame
    void Update()
    {
        if (GameController.instance.state != GameController.GameState.play)
        {
            return;
        }
        if (state == 1)
        {
            // After 0.7 s of ragdoll the zombie moves to state 2 and its colliders are moved to
            // another layer.
            if (pause > 0.7f)
            {
                state = 2;
                pause = 0.0f;
                PhysicsIgnor();
            }
            else
            {
                pause += Time.deltaTime;
            }
        }
        else if (state == 2)
        {
            if (pause > 4f)
            {
                // After 4 s dead, the zombie is destroyed only when its renderer is off camera.
                // While it is still visible, this check repeats every frame.
                if (camDetector.flagVisible)
                {

                }
                else
                {
                    Destroy(gameObject);
                }
            }
            else
            {
                pause += Time.deltaTime;
            }
        }
        else if (state == 3)
        {
            // Flips a coin each frame. Heads turns the zombie 180 degrees and stays in state 3 for
            // another flip; tails stops the walk and stands for 0 to 2 s.
            if (Random.Range(0, 2) == 1)
                transform.rotation *= Quaternion.Euler(0, 180, 0);
            else
            {
                pauseTurn = Random.Range(0f, 2f);
                anim.SetInteger("walk", 0);
                state = 4;
            }
        }
        else if (state == 4)
        {
            if (pauseTurn <= 0f)
            {
                state = 5;
            }
            else
            {
                pauseTurn -= Time.deltaTime;
            }
        }
        else if (state == 5)
        {
            // The integer range excludes 3, so this picks walk animation 1 or 2.
            anim.SetInteger("walk", Random.Range(1, 3));
            state = 6;
        }
        else if (state == 6)
        {
            // Movement is per frame, not scaled by time, and follows the random animation speed:
            // at speed 1 the zombie advances 0.015 units each frame.
            transform.Translate(0, 0, anim.speed * 0.015f);
        }
    }
    void OnCollisionEnter(Collision col)
    {
        // Dying or dead zombies ignore collisions, while zombies in every other state react,
        // including idle ones.
        if (state != 1 && state != 2)
            if (col.gameObject.tag == "Player" || col.gameObject.tag == "Brick")
            {
                state = 1;
                OnOff(true);
                flagDeath = true;
                SoundPlayer.instance.PlaySound(Storage.instance.soundsZomb[Random.Range(0, Storage.instance.soundsZomb.Length)]);
                TextManager.instance.ShowText();
            }
            else if(col.gameObject.tag=="Zombie"||col.gameObject.tag=="Barier")
            {
                state = 3;
            }
    }

    /// <summary>
    /// The impulse on every limb is 200 times the absolute upForce, so an upForce of -0.5 gives 100
    /// upward.
    /// </summary>
    void Up(float upForce)
    {
        print("UpForce = " + upForce);
        foreach(Rigidbody r in rigsDoll)
        {
            r.AddForce(Vector3.up * Mathf.Abs(200f*upForce), ForceMode.Impulse);
        }
    }

    /// <summary>
    /// true switches to ragdoll mode, turning the animator off and the limbs' gravity and colliders
    /// on. false does the reverse.
    /// </summary>
    void OnOff(bool flag)
    {
        anim.enabled = !flag;
        foreach (Rigidbody r in rigsDoll)
        {
            r.useGravity = flag;
        }
        foreach (Collider c in collsDoll)
        {
            c.enabled = flag;
        }
        // The first rigidbody and collider found get the opposite setting, so they carry gravity
        // and collision while the zombie walks and are switched off in ragdoll mode.
        rigsDoll[0].useGravity = !flag;
        collsDoll[0].enabled = !flag;
        // A death pays 2 coins at most once per zombie, with even odds on each call until paid.
        if (flag && Random.Range(0, 2) == 1 && !moneyAdded)
        {
            GameController.instance.AddMoney(2);
            moneyAdded = true;
        }
    }

    void PhysicsIgnor()
    {
        foreach (Collider c in collsDoll)
        {
            c.gameObject.layer = 8;
        }
    }
    public void Activate()
    {
        // Sends any state to 5, so the next frame in the play state starts a walk animation.
        if (state != 5)
        {
            state = 5;
        }
    }

    public void SetTextura(Texture texture)
    {
        render.material.mainTexture = texture;
    }
    public void OnParticleCollision(GameObject obj)
    {
        // Each particle hit subtracts GunBihaviour.killPower. The first time health reaches 0 or
        // below, the zombie dies as it does from a player collision and also gets a push of 300
        // away from the particle source.
        health -= GunBihaviour.killPower;
        if (health <= 0f && !flagDeath)
        {
            state = 1;
            OnOff(true);
            flagDeath = true;
            rigsDoll[0].AddForce((transform.position - obj.transform.position) * 300f, ForceMode.Impulse);
            SoundPlayer.instance.PlaySound(Storage.instance.soundsZomb[Random.Range(0, Storage.instance.soundsZomb.Length)]);
            TextManager.instance.ShowText();
        }
        // Every hit, fatal or not, pushes the first rigidbody away from the source by 200 times
        // the offset, so a farther source pushes harder.
        rigsDoll[0].AddForce((transform.position - obj.transform.position) * 200f, ForceMode.Impulse);
    }
   /// <summary>
   /// Skips state 1's 0.7 s delay and goes straight to state 2 with an upward impulse of 300.
   /// Resetting pause starts the 4 s removal wait from now.
   /// </summary>
   public void ArmorCollide()
    {
        rigsDoll[0].AddForce(Vector3.up * 300f, ForceMode.Impulse);
        OnOff(true);
        flagDeath = true;
        state = 2;
        pause = 0.0f;
        PhysicsIgnor();
    }
}
