// Working replacement for the Norvelix framework's save data (Norvelix.Serialization): each persister
// is read from its JSON file in the save folder, or made new, and SaveAll writes them back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Norvelix.Core;

namespace Norvelix.Serialization {
	public class PtdPersister {
		public bool IsAllUnlocked { get; set; }
		public float SoundVolume { get; set; } = 1f;
		public float BGMVolume { get; set; } = 1f;
	}

	public class GamePersisters : PtdSystem {
		private		string						m_folder;
		private		Dictionary<Type, object>	m_persisters = new Dictionary<Type, object>();

		public GamePersisters(string folder)
		{
			m_folder = folder;
		}

		public T GetPersister<T>() where T : new()
		{
			if(!m_persisters.TryGetValue(typeof(T), out object persister))
			{
				string path = PathOf(typeof(T));
				persister = File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path)) : new T();
				m_persisters[typeof(T)] = persister;
			}
			return (T)persister;
		}

		public void SaveAll()
		{
			Directory.CreateDirectory(m_folder);
			foreach(KeyValuePair<Type, object> persister in m_persisters)
			{
				File.WriteAllText(PathOf(persister.Key), JsonSerializer.Serialize(persister.Value, persister.Key));
			}
		}

		private string PathOf(Type type)
		{
			return Path.Combine(m_folder, type.Name + ".json");
		}
	}
}
