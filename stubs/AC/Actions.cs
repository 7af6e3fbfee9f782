// Stand-in for Adventure Creator's actions and action lists (AC namespace): an action list (scene component or
// asset) runs its actions in order; an action whose Run returns a time above 0 is run again after that many
// seconds, until it returns 0.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	public enum ActionCategory { Custom, Dialogue }

	[System.Serializable]
	public class Action
	{
		public bool isDisplayed;
		public ActionCategory category;
		public string title = "";
		public string description = "";
		public bool isRunning;

		public virtual float Run() { isRunning = false; return 0f; }
		public virtual void Skip() { Run(); }
	}

	[System.Serializable]
	public class ActionSpeech : Action
	{
		public string messageText = "";
		public int lineID = -1;

		public string GetTranslatableString(int index) { return messageText; }

		/// <summary>Shows the line (in the log: nothing is drawn) in the player's language.</summary>
		public override float Run()
		{
			Debug.Log(KickStarter.runtimeLanguages.GetTranslation(messageText, lineID, Options.GetLanguage()));
			isRunning = false;
			return 0f;
		}
	}

	public class ActionList : MonoBehaviour
	{
		public List<Action> actions = new List<Action>();

		public virtual void Interact() { ActionRunner.Run(actions, this); }
		public List<Action> GetActions() { return actions; }
	}

	public class Cutscene : ActionList { }

	public class DialogueOption : ActionList { }

	public class ActionListAsset : ScriptableObject
	{
		public List<Action> actions = new List<Action>();

		public void Interact() { ActionRunner.Run(actions, null); }
	}

	public static class AdvGame
	{
		/// <summary>Runs the asset; its parameters are not kept here, so parameterID and parameterValue are not used.</summary>
		public static void RunActionListAsset(ActionListAsset actionListAsset, int parameterID = -1, int parameterValue = 0)
		{
			if (actionListAsset != null) actionListAsset.Interact();
		}
	}

	/// <summary>Runs action lists: the actions that finish at once run within the call, the rest in a coroutine.</summary>
	internal class ActionRunner : MonoBehaviour
	{
		static readonly List<MonoBehaviour> hosts = new List<MonoBehaviour>();
		static ActionRunner persistent;

		/// <summary>A list still waits on an action (a coroutine stops with its host's object).</summary>
		internal static bool AnyRunning { get { return hosts.Exists(h => h != null && h.gameObject.activeInHierarchy); } }

		internal static void Reset() { hosts.Clear(); persistent = null; }

		/// <summary>host runs the waits (a scene list stops with its scene); null or inactive uses a runner kept across scenes.</summary>
		internal static void Run(List<Action> actions, MonoBehaviour host)
		{
			IEnumerator routine = RunActions(new List<Action>(actions));
			if (!routine.MoveNext()) return;
			if (host == null || !host.gameObject.activeInHierarchy)
			{
				if (persistent == null)
				{
					persistent = new GameObject("ActionListRunner").AddComponent<ActionRunner>();
					DontDestroyOnLoad(persistent.gameObject);
				}
				host = persistent;
			}
			hosts.Add(host);
			host.StartCoroutine(Continue(routine, host));
		}

		static IEnumerator Continue(IEnumerator routine, MonoBehaviour host)
		{
			do yield return routine.Current; while (routine.MoveNext());
			hosts.Remove(host);
		}

		static IEnumerator RunActions(List<Action> actions)
		{
			foreach (Action action in actions)
			{
				if (action == null) continue;
				float wait = action.Run();
				while (wait > 0f)
				{
					yield return new WaitForSeconds(wait);
					wait = action.Run();
				}
			}
		}
	}
}
