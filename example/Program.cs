using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// The player: starts level begin and runs frames in real time, 30 a second, while it takes one
/// command a line from standard input (click X Y, key NAME SECONDS, touch X Y SECONDS,
/// wait SECONDS, show, quit). At the end of input it quits.
/// </summary>
public class Program
{
	static Queue<string> lines = new Queue<string>();
	static bool inputEnded;

	static void ReadInput()
	{
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			lock (lines)
			{
				lines.Enqueue(line);
			}
		}
		inputEnded = true;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// Returns the seconds to wait before the next command.
	static float Apply(string line)
	{
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return 0f;
		}
		try
		{
			switch (words[0])
			{
			case "click":
				Host.Click(Number(words[1]), Number(words[2]));
				break;
			case "key":
				Host.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), Number(words[2]));
				break;
			case "touch":
				Host.Touch(Number(words[1]), Number(words[2]), Number(words[3]));
				break;
			case "wait":
				return Number(words[1]);
			case "show":
				Console.Write(Host.Show());
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
		}
		return 0f;
	}

	public static void Main(string[] args)
	{
		Levels.Register();
		Host.StartLevel("begin");
		Thread reader = new Thread(ReadInput);
		reader.IsBackground = true;
		reader.Start();
		Stopwatch clock = Stopwatch.StartNew();
		double nextCommand = 0;
		long frames = 0;
		while (!Host.Quitting)
		{
			double now = clock.Elapsed.TotalSeconds;
			while (now >= nextCommand && !Host.Quitting)
			{
				bool ended = inputEnded;
				string line = null;
				lock (lines)
				{
					if (lines.Count > 0)
					{
						line = lines.Dequeue();
					}
				}
				if (line == null)
				{
					if (ended)
					{
						Application.Quit();
					}
					break;
				}
				nextCommand = now + Apply(line);
			}
			if (Host.Quitting)
			{
				break;
			}
			Host.Frame();
			frames++;
			double wait = frames * Host.FrameTime - clock.Elapsed.TotalSeconds;
			if (wait > 0)
			{
				Thread.Sleep(TimeSpan.FromSeconds(wait));
			}
		}
	}
}
