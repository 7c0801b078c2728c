// Stand-in for the Everyplay gameplay-recording service: each call writes a line to the console.
using System;

public static class Everyplay {
	static bool recording;

	public static void StartRecording(){
		recording = true;
		Console.WriteLine("Everyplay: recording started");
	}

	public static void StopRecording(){
		recording = false;
		Console.WriteLine("Everyplay: recording stopped");
	}

	public static bool IsRecording() => recording;

	public static void PlayLastRecording(){
		Console.WriteLine("Everyplay: playing the last recording");
	}

	public static void Show(){
		Console.WriteLine("Everyplay: shown");
	}
}
