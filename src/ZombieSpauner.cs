/*
 * Waits until the player comes within distActivate of this spawner, then once fills a 3 by 3 grid
 * of cells around it and activates the new zombies. Each cell gets a zombie with even odds, so 0
 * to 9 appear. Each zombie uses the first prefab and a random texture, and faces plus or minus 90
 * degrees on y.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieSpauner : MonoBehaviour {
    public int distActivate;
    int iter;
    int state;
    GameObject objPlayer;
    List<ZombieBihaviour> objsZombie = new List<ZombieBihaviour>();
	// Use this for initialization
	void Start () {
        objPlayer = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
        if (state == 0)
        {
            // The distance is checked every frame while state is 0, and moving to state 1 stops
            // any further spawning.
            float dist = Vector3.Distance(transform.position, objPlayer.transform.position);
            if (dist < distActivate)
            {
                Create();
                foreach (ZombieBihaviour z in objsZombie)
                {
                    z.Activate();
                }
                state = 1;
            }
        }
        if (state == 1) { }

	}
    void Create()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (Random.Range(0, 10) >= 5)
                {
                    GameObject objZomb =Storage.instance.prefZombie[0];
                    Texture texture = Storage.instance.textruresZombie[Random.Range(0, Storage.instance.textruresZombie.Length)];
                    Quaternion dir;
                    if (Random.Range(0, 2) == 1)
                    {
                        dir = Quaternion.Euler(0f, 90, 0f);
                    }
                    else
                    {
                        dir = Quaternion.Euler(0f, -90, 0f);
                    }
                    // Cells are 3 units apart on x, with up to 1 unit of jitter, and 1.3 apart on
                    // z. For example, i=0 and j=2 sits about 3 units left of the spawner and 1.3
                    // forward.
                    Vector3 pos=new Vector3(transform.position.x - 3f + 3 * i + Random.Range(-1f, 1f), transform.position.y, transform.position.z - 1.3f + 1.3f * j);
                    GameObject objZombInst = GameObject.Instantiate(objZomb, pos, dir);
                    objsZombie.Add(objZombInst.GetComponent<ZombieBihaviour>());
                    // iter counts the zombies added so far, so it indexes the one just added to
                    // the list.
                    objsZombie[iter].SetTextura(texture);
                    iter++;
                }
            }
        }
    }

}
