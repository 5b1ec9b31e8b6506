using UnityEngine;

/// <summary>
/// The player's car: its weapon and armour, and the fuel that it burns while in play.
/// </summary>
public class CarUserControl : MonoBehaviour
{
    public GameObject objWeapon;
    public GameObject objArm;

    public float maxFuel;
    public float maxAccelFuel;

    [HideInInspector]
    public float currFuel;

    // Filled in Start, after CarsLoader has scaled the tank in its Awake.
    void Start()
    {
        currFuel = maxFuel;
    }

    void Update()
    {
        if (GameController.instance.state != GameController.GameState.play)
            return;

        // One unit of fuel a second of game time.
        currFuel -= Time.deltaTime;
        if (currFuel <= 0)
        {
            currFuel = 0;
            GameController.instance.Lose();
        }
    }
}
