// The example host: does the engine player's part. It builds the level, runs frames of 1/30 s on a
// 1280x720 screen and reads one command a line: tap NAME, touch NAME, key KEY, wait SECONDS, pause,
// resume, show NAME, quit. After each command it prints one status line.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;

// One frame is 1/30 s, about 33 ms.
const float FrameTime = 1f / 30;
// Set true only by the level builder callback. It is cleared before each step or touch, so Status
// reports "level loaded" only when that command rebuilt the level.
bool loaded = false;

Engine.LevelBuilder = level => { Level.Build(level); loaded = true; };
WP8Statics.msRateMe += () => Console.WriteLine("WP8: rate me asked");
WP8Statics.msOpenUrlHandle += url => Console.WriteLine("WP8: open " + url);
WP8Statics.msLaunchFacebookHandle += page => Console.WriteLine("WP8: Facebook page " + page);
WP8Statics.msShareLinkHandle += (url, title, msg) => Console.WriteLine("WP8: share " + url + " " + title + " " + msg);

// The first build is a direct call, not through the callback, so it does not set the flag.
Level.Build(0);
Frame(Vector3.zero);
Status();

string line;
while ((line = Console.ReadLine()) != null)
{
	// Splits off the command and keeps the rest whole, so names with spaces such as "Main Camera"
	// still match.
	string[] words = line.Trim().Split(' ', 2);
	string arg = words.Length > 1 ? words[1].Trim() : "";
	GameObject go = arg == "" ? null : GameObject.Find(arg);
	KeyCode key;
	float seconds;

	if (words[0] == "quit")
		break;
	else if (words[0] == "" || words[0].StartsWith("#"))
		continue;
	else if ((words[0] == "tap" || words[0] == "touch" || words[0] == "show") && go == null)
		Console.WriteLine("no live object named " + arg);
	else if (words[0] == "tap")
		Frame(Camera.main.WorldToScreenPoint(go.transform.position), KeyCode.Mouse0);
	else if (words[0] == "touch")
	{
		loaded = false;
		// A touch goes straight to the engine, not through Frame, so it never waits for real time.
		Engine.Touch(FrameTime, Camera.main.WorldToScreenPoint(go.transform.position));
	}
	else if (words[0] == "show")
		Show(go);
	else if (words[0] == "key" && Enum.TryParse(arg, out key))
		Frame(Vector3.zero, key);
	else if (words[0] == "wait" && float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
			Frame(Vector3.zero);
	else if (words[0] == "pause" || words[0] == "resume")
		Engine.ApplicationPause(words[0] == "pause");
	else
	{
		Console.WriteLine("unknown command: " + line);
		// Skips the status line for bad input.
		continue;
	}
	Status();
}

// While a download is on, frames keep to real time, so that it can come in.
void Frame(Vector3 mouse, params KeyCode[] keys)
{
	// Waits one frame's length, 33 ms, while the engine is downloading.
	if (Engine.Downloading)
		Thread.Sleep((int)(FrameTime * 1000));
	loaded = false;
	Engine.Step(FrameTime, mouse, keys);
}

void Status()
{
	// Shows "level loaded" in place of the run stats when a rebuild just happened.
	if (loaded)
		Console.WriteLine(string.Format("[t={0:0.00}s] level loaded", Time.time));
	else
		Console.WriteLine(string.Format("[t={0:0.00}s] distance={1} life={2} runes={3} combo={4} enemies={5} paused={6} won={7}",
			Time.time, (int)Stats.Distance, Stats.LifePoints, Stats.RuneCount, Stats.EnnemyConsecutivePerfectCount,
			Ennemy.GlobalList.Count(e => e.IsLiving), Stats.Paused, Stats.IsWinGame));
}

// Prints the object's transform and its component types, then one line for each known component it
// has.
void Show(GameObject go)
{
	Transform t = go.transform;
	Console.WriteLine(string.Format("{0}: active={1} position={2} scale={3} rotation={4}", go.name, go.activeInHierarchy, t.position, t.localScale, t.rotation));
	Console.WriteLine("  components: " + string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name)));
	var text = go.GetComponent<TextMesh>();
	if (text != null)
		Console.WriteLine("  text: \"" + text.text + "\"");
	var renderer = go.GetComponent<Renderer>();
	// Reads the tint colour and the main-texture offset, which ScrollingUVs changes.
	if (renderer != null)
		Console.WriteLine(string.Format("  renderer: enabled={0} colour={1} offset={2} texture={3}", renderer.enabled,
			renderer.material.GetColor("_TintColor"), renderer.material.GetTextureOffset("_MainTex"),
			renderer.material.mainTexture == null ? "none" : renderer.material.mainTexture.width + "x" + renderer.material.mainTexture.height));
	var collider = go.GetComponent<Collider>();
	if (collider != null)
		Console.WriteLine("  collider: enabled=" + collider.enabled);
	var particles = go.GetComponent<ParticleSystem>();
	if (particles != null)
		Console.WriteLine(string.Format("  particles: playing={0} time={1:0.00}", particles.isPlaying, particles.time));
	var audio = go.GetComponent<AudioSource>();
	if (audio != null)
		Console.WriteLine(string.Format("  audio: playing={0} time={1:0.00}", audio.isPlaying, audio.time));
	var look = go.GetComponent<LookCamera>();
	// Sprite lines are printed only when a sheet was actually built.
	if (look != null && look.Sprite != null)
		Console.WriteLine(string.Format("  sprite: sheet={0} anim={1} frame={2} hidden={3} colour={4}", look.SpriteSheet,
			look.Sprite.CurAnim == null ? "none" : look.Sprite.CurAnim.name, look.Sprite.CurFrame, look.Sprite.hidden, look.Sprite.color));
}
