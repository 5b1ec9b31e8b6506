using UnityEngine;

/// <summary>
/// On the car tagged Player, beside its Rigidbody: the distance driven and the armour's hits.
/// </summary>
public class PlayerBihaviour : MonoBehaviour
{
    public static PlayerBihaviour instance;

    CarUserControl car;
    float startX;

    void Awake()
    {
        instance = this;
        car = GetComponent<CarUserControl>();
        startX = transform.position.x;
    }

    public float GetDist()
    {
        return transform.position.x - startX;
    }

    void OnCollisionEnter(Collision col)
    {
        if (car.objArm.activeSelf && col.gameObject.tag == "Zombie")
            col.gameObject.GetComponent<ZombieBihaviour>().ArmorCollide();
    }
}
