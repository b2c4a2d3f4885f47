// Stand-in for the engine's other components that src/ calls (camera, animation, audio, renderers,
// lights, particles, terrain): they hold their values; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect pixelRect = new Rect(0, 0, 800, 600);
		const float fieldOfView = 60;
		public float pixelWidth => pixelRect.width;
		public float pixelHeight => pixelRect.height;

		// z is the depth before the camera; x and y run 0 to 1 across the view.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			var h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			var aspect = pixelWidth / pixelHeight;
			return new Vector3(0.5f + p.x / (2 * p.z * h * aspect), 0.5f + p.y / (2 * p.z * h), p.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position) =>
			new Vector3(pixelRect.x + position.x * pixelWidth, pixelRect.y + position.y * pixelHeight, position.z);
	}

	public class AnimationState
	{
		public float time, speed = 1, length;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		/// <summary>host: the clip that Play started, until Stop.</summary>
		public string playing;

		/// <summary>host: the scene adds a named blank clip of this length.</summary>
		public void AddClip(string name, float length) => clips[name] = new AnimationState { length = length };
		public AnimationState this[string name] => clips.TryGetValue(name, out var s) ? s : null;

		public bool Play(string animation)
		{
			if (!clips.ContainsKey(animation)) return false;
			playing = animation;
			return true;
		}

		public void Stop() => playing = null;

		internal override void AfterCopy() =>
			clips = clips.ToDictionary(c => c.Key, c => new AnimationState { time = c.Value.time, speed = c.Value.speed, length = c.Value.length });
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		internal bool playing;
		public void Play() => playing = true;
		public void Stop() => playing = false;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class TrailRenderer : Renderer { }
	public class Light : Behaviour { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class TerrainData : Object
	{
		float[,,] alphamaps;
		public int alphamapWidth => alphamaps.GetLength(1);
		public int alphamapHeight => alphamaps.GetLength(0);
		public int alphamapLayers => alphamaps.GetLength(2);

		/// <summary>host: a blank terrain asset with this many alphamap layers.</summary>
		public TerrainData(int width, int height, int layers) { alphamaps = new float[height, width, layers]; }

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			var map = new float[height, width, alphamapLayers];
			for (var j = 0; j < height; j++)
				for (var i = 0; i < width; i++)
					for (var l = 0; l < alphamapLayers; l++) map[j, i, l] = alphamaps[y + j, x + i, l];
			return map;
		}

		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			for (var j = 0; j < map.GetLength(0); j++)
				for (var i = 0; i < map.GetLength(1); i++)
					for (var l = 0; l < map.GetLength(2); l++) alphamaps[y + j, x + i, l] = map[j, i, l];
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
		public void Flush() { }
	}
}
