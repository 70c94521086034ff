/*
 * Check engine helpers the game relies on: placing one RectTransform at another's screen point,
 * the VR cursor that follows the mouse and clicks what it touches, and saving an audio clip
 * through ES2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class EngineTests : GameTest
{
    [Fact]
    public void SwitchToRectTransformPlacesOneRectAtTheOthersScreenPoint()
    {
        Start();
        RectTransform slot = (RectTransform)Find("MineScreen/Potions/Slot2").transform;
        RectTransform mine = (RectTransform)Find("Mines/Content/Mine3").transform;
        // The returned anchored position puts the mine at the slot's point, so both end at the
        // same world x and y.
        mine.anchoredPosition = slot.switchToRectTransform(mine);
        Assert.Equal((slot.position.x, slot.position.y), (mine.position.x, mine.position.y));
    }

    [Fact]
    public void VRCursorPressesTheButtonItTouchesAndNotAfterItLeft()
    {
        Start();
        Vector3 factoryButton = Find("Map/Factory").transform.position;
        EngineHost.MoveMouse(factoryButton + new Vector3(0, 1, 0));
        Run("wait 0.2");
        Assert.Equal(factoryButton.x, VRInputModule.cursorPosition.x);
        // Hiding the screen first means only a click on the factory button can make it active
        // again; the cursor, one unit above the button, has moved onto it.
        Find("FactoryScreen").SetActive(false);
        EngineHost.PressMouse();
        Run("wait 0.1");
        Assert.True(Find("FactoryScreen").activeSelf);

        Find("FactoryScreen").SetActive(false);
        EngineHost.MoveMouse(new Vector3(0, 600, 0));
        Run("wait 0.2");
        EngineHost.PressMouse();
        Run("wait 0.1");
        Assert.False(Find("FactoryScreen").activeSelf);
    }

    [Fact]
    public void AudioClipSavedThroughEasySaveLoadsBack()
    {
        Start();
        // Three samples of two channels give the six floats written below.
        AudioClip clip = AudioClip.Create("EarthHit", 3, 2, 22050, false, false);
        clip.SetData(new[] { 0.1f, -0.2f, 0.3f, -0.4f, 0.5f, -0.6f }, 0);
        ES2.Save(clip, "Sounds.sg?tag=clip");
        AudioClip loaded = ES2.Load<AudioClip>("Sounds.sg?tag=clip");
        float[] data = new float[6];
        loaded.GetData(data, 0);
        Assert.Equal(("EarthHit", 3, 2, 22050), (loaded.name, loaded.samples, loaded.channels, loaded.frequency));
        Assert.Equal(new[] { 0.1f, -0.2f, 0.3f, -0.4f, 0.5f, -0.6f }, data);
    }
}
