// Stand-in for Adventure Creator's variables, options and translations (AC namespace): global variables kept
// for the whole game, local variables kept for the active scene only, options saved in PlayerPrefs, and
// translations that the host adds by line id.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AC
{
	/// <summary>One variable: a bool/int (val), float, Vector3 and a string with a text per language.</summary>
	public class GVar
	{
		public int id;
		public int val;
		public float floatVal;
		public string textVal = "";
		public Vector3 vector3Val;
		readonly Dictionary<int, string> texts = new Dictionary<int, string>();

		public GVar(int id) { this.id = id; }

		/// <summary>Language 0 is textVal; another language gives its text if one was set, else textVal.</summary>
		public string GetValue(int language)
		{
			string text;
			return language > 0 && texts.TryGetValue(language, out text) ? text : textVal;
		}

		/// <summary>Language 0 replaces the text (and drops the old one's translations); another sets its translation.</summary>
		public void SetStringValue(string value, int language = 0)
		{
			if (language > 0) { texts[language] = value; return; }
			textVal = value;
			texts.Clear();
		}
	}

	internal class VariableSet
	{
		readonly Dictionary<int, GVar> vars = new Dictionary<int, GVar>();

		public GVar Get(int id)
		{
			GVar v;
			if (!vars.TryGetValue(id, out v)) vars[id] = v = new GVar(id);
			return v;
		}

		public void Clear() { vars.Clear(); }
	}

	public static class GlobalVariables
	{
		static readonly VariableSet vars = new VariableSet();

		public static GVar GetVariable(int id) { return vars.Get(id); }
		internal static void Clear() { vars.Clear(); }

		public static bool GetBooleanValue(int id, bool synchronise = true) { return vars.Get(id).val == 1; }
		public static void SetBooleanValue(int id, bool value, bool synchronise = true) { vars.Get(id).val = value ? 1 : 0; }
		public static int GetIntegerValue(int id, bool synchronise = true) { return vars.Get(id).val; }
		public static void SetIntegerValue(int id, int value, bool synchronise = true) { vars.Get(id).val = value; }
		public static float GetFloatValue(int id, bool synchronise = true) { return vars.Get(id).floatVal; }
		public static void SetFloatValue(int id, float value, bool synchronise = true) { vars.Get(id).floatVal = value; }
		public static string GetStringValue(int id, bool synchronise = true, int languageNumber = 0) { return vars.Get(id).GetValue(languageNumber); }
		public static void SetStringValue(int id, string value, bool synchronise = true) { vars.Get(id).SetStringValue(value); }
		public static Vector3 GetVector3Value(int id, bool synchronise = true) { return vars.Get(id).vector3Val; }
		public static void SetVector3Value(int id, Vector3 value, bool synchronise = true) { vars.Get(id).vector3Val = value; }
	}

	/// <summary>Variables of the active scene: they are dropped as soon as another scene is active.</summary>
	public static class LocalVariables
	{
		static readonly VariableSet vars = new VariableSet();
		static Scene scene;

		static VariableSet Current
		{
			get
			{
				if (SceneManager.GetActiveScene() != scene)
				{
					vars.Clear();
					scene = SceneManager.GetActiveScene();
				}
				return vars;
			}
		}

		internal static void Clear() { vars.Clear(); scene = SceneManager.GetActiveScene(); }

		public static bool GetBooleanValue(int id) { return Current.Get(id).val == 1; }
		public static void SetBooleanValue(int id, bool value) { Current.Get(id).val = value ? 1 : 0; }
		public static int GetIntegerValue(int id) { return Current.Get(id).val; }
		public static void SetIntegerValue(int id, int value) { Current.Get(id).val = value; }
		public static string GetStringValue(int id, int languageNumber = 0) { return Current.Get(id).GetValue(languageNumber); }
		public static void SetStringValue(int id, string value) { Current.Get(id).SetStringValue(value); }
	}

	[System.Serializable]
	public class OptionsData
	{
		public int language;
		public float musicVolume = 1f;
		public float sfxVolume = 1f;
	}

	/// <summary>The player's options, saved in PlayerPrefs; optionsData stays null until options were saved once.</summary>
	public class Options
	{
		const string PrefsKey = "Options";
		static OptionsData data;
		static bool loaded;

		public static OptionsData optionsData
		{
			get
			{
				if (!loaded)
				{
					loaded = true;
					if (PlayerPrefs.HasKey(PrefsKey)) data = JsonUtility.FromJson<OptionsData>(PlayerPrefs.GetString(PrefsKey));
				}
				return data;
			}
			set { data = value; loaded = true; }
		}

		internal static void Unload() { data = null; loaded = false; }

		static OptionsData Data() { return optionsData ?? (optionsData = new OptionsData()); }

		static void Save()
		{
			PlayerPrefs.SetString(PrefsKey, JsonUtility.ToJson(Data()));
			PlayerPrefs.Save();
		}

		public static int GetLanguage() { return optionsData != null ? optionsData.language : 0; }
		public static void SetLanguage(int language) { Data().language = language; Save(); }

		public static float GetMusicVolume() { return (optionsData ?? new OptionsData()).musicVolume; }

		public static void SetMusicVolume(float volume)
		{
			Data().musicVolume = volume;
			Save();
			KickStarter.music.SetVolume(volume);
		}

		public static void SetSFXVolume(float volume) { Data().sfxVolume = volume; Save(); }
	}

	/// <summary>Translations of the game's lines, added by the host by line id and language.</summary>
	public class RuntimeLanguages
	{
		readonly Dictionary<KeyValuePair<int, int>, string> translations = new Dictionary<KeyValuePair<int, int>, string>();

		public void AddTranslation(int lineID, int language, string text)
		{
			translations[new KeyValuePair<int, int>(lineID, language)] = text;
		}

		/// <summary>The line's text in the language, or originalText for language 0 or a line without that translation.</summary>
		public string GetTranslation(string originalText, int lineID, int language)
		{
			string text;
			if (language > 0 && translations.TryGetValue(new KeyValuePair<int, int>(lineID, language), out text)) return text;
			return originalText;
		}
	}
}
