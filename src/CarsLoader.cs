/*
 * Spawns the car chosen in the shop: reads the saved type and its upgrades from PlayerPrefs,
 * activates the matching car from the cars array, shows bought weapon and armor, scales its fuel
 * capacities and hands it to GameController.
 */
using UnityEngine;
using System.Linq;
using System;

public class CarsLoader : MonoBehaviour {

    [Serializable]
    public struct Pair
    {
        public TypeCar type;
        public CarUserControl script;
    }

    public Pair[] cars;

    TypeCar loadType;

    bool weaponFlag;
    bool armorFlag;
    int fuelCount;
    int accelCount;

    CarUserControl currCar;

    // Use this for initialization
    void Awake()
    {

        loadType = (TypeCar)PlayerPrefs.GetInt("CarType");


        weaponFlag = (PlayerPrefs.GetInt(loadType.ToString() + "Weapon") == 1);
        armorFlag = (PlayerPrefs.GetInt(loadType.ToString() + "Armor") == 1);

        fuelCount = PlayerPrefs.GetInt(loadType.ToString() + "Fuel");
        accelCount = PlayerPrefs.GetInt(loadType.ToString() + "Accel");


        // First throws if no pair matches the saved type.
        currCar = cars.First(a => a.type == loadType).script;

        currCar.gameObject.SetActive(true);

        if (weaponFlag)
        {
            currCar.objWeapon.SetActive(true);
        }

        if (armorFlag)
        {
            currCar.objArm.SetActive(true);
        }

        // Each level adds 30%, e.g. two levels give 1.6 times the base.
        currCar.maxFuel = currCar.maxFuel * (fuelCount * 0.3f + 1f);
        currCar.maxAccelFuel = currCar.maxAccelFuel * (accelCount * 0.3f + 1f);

        GameController.instance.scriptCar = currCar;



    }

    // Update is called once per frame
    void Update()
    {

    }
}
