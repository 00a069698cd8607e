/*
 * Base class for every navigable screen. Subclasses say whether they enter the navigation history.
 * By default, entering a screen uncovers the vertical curtain one frame later, and leaving returns
 * null.
 */
using UnityEngine;
using System.Collections;

namespace RallaLia.DiceBreaker.Screens
{
    public abstract class GameScreen : MonoBehaviour
    {

        public abstract bool AddMeToNavigationHistory { get; } 

        public virtual void OnNavigateTo(object context)
        {
            StartCoroutine(UncoverScreenOnSceneLoad());
        }

        public virtual object OnNavigateFrom()
        {
            return null;
        }

        protected virtual IEnumerator UncoverScreenOnSceneLoad()
        {
            yield return null;
            if (Singleton<ScreenTransitionManager>.Instance)
            {
                Singleton<ScreenTransitionManager>.Instance.Uncover(TransitionType.CurtainVertical, null);
            }
        }
    }

}
