/*
 * Builds a stacked colour fill while a panel is held. A flavour event picks a colour index, and
 * pressing the panel grows the topmost bar upward each frame at a fixed rate. A new colour starts
 * a fresh bar on top of the previous one. Past a lock height, release is ignored, and at the
 * target height the fill stops.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Norvelix;
using Norvelix.Core;
using Norvelix.UI;
using Norvelix.Pretend;
using Norvelix.SaveLoad;



namespace Dravatia.IceCream {
	public class BFMPopsicle : PtdComponentActive, IUpdateableComponent {
		public 		Sprite					m_pixelSprite;
				
		private 	List<Image>				m_colorFillImages;

		/// <summary>
		/// This is the top edge of the latest bar in local Y. It starts at -282 and is where the
		/// next bar is placed.
		/// </summary>
		private 	float					m_lastFillPosition;
		const		float					m_firstFillImagePosition = -282;
		const		float					m_fillWidth = 564;
		const		float					m_fillIncrement = 70;

		//Phase 1
		const		float					m_mixOffset = 0;
		/// <summary>
		/// Filling from -282 at 70 units per second, the top reaches the lock height of 210 after
		/// about 7.0 seconds of holding and the target of 250 after about 7.6 seconds.
		/// </summary>
		const		float					m_fillYTarget = 250;
		const		float					m_fillYLock = 210;

		private 	int						m_selectedColor;
		/// <summary>
		/// This starts at -1 while m_selectedColor starts at 0, so the first press always creates a
		/// bar and m_lastIndex becomes 0 before UpdateComponent indexes the list.
		/// </summary>
		private 	int						m_lastColor = -1;

		private 	int						m_panelPressed;
		private 	int						m_lastIndex = -1;
		private 	bool					m_isLock;

		//----------------------------------------------------------------------
		//	Implements IComponent
		//----------------------------------------------------------------------
		public override void InitComponent(ISceneStarter sceneStarter, IGameController gameController)
		{
			//First call the base class
			base.InitComponent(sceneStarter, gameController);

			m_colorFillImages = new List<Image>();

			m_lastFillPosition = m_firstFillImagePosition;

		}

		public override bool OnReceiveEvent( BaseSenderEv ev, EventScope scope )
		{//process everything that I subcribbed
			base.OnReceiveEvent(ev, scope);
			if(IsActive)
			{
				if(ev.m_senderId == "icepanel")
				{
					if(ev.m_eventId == "ev_panel_press")
					{
						PanelPressed();
					}
					else if(ev.m_eventId == "ev_panel_release")
					{
						PanelUnpressed();
					}
				}
				//flavor is the button, flavorX is the color
				else if(ev.m_senderId.Contains("flavor") && ev.m_eventId.Contains("flavor") && ev.m_senderId != "buttonflavor")
				{
					// The eventId is parsed after its first six characters, so "flavor12" selects
					// colour 12. If parsing fails, TryParse leaves 0, which SetColor shows as
					// white.
					int.TryParse(ev.m_eventId.Substring(6, ev.m_eventId.Length-6), out m_selectedColor );
				}

				// Any event received while active is reported as handled, even one that matched
				// nothing here.
				return true;
			}
			
			return false;
		}


		public void UpdateComponent(float dt)
		{
			// Growth scales with dt, so a 0.02-second frame adds 1.4 units to the bar's height.
			if(m_panelPressed == 1)
			{
				Image img = m_colorFillImages[m_lastIndex];
				float incHeight = m_fillIncrement * dt;

				float currHeight = img.rectTransform.Height();
				img.rectTransform.SetSize(new Vector2(img.rectTransform.Width(), currHeight + incHeight));
				//even though we did not move the bar itself, move it a tiny bit for the time being, then move it back. This is to force the on value changed event. Unfortunately RectTransform does not send that event apparently


				m_lastFillPosition = img.rectTransform.Y() + img.rectTransform.Height();

				img.rectTransform.AddPosX(0.000001f);

				CheckLock();


				CheckDone();
			}
			
		}



		private void PanelPressed()
		{
			m_panelPressed = 1;
			if(m_selectedColor != m_lastColor)
			{
				m_lastColor = m_selectedColor;
				// Pressing again with the same colour keeps growing the existing top bar instead
				// of adding a new one.
				CreateNewColorFill();
			}
		}

		private void PanelUnpressed()
		{
			// Once locked, releasing the panel does not stop the fill; only CheckDone can clear
			// m_panelPressed.
			if(m_isLock)
			{
				return;
			}

			m_panelPressed = 0;
		}

		private void CreateNewColorFill()
		{
			m_lastIndex ++;
			m_lastFillPosition += m_mixOffset;

			GameObject go = new GameObject("fill");
			Image img = go.AddComponent<Image>();
			img.sprite = m_pixelSprite;

			img.rectTransform.SetParent(gameObject.transform);
			//give to save this for when self serialization does not work
			img.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0);

			// With the bottom-centre pivot, the bar sits on the previous bar's top edge and grows
			// upward as its height rises.
			img.rectTransform.SetPos(new Vector2(0,m_lastFillPosition ) );
			img.rectTransform.SetSize(new Vector2(m_fillWidth,0.0001f ) );
			img.rectTransform.SetScale(new Vector3(1,1,1));

			SetColor(img);

			m_colorFillImages.Add(img);
		}

		private void SetColor(Image image)
		{
			// Indices 1 to 21 map to fixed colours, all with alpha 220; any other value falls back
			// to white.
			switch(m_selectedColor)
			{
			case 1:
				
				image.color = new Color32(133,67,48,220);
				break;
			case 2:
				
				image.color = new Color32(242,169,201,220);
				break;
				
			case 3:
				
				image.color = new Color32(29,40,159,220);
				break;
				
			case 4:
				
				image.color = new Color32(85,171,237,220);
				break;
				
			case 5:
				
				image.color = new Color32(250,114,151,220);
				break;
				
			case 6:
				
				image.color = new Color32(68,35,25,220);
				break;
				
			case 7:
				
				image.color = new Color32(197,119,2,220);
				break;
				
			case 8:
				
				image.color = new Color32(220,206,124,220);
				break;
				
			case 9:
				
				image.color = new Color32(200,124,33,220);
				break;
				
			case 10:
				
				image.color = new Color32(221,255,100,220);
				break;
				
			case 11:
				
				image.color = new Color32(137,196,136,220);
				break;
				
			case 12:
				
				image.color = new Color32(255,196,60,220);
				break;
				
			case 13:
				
				image.color = new Color32(255,209,136,220);
				break;
				
			case 14:
				
				image.color = new Color32(0,0,0,220);
				break;
				
			case 15:
				
				image.color = new Color32(170,20,112,220);
				break;
				
			case 16:
				
				image.color = new Color32(172,242,150,220);
				break;
				
			case 17:
				
				image.color = new Color32(255,227,122,220);
				break;
				
			case 18:
				
				image.color = new Color32(211,211,211,220);
				break;
				
			case 19:
				
				image.color = new Color32(179,95,250,220);
				break;
				
			case 20:
				
				image.color = new Color32(255,255,0,220);
				break;
				
			case 21:
				
				image.color = new Color32(248,240,202,220);
				break;

			default:
				image.color = new Color32(255,255,255,220);
				break;
			}
		}

		private void CheckLock()
		{
			// The lock check runs before the done check, so a frame that crosses both heights ends
			// both locked and stopped.
			if(m_lastFillPosition >= m_fillYLock)
			{
				BroadcastEvent(new BaseSenderEv("selectedshape", "ev_fill_lock"));
				m_isLock = true;
			}
		}

		private void CheckDone()
		{
			if(m_lastFillPosition >= m_fillYTarget)
			{
				BroadcastEvent(new BaseSenderEv("selectedshape", "ev_fill_done"));
				m_panelPressed = 0;
			}
		}


	}
}
