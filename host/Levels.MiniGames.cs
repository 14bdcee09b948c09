// The four mini-game levels: each its GUI script, its game script and its prizes script, and the
// least more that their jobs need (the physics they use, positions, a tag or name looked up).
using System;
using UnityEngine;

public static partial class Levels
{
	static void RegisterMiniGames()
	{
		UnityPlayer.RegisterLevel("MiniGame_Bowling", Bowling);
		UnityPlayer.RegisterLevel("MiniGame_SnowFight", SnowFight);
		UnityPlayer.RegisterLevel("MiniGame_FrostSnowman", FrostSnowman);
		UnityPlayer.RegisterLevel("MiniGame_IceFishing", IceFishing);
	}

	/// <summary>The camera of the throwing and tilting games looks down -z (screen left is world +x), as their borders and throws imply.</summary>
	static GameObject Facing()
	{
		GameObject cam = Camera("Main Camera");
		cam.transform.position = new Vector3(0, 0, 10);
		cam.transform.rotation = Quaternion.Euler(0, 180, 0);
		return cam;
	}

	/// <summary>The GUI script: Get More Plays pulses (TweenScale), My Toys holds the toy shelf and its item prefab.</summary>
	static GameObject MiniGameGUI(Type gui, Type toyItem)
	{
		GameObject root = Scene.Root(gui.Name, gui);
		Component script = root.GetComponent(gui);
		Scene.Set(script, "getMorePlaysButton", Scene.Child(root, "getMorePlaysButton", typeof(TweenScale)));
		GameObject shelf = Scene.Child(root, "toyCollectionScreen");
		shelf.AddComponent<MyToysPopulateScript>();
		Scene.Set(script, "toyCollectionScreen", shelf);
		Scene.Set(script, "toyItemPrefab", UnityPlayer.Asset(() => Scene.Prefab(toyItem.Name, null, toyItem, typeof(UIDragScrollView))));
		return root;
	}

