/*
 * Runs a scoop-and-pour drag cycle. While the item is dragged, its area must first overlap a scoop
 * area and then the pour area, and each full cycle counts one pour until m_maxCount is reached.
 * Events are broadcast at each step, with ids suffixed by the 1-based pour number or by the
 * scooped area's object name. A done event is sent on the last pour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Norvelix;
using Norvelix.Core;
using Norvelix.Pretend;
using Norvelix.UI;



namespace Dravatia.FoodMaker {
	public class BFMScoop : PtdDraggable {
		public		RectTransform			m_myArea;

		public		bool					m_useMultipleScoopArea;
		public		RectTransform			m_scoopArea;
		[ConditionalHideAttribute("m_useMultipleScoopArea", true)]
		public		List<RectTransform>		m_scoopAreas;

		public		RectTransform			m_pourArea;

		public		BaseSenderEv			m_scoopEv;
		public		BaseSenderEv			m_scoopTargetNameEv;
		public		BaseSenderEv			m_pourEv;

		public		BaseSenderEv			m_endDragEv;

		public		BaseSenderEv			m_doneEv;
		
		
		public		int						m_maxCount;

		

		//private
		private		bool					m_isScooping;

		private		int						m_counter;

		public 		override void OnStartGame()
		{
			base.OnStartGame();
			// Wrapping the single area in a list lets OnSwiping loop over one collection in both
			// modes.
			if(!m_useMultipleScoopArea)
			{
				m_scoopAreas = new List<RectTransform>();
				m_scoopAreas.Add(m_scoopArea);
			}
		}


		public 		override void OnSwiping(SwipeEventData ev)
		{
			base.OnSwiping(ev);
			// Once m_counter reaches m_maxCount, further swipes do nothing.
			if(m_counter < m_maxCount)
			{
				if(!m_isScooping)
				{
					for(int i=0; i<m_scoopAreas.Count; i++)
					{
						RectTransform rt = m_scoopAreas[i];
						// The first overlapped area takes the scoop, so one pickup is reported once.
						if( m_myArea.RectAgainstRoot().Intersects(rt.RectAgainstRoot() ) )
						{
							m_isScooping = true;
							BaseSenderEv sendEv = new BaseSenderEv(m_scoopEv);
							// On the second cycle m_counter is 1, so "2" is appended to the copied
							// id.
							sendEv.m_eventId += (m_counter + 1).ToString();
							BroadcastEvent(sendEv);

							BaseSenderEv sendEvTargetName = new BaseSenderEv(m_scoopTargetNameEv);
							sendEvTargetName.m_eventId += rt.gameObject.name;
							BroadcastEvent(sendEvTargetName);
							break;
						}
					}
				}
				else
				{
					if( m_myArea.RectAgainstRoot().Intersects(m_pourArea.RectAgainstRoot() ) )
					{
						m_isScooping = false;
						BaseSenderEv sendEv = new BaseSenderEv(m_pourEv);
						sendEv.m_eventId += (m_counter + 1).ToString();
						BroadcastEvent(sendEv);

						// With m_maxCount 3, the third pour lifts m_counter to 3 and sends
						// m_doneEv.
						m_counter ++;
						if(m_counter >= m_maxCount)
						{
							BroadcastEvent(m_doneEv);
						}
					}
				}
			}
		}

		public override void OnEndSwipe(SwipeEventData ev)
		{
			base.OnEndSwipe(ev);
			BroadcastEvent(m_endDragEv);

		}


	}
}
