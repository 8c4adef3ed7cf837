/*
 * Plays each job of the game end to end through the example's scenes. Each test loads a scene with
 * Frame.Load, sets the money file or moves objects with Put, then plays frames and touches through
 * Host.Play and checks texts, positions, speeds and the money file. A frame is 0.02 s, so wait:50
 * is one second. Pixels map through the scene's camera: orthographic size 5 on a 480-pixel-high
 * screen makes 48 pixels one unit, centred on the camera's x and y.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, played through the example's scenes. Pixels as in the README.</summary>
public class Jobs : Game {
	[Fact]
	public void Menu_saves_50_on_first_launch_then_shows_the_saved_amount_over_a_moving_road () {
		// The test's fresh data folder holds no money file yet, so the menu writes 50 and shows
		// it.
		Frame.Load ("menu");
		Assert.Equal ("50", Money);
		Assert.Equal ("50 Kyats", Text ("Money"));
		// 200 segments, each 5 units long, cover 1000 units from x 0.
		Assert.Equal (200, All ("road(Clone)").Count ());
		Assert.Equal (8, All ("busstop(Clone)").Count ());
		Assert.NotEmpty (All ("slowdown(Clone)"));
		Assert.NotEmpty (All ("block(Clone)"));
		var car = Frame.Scene.First (o => o.GetComponent<Bot> () != null).transform;
		float x = car.position.x;
		// 50 frames are one second of driving.
		Play ("wait:50");
		Assert.True (car.position.x > x);
		Money = "80";
		Frame.Load ("menu");
		Assert.Equal ("80 Kyats", Text ("Money"));
	}

	[Fact]
	public void Menu_buttons_click_and_open_the_level_select_or_credits_and_back_or_quit () {
		Frame.Load ("menu");
		var click = Find ("Start").GetComponent<AudioSource> ();
		// The menu camera sits at 0, 0, so y (288 - 240) / 48 = 1 hits Start, whose box is 1.5
		// high.
		Play ("tap:400,288");
		Assert.Equal ("level", Scene);
		Assert.True (click.isPlaying);
		Frame.Load ("menu");
		Play ("tap:400,192");
		Assert.Equal ("credits", Scene);
		// (72 - 240) / 48 = -3.5 hits the credits' Back button.
		Play ("tap:400,72");
		Assert.Equal ("menu", Scene);
		click = Find ("Exit").GetComponent<AudioSource> ();
		// Back on the menu, (96 - 240) / 48 = -3 hits Exit.
		Play ("tap:400,96");
		Assert.True (Application.quit);
		Assert.True (click.isPlaying);
	}

	[Fact]
	public void Level_select_greys_dear_levels_and_a_tap_on_an_affordable_one_pays_and_opens_it () {
		Money = "50";
		Frame.Load ("level");
		var screen = Host.Show ();
		Assert.Contains ("Money: 50 Kyats", screen);
		Assert.DoesNotContain ("grey: Level 1", screen);
		// Prices are 20, 100, 300 and 600, so with 50 only Level 1 stays un-grey.
		Assert.Contains ("grey: Level 2\ngrey: Level 3\ngrey: Level 4", screen);
		// x (184 - 400) / 48 = -4.5 is Level 1's place, 3 * 1 - 7.5; paying its 20 leaves 50 - 20
		// = 30.
		Play ("tap:184,240");
		Assert.Equal ("level1", Scene);
		Assert.Equal ("30", Money);
	}

	[Fact]
	public void A_level_builds_its_road_with_cans_cars_and_stops_and_sets_its_fare () {
		Money = "30";
		Frame.Load ("level1");
		float[] Xs (params string[] names) => names.SelectMany (All).Select (o => o.transform.position.x).OrderBy (x => x).ToArray ();
		Assert.Equal (200, All ("road(Clone)").Count ());
		// Cans stand 45 units apart from 0 to 945, and cars of each way stand 35 units apart, 29
		// of them.
		Assert.Equal (Enumerable.Range (0, 22).Select (i => 45f * i), Xs ("oil(Clone)"));
		var everySeventh = Enumerable.Range (0, 29).Select (i => 35f * i);
		Assert.Equal (everySeventh, Xs ("hilux(Clone)", "taxi(Clone)", "saloon(Clone)"));
		Assert.Equal (everySeventh, Xs ("hiluxLeft(Clone)", "taxiLeft(Clone)", "saloonLeft(Clone)"));
		// Eight stops, 100 apart, from x 200.
		Assert.Equal (Enumerable.Range (2, 8).Select (i => 100f * i), Xs ("busstop(Clone)"));
		Assert.NotEmpty (All ("slowdown(Clone)"));
		Assert.NotEmpty (All ("block(Clone)"));
		Play ("wait:1");
		Assert.Equal ("30 Kyats", Text ("Score"));
		Assert.Equal (25, Player.PASSENGER_PRICE);
		// The fare doubles with each level after 25: 50, 100, 200.
		foreach (var (level, fare) in new[] { (2, 50), (3, 100), (4, 200) }) {
			Frame.Load ("level" + level);
			Assert.Equal (fare, Player.PASSENGER_PRICE);
		}
	}

	[Fact]
	public void The_countdown_ticks_each_second_and_time_out_saves_the_money_then_leaves () {
		Money = "30";
		Frame.Load ("level1");
		// 51 frames are 1.02 s, just over one second, so 90 s shows 1:29.
		Play ("wait:51");
		Assert.Equal ("Time Left : 1:29", Text ("Time"));
		Find ("Game Manager").GetComponent<GameManager> ().timeLeft = 1;
		// The file is zeroed so the check below shows that time out writes the run's 30 back over
		// it.
		Money = "0";
		// 52 frames, 1.04 s, run out the last second.
		Play ("wait:52");
		Assert.Equal ("Time Out", Text ("Display"));
		Assert.Equal ("30", Money);
		// 101 frames, 2.02 s, pass the 2 s of waitAfterStop before the level select loads.
		Play ("wait:101");
		Assert.Equal ("level", Scene);
	}

	[Fact]
	public void Touch_zones_accelerate_brake_and_change_lane_and_the_camera_follows () {
		Money = "30";
		Frame.Load ("level1");
		var bus = Find ("Player Bus");
		var body = bus.GetComponent<Rigidbody2D> ();
		var engine = bus.GetComponents<AudioSource> ()[0];
		// The level camera starts at 20, 0; pixel 700,100 lies in the right lower part of the
		// screen and is held for 20 frames.
		Play ("hold:700,100,20");
		Assert.True (body.velocity.x > 3);
		Assert.True (Player.oil < 0.8f);
		Assert.True (engine.pitch > 1 && engine.volume > 0.3f);
		// Child 0 is the rear wheel.
		Assert.NotEqual (0, bus.transform.GetChild (0).eulerAngles.z);
		Play ("hold:700,400,20");
		Assert.Equal (0, body.velocity.x);
		Assert.Equal (Player.oil, Find ("Oil Bar").transform.localScale.x);
		// A tap at the left top moves the bus up one lane, 2 units, and a tap at the left bottom
		// moves it back; 25 frames let each change finish.
		Play ("tap:100,400", "wait:25");
		Assert.Equal (-0.6f, At ("Player Bus").y);
		Play ("tap:100,100", "wait:25");
		Assert.Equal (-2.6f, At ("Player Bus").y);
		Assert.Equal (At ("Player Bus").x + 5, At ("Main Camera").x);
		// Past the 1000-unit road, the bus wraps round to x -15.
		Put ("Player Bus", 951, -2.6f);
		Play ("wait:1");
		Assert.Equal (-15, At ("Player Bus").x);
	}

	[Fact]
	public void Driving_into_the_car_ahead_crashes_and_ends_the_run_unsaved () {
		Money = "30";
		Frame.Load ("level1");
		Money = "0";
		var effects = Find ("Player Bus").GetComponents<AudioSource> ()[1];
		// 60 frames of throttle drive the bus, starting at x 15, into Enemy Bus 1, which is ahead
		// at x 50 in the same lane.
		Play ("hold:700,100,60", "wait:120");
		Assert.Equal ("GameOver", Text ("Display"));
		Assert.Same (Find ("Player Bus").GetComponent<Player> ().carCrush, effects.clip);
		Assert.True (effects.isPlaying);
		Play ("wait:101");
		Assert.Equal ("level", Scene);
		// The file keeps the 0 written after the load, so the crash saved nothing.
		Assert.Equal ("0", Money);
	}

	[Fact]
	public void Stops_fill_their_first_free_slots_and_a_bus_standing_on_passengers_earns_their_fares () {
		Money = "30";
		Frame.Load ("level1");
		// 460 frames, 9.2 s, let the first stop, at x 200, fill three slots.
		Play ("wait:460");
		Assert.Equal (new[] { 201f, 202f, 203f }, Waiting);
		// The bus box, 3 long at x 202, spans 200.5 to 203.5 and so covers all three passengers,
		// each 0.8 wide: 30 + 3 * 25 = 105.
		Put ("Player Bus", 202, -2.6f);
		Play ("wait:2");
		Assert.Equal (105, Player.money);
		Assert.Empty (Waiting);
		var coin = All ("coin(Clone)").First ().transform;
		float y = coin.position.y;
		Play ("wait:10");
		Assert.True (coin.position.y > y);
		Play ("wait:55");
		Assert.Empty (All ("coin(Clone)"));
	}

	[Fact]
	public void A_rival_bus_pulls_down_to_the_curb_crawls_and_takes_the_passenger () {
		Money = "30";
		Frame.Load ("level1");
		Play ("wait:460");
		// The rival is put in the lane above the curb, 12 units short of the stop, at speed 5.
		Put ("Enemy Bus 1", 188, -0.6f, 5);
		Play ("wait:50");
		Assert.Equal (-2.6f, At ("Enemy Bus 1").y);
		Play ("wait:300");
		Assert.True (Find ("Enemy Bus 1").GetComponent<Rigidbody2D> ().velocity.x < 1.5f);
		Assert.DoesNotContain (201f, Waiting);
		Assert.NotEmpty (All ("coin(Clone)"));
		// Fares that the rival takes do not add to the player's money.
		Assert.Equal (30, Player.money);
		// Enemy Bus 2, placed at x 100, has driven on.
		Assert.True (At ("Enemy Bus 2").x > 100);
	}

	[Fact]
	public void Cars_drive_their_way_brake_behind_a_car_change_to_the_free_lane_and_wrap () {
		Money = "30";
		Frame.Load ("level1");
		var car = All ("hilux(Clone)").First ().transform;
		var oncoming = All ("hiluxLeft(Clone)").First ().transform;
		// After 160 frames, 3.2 s, the first hilux clone has slowed behind the car ahead, and the
		// first oncoming car has crossed x 0.
		Play ("wait:160");
		Assert.True (car.GetComponent<Rigidbody2D> ().velocity.x < 2);
		Assert.True (oncoming.position.x < 0);
		Play ("wait:40");
		Assert.Equal (-0.6f, car.position.y);
		// A car past x 1000 wraps to near x -15, and an oncoming car below x -20 wraps to near x
		// 1000.
		car.position = new Vector3 (951, -0.6f);
		oncoming.position = new Vector3 (-21, 3.4f);
		Play ("wait:1");
		Assert.InRange (car.position.x, -15f, -14f);
		Assert.InRange (oncoming.position.x, 999f, 1000f);
		Play ("wait:100");
		// Oncoming cars have a maxspeed of 4 and drive to the left.
		Assert.InRange (oncoming.GetComponent<Rigidbody2D> ().velocity.x, -4.1f, -3.9f);
	}

	[Fact]
	public void A_slowdown_cuts_the_bus_to_a_third_with_a_slip_and_blocks_take_their_lane_layer () {
		Money = "30";
		Frame.Load ("level1");
		var slowdown = All ("slowdown(Clone)").First (o => o.transform.position.x == 120);
		// At speed 9 from x 116, the bus reaches the slowdown at x 120 within 20 frames, and 9 / 3
		// = 3.
		Put ("Player Bus", 116, -0.6f, 9);
		Play ("wait:20");
		Assert.Equal (3, Find ("Player Bus").GetComponent<Rigidbody2D> ().velocity.x);
		Assert.True (slowdown.GetComponent<AudioSource> ().isPlaying);
		// The four lanes, from the curb up, map to the sorting layers road4 to road1.
		var layers = new Dictionary<float, string> { [-2.6f] = "road4", [-0.6f] = "road3", [1.4f] = "road2", [3.4f] = "road1" };
		Assert.All (All ("block(Clone)"), b => Assert.Equal (layers[b.transform.position.y], b.GetComponent<SpriteRenderer> ().sortingLayerName));
	}

	[Fact]
	public void Touching_an_oil_can_adds_its_oil_and_the_can_greys_floats_and_goes () {
		Money = "30";
		Frame.Load ("level1");
		var can = All ("oil(Clone)").First (o => o.transform.position.x == 45);
		// The can holds 0.3 oil, so 0.5 + 0.3 = 0.8.
		Player.oil = 0.5f;
		// The bus starts 2 units before the can at speed 5, so it meets the can within 10 frames.
		Put ("Player Bus", 43, 3.4f, 5);
		Play ("wait:10");
		Assert.Equal (0.8f, Player.oil, 3);
		Assert.True (can.GetComponent<AudioSource> ().isPlaying);
		Assert.Contains ("grey: oil(Clone)", Host.Show ());
		Assert.True (can.transform.position.y > 3.4f);
		Play ("wait:25");
		Assert.DoesNotContain (can, Frame.Scene);
	}

	/// <summary>Also its rules: no fine outside seconds 16 to 25, and one a stay.</summary>
	[Fact]
	public void The_light_fines_a_bus_inside_it_for_a_whole_red_second_once_a_stay () {
		Money = "30";
		Frame.Load ("level1");
		var light = Find ("Traffic Light");
		Put ("Player Bus", 120, -2.6f);
		// 840 frames are 16.8 s, so the light's second reads 16 and no fine has come yet.
		Play ("wait:840");
		Assert.Equal (16, light.GetComponent<Animator> ().GetInteger ("second"));
		Assert.Equal (30, Player.money);
		// 30 more frames finish the red second; the fine is moneyToCut, so 30 - 20 = 10.
		Play ("wait:30");
		Assert.Equal (10, Player.money);
		Assert.True (light.GetComponent<AudioSource> ().isPlaying);
		// By 1330 frames, 26.6 s, the light's second is back at 0; the bus stayed inside the whole
		// time and paid only once.
		Play ("wait:460");
		Assert.Equal (0, light.GetComponent<Animator> ().GetInteger ("second"));
		Assert.Equal (10, Player.money);
	}

	[Fact]
	public void Credits_scroll_up_and_start_again_from_their_first_place () {
		Frame.Load ("credits");
		Play ("wait:50");
		// 50 frames at scrollSpeed 1 move the label from -4 to -3.
		Assert.Equal (-3, At ("Credits").y, 1);
		// After 402 frames, 8.04 s, the label has passed maxUp and started again near -4.
		Play ("wait:352");
		Assert.True (At ("Credits").y < -3.9f);
	}
}
