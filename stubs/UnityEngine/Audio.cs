// Stand-in for the Unity engine: audio. Nothing is heard: Play and Stop print what would be.
using System;
using System.IO;

namespace UnityEngine {

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object {
		public float length;

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}

		/** Seconds of sound in a WAV file: its data size over its byte rate */
		internal static float wav_length(string file) {
			byte[] data = File.ReadAllBytes(file);
			return data.Length < 44 ? 0 : (float)BitConverter.ToInt32(data, 40) / BitConverter.ToInt32(data, 28);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public AudioRolloffMode rolloffMode;
		public float minDistance = 1;
		bool playing;
		double started_at;

		/** A clip that does not loop stops after its length */
		public bool isPlaying { get { return playing && clip != null && (loop || Engine.clock - started_at < clip.length); } }

		public void Play() {
			playing = true;
			started_at = Engine.clock;
			Engine.print(string.Format("sound play {0} volume {1:0.00}{2}", clip == null ? "(none)" : clip.name, volume, loop ? " loop" : ""));
		}

		public void Stop() {
			if (isPlaying) Engine.print("sound stop " + clip.name);
			playing = false;
		}
	}
}
