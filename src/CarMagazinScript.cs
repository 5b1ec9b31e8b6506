/*
 * Shop-side state for one car: loads its purchase and upgrade levels from PlayerPrefs under keys
 * built from the car type's name, and spends the shared static money counter on buying the car, a
 * one-time weapon and armor, and up to four fuel and acceleration levels whose prices rise after
 * each purchase and are saved.
 */
using UnityEngine;

/// <summary>
/// CarsLoader casts the stored CarType integer to these values, and their names prefix the per-car
/// PlayerPrefs keys.
/// </summary>
public enum TypeCar
{
    Orange = 0,
    Black = 1,
    Blue = 2,
    Green = 3,
    Police = 4
}

public class CarMagazinScript : MonoBehaviour
{
    public GameObject objWeapon;
    public GameObject objArm;

    public TypeCar type;

    public bool boughtFlag;
    public bool weaponFlag;
    public bool armorFlag;

    public int fuelCount;
    public int accelCount;

    [Header("StartCharacters")]
    public int priceCar;
    public float fuelChar;
    public float powerChar;
    public float speedChar;
    public float accelChar;

    [Header("PricesCharacters")]
    public int priceNextFuel;
    public int priceNextAccel;
    public int priceNextArmor;
    public int priceNextWeapon;

    // Use this for initialization
    void Awake()
    {

        // A car marked bought in the Inspector stays bought; otherwise the saved flag decides.
        if (boughtFlag == false)
        { boughtFlag = (PlayerPrefs.GetInt(type.ToString() + "Bought") == 1); }

        weaponFlag = (PlayerPrefs.GetInt(type.ToString() + "Weapon") == 1);
        armorFlag =  (PlayerPrefs.GetInt(type.ToString() + "Armor") == 1);

        fuelCount = PlayerPrefs.GetInt(type.ToString() + "Fuel");
        accelCount = PlayerPrefs.GetInt(type.ToString() + "Accel");

        int pf, pa;

        // GetInt returns 0 for a missing key, so a saved price only replaces the Inspector price
        // once a purchase has stored one.
        pf = PlayerPrefs.GetInt("priceNextFuel" + type.ToString());
        if (pf != 0)
            priceNextFuel = pf;

        pa = PlayerPrefs.GetInt("priceNextAccel" + type.ToString());
        if (pa != 0)
            priceNextAccel = pa;


    }
	
	// Update is called once per frame
	void Update () {
		
	}


    public bool BuyCar()
    {
        // Fails without side effects when the balance is short.
        if (MagazinBihaviour.moneyCount >= priceCar)
        {
            boughtFlag = true;
			PlayerPrefs.SetInt(type.ToString() + "Bought", 1);

			MagazinBihaviour.moneyCount -= priceCar;

            return true;
        }
        else
        {
            return false;
        }


    }

    public bool ByNextWeapon()
    {
        // Weapon and armor are single purchases; a second call returns false.
        if (!weaponFlag && MagazinBihaviour.moneyCount >= priceNextWeapon)
        {

            
            
                weaponFlag = true;
                PlayerPrefs.SetInt(type.ToString() + "Weapon", 1);

                MagazinBihaviour.moneyCount -= priceNextWeapon;

                // Shows the weapon model on the shop car immediately.
                objWeapon.SetActive(true);
                return true;
            
            
        }
        else
        {
            return false;
        }
    }

    public bool ByNextArmor()
    {

        if (!armorFlag && MagazinBihaviour.moneyCount >= priceNextArmor)
        {
            armorFlag = true;
            PlayerPrefs.SetInt(type.ToString() + "Armor", 1);

            MagazinBihaviour.moneyCount -= priceNextArmor;
            objArm.SetActive(true);

            return true;

        }
        else
        {
            return false;
        }


    }

    public bool ByNextFuel()
    {
        // Four levels at most; the price then grows by 20% with truncation, e.g. 100 becomes 120,
        // then 144, then 172.
        if (fuelCount < 4 && MagazinBihaviour.moneyCount >= priceNextFuel)
        {
            fuelCount++;
            PlayerPrefs.SetInt(type.ToString() + "Fuel", fuelCount);

            MagazinBihaviour.moneyCount -= priceNextFuel;
            priceNextFuel = (int)(priceNextFuel * 1.2f);

            PlayerPrefs.SetInt("priceNextFuel" + type.ToString(), priceNextFuel);


            return true;

        }
        else
        {
            return false;
        }
    }

    public bool ByNextAccel()
    {
        // Same scheme as fuel, with its own level counter and price key.
        if (accelCount < 4 && MagazinBihaviour.moneyCount >= priceNextAccel)
        {
            accelCount++;
            PlayerPrefs.SetInt(type.ToString() + "Accel", accelCount);

            MagazinBihaviour.moneyCount -= priceNextAccel;
            priceNextAccel = (int)(priceNextAccel * 1.2f);

            PlayerPrefs.SetInt("priceNextAccel" + type.ToString(), priceNextAccel);

            return true;

        }
        else
        {
            return false;
        }
    }








}
