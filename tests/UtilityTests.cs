/*
 * Tests for scene utility components: each test builds its objects inside an Open setup lambda,
 * then either runs a frame with Host.Frame(Scenes.Step) or calls a handler by name through Hit,
 * and checks the resulting state. Input and Camera.current are assigned directly before the frame
 * or call that reads them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;
using UnityStandardAssets.Water;
using Xunit;

public class UtilityTests : SceneTest
{
    [Fact]
    public void CameraSwitchTurnsOnTheNextCameraAndWraps()
    {
        CameraSwitch cameras = null;
        Open(() =>
        {
            cameras = Scenes.Add<CameraSwitch>("switch");
            cameras.text = Scenes.Add<Text>("name");
            cameras.objects = new[] { new GameObject("front"), new GameObject("side"), new GameObject("top") };
        });
        // The first object's name is already shown right after Open, before any switch.
        Assert.Equal("front", cameras.text.text);
        // Starting from "front", three switches visit side, top, and then wrap back to front.
        foreach (int next in new[] { 1, 2, 0 })
        {
            cameras.NextCamera();
            Assert.Equal(cameras.objects[next].name, cameras.text.text);
            // Exactly one of the three objects is active after each switch.
            for (int i = 0; i < 3; i++) Assert.Equal(i == next, cameras.objects[i].activeSelf);
        }
    }

    [Fact]
    public void LevelResetReloadsTheFirstLoadedScene()
    {
        Open(() => Scenes.Add<LevelReset>("reset"));
        var reset = Scenes.Find<LevelReset>();
        Hit(reset, "OnPointerClick", new PointerEventData());
        Host.Frame(Scenes.Step);
        // A destroyed Unity object compares as false, so the old instance is gone, while the next
        // line finds a fresh one from the reloaded scene.
        Assert.False(reset);
        Assert.NotNull(Scenes.Find<LevelReset>());
    }

    public class Follower : MonoBehaviour
    {
        public Transform target;
        void SetTarget(Transform t) => target = t;
    }

    [Fact]
    public void ClickPlacesTheObjectOffTheSurfaceAndSetsTheTarget()
    {
        PlaceTargetWithMouse placer = null;
        Follower follower = null;
        Open(() =>
        {
            var view = Scenes.Add<Camera>("camera");
            view.tag = "MainCamera";
            view.transform.position = new Vector3(0, 0, -10);
            Scenes.Add<Collider>("wall").size = new Vector3(10, 10, 1);
            placer = Scenes.Add<PlaceTargetWithMouse>("marker");
            follower = Scenes.Add<Follower>("follower");
            placer.setTargetOn = follower.gameObject;
        });
        // The mouse button counts as pressed only for the frame that follows.
        Input.mousePosition = new Vector3(2, 3, 0);
        Input.buttonsDown[0] = true;
        Host.Frame(Scenes.Step);
        // The x and y come from the mouse position, and z lies between the camera and the wall.
        Assert.Equal(new Vector3(2, 3, -2), placer.transform.position);
        Assert.Same(placer.transform, follower.target);
    }

    [Fact]
    public void WaterTileTellsItsReflectionAndBaseTheRenderingCamera()
    {
        WaterTile tile = null;
        Open(() =>
        {
            var water = new GameObject("water");
            water.AddComponent<PlanarReflection>();
            water.AddComponent<WaterBase>();
            tile = Scenes.Add<WaterTile>("tile", water.transform);
        });
        // This is set after Open so that the tile reads it during the handler call.
        Camera.current = Scenes.Add<Camera>("camera");
        Hit(tile, "OnWillRenderObject", null);
        foreach (WaterRenderer part in new WaterRenderer[] { tile.reflection, tile.waterBase })
        {
            Assert.Same(tile.transform, part.renderedTile);
            Assert.Same(Camera.current, part.renderedBy);
        }
    }
}
