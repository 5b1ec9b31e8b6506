// The example does Unity's part with the stand-in in stubs/: it builds the scenes from the game's scripts
// (art is blank placeholders), loads the menu, plays frames as a player would and sends the messages that
// physics would send. It prints what a player would see.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Fills Host.scenes in build order: the menu first, then Forest and Desert, which share the Level
// builder and so have the same layout.
Scenes.Register();
// Host.Open builds the menu and only then wakes its objects, so every field Menu sets is in place
// before any Awake runs.
Host.Open("menu");
// Play rounds the seconds over Step, so 0.1 gives five frames of 0.02, enough for Start and Update
// to run on the menu.
Scenes.Play(0.1f);
Console.WriteLine("Menu: money " + MagazinBihaviour.moneyCount);
Scenes.Find<GBNHZbtnReward>().OnClick();
Scenes.Play(2);
Console.WriteLine("After the rewarded ad: money " + MagazinBihaviour.moneyCount);
MagazinBihaviour.instance.BuyWeapon();
// BuyWeapon never saves CarType. Moving away and back runs ShowCar twice, and SaveCarType then
// stores the car shown at the end, if that car is bought.
MagazinBihaviour.instance.NextCar();
MagazinBihaviour.instance.PrevCar();
Console.WriteLine("Bought the Orange car's weapon: money " + MagazinBihaviour.moneyCount);
GameController.instance.LoaeLavel("Forest");
// Host.Frame opens any pending scene only at the end of a frame, after Update, so a single frame
// of Step is played here.
Scenes.Play(Scenes.Step);
string popUp = "";
while (GameController.instance.state == GameController.GameState.play)
{
    Scenes.Drive(10);
    Text text = TextManager.instance.textFile;
    // popUp keeps the last text seen, so each pop-up is printed once when its text changes, not on
    // every frame it stays.
    if (text.text != popUp) Console.WriteLine("Pop-up: " + text.text);
    popUp = text.text;
}
GameController game = GameController.instance;
Console.WriteLine(game.objWin.activeSelf ? "Win panel" : "Lose panel: " + game.textLoseReason.text);
Console.WriteLine($"{game.textDistance.text}, {game.textKills.text}, {game.textLoseMoney.text}; money {MagazinBihaviour.moneyCount}");

public static class Scenes
{
    public const float Step = 0.02f;
    /// <summary>
    /// Pairs that have already met. Touch fires once per ordered pair, and Level clears the set so
    /// that a reloaded level starts with none.
    /// </summary>
    static readonly HashSet<(Object, Object)> contacts = new HashSet<(Object, Object)>();

    public static void Register()
    {
        Host.scenes.Clear();
        Host.scenes.Add(("menu", Menu));
        Host.scenes.Add(("Forest", Level));
        Host.scenes.Add(("Desert", Level));
    }

    public static void Play(float seconds)
    {
        // The count is rounded, not truncated, so 0.1f / 0.02f still gives 5 frames even when
        // float division misses 5 slightly. Less than half a Step gives none.
        for (int i = 0; i < Math.Round(seconds / Step); i++) Host.Frame(Step);
    }

    /// <summary>
    /// Searches the roots in order and each tree depth first, then takes the first match, or the
    /// default when there is none. Objects passed to Prefab are skipped.
    /// </summary>
    public static T Find<T>() => Host.Objects().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// While a scene builds, Host.Wake returns at once, so AddComponent calls no Awake here. The
    /// wake comes after the whole build.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A part is inactive unless asked otherwise, so the wake after building skips it. It gets
    /// Awake and OnEnable once SetActive(true) makes it active in the hierarchy.
    /// </summary>
    public static GameObject Part(string name, Transform parent, bool active = false)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static void Menu()
    {
        Add<MenuSceneLoader>("menu").menuUI = Prefab(new GameObject("menu UI"));
        var shop = Add<MagazinBihaviour>("shop");
        shop.textMoney = Add<Text>("money");
        shop.objBtnDesert = Part("Desert button", null);
        shop.cars = Enum.GetValues<TypeCar>().Select(ShopCar).ToArray();
        Add<GBNHZinit>("ads");
        var show = Add<GBNHZshow>("interstitial");
        show.gameObject.AddComponent<ShowTimeSaver>().gbnhZShow = show;
        var button = Add<GBNHZbtnReward>("reward button");
        button.objLoading = Part("loading", button.transform);
        // The reward is taken out of the scene, so its Awake runs only when OnClick instantiates a
        // copy.
        button.prefReward = Prefab(Add<GBNHZshowReward>("reward").gameObject);
        Add<GameController>("level buttons");
    }

