/*
 * Drives the tutorial overlay through Scene: each test loads a fresh scene, runs frames and taps,
 * then asserts on NewHelp's children, the player's target and the saved progress. NewHelp.IsClick
 * and the saved progress outlive a test, so Load resets both before building the scene, and
 * Scene.Load destroys the previous scene's objects.
 */
using UnityEngine;
using Xunit;

// The game keeps static state (NewHelp.instace, Root.instance, saved progress), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class NewHelpTests
{
    /// <summary>Loads the scene with the saved progress given and runs its first frames.</summary>
    static Root Load(int progress)
    {
        // A true left over from an earlier test would let Player.Update show the click area again
        // on the first arrival.
        NewHelp.IsClick = false;
        UserData.IsNewHelp.SetValue(progress, false);
        Root root = Scene.Load();
        // Frame one runs Root.Start, which creates the overlay when progress is below 3. The
        // overlay is added after that frame's snapshot of live behaviours, so its own Start and
        // first Update come on frame two.
        Scene.RunFrames(2);
        return root;
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(3, false)]
    public void FirstFrames_OpenTheTutorialUnderTheCanvas_WhileProgressIsBelow3(int progress, bool opens)
    {
        Root root = Load(progress);
        Assert.Equal(opens, WJUtils.FindGameObjectByNameInAllChildren(root.ccCanvas, "NewHelp") != null);
    }

    [Fact]
    public void Create_MakesOneOverlayUnderTheCanvas_AndAFreshOneOnceItIsDestroyed()
    {
        NewHelp.IsClick = false;
        // The previous scene's overlay went with Load's destruction, and no frame runs here, so
        // Root.Start has made none and this Create is the scene's first.
        Root root = Scene.Load();
        NewHelp help = NewHelp.Create();
        Assert.Same(root.ccCanvasTransform, help.transform.parent);
        Assert.Same(help, NewHelp.Create());

        Object.Destroy(help.gameObject);
        NewHelp fresh = NewHelp.Create();
        Assert.True(fresh);
        Assert.NotSame(help, fresh);
        Scene.RunFrames(1);
        Assert.Equal(0.5f, fresh.ccleft_MaskImage.color.a);
    }

    [Fact]
    public void Taps_SendThePlayerToEnemy1_ThenSecondPos_ThenEnemy0_AndHideTheClickArea()
    {
        Root root = Load(2);
        NewHelp help = NewHelp.instace;
        Vector3 enemy0 = root.EnemiesTras[0].position;
        foreach (Vector3 target in new[] { root.EnemiesTras[1].position, new Vector3(3, 0, 6), enemy0, enemy0 })
        {
            Assert.True(Scene.Tap());
            Assert.Equal(target, root.player.targetpos);
            Assert.True(NewHelp.IsClick);
            Assert.False(help.ccCanClickImage.activeSelf);
            Assert.False(help.ccfinger.activeSelf);
            Assert.Equal(new Color(0, 0, 0, 1f / 255f), help.ccleft_MaskImage.color);
            // Arrival lets Player.Update show the click area again; without it, Scene.Tap would
            // find the area hidden and refuse the next tap.
            Scene.WalkToTarget(root);
        }
    }

    [Fact]
    public void SecondTap_WithinOneUnit_SavesProgress3_AndShowsTheFingerOverEnemy0_Once()
    {
        Root root = Load(2);
        NewHelp help = NewHelp.instace;
        Assert.True(Scene.Tap());
        Scene.WalkToTarget(root);
        Assert.True(Scene.Tap());
        Scene.RunFrames(1);
        Assert.Equal(2, UserData.GetIsNewHelp());
        while (Vector3.Distance(root.ccPlayerTransform.position, root.player.targetpos) >= 1f) Scene.RunFrames(1);

        Assert.Equal(3, UserData.GetIsNewHelp());
        // The main camera at (0, 8, -12) sees Enemy0 at (-4, 0, 10) with focal 540 / tan 30° ≈
        // 935.31, which puts it at about (789.94, 199.89). The UI camera sees the canvas at (960,
        // 540), so the expected point is about (-170.06, -340.11).
        Vector2 point = Camera.main.WorldToScreenPoint(root.EnemiesTras[0].position)
            - root.ccUICamera_Camera.WorldToScreenPoint(root.ccCanvasTransform.position);
        Assert.Equal(new Vector3(point.x, point.y, 0), help.ccfingerTransform.localPosition);
        Assert.Equal(new Vector3(point.x, point.y, 0), help.ccCanClickImageTransform.localPosition);
        Assert.True(help.ccfinger.activeSelf);
        Assert.True(help.ccCanClickImage.activeSelf);
        Assert.Equal(0.5f, help.ccleft_MaskImage.color.a);

        // With progress at 3 the step does not run again to show what the next tap hides.
        Scene.WalkToTarget(root);
        Assert.True(Scene.Tap());
        while (Vector3.Distance(root.ccPlayerTransform.position, root.player.targetpos) >= 0.5f) Scene.RunFrames(1);
        // The loop stops within half a unit, short of the 0.001 at which Player.Update shows the
        // area again on arrival.
        Assert.False(help.ccCanClickImage.activeSelf);
    }

    [Fact]
    public void SetleftMaskImageColor_ChangesOnlyTheAlpha()
    {
        Load(2);
        NewHelp.instace.ccleft_MaskImage.color = new Color(0.1f, 0.2f, 0.3f, 1);
        NewHelp.SetleftMaskImageColor(0.25f);
        Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 0.25f), NewHelp.instace.ccleft_MaskImage.color);
    }

    [Fact]
    public void ChildAccessors_CacheTheirChild_AndFetchItAgainOnceDestroyed()
    {
        Load(2);
        NewHelp help = NewHelp.instace;
        GameObject finger = help.ccfinger;
        Assert.Same(finger.transform, help.ccfingerTransform);
        finger.name = "renamed";
        // A rename does not matter because the cached object is returned; only its destruction
        // makes the accessor search by name again.
        Assert.Same(finger, help.ccfinger);

        Object.Destroy(finger);
        GameObject next = new GameObject("finger");
        next.transform.SetParent(help.transform);
        Assert.Same(next, help.ccfinger);
        Assert.Same(next.transform, help.ccfingerTransform);
    }

    [Fact]
    public void FindGameObjectByNameInAllChildren_SearchesEveryDepth_AndGivesNullWhenNoneIsNamedSo()
    {
        GameObject top = new GameObject("top");
        GameObject middle = new GameObject("middle");
        middle.transform.SetParent(top.transform);
        GameObject deep = new GameObject("deep");
        deep.transform.SetParent(middle.transform);
        Assert.Same(deep, WJUtils.FindGameObjectByNameInAllChildren(top, "deep"));
        Assert.Null(WJUtils.FindGameObjectByNameInAllChildren(top, "none"));
    }

    [Fact]
    public void IsNewHelp_IsSavedUnderItsKey()
    {
        UserData.IsNewHelp.SetValue(7, true);
        Assert.Equal(7, PlayerPrefs.GetInt("IsNewHelp"));
        Assert.Equal(7, UserData.GetIsNewHelp());
    }
}
