/*
 * Drives the menu scene. On start it reads the shared BFMSystem to show or hide the store buttons
 * and the sound and music off indicators. Its public methods load the play scene, open a link,
 * flip the audio flags, or forward purchase actions to the system.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Norvelix;
using Norvelix.Core;




namespace Dravatia.FoodMaker {
	public class BFMMenu : MonoBehaviour, ISceneController {
		public		string 		MoreAndroid1		= "https://play.google.com/store/apps/details?id=com.example.moregames&hl=en";
		public		string 		MoreIOS1			= "https://itunes.apple.com/us/app/more-games/id000000000?mt=8";

		public 		GameObject	m_soundOffBtn;
		public 		GameObject	m_BGMOffBtn;

		public		GameObject[]	m_storeBtns;

		public		string		m_defaultPlayScene;

		//private
		private 	BFMSystem			m_system;


		//-------Implements interfaces---------
		public void InitSceneController(ISceneStarter sceneStarter)
		{
		}



		public void StartSceneController(ISceneStarter sceneStarter)
		{
			// The system is looked up here rather than in InitSceneController, so the toggle and
			// purchase methods depend on StartSceneController having run first.
			m_system = sceneStarter.Engine.GetSystem<BFMSystem>();

			bool show = m_system.ShouldShowAds();

			for(int i=0; i<m_storeBtns.Length; i++)
			{
				m_storeBtns[i].SetActive(show);
			}

			RenderSoundBtn();
			RenderBGMBtn();
			
		}


		public void UpdateSceneController(float dt)
		{

		}


		//------implementation-------
		public void ToGame()
		{
			SceneManager.LoadScene(m_defaultPlayScene);
		}

		public void OnMoreGames1()
		{
			Application.OpenURL(MoreAndroid1);	
		}

		public void ToggleSound()
		{
			m_system.IsSoundOn = !m_system.IsSoundOn;
			RenderSoundBtn();
		}

		public void ToggleBGM()
		{
			m_system.IsBGMOn = !m_system.IsBGMOn;
			RenderBGMBtn();
		}


		public void RestorePurchase()
		{
	
			m_system.RestorePurchase();
		}

		public void RemoveAds()
		{
			m_system.RemoveAds();
		}

		private void RenderSoundBtn()
		{
			if(m_soundOffBtn != null)
			{
				// The off button is visible when sound is off, so each toggle flips the flag and
				// then re-renders to keep the button in step.
				m_soundOffBtn.SetActive(!m_system.IsSoundOn);
			}
		}

		private void RenderBGMBtn()
		{
			if(m_BGMOffBtn != null)
			{
				m_BGMOffBtn.SetActive(!m_system.IsBGMOn);
			}
		}
	}
}
