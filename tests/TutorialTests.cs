/*
 * Drives the tutorial scene with xUnit, advancing simulated time through Engine.Wait and
 * Engine.Frame and checking which screens and objects are active after each step. One test walks
 * the whole sequence from the first screen to the health kit pickup and scene switch; the other
 * ties the close button to the stored tutorial flag.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void TutorialRunsItsStepsAndEndsOnTheHealthKit()
    {
        Game.Start("tutorial");
        var tutorial = TutorialManager.instance;
        var ui = tutorial.uiManager;
        Assert.True(ui.tutorialScreens[0].activeSelf);
        Assert.False(tutorial.idleEnemy.activeSelf || tutorial.FiringEnemy.activeSelf || tutorial.HealthKit.activeSelf || ui.FireJoystic.activeSelf);
        // Five seconds must pass before the first screen gives way to the second.
        Engine.Wait(5);
        Assert.True(!ui.tutorialScreens[0].activeSelf && ui.tutorialScreens[1].activeSelf);

        CrossPlatformInputManager.SetAxis("Vertical", -1);
        Engine.Frame();
        // The axis is reset after one frame so the downward input does not stay applied during the
        // waits below.
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        // The third screen must still be hidden at 4.9 seconds and shown by 5.0, which fixes its
        // delay at five seconds.
        Engine.Wait(4.9f);
        Assert.False(ui.tutorialScreens[2].activeSelf);
        Engine.Wait(0.1f);
        Assert.True(ui.tutorialScreens[2].activeSelf);

        tutorial.ActivateEnemyandShootJoystick();
        Assert.True(ui.FireJoystic.activeSelf && tutorial.idleEnemy.activeSelf);
        tutorial.idleEnemy.GetComponent<EnemyController>().TakeDamage(30);
        Assert.True(ui.TutorialScreen.activeSelf);
        Engine.Wait(3);
        Assert.True(tutorial.FiringEnemy.activeSelf && !ui.tutorialScreens[3].activeSelf);
        // Screen 3 appears five seconds after the hit, two seconds after the firing enemy.
        Engine.Wait(2);
        Assert.True(!ui.TutorialScreen.activeSelf && ui.tutorialScreens[3].activeSelf);

        Transform indicator = tutorial.targetIndicator.transform;
        tutorial.activateHealthTutorial();
        Engine.Frame();
        Assert.True(ui.tutorialScreens[4].activeSelf && tutorial.HealthKit.activeSelf);
        // The indicator's forward vector must point exactly along the direction to the health kit.
        Assert.Equal((tutorial.HealthKit.transform.position - indicator.position).normalized, indicator.forward);
        tutorial.activateFireExtinguisher();
        Engine.Frame();
        Assert.True(tutorial.FireExtinguisher.activeSelf);
        Assert.Equal((tutorial.FireExtinguisher.transform.position - indicator.position).normalized, indicator.forward);

        // Placing the player on the kit should collect it, show the end panel and store 1 under
        // the tutorial key.
        GameManager.Instance.Player.transform.position = tutorial.HealthKit.transform.position;
        Engine.Frame();
        Assert.True(ui.endTutorialPanel.activeSelf && !tutorial.HealthKit.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.tutorial));

        ui.switchScene();
        Assert.True(ui.Loading.activeSelf);
        Engine.Frame();
        Assert.NotNull(Game.Get<NewWaveSystem>());
        Assert.Null(Game.Get<TutorialManager>());
    }

    [Fact]
    public void CloseButtonShowsOnlyOnceTheTutorialWasFinished()
    {
        Game.Start("tutorial");
        Assert.False(Game.Shown("closeTutorialButton"));
        // This start seeds the tutorial preference with 1, as if the tutorial had been finished.
        Game.Start("tutorial", (GameConstants.tutorial, 1));
        Assert.True(Game.Shown("closeTutorialButton"));
    }
}
