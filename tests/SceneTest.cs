using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine stand-in is static, so each test starts from an empty scene with the start's levels.
/// </summary>
public abstract class SceneTest {
	protected SceneTest(){
		Engine.Reset();
		Engine.LevelLoader = Levels.Build;
	}

	protected static void Play(int frames = 1, float seconds = 1f / 60){
		for(int i = 0; i < frames; i++){
			Engine.Frame(seconds);
		}
	}

	protected static void Load(string level){
		Application.LoadLevel(level);
		Play(2);
	}

	protected static string Capture(Action action){
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
