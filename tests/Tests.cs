/*
 * Drives Bat and ShadowBlur as the engine would, by setting the static Time.time and SystemInfo
 * values and sending Awake, Start, Update, OnRenderImage and OnDisable by name. The Bat tests
 * check the angle over a swing, a bunt and the rest pose, mirroring by handedness, and the pose
 * matrices. The ShadowBlur tests check the material a frame is drawn with and how that material is
 * rebuilt after OnDisable. Each test gets a new instance, but the static values carry over from
 * one test to the next.
 */
using UnityEngine;
using Xunit;

public class BatTests
{
    /// <summary>
    /// The curve starts at 0.5, so a swing begins halfway through its arc: at half of swingTime the
    /// curve gives 0.75, and -30 + 0.75 × 240 is the 150 expected below.
    /// </summary>
    private readonly Bat bat = new Bat { startAngle = -30f, endAngle = 210f, buntAngle = 90f, swingTime = 0.25f, angleCurve = AnimationCurve.Linear(0f, 0.5f, 1f, 1f) };

    public BatTests()
    {
        bat.SendMessage("Awake");
    }

    private float AngleAt(float time)
    {
        Time.time = time;
        bat.SendMessage("Update");
        return bat.CurrentAngle();
    }

    [Fact]
    public void SwingFollowsTheCurveAndStaysOnEndAngle()
    {
        Time.time = 1.0125f;
        bat.StartSwing();
        Assert.Equal(150f, AngleAt(1.1375f), 3);
        Assert.True(AngleAt(1.25f) < 210f);
        Assert.Equal(210f, AngleAt(1.2625f));
        Assert.Equal(210f, AngleAt(2f));
    }

    [Fact]
    public void BuntHoldsBuntAngleForTenSeconds()
    {
        bat.StartBunt();
        // Times are offset from whatever clock value earlier tests left, since Time.time is
        // shared.
        Assert.Equal(90f, AngleAt(Time.time + 0.1f));
        Assert.Equal(10f, bat.Duration);
    }

    [Fact]
    public void InitPositionLeavesTheBatAtStartAngle()
    {
        bat.InitPosition();
        Assert.Equal(-30f, AngleAt(Time.time + 0.1f));
    }

    [Fact]
    public void LeftHandersAreMirroredAndBothSwingsAsRight()
    {
        var point = new Vector3(0f, 0f, 1f);
        bat.SetHandedness(EHandedness.Left);
        Assert.Equal(-1f, bat.GetMatrixForAngle(0f).MultiplyPoint3x4(point).z, 4);
        Assert.Equal(60f, bat.GetNormalAngle(210f));
        // Both leaves z unmirrored and gives -120, which is 180 degrees from Left's 60.
        bat.SetHandedness(EHandedness.Both);
        Assert.Equal(1f, bat.GetMatrixForAngle(0f).MultiplyPoint3x4(point).z, 4);
        Assert.Equal(-120f, bat.GetNormalAngle(210f));
    }

    [Fact]
    public void PoseForTimeIsTheBatsAtThatAngle()
    {
        bat.transform.position = new Vector3(2f, 1f, 0f);
        // At 0.125 s the bat is at 150 degrees, its x axis along (cos 150, 0, -sin 150).
        Vector3 local = bat.GetMatrixForTime(0.125f).MultiplyPoint3x4(new Vector3(2f - 0.8660254f, 1f, -0.5f));
        Assert.Equal(1f, local.x, 4);
        Assert.Equal(0f, local.z, 4);
        // Times outside the swing give the bare start and end angles: at -1 the result is -30, not
        // the 90 that the curve's starting value of 0.5 would give.
        Assert.Equal(-30f, bat.GetAngleForTime(-1f));
        Assert.Equal(210f, bat.GetAngleForTime(1f));
    }
}

public class ShadowBlurTests
{
    private readonly ShadowBlur blur = new ShadowBlur();

    [Fact]
    public void FrameIsDrawnThroughTheHiddenHuseMaterial()
    {
        blur.SendMessage("Start");
        var destination = new RenderTexture();
        blur.SendMessage("OnRenderImage", new RenderTexture(), destination);
        Assert.Equal("Hidden/Huse", destination.material.shader.name);
        Assert.Equal(HideFlags.HideAndDontSave, destination.material.hideFlags);
        Assert.Equal(blur._BlurOffsets, destination.material.vectors["_BlurOffsets"]);
    }

    [Fact]
    public void StartTurnsTheEffectOffWithoutImageEffects()
    {
        SystemInfo.supportsImageEffects = false;
        blur.SendMessage("Start");
        // The flag is reset at once so that later tests see image effects again.
        SystemInfo.supportsImageEffects = true;
        Assert.False(blur.enabled);
    }

    [Fact]
    public void NextUseAfterOnDisableMakesANewMaterial()
    {
        Material material = blur.myMaterial;
        blur.SendMessage("OnDisable");
        Assert.True(material == null);
        blur.shader = new Shader { name = "Mine" };
        Assert.Equal("Mine", blur.myMaterial.shader.name);
    }
}
