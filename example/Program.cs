// The host's part, which Unity would play: builds the scene that Unity would load, then runs
// frames from typed commands (see README).
using System;
using System.Linq;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// One frame is a sixtieth of a second. time adds up these steps since BuildScene and is what
	/// the status line prints as time; Time.timeScale does not change it.
	/// </summary>
	const float Step = 1 / 60f;
	static float time;

	/// <summary>
	/// Textures are made in code with only a name, so the screen listing can show which one each
	/// GUI call drew.
	/// </summary>
	static Texture2D Blank(string name)
	{
		return new Texture2D { name = name };
	}

	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// NewScene clears the objects, behaviours, log and input and reseeds Random before anything is
	/// built, so every build starts from the same state and later runs repeat.
	/// </summary>
	public static void BuildScene()
	{
		PlayerLoop.NewScene();
		time = 0;

		GameObject main = new GameObject("Main Camera");
		main.transform.position = new Vector3(8, 1, 0);
		main.transform.rotation = Quaternion.Euler(0, -90, 0);
		main.AddComponent<Camera>();
		FightingInterface fight = main.AddComponent<FightingInterface>();
		// Both fighters are prefabs, so they get no Awake call. They are also not in the scene
		// list, so screen does not show them.
		fight.Fighters = new[] { new GameObject("Player", true).AddComponent<Fighter>(), new GameObject("Enemy", true).AddComponent<Fighter>() };
		fight.Positions = new[] { new Vector3(0, 0, -2), new Vector3(0, 0, 2) };
		fight.CameraPositionX = -2;
		fight.HealthTexture = Blank("health");
		fight.HealthBackground = Blank("healthBackground");
		fight.WinIcon = Blank("winIcon");
		fight.AttackButton = Blank("attack");
		fight.BlockButton = Blank("block");
		fight.SecAttackButton = Blank("secondAttack");
		fight.ForwardButton = Blank("forward");
		fight.BackwardButton = Blank("backward");
		fight.JumpButton = Blank("jump");
		fight.MagicButton = Blank("magic");
		fight.EndMessageWin = Add<GUIText>("Win message");
		// The end messages stay hidden until UserInterface.Win or Loose enables one of them.
		fight.EndMessageWin.enabled = false;
		fight.EndMessageLoose = Add<GUIText>("Loose message");
		fight.EndMessageLoose.enabled = false;
		fight.WinSound = "win";
		fight.LooseSound = "loose";
		fight.AttackSound = new[] { "attack" };
		fight.SecondAttackSound = new[] { "kick" };
		fight.BlockSound = new[] { "block" };
		fight.DamageSound = new[] { "damage" };
		fight.MagicSound = new[] { "magic" };
		fight.JumpSound = "jump";
		fight.MoveSound = new[] { "step" };
		main.AddComponent<AxeLeftRight>();
		main.AddComponent<CameraRotator>().Speed = 30;

		Add<UserInterface>("User interface");
		Add<SoundPlayer>("Sounds");
		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>().clip = Resources.Load("Sounds/music") as AudioClip;
		music.AddComponent<MusicPlayer>();
		Add<AudioSource>("sceneNew").enabled = false;
		Add<SocialButtons>("Social buttons");
		Add<SteeringWheel>("Steering wheel").texture = Blank("wheel");
		Rotate gauge = Add<Rotate>("Gauge");
		gauge.backgroundTexture = Blank("gauge");
		gauge.rotatingObjectTexture = Blank("needle");
		gauge.backgroundRect = gauge.mainRect = new Rect(20, 120, 100, 100);
		gauge.minAngle = -90;
		gauge.maxAngle = 90;
		gauge.currentValue = 0.5f;

		// The first frame spawns the fighters; then the follow cameras take the player
		Run(1);
		Transform player = fight.Fighters[0].transform;
		Add<Camera>("Follow camera").gameObject.AddComponent<SmoothFollow>().Target = player;
		SmoothFollow2D follow2D = Add<Camera>("2D camera").gameObject.AddComponent<SmoothFollow2D>();
		follow2D.transform.position = new Vector3(5, 5, -10);
		follow2D.target = player;
		follow2D.damperX = follow2D.damperY = 0.3f;
	}

	/// <summary>
	/// Each frame runs the player loop once with Step, so Run(60) moves time on by about one
	/// second.
	/// </summary>
	static void Run(int frames)
	{
		for(int i = 0; i < frames; i++)
		{
			PlayerLoop.Run(Step);
			time += Step;
		}
	}

	// "N [KEY ...] [touch X Y [DX DY]]" or "screen"; returns what it prints, with the log since the last command
	public static string Command(string line)
	{
		// An empty line leaves no words, so words[0] throws and Main prints the usage line.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string output;
		if(words[0] == "screen")
		{
			// Lists the GUI calls recorded in the last frame, then every scene object with its
			// position and Euler angles.
			output = string.Join("\n", GUI.Drawn.Concat(PlayerLoop.Objects.Select(o => o.name + " " + o.transform.position + " " + o.transform.eulerAngles)));
		}
		else
		{
			int touch = Array.IndexOf(words, "touch");
			// For "30 RightArrow touch 100 200 5 0", t is {100, 200, 5, 0}: one touch at (100,
			// 200) that moves by (5, 0). With two numbers the delta is zero; with one or three
			// numbers an index is out of range, and the usage line is printed.
			float[] t = touch < 0 ? new float[0] : words.Skip(touch + 1).Select(float.Parse).ToArray();
			// Keys are the words between the frame count and "touch", and an unknown name makes
			// Enum.Parse throw. The new set replaces the held keys, so keys held by the previous
			// command are released.
			Input.Press(words.Skip(1).TakeWhile(w => w != "touch").Select(w => Enum.Parse<KeyCode>(w)).ToArray());
			// The touch, like the keys, stays in place for every frame of this command.
			Input.touches = touch < 0 ? new Touch[0] : new[] { new Touch { position = new Vector2(t[0], t[1]), deltaPosition = t.Length > 2 ? new Vector2(t[2], t[3]) : Vector2.zero } };
			Run(int.Parse(words[0]));
			FightingInterface f = FightingInterface.Instance;
			output = $"time {time:0.00} timer {f.roundTimer:0.00} health {f.Fighters[0].Health} {f.Fighters[1].Health} z {f.Fighters[0].transform.position.z:0.00} {f.Fighters[1].transform.position.z:0.00}"
				+ $" wins {f.Wins} looses {f.Looses} draws {f.Draws} mode {UserInterface.Instance.Mode} wheel {SteeringWheel.Angle:0.#}";
		}
		// The log of these frames follows the status line and is then cleared, so each command
		// shows only what happened since the previous one.
		output = string.Join("\n", Debug.Lines.Prepend(output));
		Debug.Lines.Clear();
		return output;
	}

	static void Main()
	{
		BuildScene();
		for(string line; (line = Console.ReadLine()) != null; )
		{
			try
			{
				// Exceptions thrown by scripts during a frame are logged by PlayerLoop.Call and do
				// not come here. Only errors outside scripts, such as a malformed command, reach
				// this catch.
				Console.WriteLine(Command(line));
			}
			catch(Exception)
			{
				Console.WriteLine("commands: N [KEY ...] [touch X Y [DX DY]], screen");
			}
		}
	}
}
