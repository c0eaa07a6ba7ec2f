/*
 * Switches RectMask2D components on or off in response to events. While the component is active,
 * each configured entry whose receiver matches the incoming event sets its own mask's enabled flag
 * to that entry's m_flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Norvelix;
using Norvelix.Core;
using Norvelix.UI;
using Norvelix.SaveLoad;
using Norvelix.Pretend;
using Dravatia.FoodMaker;



namespace Dravatia.IceCream {
	public class BFMMaskEnable : PtdComponentActive {

		[Serializable]
		public class MaskEnableEvent : BaseReceiverEv
		{
			public		RectMask2D				m_mask;
			public		bool					m_flag;
		}

		public 		MaskEnableEvent[]		m_maskActivatorEvs;


		//----------------------------------------------------------------------
		//	Implements IComponent
		//----------------------------------------------------------------------
		public override void InitComponent(ISceneStarter sceneStarter, IGameController gameController)
		{
			base.InitComponent(sceneStarter, gameController);
			
		}



		public override bool OnReceiveEvent( BaseSenderEv ev, EventScope scope )
		{//process everything that I subcribbed
			base.OnReceiveEvent(ev, scope);
			if(IsActive)
			{
				for(int i=0; i<m_maskActivatorEvs.Length; i++)
				{
					// All matching entries are applied, not just the first. The method still
					// returns false, so the event is not reported as handled.
					if(m_maskActivatorEvs[i].Matches(ev, scope, false))
					{
						m_maskActivatorEvs[i].m_mask.enabled = m_maskActivatorEvs[i].m_flag;
					}
				}
			}
			
			return false;
		}
	}
}
