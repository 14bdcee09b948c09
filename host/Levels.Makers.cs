// The six maker levels and their screen prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Levels
{
	// Each maker's folder under _MakerPrefabs and its screen managers in number order.
	static readonly (string level, string folder, Type[] screens)[] makers =
	{
		("Frozen_Yoghurt_Maker", "FrozenYogurtMakerPrefabs", new[] { typeof(FYScreen1Manager), typeof(FYScreen2Manager), typeof(FYScreen3Manager) }),
		("Icecream_Maker", "IcecreamMakerPrefabs", new[] { typeof(IcecreamScreen1Manager), typeof(IcecreamScreen3Manager), typeof(IcecreamScreen4Manager), typeof(IcecreamScreen5Manager), typeof(IcecreamScreen6Manager), typeof(IcecreamScreen7Manager), typeof(IcecreamScreen8Manager), typeof(IcecreamScreen9Manager) }),
		("Soda_Slushie_Maker", "SodaSlushieMakerPrefabs", new[] { typeof(SSScreen1Manager), typeof(SSScreen2Manager), typeof(SSScreen3Manager), typeof(SSScreen4Manager), typeof(SSScreen5Manager), typeof(SSScreen6Manager), typeof(SSScreen7Manager) }),
		("Cold_Candy_Rocks_Maker", "ColdCandyRocksPrefabs", new[] { typeof(CCRScreen1Manager), typeof(CCRScreen3Manager), typeof(CCRScreen4Manager), typeof(CCRScreen5Manager), typeof(CCRScreen6Manager), typeof(CCRScreen7Manager), typeof(CCRScreen8Manager), typeof(CCRScreen9Manager), typeof(CCRScreen10Manager) }),
		("Popsicle_Maker", "PopsicleMakerPrefabs", new[] { typeof(PopsicleScreen1Manager), typeof(PopsicleScreen2Manager), typeof(PopsicleScreen3Manager), typeof(PopsicleScreen4Manager), typeof(PopsicleScreen5Manager), typeof(PopsicleScreen6Manager), typeof(PopsicleScreen7Manager), typeof(PopsicleScreen8Manager) }),
		("Frozen_Hot_Cocoa_Maker", "FrozenHotCocoaMakerPrefabs", new[] { typeof(FHCScreen1Manager), typeof(FHCScreen2Manager), typeof(FHCScreen4Manager), typeof(FHCScreen5Manager), typeof(FHCScreen6Manager), typeof(FHCScreen7Manager), typeof(FHCScreen8Manager), typeof(FHCScreen9Manager) }),
	};

	// The selection scripts that the makers' screens and decorating read.
	static readonly Type[] selectionScripts =
	{
		typeof(FlavorSelectionScreenScript), typeof(FrozenYoghurtCupSelectionScreenScript), typeof(IcecreamFlavorSelectionScreenScript),
		typeof(SodaBottleSelectionScreenScript), typeof(SodaGlassSelectionScreenScript), typeof(PopsicleMouldSelectionScreenScript),
		typeof(PopsicleToppingSelectionScreenScript), typeof(FrozenHotCocoaMugSelectionScript), typeof(WhippedCreamSelectionScreenScript),
		typeof(BackGroundSelectionScreenScript), typeof(DrawOnSelectionScreenScript), typeof(ToppingsSelectionScreenScript),
	};

	// The item prefab that each selection list lays out, by the script and field holding it.
	static readonly (Type owner, string field, Type item)[] items =
	{
		(typeof(SelectionScreenScript), "yoghurtCupItem", typeof(FrozenYoghurtCupItem)), (typeof(SelectionScreenScript), "yoghurtFlavorItem", typeof(FlavorItem)),
		(typeof(SelectionScreenScript), "flavorItem", typeof(FlavorItem)), (typeof(SelectionScreenScript), "icecreamFlavorItem", typeof(IcecreamFlavorItem)),
		(typeof(SelectionScreenScript), "sodaBottleItem", typeof(SodaBottleItem)), (typeof(SelectionScreenScript), "sodaGlassItem", typeof(SodaGlassItem)),
		(typeof(SelectionScreenScript), "cocoaMugItem", typeof(FrozenHotCocoaMugItem)), (typeof(SelectionScreenScript), "whippedCream", typeof(WhippedCreamItem)),
		(typeof(SelectionScreenScript), "popsicleMouldItem", typeof(PopsicleMouldItem)), (typeof(SelectionScreenScript), "popsicleToppingItem", typeof(PopsicleToppingItemScript)),
		(typeof(BackGroundSelectionScreenScript), "backGroundItemPrefab", typeof(BackGroundItem)), (typeof(DrawOnSelectionScreenScript), "drawOnItemPrefab", typeof(DrawOnItem)),
		(typeof(ToppingsSelectionScreenScript), "toppingItemPrefab", typeof(ToppingItem)),
	};

	// The arrays whose elements the code indexes, by the script and field holding each.
	static readonly (Type owner, string field, int count)[] arrays =
	{
		(typeof(FlavorSelectionScreenScript), "colors", 12), (typeof(IcecreamFlavorSelectionScreenScript), "colors", 9),
		(typeof(SodaBottleSelectionScreenScript), "sodaColor", 8), (typeof(PopsicleMouldSelectionScreenScript), "mouldMaskMeshes", 9),
		(typeof(ElationManager), "elations", 1),
	};

	// What a screen's prefab carries beyond blanks: the parts the player taps, drags or tilts, where
	// they are (world units from the screen's centre), and the callbacks the missing scene wired.
	static readonly Dictionary<Type, Action<MonoBehaviour>> screenParts = new Dictionary<Type, Action<MonoBehaviour>>
	{
		// The machine that the player taps waits disabled until a flavour is picked.
		[typeof(FYScreen2Manager)] = s =>
		{
			Anim(s, "flowAnimation");
			Tap(At(Part(s, "machineCollider", typeof(BoxCollider)), 0, 1), s, "OnMachineStart").GetComponent<Collider>().enabled = false;
			Tool(s, "OnToolClicked", "Choose a flavor");
		},
		[typeof(IcecreamScreen1Manager)] = s =>
		{
			Tilted(Part(s, "vanillaBottle"), -3, 2);
			Scene.Set(s, "pouringAngle", 80f);
			Scene.Set(s, "fillingSpeed", 1f);
			Drag(Part(s, "fullEgg", typeof(EggCrackingScript), typeof(Rigidbody)), -3, -3).GetComponent<EggCrackingScript>().scriptToInvoke = s;
			Trigger(Scene.Child(s.gameObject, "Bowl"), 1);
			Adding(s, "OnDryIngredientsAdded", 3, -3);
		},
		[typeof(IcecreamScreen3Manager)] = s => { GameObject g = Part(s, "ingredient"); for (int i = 0; i < 5; i++) Scene.Child(g, "piece" + i); },
		[typeof(IcecreamScreen4Manager)] = s => Mixing(s, "OnScreenDone", 3, -3),
		[typeof(IcecreamScreen5Manager)] = s => Freezing(s, "bowl"),
		[typeof(IcecreamScreen6Manager)] = s => { Tilted(Part(s, "bowl"), 0, 0); Scene.Set(s, "pouringAngle", 80f); },
		[typeof(IcecreamScreen7Manager)] = s =>
		{
			Anim(s, "icemachineHandle");
			Anim(s, "iceCubes");
			Collider(At(Scene.Child(s.gameObject, "machine", typeof(MachineScript)), 0, 1), 1, 1);
			Scene.Set(s, "speed", 0.5f);
		},
		[typeof(IcecreamScreen8Manager)] = s =>
		{
			ObjectScoopScript scoop = Drag(Scene.Child(s.gameObject, "scoop", typeof(ObjectScoopScript), typeof(Rigidbody)), 4, -3).GetComponent<ObjectScoopScript>();
			Area(scoop, 0, 2);
			Fill(scoop, "icecreams", 3);
			for (int i = 0; i < 3; i++) Trigger(At(Scene.Child(s.gameObject, "icecream"), 2 * i - 2, -3), 1);
		},
		[typeof(IcecreamScreen9Manager)] = s => Part(s, "noneatLayerCamera", typeof(Camera)),
		[typeof(SSScreen3Manager)] = s => Freezing(s, "sodaBottle"),
		[typeof(SSScreen5Manager)] = s => { Tilted(Part(s, "sodaBottle"), -2, 2); Scene.Set(s, "pouringAngle", 80f); Scene.Set(s, "speed", 0.5f); },
		[typeof(SSScreen6Manager)] = s =>
		{
			Area(s, 0, 0);
			Scene.Set(s, "spoonDraggableScript", Held(Drag(Part(s, "spoon"), 3, -3), s).GetComponent<MakeObjectDraggable>());
			Tool(s, "SetTool", "Mix it up");
		},
		[typeof(SSScreen7Manager)] = s => Part(s, "noneatLayerCamera", typeof(Camera)),
		[typeof(CCRScreen1Manager)] = s =>
		{
			Tilted(Part(s, "waterBottle"), -3, 2);
			Tilted(Part(s, "cornSyrupBottle"), 3, 2);
			Scene.Child(Part(s, "targetLiquidWater"), "fill", typeof(PackedSprite));
			Scene.Child(Part(s, "targetLiquidCornSyrup"), "fill", typeof(PackedSprite));
			Scene.Set(s, "pouringAngle", 80f);
			Scene.Set(s, "fillingSpeed", 1f);
			Adding(s, "OnDryIngredientsAdded", 3, -3);
		},
		[typeof(CCRScreen3Manager)] = s => Tilted(Part(s, "flavorBag"), -2, 2),
		[typeof(CCRScreen4Manager)] = s => Mixing(Skippable(s), "OnScreenDone", 3, -3),
		[typeof(CCRScreen5Manager)] = s => { Tilted(Part(s, "bowl"), -2, 2); Pivoted(s, "bowlMix"); },
		[typeof(CCRScreen6Manager)] = s => { Area(s, 0, 0); Drag(Part(s, "spatula"), 3, -3); Pivoted(s, "mixtureBlob"); Tool(s, "SetTool", "Spread it"); },
		[typeof(CCRScreen7Manager)] = s => Freezing(s, "bowl"),
		[typeof(CCRScreen8Manager)] = s =>
		{
			Area(s, 0, 0);
			Collider(s.gameObject, 2, 2);
			Scene.Set(s, "crackTexturePrefab", Quad("Crack"));
			// The paid hammer: its tip, off the handle's centre, cracks the candy at six spots.
			Collider(At(Scene.Child(Drag(Part(s, "hammer", typeof(Rigidbody)), 3, -3), "HammerTip"), -0.3f, -0.3f), 0.2f, 0.2f);
			for (int i = 0; i < 6; i++)
			{
				GameObject spot = Trigger(At(Scene.Child(s.gameObject, "spot", typeof(HammerHitScript)), i % 3 * 0.6f - 0.6f, i / 3 * 0.8f - 0.4f), 0.4f);
				spot.tag = "HammerCollider";
				spot.GetComponent<BoxCollider>().enabled = false;
			}
			Tool(s, "OnToolClicked", "Crack it");
		},
		[typeof(CCRScreen9Manager)] = s => { Area(s, 0, 0); Drag(Part(s, "stickDragScript"), 3, -3); },
		[typeof(PopsicleScreen1Manager)] = s => Tilted(Part(s, "flavorBag"), -2, 2),
		[typeof(PopsicleScreen2Manager)] = s =>
		{
			Tap(Tilted(Part(s, "honeyBottle"), -3, 2), s, "OnHoneyMouseDown", "OnHoneyMouseUp");
			Tap(Tilted(Part(s, "waterBottle"), 3, 2), s, "OnWaterMouseDown", "OnWaterMouseUp");
			Scene.Set(s, "speed", 0.5f);
		},
		[typeof(PopsicleScreen3Manager)] = s => { Tap(At(Part(s, "button", typeof(TweenScale)), 0, -2), s, "OnMachineStart"); Tool(s, "OnToolClicked", "Blend it"); },
		[typeof(PopsicleScreen5Manager)] = s => Tilted(Part(s, "jar"), -2, 2),
		// The popsicle leaves its screen and is found by name on the next ones.
		[typeof(PopsicleScreen6Manager)] = s =>
		{
			GameObject popsicle = Part(s, "popsicle");
			popsicle.name = "PopsicleFinal";
			Scene.Child(popsicle, "PopsicleShape");
			Scene.Set(s, "toppingPrefab", UnityPlayer.Asset(() => new GameObject("PopsicleTopping", typeof(MeshRenderer), typeof(BoxCollider)) { tag = "PopsicleTopping" }));
		},
		[typeof(PopsicleScreen7Manager)] = s =>
		{
			Freezing(s, "bowl").name = "PopSicleObject";
			Part(s, "mouldMask", typeof(MeshFilter)).name = "PopsicleMask";
			Part(s, "maskCamera", typeof(Camera));
		},
		[typeof(PopsicleScreen8Manager)] = s => Part(s, "maskCam", typeof(Camera)),
		[typeof(FHCScreen1Manager)] = s => { Area(s, 0, 0); Drag(Part(s, "chocolateBlock"), 3, -3); Scene.Set(s, "grateSpeed", 0.5f); },
		[typeof(FHCScreen2Manager)] = s =>
		{
			Tap(Tilted(Part(s, "vanillaBottle"), -3, 2), s, "OnVanillaMouseDown", "OnVanillaMouseUp");
			Tap(Tilted(Part(s, "milkBottle"), 3, 2), s, "OnMilkMouseDown", "OnMilkMouseUp");
			Scene.Set(s, "speed", 0.5f);
		},
		[typeof(FHCScreen4Manager)] = s => Tilted(Part(s, "flavorBag"), -2, 2),
		[typeof(FHCScreen5Manager)] = s => Mixing(Skippable(s), "OnScreenDone", 3, -3),
		[typeof(FHCScreen7Manager)] = s => { Tilted(Part(s, "bowl"), -2, 2); Pivoted(s, "bowlMix"); },
		[typeof(FHCScreen9Manager)] = s => Part(s, "maskCam", typeof(Camera)),
	};

	static void RegisterMakers()
	{
		foreach (var m in makers)
		{
			var maker = m;
			UnityPlayer.RegisterLevel(maker.level, () => Maker(maker.folder));
			for (int i = 0; i < maker.screens.Length; i++)
			{
				Type screen = maker.screens[i];
				bool decorating = i == maker.screens.Length - 1;
				UnityPlayer.RegisterAsset("_MakerPrefabs/" + maker.folder + "/" + (i + 1).ToString("00") + "_" + screen.Name, () => Drawn(Scene.Prefab(screen.Name, go =>
				{
					MonoBehaviour s = (MonoBehaviour)go.GetComponent(screen);
					Action<MonoBehaviour> parts;
					if (screenParts.TryGetValue(screen, out parts)) parts(s);
					// The dessert takes draw-ons where the player drags a finger.
					if (decorating) Collider(Scene.Child(go, "Dessert", typeof(DrawOnGameObject)), 6, 6);
				}, screen)));
			}
		}
		UnityPlayer.RegisterAsset("_MakerPrefabs/EatingScreen", () => Drawn(Scene.Prefab("EatingScreen", go =>
		{
			EatingScreenScript e = go.GetComponent<EatingScreenScript>();
			Collider(go, 6, 6);
			Part(e, "myCamera", typeof(Camera));
			Part(e, "myCamera2", typeof(Camera));
			e.eatingMask = UnityPlayer.Asset(() => new GameObject("Bite") { tag = "Eating Mask" });
			e.confettiPrefab = Quad("Confetti");
			Fill(e, "confetties", 1);
		}, typeof(EatingScreenScript))));
	}

	static void Maker(string folder)
	{
		GameObject screens = Scene.Root("ScreenManager", typeof(ScreenManager));
		screens.GetComponent<ScreenManager>().folderName = folder;
		GameObject gui = Scene.Root("GamePlayCommonGUI", typeof(GamePlayCommonGUI));
		GamePlayCommonGUI common = gui.GetComponent<GamePlayCommonGUI>();
		// Start reads the cost labels inside these three.
		foreach (string holder in new[] { "skipButton", "mysteryButton", "decorationScreenGUI" })
			Scene.Child(Part(common, holder), "Cost", typeof(UILabel));
		// The camera button sits in a corner of the screen, clear of the dessert.
		At(Part(common, "captureButton", typeof(BoxCollider)), 6, -4);
		// The decorating tabs, which the selection screen tells apart by name.
		foreach (string tab in new[] { "Selection_Left_Button", "Selection_Center_Button", "Selection_Right_Button" })
			Scene.Child(common.decorationScreenGUI, tab);
		GameObject selection = Scene.Root("SelectionScreen", typeof(SelectionScreenScript), typeof(PopulateItemsInScrollView));
		SelectionScreenScript list = selection.GetComponent<SelectionScreenScript>();
		Part(list, "myButton", typeof(UITexture), typeof(TweenScale));
		foreach (string tab in new[] { "backgroundTopTabGFX", "drawOnsTopTabGFX", "toppingsTopTabButtonGFX" })
			Part(list, tab, typeof(UITexture));
		selection.GetComponent<PopulateItemsInScrollView>().scrollView = Part(list, "scrollView", typeof(UIScrollView), typeof(SpringPanel), typeof(UIPanel)).GetComponent<UIScrollView>();
		GameObject[] roots = new[] { Camera("Main Camera"), screens, gui, selection, Scene.Root("ToolsManager", typeof(ToolsManager)), Scene.Root("ElationManager", typeof(ElationManager)) }
			.Concat(Roots(selectionScripts)).ToArray();
		Func<Type, Component> own = t => roots.Select(r => r.GetComponent(t)).First(c => c != null);
		foreach (var i in items)
			Scene.Set(own(i.owner), i.field, UnityPlayer.Asset(() => Scene.Prefab(i.item.Name, null, i.item, typeof(UIDragScrollView))));
		foreach (var a in arrays)
			Fill(own(a.owner), a.field, a.count);
		foreach (Type t in new[] { typeof(BackGroundSelectionScreenScript), typeof(DrawOnSelectionScreenScript), typeof(ToppingsSelectionScreenScript) })
			Scene.Set(own(t), "itemsCount", 3);
		// The picked background shows behind the dessert; draw-ons and toppings are drawn copies.
		Part(own(typeof(BackGroundSelectionScreenScript)), "mainBackGround", typeof(MeshRenderer));
		Scene.Set(own(typeof(DrawOnSelectionScreenScript)), "drawOnObjectPrefab", Quad("DrawOn"));
		Scene.Set(own(typeof(ToppingsSelectionScreenScript)), "toppingObjectPrefab", Quad("Topping"));
		Scene.Compose(roots);
	}

	// ---- helpers: the screens' parts ----

	/// <summary>A child named after the field, carrying the types, put into that field.</summary>
	static GameObject Part(Component c, string field, params Type[] types)
	{
		GameObject go = Scene.Child(c.gameObject, field, types);
		Type t = Scene.Field(c.GetType(), field).FieldType;
		Scene.Set(c, field, t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : (object)(go.GetComponent(t) ?? go.AddComponent(t)));
		return go;
	}

	static GameObject At(GameObject go, float x, float y)
	{
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Collider(GameObject go, float w, float h)
	{
		(go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>()).size = new Vector3(w, h, 1);
		return go;
	}

	static GameObject Trigger(GameObject go, float size)
	{
		Collider(go, size, size).GetComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	/// <summary>An array of n elements: children for objects, new assets or default values otherwise.</summary>
	static void Fill(Component c, string field, int n)
	{
		Type e = Scene.Field(c.GetType(), field).FieldType.GetElementType();
		Array a = Array.CreateInstance(e, n);
		for (int i = 0; i < n; i++)
			a.SetValue(e == typeof(GameObject) ? Scene.Child(c.transform.root.gameObject, field + i) : e == typeof(Texture2D) ? new Texture2D(2, 2) : e.IsValueType ? null : Activator.CreateInstance(e), i);
		Scene.Set(c, field, a);
	}

	/// <summary>The field's part plays a frame animation.</summary>
	static PackedSprite Anim(MonoBehaviour s, string field)
	{
		PackedSprite sprite = Part(s, field, typeof(PackedSprite)).GetComponent<PackedSprite>();
		Fill(sprite, "animations", 1);
		return sprite;
	}

	/// <summary>The tool's animation loops while the part is held.</summary>
	static GameObject Held(GameObject go, MonoBehaviour s)
	{
		Anim(s, "toolAnimation").animations[0].loopCycles = -1;
		return Tap(go, s, "PlayToolAnimation", "StopToolAnimation");
	}

	/// <summary>A tap on the part calls the screen's method; releasing it calls the other.</summary>
	static GameObject Tap(GameObject go, MonoBehaviour s, string down, string up = null)
	{
		MouseEventCallBack cb = go.AddComponent<MouseEventCallBack>();
		cb.scriptToInvokeOnMouseDown = s;
		cb.methodToInvokeOnMouseDown = down;
		cb.scriptToInvokeOnMouseUp = up == null ? null : s;
		cb.methodToInvokeOnMouseUp = up;
		return Collider(go, 1, 1);
	}

	/// <summary>The part follows the player's finger over the screen; releasing it calls the method.</summary>
	static GameObject Drag(GameObject go, float x, float y, MonoBehaviour s = null, string released = null)
	{
		MakeObjectDraggable d = go.GetComponent<MakeObjectDraggable>() ?? go.AddComponent<MakeObjectDraggable>();
		d.minX = -6; d.maxX = 6; d.minY = -4.5f; d.maxY = 4.5f;
		d.scriptToCallWhenMouseUp = s;
		d.methodToInvokeWhenMouseUp = released;
		Rigidbody body = go.GetComponent<Rigidbody>();
		if (body != null) body.isKinematic = true;
		return Collider(At(go, x, y), 1, 1);
	}

	/// <summary>The part leans with the device's tilt.</summary>
	static GameObject Tilted(GameObject go, float x, float y)
	{
		go.AddComponent<TiltObject>();
		return At(go, x, y);
	}

	/// <summary>The field's part hangs from a pivot of its own, which the screen scales.</summary>
	static void Pivoted(MonoBehaviour s, string field) { Part(s, field).transform.SetParent(Scene.Child(s.gameObject, field + "Pivot").transform, false); }

	/// <summary>A prefab drawn as a quad.</summary>
	static GameObject Quad(string name) { return UnityPlayer.Asset(() => new GameObject(name, typeof(MeshRenderer))); }

	/// <summary>The target area spans two units around (x, y).</summary>
	static void Area(Component c, float x, float y)
	{
		Scene.Set(c, "topLeft", At(Scene.Child(c.transform.root.gameObject, "topLeft"), x - 1, y + 1).transform);
		Scene.Set(c, "bottomRight", At(Scene.Child(c.transform.root.gameObject, "bottomRight"), x + 1, y - 1).transform);
	}

	/// <summary>A dry ingredient at (x, y) that counts once dropped in the bowl's area.</summary>
	static void Adding(MonoBehaviour s, string finished, float x, float y)
	{
		IngredientAddingScreen a = s.gameObject.AddComponent<IngredientAddingScreen>();
		a.scriptToCallWhenFinished = s;
		a.methodToCallWhenFinished = finished;
		Area(a, 0, 0);
		a.ingredients = new[] { new DraggableIngredients { source = Drag(Scene.Child(s.gameObject, "dryIngredient"), x, y), target = Scene.Child(s.gameObject, "dryIngredientAdded") } };
	}

	/// <summary>A spoon at (x, y) that mixes while stirred in the bowl's area; the paid super mixer (MixingScript) takes its place and animates while held.</summary>
	static void Mixing(MonoBehaviour s, string finished, float x, float y)
	{
		IngredientMixingScreen m = s.gameObject.AddComponent<IngredientMixingScreen>();
		m.scriptToCallWhenFinished = s;
		m.methodToCallWhenFinished = finished;
		Area(m, 0, 0);
		MixingScript mixer = s.gameObject.AddComponent<MixingScript>();
		m.spoonDraggableScript = Held(Drag(Part(m, "spoon"), x, y), mixer).GetComponent<MakeObjectDraggable>();
		mixer.toolMouseEventScript = m.spoonDraggableScript.GetComponent<MouseEventCallBack>();
		Part(mixer, "toolImage").SetActive(false);
		Tool(mixer, "SetTool", "Mix it up");
	}

	/// <summary>The container goes into the freezer's area, or the paid freeze gun sweeps over it.</summary>
	static GameObject Freezing(MonoBehaviour s, string container)
	{
		Area(s, 0, 0);
		Part(s, "finalPos");
		Scene.Set(s, "freezingDuration", 2f);
		Tap(Drag(Part(s, "freezeGun"), 3, -3), s, "OnToolMouseDown", "OnToolMouseUp");
		Tool(s, "OnToolClicked", "Freeze it");
		return Drag(Part(s, container), -3, -3, s, "OnMouseUp");
	}

	/// <summary>The screen shows its instruction and Skip.</summary>
	static SimpleScreenManager Skippable(MonoBehaviour s)
	{
		SimpleScreenManager m = s.GetComponent<SimpleScreenManager>() ?? s.gameObject.AddComponent<SimpleScreenManager>();
		m.showSkipButton = true;
		return m;
	}

	/// <summary>The screen shows its instruction, Skip and the paid tool, which calls the screen's method.</summary>
	static void Tool(MonoBehaviour s, string method, string instruction)
	{
		SimpleScreenManager m = Skippable(s);
		m.instruction = instruction;
		m.showTool = true;
		m.scriptToInvokeOnToolSelect = s;
		m.toolMethodToCall = method;
	}

	/// <summary>Each part of a screen is a drawn quad: it carries a renderer.</summary>
	static GameObject Drawn(GameObject prefab)
	{
		foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true))
			if (t.GetComponent<Renderer>() == null) t.gameObject.AddComponent<MeshRenderer>();
		return prefab;
	}
}