    static CarMagazinScript ShopCar(TypeCar type)
    {
        var car = Add<CarMagazinScript>(type + " car");
        car.type = type;
        car.boughtFlag = type == TypeCar.Orange;
        // The price scales with the enum's number: a type numbered 2 costs 200, and a type
        // numbered 0 costs nothing.
        car.priceCar = 100 * (int)type;
        car.priceNextWeapon = 30;
        car.priceNextArmor = 60;
        car.priceNextFuel = 100;
        car.priceNextAccel = 100;
        car.objWeapon = Part("weapon", car.transform);
        car.objArm = Part("armour", car.transform);
        car.gameObject.SetActive(type == TypeCar.Orange);
        return car;
    }

    static void Level()
    {
        contacts.Clear();
        var game = Add<GameController>("game");
        game.objGame = Part("game panel", null, true);
        game.textMoney = Add<Text>("money", game.objGame.transform);
        game.objPause = Part("pause panel", null);
        game.objWin = Part("win panel", null);
        game.objBtnNextLavel = Part("next level button", game.objWin.transform);
        game.objLose = Part("lose panel", null);
        game.textLoseReason = Add<Text>("reason", game.objLose.transform);
        game.objPanelResult = Part("result panel", null);
        game.textDistance = Add<Text>("distance", game.objPanelResult.transform);
        game.textLoseMoney = Add<Text>("money", game.objPanelResult.transform);
        game.textKills = Add<Text>("kills", game.objPanelResult.transform);
        game.audioSources = new[] { Add<AudioSource>("music") };

        var storage = Add<Storage>("storage");
        storage.prefZombie = new[] { Zombie() };
        storage.textruresZombie = new[] { new Texture { name = "skin 1" }, new Texture { name = "skin 2" } };
        storage.soundsZomb = new[] { new AudioClip { name = "zombie" } };
        storage.brickBroke = new AudioClip { name = "bricks" };
        Add<SoundPlayer>("sound").gameObject.AddComponent<AudioSource>();
        var popUp = Add<TextManager>("pop-up");
        popUp.textFile = Add<Text>("pop-up text");
        popUp.strStore = new[] { "SPLAT!", "CRUSHED!", "BOOM!" };

        var bar = new GameObject("progress bar");
        // The RectTransform must go on before any child is parented, because it replaces the
        // Transform. Children added to the old Transform would be left on it.
        bar.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
        var trace = Add<TraceController>("progress");
        trace.distScale = Add<Image>("fill", bar.transform);
        var pointer = new GameObject("pointer");
        trace.progressPointer = pointer.AddComponent<RectTransform>();
        pointer.transform.parent = bar.transform;

        Add<CarsLoader>("cars").cars = Enum.GetValues<TypeCar>().Select(Car).ToArray();
        var spawner = Add<ZombieSpauner>("spawner");
        spawner.distActivate = 20;
        spawner.transform.position = new Vector3(40, 0, 0);

        var wall = Add<BrickBihaviour>("wall");
        wall.transform.position = new Vector3(80, 0, 0);
        wall.colliderMain = wall.gameObject.AddComponent<Collider>();
        wall.gameObject.AddComponent<AudioSource>();
        for (int i = 0; i < 4; i++)
        {
            var brick = Part("brick", wall.transform, true);
            brick.tag = "Brick";
            brick.AddComponent<Collider>().enabled = false;
            brick.AddComponent<Rigidbody>().isKinematic = true;
        }
        var end = Add<EndPoint>("end");
        end.tag = "End";
        end.transform.position = new Vector3(150, 0, 0);
    }

    /// <summary>
    /// Menu and Level run inside Host.Build before it wakes the roots, so a prefab removed here is
    /// never woken itself. Only its instantiated copies are woken.
    /// </summary>
    static GameObject Prefab(GameObject go)
    {
        Host.Prefab(go);
        return go;
    }

