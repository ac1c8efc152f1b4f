using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine world in its own persistent folder, with the start's scenes.
/// </summary>
public static class TestWorld
{
	public static string Fresh()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		EngineHost.Reset(folder);
		EngineHost.SceneBuilder = Scenes.Build;
		return folder;
	}
}
