/*
 * Drives a scripted scene one typed command at a time: "set" writes a value, "click" presses a
 * button, "wait" moves time forward, "active" switches an object on or off, and "show" prints the
 * visible tree. Each test builds its state with these commands and then checks the printed text,
 * the player's fields or which objects are showing. The last three tests call the time and number
 * formatters directly.
 */
using System;
using System.IO;
using Crusher;
using Crusher.UI;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job through the scene that the start builds, with the commands a player types; then the
/// rules the jobs rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test, so every test starts from a fresh
    /// scene. The field is not readonly because the iPhone test replaces it.
    /// </summary>
    private Scene scene = new Scene(RuntimePlatform.LinuxPlayer);

    /// <summary>Runs the commands in turn and answers what the last one printed.</summary>
    private string Run(params string[] commands)
    {
        // With no commands, Run returns this empty string.
        var output = "";
        foreach (var command in commands) output = scene.Run(command);
        return output;
    }

    /// <summary>
    /// activeInHierarchy is false if the object or any of its parents is switched off.
    /// </summary>
    private bool Shown(string name) => scene.Find(name).activeInHierarchy;

    [Fact]
    public void GeneratorUpgradeBuysAndRedraws()
    {
        // Money goes from 1000 to 800, so the first level cost 200 and the next level is shown at
        // 400.
        var shown = Run("set Money 1000", "click GeneratorGravity", "show");
        Assert.Contains("GeneratorGravityValue: 14.72", shown);
        Assert.Contains("GeneratorGravityCost: 400", shown);
        Assert.Equal(800, scene.Player.Money);
    }

    [Fact]
    public void LineUpgradeBuysAndRedraws()
    {
        // The purchase takes 1000 of the 1500, and the next cost of 2000 is shown in compact form
        // as 2K.
        var shown = Run("set Money 1500", "click LineValue", "show");
        Assert.Contains("LineValueValue: x1.25", shown);
        Assert.Contains("LineValueCost: 2K", shown);
        Assert.Equal(500, scene.Player.Money);
    }

    [Fact]
    public void TooLittleMoneyChangesNothing()
    {
        var shown = Run("set Money 50", "click GeneratorSpeed", "show");
        Assert.Contains("GeneratorSpeedValue: 30<", shown);
        Assert.Contains("GeneratorSpeedCost: 100", shown);
        Assert.Equal(50, scene.Player.Money);
    }

    [Fact]
    public void AdBonusLabelShowsTimeLeft()
    {
        // 3725.9 seconds minus the 0.5 waited is 3725.4, which shows as 1 hour, 2 minutes and 5
        // whole seconds.
        Assert.Contains("Ad Bonus <size=125%><color=\"green\"><b>x2</b> <color=\"white\"><size=70%>01:02:05",
            Run("set AdRemainingTime 3725.9", "set AdBonus 2", "wait 0.5", "show"));
    }

    [Fact]
    public void TurboLabelShowsPowerWhileActive()
    {
        Assert.Contains("<b>x2.50</b>", Run("set TurboActive true", "set Wheel.TurboPower 2.5", "wait 0.5", "show"));
    }

    [Fact]
    public void WatchingAnAdDoublesIncome()
    {
        // "wait 0" lets the scene finish its start-up before the clicks. Cancelling must close the
        // dialog and leave the bonus at 1.
        Run("wait 0", "click AdsButton", "click DialogCancel");
        Assert.False(Shown("DialogWindow"));
        Assert.Equal(1, scene.Player.AdBonus);

        Assert.Contains("DialogConfirm: Income x2", Run("click AdsButton", "show"));
        Assert.Contains("AdsButton [disabled]", Run("click DialogConfirm", "show"));
        Assert.Equal(2, scene.Player.AdBonus);
        // The range allows for time passing after the confirm; a fresh bonus lasts up to 900
        // seconds.
        Assert.InRange(scene.Player.AdRemainingTime, 899, 900);
    }

    [Fact]
    public void AdBonusStopsAtTwoHoursAndEnds()
    {
        // 7000 plus 900 would be 7900, but the total is held at 7200 seconds.
        Run("set AdRemainingTime 7000", "set AdBonus 2", "click AdsButton", "click DialogConfirm");
        Assert.InRange(scene.Player.AdRemainingTime, 7199, 7200);

        // Once one second has run out, the bonus returns to 1 and its label is cleared.
        Run("set AdRemainingTime 1", "wait 1.5");
        Assert.Equal(1, scene.Player.AdBonus);
        Assert.Equal("", scene.Find("AdBonus").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void NewOreMarkShowsWhenNextOreIsCrushed()
    {
        // 5000 crushed is the first amount that shows the mark; 4999 does not.
        Run("set crushedAmount 4999", "wait 0.5");
        Assert.False(Shown("NewOreMark"));
        Run("set crushedAmount 5000", "wait 0.5");
        Assert.True(Shown("NewOreMark"));
    }

    [Fact]
    public void NewOreMarkChecksFirstOreThenHidesAfterLast()
    {
        // With no ore unlocked, 1000 crushed is already enough to show the mark. With Gold, the
        // last slot, unlocked, it hides.
        Run("set crushedAmount 1000", "set LastUnlockedOre none", "wait 0.5");
        Assert.True(Shown("NewOreMark"));
        Run("set LastUnlockedOre Gold", "wait 0.5");
        Assert.False(Shown("NewOreMark"));
    }

    [Fact]
    public void OreSlotsHoldEachOreInOrder()
    {
        Assert.Contains("OreSlot(Clone) [ore Stone]\n    OreSlot(Clone) [ore Copper]\n    OreSlot(Clone) [ore Gold]\n",
            Run("wait 0", "show"));
    }

    [Fact]
    public void PressUpgradeFollowsPressAvailable()
    {
        Run("wait 0");
        Assert.True(Shown("PressRequirement"));
        Assert.False(Shown("PressUpgrade"));
        Run("set PressAvailable true", "wait 2");
        Assert.False(Shown("PressRequirement"));
        Assert.True(Shown("PressUpgrade"));
    }

    [Fact]
    public void PressUpgradeLimitStartsAgainWhenShownAgain()
    {
        // Hiding the panel and showing it again, after availability is turned off, must show the
        // requirement again.
        Run("set PressAvailable true", "wait 2", "active PressPanel false", "set PressAvailable false", "active PressPanel true");
        Assert.True(Shown("PressRequirement"));
        Assert.False(Shown("PressUpgrade"));
    }

    [Fact]
    public void RestoreOnIPhoneLogsTheStoreAnswer()
    {
        // Console output is captured here because the store's answer is only written to the
        // console.
        var log = new StringWriter();
        Console.SetOut(log);
        scene = new Scene(RuntimePlatform.IPhonePlayer);
        Run("wait 0", "click RestoreButton");
        Assert.Contains("Restoration success : False", log.ToString());
    }

    [Fact]
    public void RestoreIsHiddenOffIPhone()
    {
        Assert.DoesNotContain("Restore", Run("wait 0", "show"));
        // The button is hidden off iPhone, so the scene refuses the click and returns this text.
        Assert.Equal("RestoreButton cannot be pressed", Run("click RestoreButton"));
    }

    [Fact]
    public void EventButtonHidesAfterDeadline()
    {
        // The countdown already reads zero, and after one second the button hides. Switching it
        // back on is refused, and it stays hidden.
        Assert.Contains("Countdown: Left: 0:0:0", Run("wait 0", "show"));
        Assert.True(Shown("EventButton"));
        Run("wait 1");
        Assert.False(Shown("EventButton"));
        Assert.Equal("EventButton follows the event's deadline", Run("active EventButton true"));
        Run("wait 2");
        Assert.False(Shown("EventButton"));
    }

    [Fact]
    public void EventButtonShowsCompletedAndFirstOpensDialog()
    {
        // Two collected wheels mark the event completed. The first click only opens the dialog and
        // leaves the ore as Stone.
        Assert.Contains("Countdown: Completed", Run("set collectedEventWheels 2", "show"));
        Run("click EventButton");
        Assert.True(Shown("EventDialog"));
        Assert.Equal("Stone", scene.Player.CurrentOre.name);
    }

    [Fact]
    public void AcceptedEventSwitchesOreWithoutDialog()
    {
        Run("wait 0", "set eventAccepted true", "click EventButton");
        Assert.False(Shown("EventDialog"));
        Assert.Equal("Pumpkin", scene.Player.CurrentOre.name);
    }

    [Fact]
    public void EventDialogOkAcceptsAndSwitchesOre()
    {
        Run("wait 0", "click EventButton", "click EventOk");
        Assert.True(scene.Player.eventAccepted);
        Assert.Equal("Pumpkin", scene.Player.CurrentOre.name);
        Assert.False(Shown("EventDialog"));
    }

    [Fact]
    public void PopUpScalesInWithWheelAndOutOnDismiss()
    {
        // One collected wheel shows the bat sprite, and after half a second the pop-up has grown
        // to at least full scale.
        Assert.Contains("WheelImage [sprite BatWheel]", Run("set collectedEventWheels 1", "active PopUp true", "wait 0.5", "show"));
        Assert.True(scene.Find("PopUp").transform.localScale.x >= 1);
        Run("click Dismiss", "wait 0.5");
        Assert.False(Shown("PopUp"));
    }

    [Fact]
    public void PopUpKeepsSpriteForOtherCounts()
    {
        // The sprite set while the count was 2 stays in place when the pop-up opens at 3.
        Run("set collectedEventWheels 2", "active PopUp true", "active PopUp false", "set collectedEventWheels 3");
        Assert.Contains("WheelImage [sprite EvilPumpkinWheel]", Run("active PopUp true", "show"));
    }

    [Fact]
    public void TimeTextHasThreeForms()
    {
        // From these cases: 3725 s shows as hours, minutes and seconds. 900 and 119.6 show as
        // minutes and seconds, with 119.6 cut down to 1:59 rather than rounded. Below one second,
        // the value shows with two decimals.
        Assert.Equal("01:02:05", DisplayAdBonus.GetTimeText(3725));
        Assert.Equal("15:00", DisplayAdBonus.GetTimeText(900));
        Assert.Equal("01:59", DisplayAdBonus.GetTimeText(119.6f));
        Assert.Equal("00:59", DisplayAdBonus.GetTimeText(59.9f));
        Assert.Equal("0.50", DisplayAdBonus.GetTimeText(0.5f));
    }

    [Fact]
    public void CompactShortensByThousands()
    {
        Assert.Equal("950", 950d.Compact());
        Assert.Equal("1.5K", 1500d.Compact());
        // 999999 gives 999.99K rather than 1M, so the value is cut to two decimals, not rounded.
        // 1500 gives 1.5K because trailing zeros are dropped.
        Assert.Equal("999.99K", 999999d.Compact());
        Assert.Equal("2.3M", 2300000d.Compact());
        Assert.Equal("4.5T", 4.5e12.Compact());
    }
}
