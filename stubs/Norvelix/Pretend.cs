// Working replacement for the Norvelix framework's scene components and UI helpers (Norvelix.Pretend,
// Norvelix.UI): events, components that hear them, dragging, and RectTransform geometry.
using System;
using UnityEngine;
using Norvelix.Core;
using Norvelix.UI;

namespace Norvelix.Pretend {
	public enum EventScope {
		Scene
	}

	[Serializable]
	public class BaseSenderEv {
		public		string		m_senderId;
		public		string		m_eventId;

		public BaseSenderEv(BaseSenderEv ev) : this(ev.m_senderId, ev.m_eventId)
		{
		}

		public BaseSenderEv(string senderId, string eventId)
		{
			m_senderId = senderId;
			m_eventId = eventId;
		}
	}

	/// <summary>
	/// Names the sender and event that a component waits for.
	/// </summary>
	[Serializable]
	public class BaseReceiverEv {
		public		string		m_senderId;
		public		string		m_eventId;

		public bool Matches(BaseSenderEv ev, EventScope scope, bool flag)
		{
			return ev.m_senderId == m_senderId && ev.m_eventId == m_eventId;
		}
	}

	public interface IComponent {
		void InitComponent(ISceneStarter sceneStarter, IGameController gameController);
		void OnStartGame();
		bool OnReceiveEvent(BaseSenderEv ev, EventScope scope);
	}

	public interface IUpdateableComponent {
		void UpdateComponent(float dt);
	}

	public class PtdComponentActive : MonoBehaviour, IComponent {
		private		ISceneStarter		m_sceneStarter;

		public bool IsActive { get { return gameObject.activeSelf; } }

		public virtual void InitComponent(ISceneStarter sceneStarter, IGameController gameController)
		{
			m_sceneStarter = sceneStarter;
		}

		public virtual void OnStartGame()
		{
		}

		public virtual bool OnReceiveEvent(BaseSenderEv ev, EventScope scope)
		{
			return false;
		}

		public void BroadcastEvent(BaseSenderEv ev)
		{
			m_sceneStarter.BroadcastEvent(ev);
		}
	}

	/// <summary>
	/// A drag moves the component's own RectTransform by the drag's movement.
	/// </summary>
	public class PtdDraggable : PtdComponentActive {
		public virtual void OnSwiping(SwipeEventData ev)
		{
			RectTransform rt = (RectTransform)transform;
			rt.SetPos(rt.anchoredPosition + ev.m_delta);
		}

		public virtual void OnEndSwipe(SwipeEventData ev)
		{
		}
	}
}

namespace Norvelix.UI {
	public class SwipeEventData {
		public		Vector2		m_delta;

		public SwipeEventData(Vector2 delta)
		{
			m_delta = delta;
		}
	}

	public static class RectTransformExtensions {
		public static float Width(this RectTransform rt)
		{
			return rt.sizeDelta.x;
		}

		public static float Height(this RectTransform rt)
		{
			return rt.sizeDelta.y;
		}

		public static float Y(this RectTransform rt)
		{
			return rt.anchoredPosition.y;
		}

		public static void SetSize(this RectTransform rt, Vector2 size)
		{
			rt.sizeDelta = size;
		}

		public static void SetPos(this RectTransform rt, Vector2 pos)
		{
			rt.anchoredPosition = pos;
		}

		public static void SetScale(this RectTransform rt, Vector3 scale)
		{
			rt.localScale = scale;
		}

		public static void AddPosX(this RectTransform rt, float x)
		{
			rt.SetPos(rt.anchoredPosition + new Vector2(x, 0));
		}

		/// <summary>
		/// The rectangle in the root's space: the pivot and size placed at the sum of the positions
		/// up the parent chain.
		/// </summary>
		public static Rect RectAgainstRoot(this RectTransform rt)
		{
			Vector2 pos = rt.anchoredPosition;
			for(Transform t = rt.parent; t != null; t = t.parent)
			{
				pos += ((RectTransform)t).anchoredPosition;
			}
			return new Rect(pos.x - rt.pivot.x * rt.Width(), pos.y - rt.pivot.y * rt.Height(), rt.Width(), rt.Height());
		}

		public static bool Intersects(this Rect a, Rect b)
		{
			return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
		}
	}
}
