/*
 * Plays the Forest and Desert levels through GameController and the player car, covering fuel,
 * losing and winning, pause, level loading, zombies, the gun, breakable walls, pop-up text and the
 * progress bar. Tests set prefs before Open so that the level loads the saved car. They then move
 * objects, send physics messages with Hit and step frames with Host.Frame or Scenes.Play. Game and
 * Car are read from the static instances on each use rather than kept, which matters once a test
 * reloads a scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : SceneTest
{
    static GameController Game => GameController.instance;
    static PlayerBihaviour Car => PlayerBihaviour.instance;

    [Fact]
    public void CarsLoaderLoadsTheSavedCarWithItsPartsAndScaledTanks()
    {
        // A Blue car with weapon and armour bought, fuel level 2 and accel level 4 must get tanks
        // of 32 and 11, and start with a full tank less at most one frame of burn.
        PlayerPrefs.SetInt("CarType", (int)TypeCar.Blue);
        PlayerPrefs.SetInt("BlueWeapon", 1);
        PlayerPrefs.SetInt("BlueArmor", 1);
        PlayerPrefs.SetInt("BlueFuel", 2);
        PlayerPrefs.SetInt("BlueAccel", 4);
        Open("Forest");
        CarUserControl car = Game.scriptCar;
        Assert.Equal("Blue car", car.name);
        Assert.True(car.objWeapon.activeSelf && car.objArm.activeSelf);
        Assert.Equal(32, car.maxFuel, 3);
        Assert.Equal(11, car.maxAccelFuel, 3);
        Assert.InRange(car.currFuel, 31.9f, 32);
    }

    [Fact]
    public void FuelRunningOutLosesTheLevel()
    {
        // The default car's tank runs out between 19.9 and 20.1 s of play, which loses the level
        // with the out-of-fuel reason.
        Open("Forest");
        Scenes.Play(19.9f);
        Assert.Equal(GameController.GameState.play, Game.state);
        Scenes.Play(0.2f);
        Assert.Equal(GameController.GameState.lose, Game.state);
        Assert.True(Game.objLose.activeSelf && Game.objPanelResult.activeSelf);
        Assert.Equal("OUT OF FUEL", Game.textLoseReason.text);
    }

    [Fact]
    public void LoseRunsOnceWithTheTimeReason()
    {
        Open("Forest");
        // A direct Lose gives the time-over reason, stops time and the first audio source;
        // clearing the text and calling again shows that a second call changes nothing.
        Game.Lose();
        Assert.Equal("TIME IS OVER", Game.textLoseReason.text);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Game.audioSources[0].isPlaying);
        Game.textLoseReason.text = "";
        Game.Lose();
        Assert.Equal("", Game.textLoseReason.text);
    }

    [Fact]
    public void ResultPanelShowsTheDistanceDriven()
    {
        Open("Forest");
        // The car at x 12.34 is shown to one decimal; AddMoney also counts a kill, which gives
        // Kills 1.
        Car.transform.position = new Vector3(12.34f, 0, 0);
        Game.AddMoney(2);
        Game.Win();
        Assert.Equal("Distance 12.3", Game.textDistance.text);
        Assert.Equal("Kills 1", Game.textKills.text);
        Assert.Equal("Money 2", Game.textLoseMoney.text);
    }

    [Fact]
    public void ArmouredCarHitCallsArmorCollide()
    {
        foreach (bool armour in new[] { false, true })
        {
            // Runs without and then with armour on the default Orange car; the zombie dies from
            // the car's collision only when armour is bought. A frame is played first, so the new
            // zombie has had a frame before the hit.
            PlayerPrefs.SetInt("OrangeArmor", armour ? 1 : 0);
            Open("Forest");
            var zombie = Zombie(1);
            Host.Frame(Scenes.Step);
            Hit(Car, "OnCollisionEnter", new Collision(zombie.gameObject));
            Assert.Equal(armour, zombie.flagDeath);
        }
    }

    [Fact]
    public void PauseAndResume()
    {
        Open("Forest");
        Game.audioSources[0].Play();
        // Pause must stop time, hide the game UI and silence the playing source; Resume must undo
        // each of these and leave the state at play.
        Game.Pause();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.objPause.activeSelf);
        Assert.False(Game.objGame.activeSelf || Game.audioSources[0].isPlaying);
        Game.Resume();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.objPause.activeSelf);
        Assert.True(Game.objGame.activeSelf && Game.audioSources[0].isPlaying);
        Assert.Equal(GameController.GameState.play, Game.state);
    }

    [Fact]
    public void WinUnlocksTheDesertOnlyAfterTheForest()
    {
        foreach (string level in new[] { "Desert", "Forest" })
        {
            // Desert comes first, so the unlock pref is still 0 after winning it; prefs aren't
            // reset between iterations, so the Forest win then sets it to 1.
            Open(level);
            Game.Win();
            Assert.Equal(level == "Forest" ? 1 : 0, PlayerPrefs.GetInt("DesertLavel"));
            Assert.True(Game.objWin.activeSelf && Game.objBtnNextLavel.activeSelf && Game.objPanelResult.activeSelf);
            Assert.Equal(GameController.GameState.win, Game.state);
        }
    }

    [Fact]
    public void AddMoneyCountsAKillAndSavesTheMoney()
    {
        PlayerPrefs.SetInt("Money", 5);
        // The menu is opened before the level, so the saved 5 passes through the menu before
        // AddMoney adds 2 and saves 7.
        Open("menu");
        Open("Forest");
        Game.AddMoney(2);
        Assert.Equal(1, Game.countKills);
        Assert.Equal(7, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void LevelButtonsLoadTheirScenes()
    {
        Open("Forest");
        // Each button only sets a pending scene, which takes effect at the end of a frame, so a
        // frame is played before every check; Reload must produce a new GameController.
        Game.NextLavel();
        Host.Frame(Scenes.Step);
        Assert.Equal("Desert", SceneManager.GetActiveScene().name);
        var desert = Game;
        Game.Reload();
        Host.Frame(Scenes.Step);
        Assert.Equal("Desert", SceneManager.GetActiveScene().name);
        Assert.NotSame(desert, Game);
        Game.Menu();
        Host.Frame(Scenes.Step);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Game.LoaeLavel("Forest");
        Host.Frame(Scenes.Step);
        Assert.Equal("Forest", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayerReachingTheEndWins()
    {
        Open("Forest");
        var end = Scenes.Find<EndPoint>();
        // A zombie entering the end trigger doesn't win; driving on in repeated steps until the
        // state changes must end in a win.
        Hit(end, "OnTriggerEnter", Zombie(150).GetComponent<Collider>());
        Assert.Equal(GameController.GameState.play, Game.state);
        while (Game.state == GameController.GameState.play) Scenes.Drive(10);
        Assert.True(Game.objWin.activeSelf);
    }

    [Fact]
    public void SpawnerSetsZombiesWalkingOnceThePlayerIsNear()
    {
        Open("Forest");
        // A fixed random seed keeps the spawn count and places repeatable. Nothing spawns by 0.1
        // s; with the car at x 21, one frame spawns 1 to 9 zombies at x 36 to 44 in one of three
        // lanes, each with a zombie texture. After 0.5 s they all still exist and have moved, with
        // no kills counted.
        Random.InitState(1);
        Scenes.Play(0.1f);
        Assert.Null(Scenes.Find<ZombieBihaviour>());
        Car.transform.position = new Vector3(21, 0, 0);
        Host.Frame(Scenes.Step);
        var zombies = Host.Objects().Select(g => g.GetComponent<ZombieBihaviour>()).Where(z => z).ToList();
        Assert.InRange(zombies.Count, 1, 9);
        var start = zombies.Select(z => z.transform.position).ToList();
        Scenes.Play(0.5f);
        Assert.Equal(zombies.Count, Host.Objects().Count(g => g.GetComponent<ZombieBihaviour>()));
        for (int i = 0; i < zombies.Count; i++)
        {
            Assert.InRange(start[i].x, 36, 44);
            Assert.Contains(start[i].z, new[] { -1.3f, 0, 1.3f });
            Assert.Contains(zombies[i].render.material.mainTexture, Storage.instance.textruresZombie);
            Assert.NotEqual(start[i].x, zombies[i].transform.position.x);
        }
        Assert.Equal(0, Game.countKills);
    }

    [Fact]
    public void ZombieHitByThePlayerDiesAndIsRemovedOnlyOnceUnseen()
    {
        Open("Forest");
        var zombie = Zombie(5);
        Host.Frame(Scenes.Step);
        // Death by car collision plays the first zombie sound and pops up a line of text. The body
        // isn't removed while visible, even after 6 s, and goes one frame after it becomes
        // invisible.
        Hit(zombie, "OnCollisionEnter", new Collision(Car.gameObject));
        Assert.True(zombie.flagDeath);
        Assert.Contains(Storage.instance.soundsZomb[0], Scenes.Find<SoundPlayer>().GetComponent<AudioSource>().playedOnce);
        Assert.Contains(TextManager.instance.textFile.text, TextManager.instance.strStore);
        var body = zombie.GetComponentInChildren<VisibleDetector>();
        Hit(body, "OnBecameVisible", null);
        Scenes.Play(6);
        Assert.True(zombie);
        Hit(body, "OnBecameInvisible", null);
        Host.Frame(Scenes.Step);
        Assert.False(zombie);
    }

    [Fact]
    public void ZombieDiesWhenGunDamageTakesItsHealthToZero()
    {
        Open("Forest");
        var zombie = Zombie(5);
        Host.Frame(Scenes.Step);
        // Four gun hits leave the zombie alive and the fifth kills it; a hit a second after death
        // adds no sound, so only one sound is recorded.
        for (int i = 0; i < 4; i++) Hit(zombie, "OnParticleCollision", Car.gameObject);
        Assert.False(zombie.flagDeath);
        Hit(zombie, "OnParticleCollision", Car.gameObject);
        Assert.True(zombie.flagDeath);
        Scenes.Play(1);
        Hit(zombie, "OnParticleCollision", Car.gameObject);
        Assert.Single(Scenes.Find<SoundPlayer>().GetComponent<AudioSource>().playedOnce);
    }

    [Fact]
    public void ZombieStopsAndTurnsOnABarrier()
    {
        Open("Forest");
        var zombie = Zombie(5);
        // Activate sets the zombie walking before the barrier; after the hit it holds still for a
        // frame and moves again within 2.5 s without dying.
        zombie.Activate();
        Scenes.Play(0.1f);
        var barrier = new GameObject("barrier") { tag = "Barier" };
        Hit(zombie, "OnCollisionEnter", new Collision(barrier));
        Vector3 stopped = zombie.transform.position;
        Host.Frame(Scenes.Step);
        Assert.Equal(stopped, zombie.transform.position);
        Scenes.Play(2.5f);
        Assert.NotEqual(stopped, zombie.transform.position);
        Assert.False(zombie.flagDeath);
    }

    [Fact]
    public void GunShootsTheNearestTargetFiveTimesASecond()
    {
        PlayerPrefs.SetInt("OrangeWeapon", 1);
        Open("Forest");
        var gun = Car.GetComponentInChildren<GunBihaviour>();
        var far = Zombie(12);
        var near = Zombie(8, -2);
        // Both zombies enter the gun's trigger; in 1 s the gun fires 4 to 6 times and aims at the
        // nearer one, then turns to the far one within 0.1 s once the nearer is marked dead.
        Hit(gun, "OnTriggerEnter", far.GetComponent<Collider>());
        Hit(gun, "OnTriggerEnter", near.GetComponent<Collider>());
        Scenes.Play(1);
        Assert.InRange(gun.particlesShot[0].playCount, 4, 6);
        Assert.True(Vector3.Dot(gun.transform.forward, (new Vector3(8, 3, -2) - gun.transform.position).normalized) > 0.9999f);
        near.flagDeath = true;
        Scenes.Play(0.1f);
        Assert.True(Vector3.Dot(gun.transform.forward, (new Vector3(12, 3, 0) - gun.transform.position).normalized) > 0.9999f);
    }

    [Fact]
    public void GunHoldsFireOutsideItsConeOrRange()
    {
        PlayerPrefs.SetInt("OrangeWeapon", 1);
        // The three places lie behind the car, far to the side and beyond range; none of them
        // draws a shot.
        foreach (var place in new[] { new Vector3(-8, 0, 0), new Vector3(3, 0, 8), new Vector3(16, 0, 0) })
        {
            Open("Forest");
            var gun = Car.GetComponentInChildren<GunBihaviour>();
            Hit(gun, "OnTriggerEnter", Zombie(place.x, place.z).GetComponent<Collider>());
            Scenes.Play(1);
            Assert.Equal(0, gun.particlesShot[0].playCount);
        }
    }

    [Fact]
    public void WallCrashIsLouderWithSpeedThenThePiecesGoThenTheWall()
    {
        Open("Forest");
        var wall = Scenes.Find<BrickBihaviour>();
        // At speed 7.5, the crash plays at half volume, the main collider goes off and every piece
        // turns dynamic. After 2.9 s the four pieces stay for 5 to 10 more frames, then go one per
        // frame, and the wall goes with the last.
        Car.GetComponent<Rigidbody>().velocity = new Vector3(7.5f, 0, 0);
        Hit(wall, "OnTriggerEnter", Car.GetComponent<Collider>());
        var sound = wall.GetComponent<AudioSource>();
        Assert.Equal(0.5f, sound.volume);
        Assert.Contains(Storage.instance.brickBroke, sound.playedOnce);
        Assert.False(wall.colliderMain.enabled);
        Assert.All(wall.GetComponentsInChildren<Rigidbody>(), r => Assert.False(r.isKinematic));
        Scenes.Play(2.9f);
        int frames = 0;
        for (; wall.GetComponentsInChildren<Rigidbody>().Length == 4; frames++) Host.Frame(Scenes.Step);
        Assert.InRange(frames, 5, 10);
        for (int pieces = 3; pieces > 0; pieces--)
        {
            Assert.Equal(pieces, wall.GetComponentsInChildren<Rigidbody>().Length);
            Host.Frame(Scenes.Step);
        }
        Assert.False(wall);
    }

    [Fact]
    public void PopUpTextIsHeldThenFadedWithoutOverlap()
    {
        Open("Forest");
        var popUp = TextManager.instance;
        // A new line is refused while one is held. The text stays fully opaque to 0.7 s, is partly
        // faded at 0.9 s and gone by 1.3 s; only then does ShowText pick a new line.
        popUp.ShowText();
        Assert.Contains(popUp.textFile.text, popUp.strStore);
        popUp.textFile.text = "held";
        popUp.ShowText();
        Assert.Equal("held", popUp.textFile.text);
        Scenes.Play(0.7f);
        Assert.Equal(1, popUp.textFile.color.a);
        Scenes.Play(0.2f);
        Assert.InRange(popUp.textFile.color.a, 0.1f, 0.9f);
        Scenes.Play(0.4f);
        Assert.Equal(0, popUp.textFile.color.a);
        popUp.ShowText();
        Assert.NotEqual("held", popUp.textFile.text);
    }

    [Fact]
    public void ProgressBarFollowsTheDistanceToTheEnd()
    {
        Open("Forest");
        // With the car at x 75, the bar must be half filled and its pointer at x 100.
        Car.transform.position = new Vector3(75, 0, 0);
        Host.Frame(Scenes.Step);
        var bar = Scenes.Find<TraceController>();
        Assert.Equal(0.5f, bar.distScale.fillAmount, 3);
        Assert.Equal(100, bar.progressPointer.anchoredPosition.x, 3);
    }
}
