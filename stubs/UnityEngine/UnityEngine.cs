// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): a plain
// host stand-in with only the members the game's scripts, the framework and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Keeps Unity's scene graph as plain lists: a GameObject holds its components, a Transform
	/// links parent and children, and a scene load only calls a handler.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header)
		{
		}
	}

	public struct Vector2 {
		public		float		x;
		public		float		y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}
	}

	public struct Vector3 {
		public		float		x;
		public		float		y;
		public		float		z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color32 {
		public		byte		r;
		public		byte		g;
		public		byte		b;
		public		byte		a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public		float		x;
		public		float		y;
		public		float		width;
		public		float		height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite {
	}

	public class Component {
		public		GameObject		gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public		bool		enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Owns its components. In this UI-only game every transform is a RectTransform.
	/// </summary>
	public class GameObject {
		public		string				name;
		private		List<Component>		m_components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<RectTransform>();
		}

		public Transform transform { get { return GetComponent<Transform>(); } }

		public bool activeSelf { get; private set; } = true;

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			m_components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach(Component component in m_components)
			{
				if(component is T found)
				{
					return found;
				}
			}
			return default(T);
		}
	}

	public class Transform : Component {
		public		Transform			parent;
		private		List<Transform>		m_children = new List<Transform>();

		public int childCount { get { return m_children.Count; } }

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		/// <summary>
		/// Only relinks the hierarchy and leaves anchoredPosition as it was, unlike Unity's
		/// SetParent, which by default keeps the world position.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			parent?.m_children.Remove(this);
			parent = newParent;
			newParent?.m_children.Add(this);
		}
	}

	public class RectTransform : Transform {
		public		Vector2		pivot = new Vector2(0.5f, 0.5f);
		public		Vector2		anchoredPosition;
		public		Vector2		sizeDelta;
		public		Vector3		localScale = new Vector3(1, 1, 1);
	}

	public static class Application {
		public static void OpenURL(string url)
		{
			// No browser here: tells the address it would open.
			MonoBehaviour.print("open url " + url);
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public		Sprite		sprite;
		public		Color32		color;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class RectMask2D : Behaviour {
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// The build's scene list, set by the host as Unity's build settings are.
		/// </summary>
		public static		string[]		m_buildScenes = new string[0];
		/// <summary>
		/// Called with the build index of each loaded scene.
		/// </summary>
		public static		Action<int>		sceneLoaded;

		/// <summary>
		/// Invokes sceneLoaded with the build index before returning, unlike Unity, which finishes
		/// the load in a later frame and passes a Scene and a load mode.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			int index = Array.IndexOf(m_buildScenes, sceneName);
			if(index < 0)
			{
				MonoBehaviour.print("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			MonoBehaviour.print("load scene " + sceneName);
			sceneLoaded?.Invoke(index);
		}
	}
}
