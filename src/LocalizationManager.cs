/*
 * Loads a per-language translation table from Resources and keeps it in one static instance that
 * the static accessors read. Initialize picks the saved language, or falls back to "pl" for a
 * Polish system language and "en" otherwise. SetLangCode stores the choice in PlayerPrefs and
 * rebuilds the instance. Each string id maps to an array of variants, and lookups return one of
 * them at random. Sprites are loaded on demand from the current language's folder.
 */
namespace RallaLia.DiceBreaker
{
using Core;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager 
{
	public const string LANGUAGE_PREF = "LANGUAGE";
	public const string DEFAULT_LANG = "en";

	/// <summary>
	/// Index order matters, because SetLangCode(int) and GetLangCodeIndex convert between an index
	/// in this array and a code.
	/// </summary>
	public static string[] LANG_CODES = { "en", "pl" };
	private static string MISSING_TRANSLATION = "MISSING TRANSLATION";

	private static string TRANSLATIONS_PATH = string.Concat("Localizations", GameVariables.SEPARATOR);

	private static LocalizationManager _instance;

	private Dictionary<string, string[]> _translations;
	public string LangCode { get; private set; }
	private string stringsTranslationsPath;
	private string spritesTranslationsPath;

	private LocalizationManager(string langCode)
	{
		LangCode = langCode;
		// For "pl" this becomes Localizations, separator, pl, separator, strings. Sprite paths use
		// the same prefix without the "strings" leaf.
		stringsTranslationsPath = TRANSLATIONS_PATH + langCode + GameVariables.SEPARATOR + "strings";
		spritesTranslationsPath = TRANSLATIONS_PATH + langCode + GameVariables.SEPARATOR;
		var fileContent = Resources.Load<TextAsset>(stringsTranslationsPath);
		_translations = JsonConvert.DeserializeObject<Dictionary<string, string[]>>(fileContent.text);
		// Once parsed, the dictionary holds every string, so the text asset can be released.
		Resources.UnloadAsset(fileContent);
	}

	private static bool Initialized = false;

	public static void Initialize()
	{
		if (Initialized)
		{
			return;
		}

		// The system-language default applies only when no preference has been saved yet.
		string firstCode = PlayerPrefs.GetString(LANGUAGE_PREF, Application.systemLanguage == SystemLanguage.Polish ? "pl" : DEFAULT_LANG);
		SetLangCode(firstCode);

		Initialized = true;
	}

	public static void SetLangCode(int langCodeIndex)
	{
		SetLangCode(LANG_CODES[langCodeIndex]);
	}

	public static int GetLangCodeIndex()
	{
		if (_instance == null)
		{
			return -1;
		}

		for (int i = 0; i < LANG_CODES.Length; i++)
		{
			if (_instance.LangCode == LANG_CODES[i])
			{
				return i;
			}
		}
		return -1;
	}

	public static string GetLangCode()
	{
		if (_instance == null)
		{
			return null;
		}
		return _instance.LangCode;
	}

	private static void SetLangCode(string langCode)
	{
		// Choosing the current language again does nothing, so the JSON is not reloaded and
		// PlayerPrefs is not rewritten.
		if (_instance == null || _instance.LangCode != langCode)
		{
			PlayerPrefs.SetString(LANGUAGE_PREF, langCode);
			_instance = new LocalizationManager(langCode);
		}
	}

	public static string GetLocalizedString(string id)
	{
		string[] translations;
		if (_instance != null && _instance._translations.TryGetValue(id, out translations))
		{
			// The integer Random.Range excludes its upper bound, so with three variants it returns
			// index 0, 1 or 2.
			return translations[Random.Range(0, translations.Length)];
		}
		else
		{
			return MISSING_TRANSLATION;
		}
	}
	
	public static Sprite GetLocalizedSprite(string id)
	{
		return Resources.Load<Sprite>(_instance.spritesTranslationsPath + id);
	}
}

}
