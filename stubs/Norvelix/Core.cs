// Working replacement for the Norvelix framework's core (Norvelix.Core, Norvelix.Generic): the engine
// that holds and starts the game's systems, the scene starter that runs a scene, and the messenger.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Norvelix.Pretend;

/// <summary>
/// Declared in the global namespace, so that it does not clash with System.IObserver.
/// </summary>
public interface IObserver<T> {
	void ReceiveMessage(T message);
}

namespace Norvelix.GUI { }
namespace Norvelix.SaveLoad { }

namespace Norvelix.Core {
	[AttributeUsage(AttributeTargets.Field)]
	public class ConditionalHideAttribute : Attribute {
		public ConditionalHideAttribute(string conditionalField, bool hideInInspector)
		{
		}
	}

	public class PtdSystem : MonoBehaviour {
		public virtual void StartSystem(CavEngine gameEngine)
		{
		}

		public virtual void OnChangeScene(int index)
		{
		}

		public virtual bool CanOpenScene(string id)
		{
			return true;
		}
	}

	/// <summary>
	/// A system made of managers, each asked for by its type.
	/// </summary>
	public class PtdManagerSystem : PtdSystem {
		private		object[]		m_managers;

		public PtdManagerSystem(params object[] managers)
		{
			m_managers = managers;
		}

		public T GetManager<T>()
		{
			return (T)Array.Find(m_managers, manager => manager is T);
		}
	}

	/// <summary>
	/// Holds the game's systems, starts them, and tells them of every scene load.
	/// </summary>
	public class CavEngine {
		private		PtdSystem[]		m_systems;

		public CavEngine(params PtdSystem[] systems)
		{
			m_systems = systems;
		}

		public T GetSystem<T>() where T : PtdSystem
		{
			return (T)Array.Find(m_systems, system => system is T);
		}

		public void StartEngine()
		{
			SceneManager.sceneLoaded += OnChangeScene;
			foreach(PtdSystem system in m_systems)
			{
				system.StartSystem(this);
			}
		}

		private void OnChangeScene(int index)
		{
			foreach(PtdSystem system in m_systems)
			{
				system.OnChangeScene(index);
			}
		}
	}

	public interface IGameController {
	}

	public interface ISceneStarter {
		CavEngine Engine { get; }

		void BroadcastEvent(BaseSenderEv ev);
	}

	public interface ISceneController {
		void InitSceneController(ISceneStarter sceneStarter);
		void StartSceneController(ISceneStarter sceneStarter);
		void UpdateSceneController(float dt);
	}

	/// <summary>
	/// Runs one scene: inits and starts its controllers and components, passes on every frame, and
	/// delivers every event to every component.
	/// </summary>
	public class SceneStarter : MonoBehaviour, ISceneStarter, IGameController {
		public		List<ISceneController>		m_sceneControllers = new List<ISceneController>();
		public		List<IComponent>			m_components = new List<IComponent>();

		public CavEngine Engine { get; private set; }

		public void StartScene(CavEngine engine)
		{
			Engine = engine;
			m_sceneControllers.ForEach(controller => controller.InitSceneController(this));
			m_components.ForEach(component => component.InitComponent(this, this));
			m_sceneControllers.ForEach(controller => controller.StartSceneController(this));
			m_components.ForEach(component => component.OnStartGame());
		}

		public void UpdateScene(float dt)
		{
			m_sceneControllers.ForEach(controller => controller.UpdateSceneController(dt));
			foreach(IComponent component in m_components)
			{
				(component as IUpdateableComponent)?.UpdateComponent(dt);
			}
		}

		public void BroadcastEvent(BaseSenderEv ev)
		{
			print("event " + ev.m_senderId + "/" + ev.m_eventId);
			// Every component hears every event, whatever the others answer.
			m_components.ForEach(component => component.OnReceiveEvent(ev, EventScope.Scene));
		}
	}
}

namespace Norvelix.Generic {
	public class Messenger {
		private		List<object>		m_observers = new List<object>();

		public void AddObserver<T>(IObserver<T> observer)
		{
			m_observers.Add(observer);
		}

		public void SendMessage<T>(T message)
		{
			foreach(IObserver<T> observer in m_observers.FindAll(observer => observer is IObserver<T>))
			{
				observer.ReceiveMessage(message);
			}
		}
	}
}
