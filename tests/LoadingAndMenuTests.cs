/*
 * Drives the splash scene, menu camera, debug button and analytics output through the shared
 * engine stepper. After fixed runs of simulated time, it checks scene names, transforms and
 * printed text. Each test starts from scene 0 or from Program.Start, so none depends on state left
 * by another.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LoadingAndMenuTests : GameTest
{
    [Fact]
    public void SplashGrowsTheLogoThenLoadsTheMenuAndKeepsTheLoadingSprite()
    {
        // Starting from scene 0 puts the logo and title at the start of their animation, so the
        // 1.2 second run below lands at a known point.
        Application.LoadLevel(0);
        var blood = Find<BloodLogo>("Logo");
        var title = Find<UISprite>("HeroSquad");
        Engine.Run(1.2f);
        Assert.Equal(1, blood.transform.localScale.x);
        Assert.True(blood.Particle1.activeSelf);
        Assert.Equal(-1, blood.Effect1.renderer.sortingOrder);
        Assert.Equal(0.01f, title.alpha);
        Assert.False(Find("ProgressBar").activeSelf);

        // The loop ends on either condition, so it stops even if the scene switches before the bar
        // ever appears. The extra frame lets the bar report progress before its value is read.
        var bar = Find<UISlider>("ProgressBar");
        while (Application.loadedLevel == 0 && !bar.gameObject.activeSelf) Engine.Frame();
        Engine.Frame();
        Assert.InRange(bar.value, 0.1f, 0.9f);
        Engine.Run(0.2f);
        Assert.Equal("Menu", Application.loadedLevelName);
        var flash = Find<LoadingTween>("LoadingTween");
        Assert.NotNull(flash);
        var seen = new HashSet<Color>();
        // Samples 35 frames of the loading sprite. The set must hold exactly colorL and white, so
        // the flash switches between those two colors and shows nothing in between.
        for (int frame = 0; frame < 35; frame++, Engine.Frame()) seen.Add(flash.spriteLoad.color);
        Assert.Equal(new HashSet<Color> { flash.colorL, Color.white }, seen);
    }

    [Fact]
    public void MenuCameraDriftsInsideItsBoxLookingAtPosView()
    {
        Program.Start();
        Transform camera = Find("Main Camera").transform, view = Find("PosView").transform;
        Vector3 start = camera.position;
        Engine.Run(5);
        Vector3 p = camera.position;
        Assert.NotEqual(start, p);
        Assert.InRange(p.x, 34, 48);
        Assert.InRange(p.y, 24, 41);
        Assert.InRange(p.z, -15, 2);
        Assert.True(Vector3.Dot(camera.forward, (view.position - p).normalized) > 0.99f);
    }

    [Fact]
    public void MenuCameraPicksANewPointWhenWithinOneUnitOnZ()
    {
        Program.Start();
        Engine.Frame();
        var drift = Find<ControllerCamera>("Main Camera");
        // PosNew is private, so reflection plants a target 5 units away in x and y but only 0.5
        // away on z, which is inside the one-unit z threshold.
        FieldInfo target = typeof(ControllerCamera).GetField("PosNew", BindingFlags.NonPublic | BindingFlags.Instance);
        Vector3 p = drift.transform.position, near = p + new Vector3(5, 5, 0.5f);
        target.SetValue(drift, near);
        Engine.Frame();
        // The camera barely moves that frame, and the planted target is replaced instead of
        // approached.
        Near(p, drift.transform.position);
        Assert.NotEqual(near, (Vector3)target.GetValue(drift));
    }

    [Fact]
    public void DebugButtonLoadsDemoOnlyForAClickInsideIt()
    {
        Program.Start();
        // The point 600,100 lies outside the button and must leave the menu loaded; 110,310 lies
        // inside it.
        Program.Step("click:600,100");
        Assert.Equal("Menu", Application.loadedLevelName);
        Program.Step("click:110,310");
        Assert.Equal("Demo", Application.loadedLevelName);
    }

    [Fact]
    public void AnalyticsSendsTheLoadedSceneNameAsAView()
    {
        string printed = Printed(() => { Program.Start(); Engine.Frame(); });
        Assert.Contains("Analytics: tracking started", printed);
        Assert.Contains("Analytics: view Menu", printed);
    }
}
