/*
 * Redirects the console into a buffer, clears PlayerPrefs and builds the scene for each test.
 * Helpers send commands to Scene.Command and read back objects, printed text and files. Dispose
 * restores the console and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the start's own scene, freshly built, with its own persistent-data folder, and
// gives it the commands a player's input gives.
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter printed = new StringWriter();
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

	protected GameTest()
	{
		// Redirecting before Build catches the first frame's lines too.
		Console.SetOut(printed);
		PlayerPrefs.DeleteAll();
		Application.persistentDataPath = folder;
		Scene.Build();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}

	protected string Printed => printed.ToString();

	/// <summary>
	/// Splitting yields one piece more than there are matches: "ab ab" split on "ab" gives 3
	/// pieces, so 2.
	/// </summary>
	protected int Printings(string text) => Printed.Split(text).Length - 1;

	protected static void Run(params string[] commands)
	{
		foreach(var command in commands) Scene.Command(command);
	}

	protected static void Run(int times, string command) => Run(Enumerable.Repeat(command, times).ToArray());

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

	protected static bool Active(string name) => Find(name).activeInHierarchy;

	protected static float Alpha(string name) => Get<SpriteRenderer>(name).color.a;

	protected static string Sprite(string name) => Get<SpriteRenderer>(name).sprite?.name;

	protected static void AssertAt(string name, float x, float y)
	{
		var position = Find(name).transform.position;
		// Positions are compared to 3 decimal places.
		Assert.Equal(x, position.x, 3);
		Assert.Equal(y, position.y, 3);
	}

	protected static void AssertPng(string path)
	{
		// Checks only the standard PNG signature, not the image itself.
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, File.ReadAllBytes(path).Take(8));
	}
}
