using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's level as the host does: a fresh level for each test, frames of 1/30 s, taps
/// and keys.
/// </summary>
static class Play
{
	public const float Frame = 1f / 30;

	/// <summary>A fresh level after its first frame; quiet: its distance blocks bring no waves.</summary>
	public static void NewLevel(bool quiet = false)
	{
		// No ad host answers unless a test starts one.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Stats.MusicSeek = 0;
		SbSocial.SignedIn = true;
		Engine.LevelBuilder = Level.Build;
		Level.Build(0);
		if (quiet)
			foreach (string block in new[] { "DistanceBlock0", "DistanceBlockBoss", "DistanceBlockEnd" })
				Get<DistanceBlock>(block).enabled = false;
		Step();
	}

	public static void Reload()
	{
		Application.LoadLevel(0);
		Step();
		Step();
	}

	public static void Step() { Engine.Step(Frame, Vector3.zero); }

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Frame); i++)
			Step();
	}

	public static void WaitFor(Func<bool> condition, float seconds = 20)
	{
		for (int i = 0; !condition(); i++)
		{
			if (i > seconds / Frame)
				Assert.Fail("timed out");
			if (Engine.Downloading)
				System.Threading.Thread.Sleep(10);
			Step();
		}
	}

	public static void Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.NotNull(go);
		Engine.Step(Frame, Camera.main.WorldToScreenPoint(go.transform.position), KeyCode.Mouse0);
	}

	/// <summary>A finger on that live object for one frame, with no mouse.</summary>
	public static void Touch(string name)
	{
		Engine.Touch(Frame, Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position));
	}

	public static void Key(KeyCode key) { Engine.Step(Frame, Vector3.zero, key); }

	/// <summary>The debug key T hits the hero; the upgrade screen comes up on the next frame.</summary>
	public static void Die()
	{
		while (Stats.LifePoints > 0)
			Key(KeyCode.T);
		Step();
	}

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	public static Transform At(string name) { return GameObject.Find(name).transform; }
	public static string Text(string name) { return Get<TextMesh>(name).text; }

	/// <summary>A live enemy standing at z (it starts on the next frame).</summary>
	public static Ennemy Enemy(PowerType power, float z, float hp = 3, float speed = 0)
	{
		GameObject go = new GameObject("Enemy" + power);
		go.transform.position = new Vector3(0, 0, z);
		go.AddComponent<LookCamera>().ReloadSprite("Ennemy");
		Ennemy enemy = go.AddComponent<Ennemy>();
		enemy.PowerType = power;
		enemy.MaxHp = hp;
		enemy.Speed = speed;
		return enemy;
	}

	public static Bonus HealthBonus(float z, int amount = 1)
	{
		GameObject go = new GameObject("TestBonus");
		go.transform.position = new Vector3(0, 0, z);
		Bonus bonus = go.AddComponent<Bonus>();
		bonus.Speed = 0;
		bonus.MaxHp = 1;
		bonus.BonusAmount = amount;
		return bonus;
	}

	public static string Output(Action act)
	{
		TextWriter old = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { act(); }
		finally { Console.SetOut(old); }
		return output.ToString();
	}
}
