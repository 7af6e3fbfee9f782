/*
 * Custom dialogue action that sets the game language from a stored index.
 */
using UnityEngine;

namespace AC
{
    [System.Serializable]
    public class ActionSwitchLanguage : Action
    {
        public int newLangState = 0; // 0=en, 1=it, 2=de 

        public ActionSwitchLanguage()
        {
            this.isDisplayed = true;
            category = ActionCategory.Dialogue;
            title = "Set Language";
            description = "0=en, 1=it, 2=de";
        }

        public override float Run()
        {
            // The index is raised by one before it is passed, so a value of 0 reaches SetLanguage
            // as 1.
            Options.SetLanguage(newLangState + 1);
            return (0f);
        }
    }

}
