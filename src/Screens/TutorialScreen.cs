/*
 * Plays a tutorial comic. It downloads the asset bundle named by the TutorialContext, loads its
 * scene additively and finds the Comic there. It parses the language's script into commands and
 * runs them one at a time. Each command calls back into this screen as the IComicPlayer; those
 * methods finish animations and then call ProcessNextCommand, or call Wait so the next tap
 * advances. A short tap advances or skips balloon text, holding past SKIP_DELAY offers to skip,
 * and End runs the context callback or navigates back.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using RallaLia.DiceBreaker.Comics;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Screens
{
	public class TutorialScreen : GameScreen, IComicPlayer, IPointerDownHandler, IPointerUpHandler
	{
		/// <summary>
		/// Seconds a touch must be held before the skip dialog appears.
		/// </summary>
		private const float SKIP_DELAY = 0.75f;
		
		public BoardSlot Slot;
		[NonSerialized]
		public Comic Comic;
		public Balloon[] Balloons;

		/// <summary>
		/// -1 means no balloon is shown; otherwise it indexes Balloons and equals the balloonType
		/// last passed to Say.
		/// </summary>
		public int CurrentBalloonIndex = -1;
		/// <summary>
		/// Starts at -1 because ProcessNextCommand increments before executing, so the first
		/// command run is index 0.
		/// </summary>
		public int CurrentCommandIndex = -1;
		
		public ICommand[] Commands;

		private TutorialContext _context;
		/// <summary>
		/// Pre-incremented in NextFrameCallback, so the first frame shown is Comic.Frames[0].
		/// </summary>
		private int _currentFrameIndex = -1;
		private bool _touch;
		private float _touchTime;
		private bool _waitingForInput;
		
		public override bool AddMeToNavigationHistory
		{
			get { return false; }
		}
		
		public IEnumerator LoadAndStart(string bundleName)
		{
			yield return null;

			AsyncOperation asyncLoading = null;
			AssetBundle assetBundle = null;

			Singleton<ScreenTransitionManager>.Instance.ShowLoadingIndicator();

			// On success the bundle is kept and the scene named "scene" starts loading additively;
			// on error a dialog is shown and OK navigates back, leaving asyncLoading null so the
			// check below exits.
			yield return StartCoroutine(WwwHelper.DownloadAndCacheAssetBundle(bundleName, delegate(AssetBundle bundle)
			                                                                        {
			                                                                        	assetBundle = bundle;
			                                                                        	asyncLoading = SceneManager.LoadSceneAsync("scene", LoadSceneMode.Additive);
			                                                                        },
			                                                  false, (progress => Singleton<ScreenTransitionManager>.Instance.UpdateLoadingIndicator(progress)), error =>
			                                                                                                                           {
			                                                                                                                           	Singleton<MessageManager>.Instance.ShowDialogBox(error, LocalizationManager.GetLocalizedString("Error"), DialogBox.Buttons.OkOnly,
			                                                                                                                           	                             _ => Singleton<ScreensManager>.Instance.NavigateBack());
			                                                                                                                           }));
			
			yield return null;

			if (asyncLoading == null)
				yield break;
			
			while (!asyncLoading.isDone)
				yield return null;

			// Unload(false) releases the bundle while keeping the objects the loaded scene already
			// uses.
			assetBundle.Unload(false);

			Singleton<ScreenTransitionManager>.Instance.HideLoadingIndicator();

			// Takes the first Comic found in any loaded scene, normally the one from the scene
			// just loaded.
			Comic = FindObjectOfType<Comic>();
			
			// Only "pl" selects the Polish script; every other language code uses the English one.
			if (LocalizationManager.GetLangCode() == "pl")
			{
				Commands = CommandsParser.Parse(Comic.ScriptPL.text);
			}
			else
			{
				Commands = CommandsParser.Parse(Comic.ScriptEN.text);
			}

			ProcessNextCommand();

			// The screen's own OnNavigateTo does not call base, so the base hook runs here once
			// commands have started.
			base.OnNavigateTo(null);
		}

		protected void ProcessNextCommand()
		{
			// Example: with 3 commands the fourth call moves the index to 3, which is past the
			// end, so End runs.
			CurrentCommandIndex++;
			
			if (Commands.Length > CurrentCommandIndex)
			{
				Commands[CurrentCommandIndex].Execute(this);
			}
			else
			{
				End();
			}
		}

		private void ShowSkipDialogMessage()
		{
			Singleton<MessageManager>.Instance.ShowDialogBox(LocalizationManager.GetLocalizedString("message_confirm_skip_tutorial_content"), LocalizationManager.GetLocalizedString("message_confirm_skip_tutorial_title"), DialogBox.Buttons.YesNo, skip =>
			                                                                                                                                                                                                            {
			                                                                                                                                                                                                            	if (skip)
			                                                                                                                                                                                                            	{
			                                                                                                                                                                                                            		End();
			                                                                                                                                                                                                            	}
			                                                                                                                                                                                                            });
		}

		public override void OnNavigateTo(object context)
		{
			Singleton<AdManager>.Instance.ShowBanner();
			
			_context = context as TutorialContext;

			// A null TutorialId leaves immediately instead of loading.
			if (_context.TutorialId != null) StartCoroutine(LoadAndStart(_context.TutorialId));
			else Singleton<ScreensManager>.Instance.NavigateBack();
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			TouchStart();
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			// _touch is still set only for a short tap; a long hold already cleared it in Update,
			// so that release does nothing here.
			if (_touch)
			{
				// A finished line is waiting for input, so the tap advances the script; otherwise
				// it hurries the current balloon's text.
				if (_waitingForInput)
				{
					_waitingForInput = false;
					ProcessNextCommand();
				}
				else if (CurrentBalloonIndex >= 0)
				{
					Balloons[CurrentBalloonIndex].Skip();
				}
			}
			
			TouchEnd();
		}

		private void TouchStart()
		{
			_touch = true;
			_touchTime = 0f;
		}

		private void TouchEnd()
		{
			_touch = false;
			_touchTime = 0f;
		}

		public void Update()
		{
			if (_touch)
			{
				// Example: frames of 0.3 s add to 0.3, 0.6, 0.9; at 0.9 the threshold is passed
				// and the dialog opens once, because TouchEnd clears _touch.
				_touchTime += Time.deltaTime;

				if (_touchTime > SKIP_DELAY)
				{
					TouchEnd();
					
					ShowSkipDialogMessage();
				}
			}
		}

		public void ShowNextFrame()
		{
			// The open balloon is hidden first and the frame change happens only in its hide
			// callback, with the index reset to -1.
			if (CurrentBalloonIndex >= 0)
			{
				Balloons[CurrentBalloonIndex].Hide(delegate
				                                   {
				                                   	CurrentBalloonIndex = -1;
				                                   	
				                                   	NextFrameCallback();
				                                   });
			}
			else
			{
				NextFrameCallback();
			}
		}

		private void NextFrameCallback()
		{
			_currentFrameIndex++;
			
			// A visible slot is hidden before its sprite is swapped, so the new frame appears only
			// as the slot shows again; either path continues the script after Show completes.
			if (Slot.State != AnimableVisualElement.TransitionState.Hidden)
			{
				Slot.Hide(delegate
				          {
				          	Slot.Image.sprite = Comic.Frames[_currentFrameIndex];
				          
				          	Slot.Show(delegate
				          	          {
				          	          	ProcessNextCommand();
				          	          });
				          });	
			}
			else
			{
				Slot.Image.sprite = Comic.Frames[_currentFrameIndex];
				
				Slot.Show(delegate
				          {
				          	ProcessNextCommand();
				          });	
			}
		}

		public void Say(string name, string message, int balloonType)
		{
			// Same balloon and same speaker: the text is replaced in place without hiding.
			if (CurrentBalloonIndex == balloonType && Balloons[CurrentBalloonIndex].NameText.text == name)
			{
				Say(name, message);
			}
			else if (CurrentBalloonIndex >= 0)
			{
				// A different balloon or speaker: the current one hides before the new index is
				// set and the new balloon is shown.
				Balloons[CurrentBalloonIndex].Hide(delegate
				                                   {
				                                   	CurrentBalloonIndex = balloonType;
				                                   	
				                                   	ShowAndSay(name, message);
				                                   });	
			}
			else
			{
				CurrentBalloonIndex = balloonType;
				
				ShowAndSay(name, message);					
			}
		}

		private void ShowAndSay(string name, string message)
		{
			Balloons[CurrentBalloonIndex].Show(delegate
			                                   {
			                                   	Say(name, message);
			                                   });
		}

		private void Say(string name, string message)
		{
			// When the balloon finishes its text, Wait makes the next tap advance the script.
			Balloons[CurrentBalloonIndex].Say(name, message, delegate
			                                                 {
			                                                 	Wait();
			                                                 });
		}

		public void HideFrame()
		{
			// Hides any open balloon before continuing; with none open it continues at once.
			if (CurrentBalloonIndex >= 0)
			{
				Balloons[CurrentBalloonIndex].Hide(delegate
				                                   {
				                                   	CurrentBalloonIndex = -1;
				                                   	
				                                   	ProcessNextCommand();
				                                   });
			}
			else
			{
				ProcessNextCommand();
			}
		}

		public void ShakeAndProcessNextCommand(float Value)
		{
			ProcessNextCommand();
		}

		public void StartShakeAndProcessNextCommand(float Value)
		{
			ProcessNextCommand();
		}

		public void StopShakeAndProcessNextCommand()
		{
			ProcessNextCommand();
		}

		public void End()
		{
			// Also reached from the skip dialog and from running out of commands.
			if (_context.AfterTutorialCallback != null)
			{
				_context.AfterTutorialCallback();
			}
			else
			{
				Singleton<ScreensManager>.Instance.NavigateBack();
			}
		}

		public void Wait()
		{
			_waitingForInput = true;
		}

		public virtual void FadeToPrimaryMusic()
		{
		}

		public virtual void FadeToSecondaryMusic()
		{
		}

		public void ShowCredits()
		{
		}
	}
}
