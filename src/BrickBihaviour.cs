/*
 * Breaks a brick when the player drives into its trigger: plays a crash sound scaled by the
 * player's speed, swaps the main collider for the child colliders and lets the child rigidbodies
 * fall, then after a three-second pause removes the pieces one per frame and finally the brick
 * itself.
 */
using UnityEngine;

public class BrickBihaviour : MonoBehaviour {
	public Collider colliderMain;


	Collider[] collidersBrick;
	Rigidbody[] rigiditsBrick;
	/// <summary>
	/// Starts at 1, so the first collider found by GetComponentsInChildren is never destroyed
	/// individually.
	/// </summary>
	int iter = 1;
	int state;
	bool destroyed;

    AudioSource sound;

	float pause = 3;

	// Use this for initialization
	void Start () {
		collidersBrick = GetComponentsInChildren<Collider>();
		rigiditsBrick = GetComponentsInChildren<Rigidbody>();
        sound = GetComponent<AudioSource>();

    }
	
	// Update is called once per frame
	void Update () {
		if (state == 1)
		{
			if (pause <= 0)
			{
				state = 2;
			}
			else
			{
				pause -= Time.deltaTime;
			}
		}
		else if (state == 2)
		{
			if (pause <= 0)
			{
				Destroy(collidersBrick[iter].gameObject);
				iter++;
				pause = 0;
				if (iter >= collidersBrick.Length)
				{
					Destroy(gameObject);
				}

			}
			else
			{
				pause -= Time.deltaTime;
			}
		}

	}


	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
            float v =  PlayerBihaviour.instance.gameObject.GetComponent<Rigidbody>().velocity.magnitude;
            // Volume follows the player's speed, e.g. a speed of 7.5 gives a volume of 0.5.
            sound.volume = v / 15f;
            sound.PlayOneShot(Storage.instance.brickBroke);
          
            OnBrick();
			state = 1;
			TextManager.instance.ShowText();
		}
	}

	void OnBrick()
	{
		if (destroyed)
			return;

		destroyed = true;

		foreach (Collider c in collidersBrick)
		{
			c.enabled = true;
		}

		colliderMain.enabled = false;
		foreach (Rigidbody r in rigiditsBrick)
		{
			r.isKinematic = false;
		}
	}
}
