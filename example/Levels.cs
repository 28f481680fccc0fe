/*
 * Register hands each builder to Host.RegisterLevel under a level name. Each builder creates its
 * objects with Make or Child, adds components and assigns their public fields directly. BuildPlay
 * works in dependency order: first the joysticks and effect objects, then the shells that carry
 * those effects, then the drop items, the player tanks and the enemy templates that hold the
 * shells. Item, Shell and Enemy pass their object to Host.MarkPrefab and return its Rigidbody, and
 * that Rigidbody is what the bullet, drop and enemy fields receive.
 */
using UnityEngine;

/// <summary>
/// The host's part of the scenes: builds the levels begin, menuCreate and "tan ke" in code, with
/// the objects, tags, components, field wiring and prefabs that the scripts look up. Textures,
/// clips and skins that a scene hands in are blank placeholders made here.
/// </summary>
public static class Levels
{
	public static void Register()
	{
		// Program.Main starts "begin" by this key, so renaming a key means changing its callers
		// too. The key "tan ke" contains a space and must be matched exactly.
		Host.RegisterLevel("begin", BuildBegin);
		Host.RegisterLevel("menuCreate", BuildMenu);
		Host.RegisterLevel("tan ke", BuildPlay);
	}

	/// <summary>
	/// With no parent, the world position set here is also the local one. The tag is what tag
	/// searches such as FindWithTag compare against.
	/// </summary>
	static GameObject Make(string name, string tag, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// The parent must be set before the offset. The parent setter keeps the world position, so the
	/// new object at the origin is first re-expressed in the parent's space, and localPosition then
	/// places it relative to the parent. For an unrotated tank at (30, 0.1, 14) and an offset of
	/// (0, 0, 1.6), the child ends up at world (30, 0.1, 15.6). In the other order it would stay at
	/// world (0, 0, 1.6).
	/// </summary>
	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// One object can carry two of these, as the player's shell does: a solid 0.3 sphere and a 4
	/// trigger sphere.
	/// </summary>
	static SphereCollider Sphere(GameObject go, float radius, bool trigger)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	static Texture2D Tex(string name, int width, int height)
	{
		Texture2D t = new Texture2D(width, height);
		t.name = name;
		return t;
	}

	/// <summary>
	/// AudioSource.PlayOneShot records clip.name in its played list, so the name identifies which
	/// sound a script played.
	/// </summary>
	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	/// <summary>
	/// Only this one state is registered. animation[state] returns an AnimationState for this name
	/// and null for any other name a script asks for.
	/// </summary>
	static Animation Anim(GameObject go, string state)
	{
		Animation a = go.AddComponent<Animation>();
		a.AddClip(state);
		return a;
	}

	static void BuildBegin()
	{
		// BluetoothActivity posts its reports to the object named BlueToothUnit, so that object's
		// name must not change.
		Make("begin", "Untagged", Vector3.zero).AddComponent<begin>();
		GameObject data = Make("DataControler", "Untagged", Vector3.zero);
		data.AddComponent<DataReader>();
		data.AddComponent<DataContraler>();
		Make("BlueToothUnit", "Untagged", Vector3.zero).AddComponent<BlueToothUnit>();
		InputEvent exit = Make("InputEvent", "Untagged", Vector3.zero).AddComponent<InputEvent>();
		exit.mySkin = new GUISkin();
		exit.TexBK = Tex("TexBK", 500, 300);
		exit.TexYes = Tex("TexYes", 150, 80);
		exit.TexNo = Tex("TexNo", 150, 80);
	}

	/// <summary>
	/// Shared by BuildMenu and BuildPlay. Both scenes get the Menu object, with its AudioSource and
	/// Menu_UI on the same object, plus the ShowNumbers digit display.
	/// </summary>
	static void AddMenu()
	{
		GameObject menu = Make("Menu", "Untagged", Vector3.zero);
		menu.AddComponent<AudioSource>();
		Menu_UI ui = menu.AddComponent<Menu_UI>();
		ui.mySkin = new GUISkin();
		ui.myStyle = new GUIStyle();
		ui.impact = Clip("impact");
		ui.setting = Clip("setting");
		ui.radar = Clip("radar");
		ui.btn = Clip("btn");
		showNumber numbers = Make("ShowNumbers", "Untagged", Vector3.zero).AddComponent<showNumber>();
		// Writes slots 0 to 9, one texture per digit. showNumber must already provide a tex array
		// with at least ten entries; a shorter or null array makes this throw.
		for (int i = 0; i < 10; i++)
		{
			numbers.tex[i] = Tex("num" + i, 30, 40);
		}
		numbers.tex_Percent = Tex("percent", 30, 40);
	}

	static void BuildMenu()
	{
		// Camera.mainCamera looks for the "MainCamera" tag together with a Camera component, so
		// both must stay.
		GameObject cam = Make("Main Camera", "MainCamera", new Vector3(0, 1, -10));
		cam.AddComponent<Camera>();
		cam.AddComponent<menuPos>();
		Anim(Make("Shell", "Untagged", Vector3.zero), "move");
		Anim(Make("Radar", "Untagged", Vector3.zero), "move");
		Anim(Make("chilun", "Untagged", Vector3.zero), "move");
		Make("tank", "Untagged", new Vector3(0, 0, 5)).AddComponent<showTank>();
		AddMenu();
	}

	static GameObject Prefab(string name, string tag)
	{
		return Make(name, tag, Vector3.zero);
	}

	/// <summary>
	/// A drop pickup: a solid 0.5 sphere with itemCheck. dropManager receives three of these as
	/// drop01 to drop03.
	/// </summary>
	static Rigidbody Item(string name)
	{
		GameObject item = Prefab(name, "Untagged");
		Rigidbody body = item.AddComponent<Rigidbody>();
		Sphere(item, 0.5f, false);
		item.AddComponent<itemCheck>();
		Host.MarkPrefab(item);
		return body;
	}

	static Rigidbody Shell(string name, GameObject bombFire, GameObject smokePuff, bool isMissile)
	{
		GameObject shell = Prefab(name, "Untagged");
		Rigidbody body = shell.AddComponent<Rigidbody>();
		Sphere(shell, 0.3f, false);
		MissileAI ai = shell.AddComponent<MissileAI>();
		ai.BombType = bombFire;
		ai.Smoke = smokePuff;
		if (isMissile)
		{
			// The player's shell: the trigger in which a homing one locks on its first enemy.
			Sphere(shell, 4f, true);
			shell.AddComponent<check>();
		}
		else
		{
			// An enemy shell gets enemyCheck instead of check and has only the solid 0.3 sphere.
			shell.AddComponent<enemyCheck>();
		}
		Host.MarkPrefab(shell);
		return body;
	}

	// A tank's hull: body, collider, the "Move" animation and its battle values.
	static GameObject Hull(string name, string tag, Vector3 position, GameObject bang)
	{
		GameObject tank = Make(name, tag, position);
		tank.AddComponent<Rigidbody>();
		Sphere(tank, 1f, false);
		Anim(tank, "Move");
		// The explosion template is stored on BattleValue here and, for enemies, stored again on
		// enemyAI in Enemy.
		tank.AddComponent<BattleValue>().dBang = bang;
		return tank;
	}

	static Rigidbody Enemy(string name, Rigidbody ammo, GameObject ice, GameObject bang)
	{
		// Enemy templates are tagged "Enemy", while the player tanks use "player-1" and
		// "player-2".
		GameObject tank = Hull(name, "Enemy", Vector3.zero, bang);
		Rigidbody body = tank.GetComponent<Rigidbody>();
		enemyAI ai = tank.AddComponent<enemyAI>();
		ai.bullet = ammo;
		ai.ice = ice;
		ai.dBang = bang;
		ai.firepoint = Child(tank, "firepoint", new Vector3(0, 0, 1.6f)).transform;
		ai.icepoint = Child(tank, "icepoint", new Vector3(0, 1, 0)).transform;
		// The child tagged "frozen" carries the renderer with two materials. Renderer.OnCloned
		// gives each copy its own materials, so a colour change on one copy reaches neither the
		// template nor other copies.
		GameObject paint = Child(tank, "body", Vector3.zero);
		paint.tag = "frozen";
		Renderer look = paint.AddComponent<Renderer>();
		look.materials = new Material[] { new Material(), new Material() };
		Host.MarkPrefab(tank);
		return body;
	}

	static GameObject Stick(string name, Rect inset)
	{
		GameObject stick = Make(name, "Untagged", Vector3.zero);
		// pixelInset is the on-screen rectangle in pixels, as x, y, width, height.
		stick.AddComponent<GUITexture>().pixelInset = inset;
		stick.AddComponent<Joystick>();
		return stick;
	}

	static stickControl Tank(string name, string tag, Vector3 position, GameObject moveStick, GameObject fireStick, GameObject bang, Rigidbody missile, GameObject shieldEffect)
	{
		GameObject tank = Hull(name, tag, position, bang);
		tank.AddComponent<TankStateControl>();
		GameObject pipe = Child(tank, "tankPipe", Vector3.zero);
		stickControl sc = tank.AddComponent<stickControl>();
		sc.moveJoystick = moveStick.GetComponent<Joystick>();
		sc.fireJoystick = fireStick.GetComponent<Joystick>();
		sc.MoveJoy = moveStick.GetComponent<GUITexture>();
		sc.FireJoy = fireStick.GetComponent<GUITexture>();
		sc.tankPipe = pipe;
		// The firepoint hangs under tankPipe, not the hull. Because Transform.position goes
		// through the parent's rotation, turning the pipe swings the firepoint with it.
		sc.firepoint = Child(pipe, "firepoint", new Vector3(0, 0, 1.6f)).transform;
		sc.propt = Child(tank, "propt", new Vector3(0, 1, 0)).transform;
		sc.probj = shieldEffect;
		sc.bullet = missile;
		sc.myStyle = new GUIStyle();
		return sc;
	}

	static void BuildPlay()
	{
		// Both sticks are 160 pixels square, the move stick at x 40 and the fire stick at x 760.
		GameObject moveStick = Stick("MoveJoystick", new Rect(40, 40, 160, 160));
		GameObject fireStick = Stick("FireJoystick", new Rect(760, 40, 160, 160));

		GameObject cam = Make("Main Camera", "MainCamera", new Vector3(30, 7, 9));
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		sound sounds = cam.AddComponent<sound>();
		sounds.bang = Clip("bang");
		sounds.fire = Clip("fire");
		sounds.item = Clip("item");
		cam.AddComponent<smoothFollow>();
		AddMenu();

		// These effect templates must exist before Shell, Enemy and Tank are called, because those
		// methods take them as arguments.
		GameObject bang = Prefab("BANG", "Untagged");
		bang.AddComponent<BANG>();
		Host.MarkPrefab(bang);
		GameObject smokePuff = Prefab("smoke", "Untagged");
		smokePuff.AddComponent<smoke>();
		Host.MarkPrefab(smokePuff);
		GameObject ice = Prefab("ice", "Untagged");
		Host.MarkPrefab(ice);
		GameObject shieldEffect = Prefab("protect", "Untagged");
		Host.MarkPrefab(shieldEffect);
		// BombFire is tagged "Bomb" and gets a radius 1 trigger sphere and a child with a
		// ParticleEmitter.
		GameObject bombFire = Prefab("BombFire", "Bomb");
		Sphere(bombFire, 1f, true);
		bombFire.AddComponent<BombFire>();
		Child(bombFire, "flame", Vector3.zero).AddComponent<ParticleEmitter>();
		Host.MarkPrefab(bombFire);
		Rigidbody missile = Shell("Missile", bombFire, smokePuff, true);
		Rigidbody ammo = Shell("Ammo", bombFire, smokePuff, false);

		dropManager drops = Make("Drop", "Untagged", Vector3.zero).AddComponent<dropManager>();
		drops.drop01 = Item("reHP");
		drops.drop02 = Item("shield");
		drops.drop03 = Item("snow");

		// Only tankMy gets tankcontrol and ammo_action. ammo_action is given the same firepoint
		// and missile template as its stickControl.
		stickControl mine = Tank("tankMy", "player-1", new Vector3(30, 0.1f, 14), moveStick, fireStick, bang, missile, shieldEffect);
		mine.gameObject.AddComponent<tankcontrol>().script = mine.tankPipe;
		ammo_action fire = mine.gameObject.AddComponent<ammo_action>();
		fire.firepoint = mine.firepoint;
		fire.bullet = missile;
		// tankOther is wired to the same two joysticks as tankMy and sits 4 units from it along x.
		Tank("tankOther", "player-2", new Vector3(26, 0.1f, 14), moveStick, fireStick, bang, missile, shieldEffect);

		// Four of these points lie 12 units from the player's start (30, 0.1, 14), along +x, +z,
		// -x and -z. The fifth is at (40, 0.1, 24).
		Vector3[] points = new Vector3[] { new Vector3(42, 0.1f, 14), new Vector3(30, 0.1f, 26), new Vector3(18, 0.1f, 14), new Vector3(30, 0.1f, 2), new Vector3(40, 0.1f, 24) };
		Transform[] born = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			// The names run eb01 to eb05: i goes from 0 to 4 and the number is i + 1.
			born[i] = Make("eb0" + (i + 1), "Untagged", points[i]).transform;
		}
		// enemyBorn sits on eb02, which is also its bornpoint02.
		enemyBorn waves = born[1].gameObject.AddComponent<enemyBorn>();
		waves.enemy01 = Enemy("Tank03", ammo, ice, bang);
		waves.enemy02 = Enemy("Tank04", ammo, ice, bang);
		waves.enemy03 = Enemy("Tank05", ammo, ice, bang);
		waves.enemy04 = Enemy("Tank06", ammo, ice, bang);
		waves.enemy05 = Enemy("Tank07", ammo, ice, bang);
		waves.bornpoint01 = born[0];
		waves.bornpoint02 = born[1];
		waves.bornpoint03 = born[2];
		waves.bornpoint04 = born[3];
		waves.bornpoint05 = born[4];
		waves.tankmy = mine.transform;
	}
}