    static GameObject Zombie()
    {
        var zombie = Add<ZombieBihaviour>("zombie");
        zombie.tag = "Zombie";
        zombie.gameObject.AddComponent<Animator>();
        zombie.gameObject.AddComponent<Rigidbody>();
        zombie.gameObject.AddComponent<Collider>();
        foreach (string bone in new[] { "head", "arm", "leg" })
        {
            var part = Part(bone, zombie.transform, true);
            part.AddComponent<Rigidbody>();
            part.AddComponent<Collider>();
        }
        zombie.render = Add<SkinnedMeshRenderer>("body", zombie.transform);
        zombie.render.gameObject.AddComponent<VisibleDetector>();
        return Prefab(zombie.gameObject);
    }

    static CarsLoader.Pair Car(TypeCar type)
    {
        var car = Add<CarUserControl>(type + " car");
        car.tag = "Player";
        // The car is inactive, so the build's wake skips it. PlayerBihaviour.Awake, which sets
        // instance, runs only once the car is activated.
        car.gameObject.SetActive(false);
        car.maxFuel = 20;
        car.maxAccelFuel = 5;
        car.gameObject.AddComponent<Rigidbody>();
        car.gameObject.AddComponent<Collider>();
        car.gameObject.AddComponent<PlayerBihaviour>();
        car.objArm = Part("armour", car.transform);
        car.objWeapon = Part("weapon", car.transform);
        var gun = Add<GunBihaviour>("gun", car.objWeapon.transform);
        gun.transform.localPosition = new Vector3(0, 2, 0);
        gun.shotSond = gun.gameObject.AddComponent<AudioSource>();
        gun.tShotPos = Add<ParticleSystem>("shot", gun.transform).transform;
        // Euler(0, 90, 0) turns forward (0, 0, 1) into (1, 0, 0). Drive then moves the car along
        // +x, the axis that PlayerBihaviour.GetDist measures.
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        return new CarsLoader.Pair { type = type, script = car };
    }

    /// <summary>
    /// Drives the car along its forward for a frame and sends what physics would: collisions with
    /// zombies, the triggers of the wall, the end and the gun's range, and the gun's particles.
    /// </summary>
    public static void Drive(float speed)
    {
        var car = PlayerBihaviour.instance;
        var body = car.GetComponent<Rigidbody>();
        // At speed 10 and timeScale 1, the car moves 10 × 0.02 = 0.2 units a frame; at timeScale 0
        // it stays put. The move comes before the frame, so Update sees it.
        body.velocity = car.transform.forward * speed;
        car.transform.position += body.velocity * Step * Time.timeScale;
        var gun = car.GetComponentInChildren<GunBihaviour>();
        // Both values are read before the frame, so a shot fired during it shows up afterwards as
        // a rise in the play count.
        bool armed = gun.gameObject.activeInHierarchy;
        int shots = gun.particlesShot?.Sum(p => p.playCount) ?? 0;
        Host.Frame(Step);
        var zombies = Host.Objects().Select(g => g.GetComponent<ZombieBihaviour>()).Where(z => z).ToList();
        foreach (var zombie in zombies)
        {
            Touch(car, zombie, 1.5f, () =>
            {
                zombie.gameObject.SendMessage("OnCollisionEnter", new Collision(car.gameObject));
                car.gameObject.SendMessage("OnCollisionEnter", new Collision(zombie.gameObject));
            });
            if (armed) Touch(gun, zombie, 15, () => gun.gameObject.SendMessage("OnTriggerEnter", zombie.GetComponent<Collider>()));
        }
        // A dot above 0.99 means within about 8 degrees of the gun's forward, aimed at a point 3
        // above each zombie. Only the first zombie in that cone gets the message.
        if (armed && gun.particlesShot.Sum(p => p.playCount) > shots)
            zombies.FirstOrDefault(z => Vector3.Dot(gun.transform.forward, (z.transform.position + Vector3.up * 3 - gun.transform.position).normalized) > 0.99f)
                ?.gameObject.SendMessage("OnParticleCollision", gun.gameObject);
        // Find gives null when a wall or end is absent, and the truth test skips it.
        foreach (var trigger in new Component[] { Find<BrickBihaviour>(), Find<EndPoint>() }.Where(t => t))
            Touch(car, trigger, 1.5f, () => trigger.gameObject.SendMessage("OnTriggerEnter", car.GetComponent<Collider>()));
    }

    static void Touch(Component a, Component b, float range, Action meet)
    {
        // Distance is checked first, so a pair out of range is not recorded. HashSet.Add returns
        // false for a pair that has already met, so meet runs once per ordered pair.
        if (Vector3.Distance(a.transform.position, b.transform.position) < range && contacts.Add((a, b))) meet();
    }
}
