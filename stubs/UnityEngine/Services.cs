// Stand-in for the Unity engine (UnityEngine): time, input, levels, screen, log, resources and
// the movie call. The host (Host in Engine.cs) feeds time and input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static float now;
		internal static float delta;
		internal static float scale = 1f;

		public static float time
		{
			get { return now; }
		}

		public static float deltaTime
		{
			get { return delta; }
		}

		public static float timeScale
		{
			get { return scale; }
			set { scale = value; }
		}
	}

	public enum KeyCode
	{
		None = 0,
		Space = 32,
		Escape = 27,
		Return = 13,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static List<Touch> touches = new List<Touch>();

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	public sealed class AsyncOperation : YieldInstruction
	{
	}

	public static class Application
	{
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.pendingLevel = name;
			return new AsyncOperation();
		}

		public static void LoadLevel(string name)
		{
			LoadLevelAsync(name);
		}

		public static bool isLoadingLevel
		{
			get { return Engine.pendingLevel != null; }
		}

		public static string loadedLevelName
		{
			get { return Engine.currentLevel; }
		}

		public static string persistentDataPath
		{
			get
			{
				// This stub takes the folder from PERSISTENT_DATA_PATH or a folder in the user
				// profile and creates it, unlike Unity, which picks a platform folder itself.
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tankgame");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit()
		{
			Engine.Quit();
		}
	}

	/// <summary>
	/// Width and height are fixed at 960 by 640 in this stub, unlike Unity, which reports the real
	/// screen size.
	/// </summary>
	public static class Screen
	{
		public static int width
		{
			get { return 960; }
		}

		public static int height
		{
			get { return 640; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static string Folder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset))
			{
				return asset;
			}
			string dir = Path.Combine(Folder, Path.GetDirectoryName(path));
			string file = null;
			if (Directory.Exists(dir))
			{
				foreach (string candidate in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				{
					file = candidate;
					break;
				}
			}
			if (file == null)
			{
				return null;
			}
			byte[] data = File.ReadAllBytes(file);
			if (file.EndsWith(".png"))
			{
				int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				int h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				asset = new Texture2D(w, h);
			}
			else
			{
				TextAsset text = new TextAsset();
				text.bytes = data;
				asset = text;
			}
			asset.name = path;
			loaded[path] = asset;
			return asset;
		}

		public static Object Load(string path, Type type)
		{
			Object asset = Load(path);
			if (asset != null && !type.IsInstanceOfType(asset))
			{
				return null;
			}
			return asset;
		}
	}

	public enum iPhoneMovieControlMode
	{
		Full,
		Minimal,
		CancelOnTouch,
		Hidden
	}

	public enum iPhoneMovieScalingMode
	{
		None,
		AspectFit,
		AspectFill,
		Fill
	}

	public static class iPhoneUtils
	{
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode, iPhoneMovieScalingMode scalingMode)
		{
			// Only logs the path in this stub and ignores the colour and modes, unlike Unity,
			// which plays the movie full screen.
			Debug.Log("PlayMovie " + path);
		}
	}
}
