/*
 * Builds a TutorialContext from a CutsceneContext before handing it to TutorialScreen, choosing
 * the comic id and the screen to open afterwards from which continuation context is set.
 */
using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Screens
{
	// Plays a battle's comic as TutorialScreen plays a tutorial, with its music fades, then goes on with the battle or to its summary.
	public class ComicScreen : TutorialScreen
	{
		public override void OnNavigateTo(object context)
		{
			CutsceneContext cutscene = context as CutsceneContext;
			TutorialContext comic = new TutorialContext();

			// When both contexts are set the battle one wins: the before-cutscene id plays and the
			// battle screen opens next; otherwise the summary context's after-cutscene id plays
			// and the summary opens.
			if (cutscene.ContinueWidthBattleContext != null)
			{
				comic.TutorialId = cutscene.ContinueWidthBattleContext.Battle.BeforeCutsceneId;
				comic.AfterTutorialCallback = () => Singleton<ScreensManager>.Instance.NavigateTo(typeof(BattleScreen), cutscene.ContinueWidthBattleContext);
			}
			else
			{
				comic.TutorialId = cutscene.ContinueWithBattleSummaryContext.Battle.AfterCutsceneId;
				comic.AfterTutorialCallback = () => Singleton<ScreensManager>.Instance.NavigateTo(typeof(BattleSummaryScreen), cutscene.ContinueWithBattleSummaryContext);
			}

			base.OnNavigateTo(comic);
		}

		public override void FadeToPrimaryMusic()
		{
			Singleton<SoundManager>.Instance.CrossFadeToPrimaryMusic();
			// ProcessNextCommand is called right after the cross-fade is started, so the comic
			// goes on to its next command.
			ProcessNextCommand();
		}

		public override void FadeToSecondaryMusic()
		{
			Singleton<SoundManager>.Instance.CrossFadeToSecondaryMusic();
			ProcessNextCommand();
		}
	}
}
