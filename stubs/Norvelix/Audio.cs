// Working replacement for the Norvelix framework's audio (Norvelix.Audio). There is no audio device
// here: the manager keeps what is playing and prints what it starts and stops.
using System;
using System.Collections.Generic;
using UnityEngine;
using Norvelix.Core;

namespace Norvelix.Audio {
	public class AudioSystem : PtdManagerSystem {
		public AudioSystem() : base(new SfxManager())
		{
		}
	}

	/// <summary>
	/// The two names given to SetBGMName are music, at BGMVolume; every other name is an effect, at
	/// Volume. A sound plays until it is stopped by name, so two tracks can overlap.
	/// </summary>
	public class SfxManager {
		public float Volume { get; set; } = 1f;
		public float BGMVolume { get; set; } = 1f;

		private		string[]			m_bgmNames = new string[0];
		private		List<string>		m_playing = new List<string>();

		public void SetBGMName(string menu, string game)
		{
			m_bgmNames = new string[] { menu, game };
		}

		public void PlaySound(string name)
		{
			bool isBGM = Array.IndexOf(m_bgmNames, name) >= 0;
			m_playing.Remove(name);
			m_playing.Add(name);
			MonoBehaviour.print("play " + name + " at volume " + (isBGM ? BGMVolume : Volume));
		}

		public bool IsSoundPlaying(string name)
		{
			return m_playing.Contains(name);
		}

		public void StopAudioByName(string name)
		{
			if(m_playing.Remove(name))
			{
				MonoBehaviour.print("stop " + name);
			}
		}
	}
}
