// The makers through the host: each maker from its first step to the eating screen, decorating,
// eating and the photo, then the rules the steps rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MakerTests
{
	/// <summary>
	/// The button each step shows only once that step is finished.
	/// </summary>
	const string Next = "click GamePlayCommonGUI.NextButtonClicked";

	/// <summary>A fresh player on the booth map who enters the n-th booth, owning its maker if bought.</summary>
	static Fresh Booth(int n, bool bought = false)
	{
		Fresh f = new Fresh();
		f.Go("wait 8", "click MainScreen.PlayButtonClicked", "wait 1");
		// Sets only the statics, after the map is up and before the click, so the two paid makers
		// open without a purchase.
		if (bought) Game.sodaSlushieMakerUnlocked = Game.frozenHotCocoaMakerUnlocked = 1;
		// n is the booth's position on the map; the tests below use 1 to 5 and 8 for the makers
		// they name.
		return f.Go("click BoothItem.ItemClicked " + n, "wait 3");
	}

	// The pointer at a world point: one world unit is 76.8 pixels from the centre (512, 384).
	static string Mouse(string action, float x, float y) { return "mouse " + action + " " + (512 + 76.8f * x) + " " + (384 + 76.8f * y); }

	static string[] Tap(float x, float y) { return new[] { Mouse("down", x, y), Mouse("up", x, y) }; }

	/// <summary>Presses at one point, drags through the others in steps, and releases at the last.</summary>
	static string[] Drag(params float[] xy)
	{
		// For xy = (-3, -3, 0, 0) the range holds only 1, giving one drag to (0, 0); with six
		// numbers it drags to the second and third points. The last point is both dragged to and
		// released at.
		string[] moves = Enumerable.Range(1, xy.Length / 2 - 1).SelectMany(i => new[] { Mouse("drag", xy[2 * i], xy[2 * i + 1]), "wait 0.2" }).ToArray();
		// Every drag step and the release is followed by 0.2 s, so a drag through n points takes
		// 0.2 × n seconds.
		return new[] { Mouse("down", xy[0], xy[1]) }.Concat(moves).Concat(new[] { Mouse("up", xy[xy.Length - 2], xy[xy.Length - 1]), "wait 0.2" }).ToArray();
	}

	/// <summary>Picks up the part at (x, y) and stirs it to and fro over the centre for the seconds.</summary>
	static string[] Stir(float x, float y, float seconds)
	{
		// Five moves a second, each followed by 0.2 s, alternating x = -0.5 and 0.5 from i % 2 -
		// 0.5; Stir(3, -3, 11) gives 55 moves, so the wall time matches the seconds.
		string[] moves = Enumerable.Range(0, (int)(seconds * 5)).SelectMany(i => new[] { Mouse("drag", i % 2 - 0.5f, 0), "wait 0.2" }).ToArray();
		// The release is always at the centre, wherever the pickup was.
		return new[] { Mouse("down", x, y) }.Concat(moves).Concat(new[] { Mouse("up", 0, 0), "wait 0.2" }).ToArray();
	}

	/// <summary>
	/// Tilts the device along x for the seconds and then levels it; the pouring steps below respond
	/// to this tilt.
	/// </summary>
	static string[] Tilt(float seconds) { return new[] { "tilt -1 0 0", "wait " + seconds, "tilt 0 0 0" }; }

	static string[] Hold(float x, float y, float seconds) { return new[] { Mouse("down", x, y), "wait " + seconds, Mouse("up", x, y), "wait 0.2" }; }

	static bool NextShown { get { return GamePlayCommonGUI.instance.nextScreenButton.activeSelf; } }

	/// <summary>
	/// Reads the texture on the named object's renderer, to check which cup or item ended up shown.
	/// </summary>
	static Texture Shown(string part) { return GameObject.Find(part).GetComponent<Renderer>().material.mainTexture; }

	/// <summary>The step is done when Next shows; Next then brings the following screen.</summary>
	static void Done(Fresh f)
	{
		// Asserted first, so a step that never finished fails here rather than at a later screen.
		Assert.True(NextShown);
		f.Go(Next, "wait 2");
	}

	/// <summary>A background on the decorating screen, then Next to the eating screen.</summary>
	static void DecorateAndEat(Fresh f)
	{
		Assert.True(GamePlayCommonGUI.instance.decorationScreenGUI.activeSelf);
		f.Go("click BackGroundItem.ItemClicked 2", "wait 1");
		Done(f);
		// The extra 3 s let the eating screen build before its instance is checked.
		f.Go("wait 3");
		Assert.NotNull(EatingScreenScript.instance);
		Assert.True(GamePlayCommonGUI.instance.eatAgainButton.activeSelf);
	}

	[Fact]
	public void FrozenYoghurtFromCupToEating()
	{
		using (Fresh f = Booth(5))
		{
			// Cup 3 comes back at the end as the "FYC (3)" texture on the eating screen.
			f.Go("click FrozenYoghurtCupItem.ItemClicked 3", "wait 1");
			Done(f);
			// The machine dispenses nothing before a flavour is picked.
			f.Go(Tap(0, 1)).Go("wait 3");
			Assert.False(Fresh.Find<FYScreen2Manager>().flowAnimation.gameObject.activeSelf);
			Assert.False(NextShown);
			f.Go("click FlavorItem.ItemClicked 2", "wait 1");
			// Picking the flavour alone does not finish the step; the tap that follows does.
			Assert.False(NextShown);
			f.Go(Tap(0, 1)).Go("wait 3");
			Done(f);
			DecorateAndEat(f);
			Assert.Equal("FYC (3)", Shown("EatingScreen(Clone)/yoghurtCupFront").name);
		}
	}

	[Fact]
	public void IcecreamFromIngredientsToEating()
	{
		using (Fresh f = Booth(3))
		{
			// Pours by tilting for 3 s, then drags the ingredient at (-3, -3) and then the one at
			// (3, -3) into the bowl at the centre.
			f.Go("tilt -1 0 0", "wait 3", "tilt 0 0 0").Go(Drag(-3, -3, 0, 0)).Go("wait 2").Go(Drag(3, -3, 0, 0)).Go("wait 1");
			Done(f);
			f.Go("click IcecreamFlavorItem.ItemClicked 4", "wait 1");
			Done(f);
			f.Go("wait 1");
			// The mixing step waits for stirring, so Next stays hidden until then.
			Assert.False(NextShown);
			f.Go(Stir(3, -3, 11)).Go("wait 1");
			Done(f);
			f.Go(Drag(-3, -3, 0, 0)).Go("wait 6");
			Done(f);
			f.Go("tilt -1 0 0", "wait 4", "tilt 0 0 0");
			Done(f);
			f.Go(Mouse("down", 0, 1), "wait 2.5", Mouse("up", 0, 1));
			IcecreamScreen8Manager.isScooped = true; // as an earlier ice cream left it, mid-scoop
			Done(f);
			f.Go(Drag(4, -3, 2, -3, 0, 2));
			// After the first drag, two active children named icecream are expected on the current
			// screen.
			Assert.Equal(2, ScreenManager.instance.currentScreenObject.transform.Cast<Transform>().Count(t => t.name == "icecream" && t.gameObject.activeSelf));
			f.Go(Drag(0, 2, 0, -3, 0, 2)).Go(Drag(0, 2, -2, -3, 0, 2));
			// Two more drags, each starting and ending at (0, 2), bring the scoops named
			// icecreams0 to icecreams2 to three.
			Assert.Equal(3, Enumerable.Range(0, 3).Count(i => GameObject.Find("icecreams" + i) != null));
			Done(f);
			DecorateAndEat(f);
		}
	}

	/// <summary>Cold candy rocks up to the mixing screen: both liquids poured, then a flavour picked and poured.</summary>
	static void LiquidsAndFlavour(Fresh f)
	{
		// The 4 s tilt pours the first liquid and the drag from (3, -3) adds the second.
		f.Go(Tilt(4)).Go(Drag(3, -3, 0, 0)).Go("wait 1");
		Done(f);
		f.Go("click FlavorItem.ItemClicked 3", "wait 1").Go(Tilt(7));
		Done(f);
	}

	[Fact]
	public void ColdCandyRocksFromLiquidsToEating()
	{
		using (Fresh f = Booth(1))
		{
			LiquidsAndFlavour(f);
			// The paid super mixer takes the spoon's place and mixes twice as fast; the super spatula spreads twice as fast.
			MixingScript mixer = Fresh.Find<MixingScript>();
			f.Go("click ToolsManager.ToolClicked", "wait 1");
			Assert.False(mixer.spoonImage.activeSelf);
			Assert.True(mixer.toolImage.activeSelf);
			// The tool animates only while the pointer is held down.
			f.Go(Mouse("down", 3, -3), "wait 0.5");
			Assert.True(mixer.toolAnimation.IsAnimating());
			f.Go(Mouse("up", 3, -3), "wait 0.2");
			Assert.False(mixer.toolAnimation.IsAnimating());
			f.Go(Stir(3, -3, 6));
			Done(f);
			f.Go(Tilt(4));
			Done(f);
			CCRScreen6Manager spreading = Fresh.Find<CCRScreen6Manager>();
			f.Go("click ToolsManager.ToolClicked", "wait 1");
			Assert.True(spreading.superSpatula.activeSelf);
			Assert.False(spreading.normalSpatula.activeSelf);
			f.Go(Stir(3, -3, 6));
			Done(f);
			f.Go(Drag(-3, -3, 0, 0)).Go("wait 6");
			Done(f);
			// Taps at x = -0.3, -0.2 and -0.1, from 0.1 × i - 0.3, are not enough to finish this
			// step.
			for (int i = 0; i < 3; i++) f.Go(Tap(0.1f * i - 0.3f, 0));
			Assert.False(NextShown);
			f.Go("click ToolsManager.ToolClicked", "wait 1").Go(Drag(3, -3, 0.9f, -0.1f, 0.3f, -0.1f, -0.3f, -0.1f));
			// Three tools have now been bought, each at the super mixer price, out of the 25
			// starting coins.
			Assert.Equal(25 - 3 * Variables.superMixerAmount, Game.noOfCoinsLeft);
			Done(f);
			f.Go(Stir(3, -3, 6));
			Done(f);
			DecorateAndEat(f);
		}
	}

	[Fact]
	public void ColdCandyRocksFreezeGunShakesTheTrayOnce()
	{
		using (Fresh f = Booth(1))
		{
			LiquidsAndFlavour(f);
			// The two skips pass over the mixing and spreading steps, so the freeze gun on the
			// following screen is the only tool clicked.
			f.Go("click GamePlayCommonGUI.SkipButtonClicked", "wait 2").Go(Tilt(4));
			Done(f);
			f.Go("click GamePlayCommonGUI.SkipButtonClicked", "wait 2", "click ToolsManager.ToolClicked", "wait 1").Go(Stir(3, -3, 2)).Go("wait 5");
			// After 2 s of moving the gun and 5 s of waiting, the bowl must be back at an angle of
			// zero.
			Assert.Equal(0f, Fresh.Find<CCRScreen7Manager>().bowl.transform.eulerAngles.z);
			Done(f);
		}
	}

	[Fact]
	public void PopsicleFromFlavourToEating()
	{
		using (Fresh f = Booth(2))
		{
			f.Go("click FlavorItem.ItemClicked 3", "wait 1").Go(Tilt(7));
			Done(f);
			// Each hold is 2 s at one upper corner while the device stays tilted.
			f.Go("tilt -1 0 0", "wait 2").Go(Hold(-3, 2, 2)).Go(Hold(3, 2, 2)).Go("tilt 0 0 0");
			Done(f);
			f.Go(Tap(0, -2)).Go("wait 11");
			Done(f);
			f.Go("click PopsicleMouldItem.ItemClicked 2", "wait 2");
			Done(f);
			f.Go(Tilt(12));
			Done(f);
			f.Go("click PopsicleToppingItemScript.ItemClicked 1", "wait 2");
			Done(f);
			// The freeze gun held over the popsicle plays the freezer loop and frosts it; letting go stops both.
			f.Go("wait 1", "click ToolsManager.ToolClicked", "wait 1", Mouse("down", 3, -3), Mouse("drag", 0, 0), "wait 0.2");
			// The tint is read before the gun has run for long, to compare after 0.2 s.
			Material shape = GameObject.Find("PopsicleShape").GetComponent<Renderer>().material;
			Color tint = shape.GetColor("_TintColor");
			Assert.NotNull(GameObject.Find("AudioManager/freezer"));
			f.Go("wait 0.2");
			Assert.NotEqual(tint, shape.GetColor("_TintColor"));
			f.Go(Mouse("up", 0, 0), "wait 0.2");
			// After release the tint must stay as it is over the next 0.2 s, and the freezer sound
			// is gone.
			tint = shape.GetColor("_TintColor");
			f.Go("wait 0.2");
			Assert.Null(GameObject.Find("AudioManager/freezer"));
			Assert.Equal(tint, shape.GetColor("_TintColor"));
			f.Go(Stir(0, 0, 2)).Go("wait 6");
			Done(f);
			f.Go("wait 3");
			DecorateAndEat(f);
			Assert.NotNull(GameObject.Find("EatingScreen(Clone)/PopsicleTopping(Clone)"));
		}
	}

	[Fact]
	public void SodaSlushieFromBottleToEating()
	{
		using (Fresh f = Booth(4, true))
		{
			f.Go("wait 1", "click SodaBottleItem.ItemClicked 2", "wait 1");
			Done(f);
			// Shaking on for frames after a shake began counts as that one shake.
			f.Go("wait 1.5", "tilt 2 0 0", "wait 2.5", "tilt 0 0 0");
			// So 2.5 s of shaking alone leaves Next hidden; the two button presses finish the
			// step.
			Assert.False(NextShown);
			f.Go("click SSScreen2Manager.OnButtonPressed", "wait 2.5", "click SSScreen2Manager.OnButtonPressed", "wait 2.5");
			Done(f);
			// The freeze gun kept moving over the bottle shakes it once, and it comes to rest upright.
			f.Go("click ToolsManager.ToolClicked", "wait 1").Go(Stir(3, -3, 2)).Go("wait 4");
			Assert.Equal(0f, Fresh.Find<SSScreen3Manager>().sodaBottle.transform.eulerAngles.z);
			// Only one tool bought so far, at the super mixer price.
			Assert.Equal(25 - Variables.superMixerAmount, Game.noOfCoinsLeft);
			Done(f);
			f.Go("click SodaGlassItem.ItemClicked 3", "wait 1");
			Done(f);
			f.Go(Tilt(4));
			Done(f);
			SSScreen6Manager mixing = Fresh.Find<SSScreen6Manager>();
			f.Go("click ToolsManager.ToolClicked", "wait 1");
			// The mixing machine costs the same price again.
			Assert.Equal(25 - 2 * Variables.superMixerAmount, Game.noOfCoinsLeft);
			Assert.True(mixing.mixingMachine.activeSelf);
			Assert.False(mixing.normalSpoon.activeSelf);
			f.Go(Stir(3, -3, 2));
			Done(f);
			DecorateAndEat(f);
		}
	}

	[Fact]
	public void FrozenHotCocoaFromGratingToEating()
	{
		using (Fresh f = Booth(8, true))
		{
			f.Go(Stir(3, -3, 3));
			Done(f);
			// The second hold lasts 3 s here, against 2 s in the popsicle.
			f.Go("tilt -1 0 0", "wait 2").Go(Hold(-3, 2, 2)).Go(Hold(3, 2, 3)).Go("tilt 0 0 0");
			Done(f);
			f.Go("click FlavorItem.ItemClicked 3", "wait 1").Go(Tilt(7));
			Done(f);
			f.Go(Stir(3, -3, 11));
			Done(f);
			f.Go("click FrozenHotCocoaMugItem.ItemClicked 2", "wait 1");
			Done(f);
			f.Go(Tilt(10));
			Done(f);
			f.Go("click WhippedCreamItem.ItemClicked 2", "wait 1");
			Done(f);
			DecorateAndEat(f);
		}
	}

	/// <summary>Frozen yoghurt up to its decorating screen.</summary>
	static Fresh Decorating()
	{
		Fresh f = Booth(5);
		// Cup 1, flavour 1 and a tap on the machine, then Next after 3 s, leaving the decorating
		// screen up.
		f.Go("click FrozenYoghurtCupItem.ItemClicked 1", "wait 1", Next, "wait 2", "click FlavorItem.ItemClicked 1", "wait 1").Go(Tap(0, 1)).Go("wait 3", Next, "wait 2");
		return f;
	}

	[Fact]
	public void DecoratingPutsTheBackgroundDrawOnsAndToppingsOnTheDessert()
	{
		using (Fresh f = Decorating())
		{
			f.Go("click BackGroundItem.ItemClicked 2", "wait 1");
			Assert.Equal("2", BackGroundSelectionScreenScript.instance.mainBackGround.GetComponent<Renderer>().material.mainTexture.name);
			// The extra arguments pick the selection button; the centre one opens the draw-ons.
			f.Go("click SelectionScreenScript.OnDecorSelectionButtonClicked 1 Selection_Center_Button", "wait 2", "click DrawOnItem.ItemClicked 3", "wait 2");
			Assert.Contains("[sprite 3]", GameHost.Screen());
			// A press at the centre and two drag steps to the right; three DrawOn copies are
			// expected.
			f.Go(Drag(0, 0, 0.7f, 0, 1.4f, 0));
			Assert.Equal(3, ScreenManager.instance.currentScreenObject.transform.Cast<Transform>().Count(t => t.name == "DrawOn(Clone)"));
			f.Go("click SelectionScreenScript.OnDecorSelectionButtonClicked 1 Selection_Right_Button", "wait 2", "click ToppingItem.ItemClicked 1", "wait 2");
			// The topping placed while decorating is found again on the eating screen after Next.
			Assert.NotNull(GameObject.Find("FYScreen3Manager(Clone)/Topping(Clone)"));
			Done(f);
			f.Go("wait 3");
			Assert.NotNull(GameObject.Find("EatingScreen(Clone)/Topping(Clone)"));
		}
	}

	[Fact]
	public void EatingTakesBitesEatAgainRestoresThePhotoIsSavedAndHomeCountsThePlay()
	{
		using (Fresh f = Decorating())
		{
			DecorateAndEat(f);
			f.Go(Tap(0, 0)).Go(Tap(0.3f, 0.3f));
			// Each tap takes one bite and leaves one object tagged Eating Mask.
			Assert.Equal(2, Object.FindObjectsOfType<GameObject>().Count(g => g.CompareTag("Eating Mask")));
			f.Go("click GamePlayCommonGUI.EatAgainButtonClicked", "wait 1");
			Assert.DoesNotContain(Object.FindObjectsOfType<GameObject>(), g => g.CompareTag("Eating Mask"));
			// Eat Again rebuilds the eating screen as a copy of itself, without the masks.
			Assert.NotNull(GameObject.Find("EatingScreen(Clone)(Clone)/yoghurtCupFront"));
			f.Go("click GamePlayCommonGUI.CaptureButtonClicked", "wait 1");
			// The photo lands in a Gallery folder under the test's data folder, as one PNG.
			Assert.Single(Directory.GetFiles(Path.Combine(f.Data, "Gallery"), "*.png"));
			Assert.True(GamePlayCommonGUI.instance.captureButton.activeSelf);
			f.Go("click GamePlayCommonGUI.HomeButtonClickedEatScreen", "wait 2");
			Assert.Equal("Main Menu", Application.loadedLevelName);
			// Going home counts one maker play, read through ValPlayerPrefs.
			Assert.Equal(1, ValPlayerPrefs.GetInt("MakerGamePlayCount", 0));
		}
	}

	[Fact]
	public void SkipSpendsCoinsOrOpensTheCoinStore()
	{
		using (Fresh f = Booth(5))
		{
			f.Go("click FrozenYoghurtCupItem.ItemClicked 1", "wait 1", Next, "wait 2");
			Assert.True(GamePlayCommonGUI.instance.skipButton.activeSelf);
			// One coin short of the skip price: nothing is spent, the coin store opens and the
			// step stays.
			Game.noOfCoinsLeft = Variables.skipAmount - 1;
			f.Go("click GamePlayCommonGUI.SkipButtonClicked", "wait 1");
			Assert.Equal(Variables.skipAmount - 1, Game.noOfCoinsLeft);
			Assert.True(GamePlayCommonGUI.instance.isCoinStoreActive);
			Assert.NotNull(Fresh.Find<FYScreen2Manager>());
			Game.noOfCoinsLeft = 25;
			// With 25 coins the skip charges its price and moves on to the decorating screen.
			f.Go("click GamePlayCommonGUI.SkipButtonClicked", "wait 2");
			Assert.Equal(25 - Variables.skipAmount, Game.noOfCoinsLeft);
			Assert.NotNull(Fresh.Find<FYScreen3Manager>());
			Assert.True(GamePlayCommonGUI.instance.decorationScreenGUI.activeSelf);
		}
	}

	[Fact]
	public void MysteryItemAndToolCostCoinsOrOpenTheCoinStore()
	{
		using (Fresh f = Booth(5))
		{
			FYScreen1Manager cup = Fresh.Find<FYScreen1Manager>();
			// One coin short: the cup stays hidden and the coin store opens.
			Game.noOfCoinsLeft = Variables.mysteryFlavorAmount - 1;
			f.Go("click GamePlayCommonGUI.MisteryButtonClicked", "wait 1");
			Assert.False(cup.yoghurtCup.activeSelf);
			Assert.True(GamePlayCommonGUI.instance.isCoinStoreActive);
			Game.noOfCoinsLeft = 25;
			f.Go("click GamePlayCommonGUI.MisteryButtonClicked", "wait 1");
			Assert.Equal(25 - Variables.mysteryFlavorAmount, Game.noOfCoinsLeft);
			Assert.True(cup.yoghurtCup.activeSelf);
			// The mystery pick shows one of the cup textures, whose names start "FYC (".
			Assert.StartsWith("FYC (", cup.yoghurtCup.GetComponent<Renderer>().material.mainTexture.name);
			Done(f);

			FYScreen2Manager machine = Fresh.Find<FYScreen2Manager>();
			Assert.True(ToolsManager.instance.gameObject.activeSelf);
			// The same rule holds for the tool: one short buys nothing and keeps the normal
			// machine.
			Game.noOfCoinsLeft = Variables.superMixerAmount - 1;
			f.Go("click ToolsManager.ToolClicked", "wait 1");
			Assert.Equal(Variables.superMixerAmount - 1, Game.noOfCoinsLeft);
			Assert.False(machine.advanceMachine.activeSelf);
			Game.noOfCoinsLeft = 25;
			f.Go("click ToolsManager.ToolClicked", "wait 1");
			Assert.Equal(25 - Variables.superMixerAmount, Game.noOfCoinsLeft);
			Assert.True(machine.advanceMachine.activeSelf);
			Assert.False(machine.normalMachine.activeSelf);
		}
	}

	[Fact]
	public void PouringNeedsTheBottlePastItsAngleAndADropCountsOnlyInTheBowl()
	{
		using (Fresh f = Booth(3))
		{
			IcecreamScreen1Manager s = Fresh.Find<IcecreamScreen1Manager>();
			// A tilt of -0.1 for 3 s does not pass the bottle's angle, so no vanilla pours.
			f.Go("tilt -0.1 0 0", "wait 3");
			Assert.Equal(0f, s.targetLiquidVanilla.localScale.y);
			Assert.True(s.vanillaBottle.activeSelf);
			f.Go(Tilt(3));
			Assert.False(s.vanillaBottle.activeSelf);

			// Dropped at (2, 2), outside the bowl, the ingredient stays on screen.
			f.Go(Drag(3, -3, 2, 2)).Go("wait 1");
			Assert.NotNull(GameObject.Find("IcecreamScreen1Manager(Clone)/dryIngredient"));
			f.Go(Drag(2, 2, 0, 0)).Go("wait 1");
			// Dragged on into the bowl it is used up, but Next still waits for the other
			// ingredient at (-3, -3).
			Assert.Null(GameObject.Find("IcecreamScreen1Manager(Clone)/dryIngredient"));
			Assert.False(NextShown);
			f.Go(Drag(-3, -3, 0, 0)).Go("wait 2");
			Assert.True(NextShown);
		}
	}
}
