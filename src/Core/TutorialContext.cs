/*
 * Names a tutorial to show and the action to run after it.
 */
using System;

namespace RallaLia.DiceBreaker.Core
{
    public class TutorialContext
    {
        public string TutorialId;
        public Action AfterTutorialCallback;
    }
}
