/*
 * Counts ad triggers. While this component is active, the first configured receiver that matches
 * an incoming event makes the shared BFMSystem increment its ad counter, and the event is reported
 * as handled.
 */
using UnityEngine;
using Norvelix;
using Norvelix.Core;
using Norvelix.Pretend;
using Norvelix.UI;
using Dravatia.FoodMaker;



namespace Dravatia.FoodMaker {
	public class BFMAdCounter : PtdComponentActive {

		public		BaseReceiverEv[]		m_incrementEvs;

		//private
		private 	BFMSystem			m_system;


		//----------------------------------------------------------------------
		//	Implements IComponent
		//----------------------------------------------------------------------
		public override void InitComponent(ISceneStarter sceneStarter, IGameController gameController)
		{
			base.InitComponent(sceneStarter, gameController);

			// The system is fetched only here, so OnReceiveEvent relies on InitComponent having
			// run first.
			m_system = sceneStarter.Engine.GetSystem<BFMSystem>();
		}



		public override bool OnReceiveEvent( BaseSenderEv ev, EventScope scope )
		{//process everything that I subcribbed
			base.OnReceiveEvent(ev, scope);
			if(IsActive)
			{
				for(int i=0; i<m_incrementEvs.Length; i++)
				{
					// Stopping at the first match means one event increments the counter once,
					// even if several receivers match it.
					if(m_incrementEvs[i].Matches(ev, scope, false))
					{
						m_system.IncrementAdCounter();
						return true;
					}
				}
			}
			return false;
		}
	}
}
