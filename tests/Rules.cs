/*
 * xUnit facts drive the game through the inherited Game helpers (Frame.Load, Frame.Step, Play,
 * Put), then check Player fields, the current Scene and the stored Money string.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class Rules : Game {
	[Fact]
	public void Money_never_goes_below_zero_and_oil_never_above_one () {
		Player.money = 5;
		// Cutting 20 from 5 would give -15, so the result must clamp to 0.
		Player.CutMoney (20);
		Assert.Equal (0, Player.money);
		Player.oil = 0.9f;
		// 0.9 plus 0.3 would be 1.2, so it must clamp to 1.
		Player.GetOil (0.3f);
		Assert.Equal (1, Player.oil);
	}

	[Fact]
	public void Buttons_ignore_two_fingers_and_a_lift_outside () {
		Frame.Load ("menu");
		Frame.Step (Finger (400, 288, TouchPhase.Began));
		Frame.Step (Finger (700, 450, TouchPhase.Ended));
		// Both fingers lift in one step, so the press must be ignored.
		Frame.Step (Finger (400, 288, TouchPhase.Ended), Finger (400, 96, TouchPhase.Ended));
		Assert.Equal ("menu", Scene);
		Assert.False (Application.quit);
	}

	[Fact]
	public void A_grey_level_does_nothing_when_tapped () {
		Money = "50";
		Frame.Load ("level");
		Play ("tap:328,240");
		Assert.Equal ("level", Scene);
		Assert.Equal ("50", Money);
	}

	[Fact]
	public void A_bus_moving_at_half_a_unit_or_more_over_passengers_earns_nothing () {
		Money = "30";
		Frame.Load ("level1");
		Play ("wait:460");
		Put ("Player Bus", 198, -2.6f, 0.5f);
		Play ("wait:400");
		Assert.Equal (30, Player.money);
		Assert.Contains (203f, Waiting);
	}

	[Fact]
	public void Oil_out_ends_the_run_without_saving () {
		Money = "30";
		Frame.Load ("level1");
		// Reset after loading, so a later "0" proves the run saved nothing.
		Money = "0";
		Player.oil = 0.001f;
		Play ("hold:700,100,1");
		Assert.Equal ("Oil Out", Text ("Display"));
		Play ("wait:101");
		Assert.Equal ("level", Scene);
		Assert.Equal ("0", Money);
	}
}
