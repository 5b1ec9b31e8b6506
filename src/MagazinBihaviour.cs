using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop of the menu: the money, the car on show and the handlers of the shop buttons.
/// </summary>
public class MagazinBihaviour : MonoBehaviour
{
    public static MagazinBihaviour instance;
    public static int moneyCount;

    public Text textMoney;
    public CarMagazinScript[] cars;
    public GameObject objBtnDesert;

    int currCar;

    void Awake()
    {
        instance = this;
        // The same key that GameController.AddMoney saves.
        moneyCount = PlayerPrefs.GetInt("Money");
        ShowMoney();

        // GameController.Win saves the unlock after the Forest level.
        objBtnDesert.SetActive(PlayerPrefs.GetInt("DesertLavel") == 1);
    }

    public void Reward(int count)
    {
        moneyCount += count;
        SaveMoney(true);
    }

    // The purchases of CarMagazinScript change the money in memory only; a purchase made is saved here.
    public void BuyCar()
    {
        SaveMoney(cars[currCar].BuyCar());
        SaveCarType();
    }

    public void BuyWeapon() { SaveMoney(cars[currCar].ByNextWeapon()); }

    public void BuyArmor() { SaveMoney(cars[currCar].ByNextArmor()); }

    public void BuyFuel() { SaveMoney(cars[currCar].ByNextFuel()); }

    public void BuyAccel() { SaveMoney(cars[currCar].ByNextAccel()); }

    public void NextCar() { ShowCar((currCar + 1) % cars.Length); }

    public void PrevCar() { ShowCar((currCar + cars.Length - 1) % cars.Length); }

    void ShowCar(int index)
    {
        cars[currCar].gameObject.SetActive(false);
        currCar = index;
        cars[currCar].gameObject.SetActive(true);
        SaveCarType();
    }

    // CarsLoader loads the car saved here, so only a bought car is chosen.
    void SaveCarType()
    {
        if (cars[currCar].boughtFlag)
            PlayerPrefs.SetInt("CarType", (int)cars[currCar].type);
    }

    void SaveMoney(bool changed)
    {
        if (!changed)
            return;
        PlayerPrefs.SetInt("Money", moneyCount);
        ShowMoney();
    }

    void ShowMoney()
    {
        textMoney.text = moneyCount.ToString();
    }
}
