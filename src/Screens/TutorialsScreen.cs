/*
 * Lists three tutorial buttons. On Awake it hides every navigation bar control except the back
 * button. On each navigation it checks a saved boolean per tutorial, read with a default of false:
 * when set, the button plays a click sound and opens TutorialScreen with that tutorial id and a
 * callback that navigates back; when not set, the button is disabled. The screen is kept in
 * navigation history, so going back from a tutorial returns here.
 */
using UnityEngine;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Screens
{
	public class TutorialsScreen : GameScreen
	{
		private NavigationBar _navigationBar;
		
		public Button Tutorial1;
		public Button Tutorial2;
		public Button Tutorial3;

		public override bool AddMeToNavigationHistory
		{
			get { return true; }
		}
		
		public void Awake()
		{
			_navigationBar = FindObjectOfType<NavigationBar>();
			
			// FindObjectOfType may find no NavigationBar, so the bar is configured only when one
			// exists.
			if (_navigationBar)
			{
				_navigationBar.ShowBoxesButton.gameObject.SetActive(false);
				_navigationBar.ShowFusionButton.gameObject.SetActive(false);
				_navigationBar.ShowPlayerProfileButton.gameObject.SetActive(false);
				_navigationBar.ShowSettingsButton.gameObject.SetActive(false);
				_navigationBar.ShowShopButton.gameObject.SetActive(false);
				_navigationBar.GoBackButton.gameObject.SetActive(true);
				_navigationBar.Cash.gameObject.SetActive(false);
			}
		}

		public override void OnNavigateTo(object context)
		{
			base.OnNavigateTo(context);
			
			// The flag name doubles as the tutorial id passed to TutorialScreen.
			if (Singleton<GameManager>.Instance.Variables.GetBool("tutorial_1", false))
			{
				Tutorial1.onClick.AddListener(delegate
			   	                              {
			   	                              	SoundManager.PlayButtonClick();
			   	                              
			   	                              	// The callback makes a finished or skipped tutorial
			   	                              	// return to this list.
			   	                              	Singleton<ScreensManager>.Instance.NavigateTo(typeof(TutorialScreen), new TutorialContext {TutorialId = "tutorial_1", AfterTutorialCallback = () => Singleton<ScreensManager>.Instance.NavigateBack()});
			   	                              });
			}
			else
			{
				Tutorial1.interactable = false;
			}
			
			if (Singleton<GameManager>.Instance.Variables.GetBool("tutorial_2", false))
			{
				Tutorial2.onClick.AddListener(delegate
				                              {
				                              	SoundManager.PlayButtonClick();
				                              
				                              	Singleton<ScreensManager>.Instance.NavigateTo(typeof(TutorialScreen), new TutorialContext {TutorialId = "tutorial_2", AfterTutorialCallback = () => Singleton<ScreensManager>.Instance.NavigateBack()});
				                              });
			}
			else
			{
				Tutorial2.interactable = false;
			}
			
			if (Singleton<GameManager>.Instance.Variables.GetBool("tutorial_3", false))
			{
				Tutorial3.onClick.AddListener(delegate
				                              {
				                              	SoundManager.PlayButtonClick();
				                              
				                              	Singleton<ScreensManager>.Instance.NavigateTo(typeof(TutorialScreen), new TutorialContext {TutorialId = "tutorial_3", AfterTutorialCallback = () => Singleton<ScreensManager>.Instance.NavigateBack()});
				                              });
			}
			else
			{
				Tutorial3.interactable = false;
			}
		}
	}
}
