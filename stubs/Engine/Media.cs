// Stand-in for UnityEngine's sound and looks: they keep the values set on them; nothing is drawn or heard.
// A sound plays for the length of its clip.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		float until = -1;
		public bool isPlaying => until >= 0 && (loop || Time.time < until);
		/// <summary>
		/// The end time comes from the clip's length alone, and pitch is ignored, unlike Unity,
		/// where pitch changes how long a clip plays.
		/// </summary>
		public void Play() => until = clip ? Time.time + clip.length : -1;
		public void PlayOneShot(AudioClip oneShot) { if (oneShot) until = Math.Max(until, Time.time + oneShot.length); }
		public void Stop() => until = -1;
	}

	public enum LightShadows { None, Soft = 2 }
	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
		public LightShadows shadows = LightShadows.Soft;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }
	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0, 0, 0, 1);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float fieldOfView = 60;
		// The first active camera, as the one tagged MainCamera would be.
		public static Camera main => Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);
		// A screen of 1920 x 1080 pixels seen at the camera's field of view.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = 2 * p.z * (float)Math.Tan(fieldOfView * Math.PI / 360) / 1080;
			return transform.position + transform.rotation * new Vector3((p.x - 960) * k, (p.y - 540) * k, p.z);
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader, unlike Unity, which returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader.name; }
		public void SetColor(string property, Color c) => colors[property] = c;
		public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Material skybox;
	}

	public enum WrapMode { Default = 0, Once = 1 }
	public sealed class AnimationClip : Object
	{
		public WrapMode wrapMode;
	}
	// Plays clips by name: the one playing now, and those queued after it.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public string playing;
		public readonly List<string> queued = new List<string>();
		public bool isPlaying => playing != null;
		public bool Play() { playing = clip ? clip.name : null; return isPlaying; }
		public void CrossFade(string animation) { playing = animation; queued.Clear(); }
		public void CrossFadeQueued(string animation) => queued.Add(animation);
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public enum TextAnchor { UpperLeft = 0, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5 }
}