	static GameObject Body(string name, Vector3 position, Type collider, params Type[] scripts)
	{
		GameObject go = Scene.Root(name, scripts);
		go.transform.position = position;
		go.AddComponent(collider);
		return go;
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger = false)
	{
		GameObject go = Body(name, position, typeof(BoxCollider));
		go.GetComponent<BoxCollider>().size = size;
		go.GetComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	/// <summary>A rigidbody that waits (kinematic, no gravity) until the game throws it.</summary>
	static Rigidbody Held(GameObject go)
	{
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.isKinematic = true;
		rb.useGravity = false;
		return rb;
	}

	// The ball rolls up the alley (+z) to the pins; a miss falls to the ground. BowlingScript finds its camera as "MainCamera".
	static void Bowling()
	{
		GameObject ball = Body("Ball", Vector3.zero, typeof(SphereCollider), typeof(BowlingScript));
		ball.GetComponent<BowlingScript>().ball = Held(ball);
		Scene.Compose(Camera("MainCamera"), MiniGameGUI(typeof(PenguinBowlingGUIScript), typeof(ToyItem_Bowling)), ball,
			Scene.Root("BowlingPrizesScript", typeof(BowlingPrizesScript)),
			Box("Bowling Pin", new Vector3(0, 0, 20), new Vector3(2, 2, 5)), Box("Ground", new Vector3(0, -6, 150), new Vector3(200, 1, 400)));
	}

	// The snowball flies away from the camera (-z) over the kid, who pops up in front of it; a miss lands on the ground.
	static void SnowFight()
	{
		GameObject ball = Body("SnowBall", new Vector3(0, -3, 0), typeof(SphereCollider), typeof(SnowBallScript));
		ball.GetComponent<SnowBallScript>().ball = Held(ball);
		GameObject kid = Box("Kid", new Vector3(0, 0, -4), Vector3.one, true);
		KidPopUpScript pop = kid.AddComponent<KidPopUpScript>();
		pop.hitTexture = Scene.Child(kid, "hitTexture", typeof(MeshRenderer));
		pop.whackTextures = new[] { new Texture2D(2, 2) };
		Scene.Compose(Facing(), MiniGameGUI(typeof(SnowFightGUIScript), typeof(ToyItem_SnowFight)), ball, kid,
			Scene.Root("SnowFightPrizesScript", typeof(SnowFightPrizesScript)), Box("Ground", new Vector3(0, -8, -15), new Vector3(60, 1, 60)));
	}

	// The snowman stands apart from the cloud, whose snowfall (a trigger) reaches down to it; it melts in 5 s outside.
	static void FrostSnowman()
	{
		GameObject snowman = Box("Snowman", new Vector3(-3, -2.5f, 0), new Vector3(1, 2, 1));
		Held(snowman);
		snowman.AddComponent<SnowManScript>().snowmanAnimations = Scene.Child(snowman, "snowmanAnimations", typeof(PackedSprite)).GetComponent<PackedSprite>();
		snowman.GetComponent<SnowManScript>().snowmanAnimations.animations = new[] { new UVAnimation { name = "Melt", frameCount = 25, framerate = 5 } };
		GameObject cloud = Box("Cloud", new Vector3(0, 2, 0), new Vector3(3, 8, 1), true);
		cloud.AddComponent<CloudTranslationScript>();
		Scene.Compose(Facing(), MiniGameGUI(typeof(SnowmanGUIScript), typeof(ToyItem_FrostTheSnowman)), snowman, cloud,
			Scene.Root("SnowmanFrostingPrizesScript", typeof(SnowmanFrostingPrizesScript)));
	}

	// The line hangs from the bear; its hook point, at the line's end, carries the hook down to a fish
	// swimming across the column, and to an obstacle (held in place by its movement's bounds) below.
	static void IceFishing()
	{
		GameObject bear = Scene.Root("IceFishingScript", typeof(IceFishingScript));
		IceFishingScript fishing = bear.GetComponent<IceFishingScript>();
		fishing.fishingLine = Scene.Child(bear, "fishingLine").transform;
		fishing.fishingLine.localPosition = new Vector3(0, 3, 0);
		fishing.hookPoint = Scene.Child(fishing.fishingLine.gameObject, "hookPoint").transform;
		fishing.hookPoint.localPosition = new Vector3(0, -1, 0);
		fishing.polarBearHandAnimation = Scene.Child(bear, "polarBearHandAnimation", typeof(PackedSprite)).GetComponent<PackedSprite>();
		fishing.polarBearHandAnimation.animations = new[] { new UVAnimation() };
		GameObject hook = Body("Hook", new Vector3(0, 2, 0), typeof(SphereCollider), typeof(HookScript));
		hook.GetComponent<Collider>().isTrigger = true;
		Held(hook);
		fishing.hook = hook.transform;
		GameObject fish = Box("Fish Pivot", new Vector3(0, -2.5f, 0), new Vector3(1.5f, 1, 1));
		RandomFishScript swim = fish.AddComponent<RandomFishScript>();
		swim.translate = true;
		swim.distance = 3;
		Scene.Child(fish, "Fish", typeof(PackedSprite)).GetComponent<PackedSprite>().animations = new[] { new UVAnimation(), new UVAnimation() };
		GameObject obstacle = Box("Obstacle", new Vector3(0, -4, 0), Vector3.one);
		obstacle.tag = "IF_Obstacles";
		Held(obstacle);
		RandomSpaceMovement drift = obstacle.AddComponent<RandomSpaceMovement>();
		drift.maxY = drift.minY = -4;
		Scene.Compose(Camera("Main Camera"), MiniGameGUI(typeof(IceFishingGUIScript), typeof(ToyItem_Icefishing)), bear, hook, fish, obstacle,
			Scene.Root("IceFishingPrizesScript", typeof(IceFishingPrizesScript)));
	}
}
